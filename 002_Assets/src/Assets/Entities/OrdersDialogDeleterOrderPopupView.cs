/*
 * Inspector references for the popup that confirms rejecting an order, with its buttons, animation
 * and character head.
 */
using UnityEngine;

namespace Assets.Entities
{
	public class OrdersDialogDeleterOrderPopupView : MonoBehaviour
	{
		[Header("Buttons")]
		public UIButton ClosePanelButton;

		public UIButton ConfirmRejectingButton;

		[Header("Other")]
		public MarketPopUpPanelAnimation AnimationScript;

		public UISprite CharacterHeadSprite;
	}
}
