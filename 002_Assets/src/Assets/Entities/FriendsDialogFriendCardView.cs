/*
 * Inspector-wired references for one friend card: its background, an anchor widget for the friend,
 * and three buttons.
 */
using UnityEngine;


namespace Assets.Entities {

	public class FriendsDialogFriendCardView : MonoBehaviour {

		[Header("Common")]
		public UISprite Background;
		public UIWidget FriendPivot;

		[Header("Buttons")]
		public FriendCardButtonView TreeButtonView;
		public UIButton RemoveButton;
		public UIButton VisitFriendButton;

	}

}
