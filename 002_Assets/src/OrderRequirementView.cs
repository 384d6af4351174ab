/*
 * Inspector references for one requirement entry: its icon and amount label.
 */
using UnityEngine;

public class OrderRequirementView : MonoBehaviour
{
	public UISprite Icon;

	public UILabel Amount;
}
