/*
 * One recipe cell: an ingredient icon and a held/needed amount label.
 */
using UnityEngine;

public class TooltipGridItemView : MonoBehaviour
{
	public UILabel Amount;
	public UISprite Icon;
}
