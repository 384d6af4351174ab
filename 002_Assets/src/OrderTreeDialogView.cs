/*
 * Inspector references for the order dialog: action buttons, order and requirement grids, the
 * rejected and available state views with their labels, the character, ad controls and the two
 * nested popups.
 */
using Assets.Entities;
using UnityEngine;

public class OrderTreeDialogView : MonoBehaviour
{
	[Header("Buttons")]
	public UIButton AcceptButton;

	public UIButton RejectButton;

	public ButtonWithConfirmationAndCost BoostButton;

	public UIButton CloseButton;

	public UIButton KnowMoreButton;

	[Header("Grids")]
	public UIGrid OrdersGrid;

	public UIGrid RequirementGrid;

	[Header("Views")]
	public GameObject RejectedOrderStateView;

	public GameObject AvailableOrderStateView;

	[Header("RejectedStateData")]
	public UILabel RecoveryOrderTimerLabel;

	[Header("NormalStateData")]
	public UILabel RewardCountCoinsLabel;

	public UILabel RewardCountExpirienceLabel;

	[Header("Character")]
	public UITexture Character;

	[Header("ADs")]
	public UIButton ADsWatchButton;

	public GameObject ADWatchNoAdsTextLabel;

	[Header("Other")]
	public OrdersDialogDeleterOrderPopupView DeleteOrderPopup;

	public OrdersDialogClarificationPopupView ClarificationPopup;
}
