/*
 * Inspector references for one dialog item: a sprite for its picture and a label for its count.
 */
using UnityEngine;

public class NotEnoughResourcesDialogItemView : MonoBehaviour
{
	public UISprite View;
	public UILabel Count;
}
