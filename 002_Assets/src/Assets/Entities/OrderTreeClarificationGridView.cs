/*
 * Inspector references for one requirement row of the clarification popup, filled by
 * OrdersDialogClarificationPopupView.Fill.
 */
using UnityEngine;

namespace Assets.Entities
{
	public class OrderTreeClarificationGridView : MonoBehaviour
	{
		public UILocalize TitleLabel;

		public UILocalize DescriptionLabel;

		public UILabel RequirementCountLabel;

		public UISprite ItemIcon;

		public UISprite PlaceIcon;

		public UIButton GoAheadButton;

		public UISprite ReadyBackgroundSprite;

		public GameObject ReadyOkIconObject;
	}
}
