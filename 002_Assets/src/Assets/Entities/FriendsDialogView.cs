/*
 * Holds the friends dialog's inspector-wired widgets: five tabs, one-line and two-line list
 * layouts with a search row, a subpanel for invite, removal confirmation and friend-limit prompts,
 * Facebook and Kongregate login blocks, and an invite-reward block. Its only logic, FillSocials,
 * reads login state from the social network managers and first-login flags from player data. It
 * then toggles the login, invite and reward objects and fills the reward icons and counts from
 * admin data. The Toolbox singleton must already hold those managers and data when FillSocials
 * runs.
 */
using System.Linq;
using Assets.NGUIUtils;
using UnityEngine;


namespace Assets.Entities {

	public class FriendsDialogView : DialogView {

		[Header("Tabs")]
		public FriendsDialogTabView TabCommunity;
		public FriendsDialogTabView TabInvitations;
		public FriendsDialogTabView TabFriendsList;
		public FriendsDialogTabView TabRecentHelpers;
		public FriendsDialogTabView TabSujestingFriends;

		[Header("Other")]
		public UIGrid BottomGrid;
        public UIGrid SocialsGrid;


		[Space(-10)]
		[Header("OneLine")]
		public GameObject OneLineObject;
		public UILabel OneLineTitle;
		public UILabel OneLineSubtitle;

		[Space(-10)]
		[Header("OneLineSearch")]
		public UIInput OneLineSearchInput;
		public UISprite OneLineSearchStatusIcon;
		public UIButton OneLineSearchButtonConfirm;
		public UIButton OneLineSearchButtonClear;

		[Space(-10)]
		[Header("OneLineGrid")]
		public UIScrollView ScrollViewOneLine;
		public UIGrid OneLineGrid;


		[Header("TwoLines")]
		public GameObject TwoLinesObject;
		public UIScrollView ScrollViewTwoLine;
		public UIGrid TwoLinesGrid;


		#region Subpanel

		[Space(15)]
		[Header("Subpanel")]

		#region Common

		[Space(-10)]
		[Header("Subpanel_Common")]
		public GameObject SubpanelObject;
		public GameObject SubpanelInviteObject;
		public GameObject SubpanelConfirmObject;
		public GameObject SubpanelFriendsLimitObject;
		public UIButton SubpanelCloseButton;

		#endregion

		#region Invite

		[Space(-10)]
		[Header("Subpanel_Invite")]
		public UIButton SubpanelInviteButton;

		#endregion

		#region ConfirmRemovingFriend

		[Space(-10)]
		[Header("Subpanel_Confirm_removing")]
		public UIWidget ConfirmFriendPivot;
		public UIButton SubpanelConfirmYesButton;

		#endregion

		#region FriendsLimit

		[Space(-10)]
		[Header("Subpanel_Friends_limit")]
		public UIButton SubpanelFriendsLimitCancelButton;

		#endregion

		#endregion


        #region Social

        [Space(15)]
		[Header("Social")]
	

		#region Facebook

		[Header("Facebook")]
		public UIButton FacebookButton;


		[Space(-10)]
		[Header("Authorisation")]
		public GameObject FacebookAuthoriseObject;
		public GameObject FacebookRewardObject;
		public UISprite FacebookRewardCurrencyIcon;
		public UILabel FacebookRewardCount;
		public UILocalize FacebookStatusLabel;
		

		[Space(-10)]
        [Header("Invite")]
		public GameObject FacebookInviteObject;
		
		#endregion




		#region Kongreagte

		[Space(-10)]
		[Header("Kongregate")]
		public GameObject KongregateAuthoriseObject;
		public UIButton KongregateButton;
		public GameObject KongregateRewardObject;
		public UISprite KongregateRewardCurrencyIcon;
		public UILabel KongregateRewardCount;
		public UILocalize KongregateStatusLabel;

		#endregion

		#endregion



		#region RewardForInviting

		[Space(15)]
		[Header("RewardForInvitingFriends")]
		public GameObject RewardForInvitingObject;

		[Space(-10)]
		[Header("NotReady")]
		public GameObject RewardForInvitingNotReadyObject;
		public UILabel RewardForInvitingNotReadyDescriptionText;
		public UILabel RewardForInvitingNotReadyStateText;

		[Space(-10)]
		[Header("NotReady")]
		public GameObject RewardForInvitingReadyObject;
		public UILabel RewardForInvitingReadyStateText;
		public UIButton RewardForInvitingReadyStateClaimButton;

		#endregion
			

		/// <summary>
		/// Call after the dialog appears or login state changes; every toggle is recomputed from
		/// current state, so calling it again just reapplies that state.
		/// </summary>
		public void FillSocials() {			

			var facebookAuthirised	= MonoSingleton<Toolbox>.Instance.AllSocialNetworksManager.FacebookManager.IsLoggedIn();
			var kongregateAuthirised	= MonoSingleton<Toolbox>.Instance.AllSocialNetworksManager.KongregateManager.IsLoggedIn();

			// A flag still false means the first-login reward has not been given, so the reward
			// badge stays visible even while logged in until the flag is set.
			var needFirstAuthorizationFacebookReward	= !MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.Flags.FirstTimeAuthorisedInFacebook;
			var needFirstAuthorizationKongregateReward	= !MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.Flags.FirstTimeAuthorisedInKongregate;


			// Logged out shows the login block and logged in shows the invite block, so exactly
			// one of the two Facebook objects is active.
			FacebookAuthoriseObject.SetActive (!facebookAuthirised);



			FacebookInviteObject.SetActive (facebookAuthirised);
			FacebookRewardObject.SetActive (needFirstAuthorizationFacebookReward);

			// First() throws InvalidOperationException on an empty list, so each admin reward list
			// needs at least one entry; only the first entry is displayed.
			var reward = MonoSingleton<Toolbox>.Instance.AdminData.PlayerDataType.RewardForAutorisingInFacebook.First ();

			FacebookRewardCurrencyIcon.SetSprite(reward.GetPrefabForUIName());
			// N0 gives group separators and no decimals for the current culture, e.g. 12500 shows
			// as 12,500 under an English culture.
			FacebookRewardCount.text 		= reward.Count.ToString ("N0");

			// Kongregate has no invite block here, so only its login and reward objects are
			// toggled.
			KongregateAuthoriseObject.SetActive (!kongregateAuthirised);
			KongregateRewardObject.SetActive (needFirstAuthorizationKongregateReward);

			var rewardKongregate = MonoSingleton<Toolbox>.Instance.AdminData.PlayerDataType.RewardForAutorisingInKongregate.First ();

			KongregateRewardCurrencyIcon.SetSprite(rewardKongregate.GetPrefabForUIName());
			KongregateRewardCount.text 				= rewardKongregate.Count.ToString ("N0");


			// Children were just shown or hidden, so the grid is flagged to lay them out again on
			// its next update.
			TwoLinesGrid.repositionNow = true;

		}




	}

}
