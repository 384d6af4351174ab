/*
 * Shows the chat screen for one room. SetData stores the room before the view is shown. Each show
 * or refresh then re-reads the room by id from the wrapper, sets the title, hands the room to the
 * embedded chat view and decides whether an error banner and the settings button appear. While
 * visible, the view handles global room, profile and relationship events, acting only on those for
 * its room id (and, for kicks and removals, the local user), and then updates its room and
 * rechecks settings. OnUIHide removes the same handlers and button listeners that OnUIShow adds.
 */
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.Requests;
using ELVONO.UI.Core;
using ELVONO.UI.Config;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
	public class UIGroupChatView : UITransitableComponent
	{
		[SerializeField]
		private Image topBarBg = null;

		[SerializeField]
		private TextWithEmoji titleLabel = null;

		[SerializeField]
		private Button titleButton = null;

		[SerializeField]
		private Button backButton = null;

		[SerializeField]
		private Button settingsButton = null;

		[SerializeField]
		private UIChatView chatView = null;

		/// <summary>
		/// Room currently displayed; null until SetData runs, and replaced on show, refresh and
		/// matching room events.
		/// </summary>
		private ELVONORoom data = null;

		/// <summary>
		/// Set by LoadTitle only for private rooms; profile events compare against it to update the
		/// title.
		/// </summary>
		private string otherUserId = null;

		/// <summary>
		/// Set when the user picks "leave" in the action menu; back and title presses return early
		/// while it is true, and OnRoomLeft, a failed leave or the next OnUIShow clears it.
		/// </summary>
		private bool actionInProcess = false;

		protected override void Awake()
        {
			base.Awake();

			Initialize();
		}

		public override void OnUIShow()
        {
			base.OnUIShow();

			ELVONOEvents.OnProfilesFetched += OnProfilesFetched;
			ELVONOEvents.OnUpdateProfile += OnUpdateProfile;
			ELVONOEvents.OnRoomLeft += OnRoomLeft;
			ELVONOEvents.OnRoomActive += OnRoomActive;
			ELVONOEvents.OnJoinRoomAction += OnJoinRoomAction;
			ELVONOEvents.OnRoomDeleted += OnRoomDeleted;
			ELVONOEvents.OnKickUserAction += OnKickUserAction;
			ELVONOEvents.OnAppKickedUserAction += OnAppKickedUserAction;
			ELVONOEvents.OnAppRemovedUserAction += OnAppRemovedUserAction;
			ELVONOEvents.OnRelationshipsChanged += OnRelationshipsChanged;
			ELVONOEvents.OnUpdateRoomNameAction += OnUpdateRoomNameAction;
			backButton.onClick.AddListener(OnBackButtonPressed);
			titleButton.onClick.AddListener(OnTitleButtonPressed);
			settingsButton.onClick.AddListener(OnSettingsButtonPressed);
			// Reading data.RoomId means SetData must have been called before the view is shown;
			// re-fetching by id picks up the wrapper's current copy of the room.
			data = FIZZSDKWrapper.GetRoom(data.RoomId);
			LoadTitle();
			LoadChat();
			CheckRoomSettings();
			// Cleared here because a leave request from an earlier visit may never have reported
			// back.
			actionInProcess = false;
		}

		public override void OnUIHide()
        {
			base.OnUIHide();
			ELVONOEvents.OnProfilesFetched -= OnProfilesFetched;
            ELVONOEvents.OnUpdateProfile -= OnUpdateProfile;
			ELVONOEvents.OnRoomLeft -= OnRoomLeft;
			ELVONOEvents.OnJoinRoomAction -= OnJoinRoomAction;
			ELVONOEvents.OnRoomActive -= OnRoomActive;
			ELVONOEvents.OnRoomDeleted -= OnRoomDeleted;
			ELVONOEvents.OnKickUserAction -= OnKickUserAction;
			ELVONOEvents.OnAppKickedUserAction -= OnAppKickedUserAction;
			ELVONOEvents.OnAppRemovedUserAction -= OnAppRemovedUserAction;
			ELVONOEvents.OnRelationshipsChanged -= OnRelationshipsChanged;
			ELVONOEvents.OnUpdateRoomNameAction -= OnUpdateRoomNameAction;

			backButton.onClick.RemoveListener(OnBackButtonPressed);
			titleButton.onClick.RemoveListener(OnTitleButtonPressed);
			settingsButton.onClick.RemoveListener(OnSettingsButtonPressed);
		}

		public override void OnUIRefresh()
        {
			base.OnUIRefresh();

			data = FIZZSDKWrapper.GetRoom(data.RoomId);
			LoadTitle();
			LoadChat();
			CheckRoomSettings();
		}

		/// <summary>
		/// When switching rooms, the previous room is purged and its messages marked read first;
		/// the chat view is only reset here, and loading happens later on show or in the event
		/// handlers.
		/// </summary>
		public void SetData(ELVONORoom room)
        {
			if (data != null)
            {
				data.Purge();
				chatView.MarkAllMessagesAsRead();
            }
			data = room;
			chatView.Reset();
		}

		public void UpdateConfiguration(UIGroupChatViewConfig config)
		{
			topBarBg.UpdateConfiguration(config.backgroundConfig);
			titleLabel.UpdateConfiguration(config.titleLabel);
			backButton.UpdateConfiguration(config.backButton);
			settingsButton.UpdateConfiguration(config.settingsButton);
			chatView.UpdateConfiguration(config.chatView);
		}

		private void Initialize()
		{
			FIZZUISDK.Instance.CanvasScaler.ApplySafeArea(this.gameObject.GetComponent<RectTransform>());
		}

		/// <summary>
		/// User rooms show their name, transient rooms their id and private rooms the other
		/// member's nick; any other type leaves the title unchanged.
		/// </summary>
		private void LoadTitle()
        {
			if (data.Type == ELVONORoomType.RoomTypeUserRoom)
            {
				titleLabel.text = data.Name;
			}
			else if (data.Type == ELVONORoomType.RoomTypePrivateRoom)
            {
				titleLabel.text = Registry.localization.GetText("General_Loading");
				otherUserId = Utils.GetOneToOneRoomOtherUserId(data);
				ELVONOUserProfile profile = FIZZSDKWrapper.GetProfile(otherUserId);
				if (profile != null)
				{
					titleLabel.text = profile.Nick;
				}
				else
				{
					// The request passes no callback; the nick arrives through OnProfilesFetched,
					// and until then the loading text stays.
					FIZZSDKWrapper.FetchUserProfilesRequest(new List<string>(){otherUserId},null);
				}
			}
			else if (data.Type == ELVONORoomType.RoomTypeTransientRoom)
			{
				titleLabel.text = data.RoomId;
			} 
		}

		private void LoadChat()
        {
			chatView.EnableActionMessages = true;
			chatView.EnableFetchHistory = true;
			chatView.SetData(data);
		}

		/// <summary>
		/// Membership problems win: a deleted room or a status of left, kicked or only invited
		/// shows the not-member error. A disabled room shows the not-active error. Both cases hide
		/// settings. Otherwise settings appear only for room types other than private and
		/// transient, and the relationship check runs last.
		/// </summary>
		private void CheckRoomSettings()
		{
			if (data.IsDeleted || data.UserStatus == ELVONORoomUserStatus.RoomUserStatusLeft || data.UserStatus == ELVONORoomUserStatus.RoomUserStatusKicked || data.UserStatus == ELVONORoomUserStatus.RoomUserStatusInvited)
			{
				chatView.ShowError(Registry.localization.GetText("Group_NotMemberError"));
				settingsButton.gameObject.SetActive(false);
			}
			else if (!data.IsEnabled)
			{
				chatView.ShowError(Registry.localization.GetText("Group_NotActive"));
				settingsButton.gameObject.SetActive(false);
			}
			else
			{
				chatView.HideError();
				if (data.Type == ELVONORoomType.RoomTypePrivateRoom || data.Type == ELVONORoomType.RoomTypeTransientRoom)
                {
					settingsButton.gameObject.SetActive(false);
				}
				else
				{
					settingsButton.gameObject.SetActive(true);
				}
				CheckRelationShipSettings();
			}
		}

		/// <summary>
		/// Runs after HideError in CheckRoomSettings, so a block on the other member of a private
		/// room can show its error again.
		/// </summary>
		private void CheckRelationShipSettings()
		{
			if (data.Type == ELVONORoomType.RoomTypePrivateRoom)
			{
				string userId = Utils.GetOneToOneRoomOtherUserId(data);
				bool isBlocked = FIZZSDKWrapper.IsUserInRelationshipList(userId, ELVONORelationshipListType.RelationshipListTypeBlocked);
				if (isBlocked)
				{
					chatView.ShowError(Registry.localization.GetText("General_BlockedThisUser"));
				}
				else
				{
					chatView.HideError();
				}
			}
		}

		/// <summary>
		/// Messages are marked read and the room purged before the chat view is reset, the same
		/// order SetData uses.
		/// </summary>
		private void OnBackButtonPressed()
		{
			if (actionInProcess) { return; }
			chatView.MarkAllMessagesAsRead();
			data.Purge();
			chatView.Reset();
			// Slides out to the right over 0.25 seconds.
			UITransitionSlideOut.Config transitionConfig = new UITransitionSlideOut.Config(0.25f,UITransitionSlide.SlideDirection.right);
			Hide(transitionConfig);
		}

		private void OnSettingsButtonPressed()
        {
			// Not guarded by actionInProcess, and does nothing when no group settings view is
			// registered.
			if (FIZZUISDK.Instance.GroupSettingsView != null)
            {
				FIZZUISDK.Instance.GroupSettingsView.SetData(data);
				UITransitionSlideIn.Config transitionConfig = new UITransitionSlideIn.Config(0.25f,UITransitionSlide.SlideDirection.right);
				FIZZUISDK.Instance.GroupSettingsView.Show(RouterHistoryMode.pushState,transitionConfig);
			}
		}

		private void OnTitleButtonPressed()
		{
			if (actionInProcess) { return; }
			// Private rooms open the other member's profile; transient rooms the user has joined
			// offer a leave menu; other cases do nothing.
			if (data.Type == ELVONORoomType.RoomTypePrivateRoom)
			{
				if (!String.IsNullOrEmpty(otherUserId) && FIZZUISDK.Instance.ProfileView != null)
				{
					FIZZUISDK.Instance.ProfileView.ShowProfile(otherUserId);
				}
			}
			else if (data.Type == ELVONORoomType.RoomTypeTransientRoom && data.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined)
			{
				var items = new List<UIActionMenuItemModel>();
				// The menu item's id carries the room id, so the selection callback reads it back
				// from obj.id.
				items.Add(new UIActionMenuItemModel { id = data.RoomId, text = Registry.localization.GetText("Group_ActionLeave") });

				if (FIZZUISDK.Instance.ActionMenu != null)
				{
					FIZZUISDK.Instance.ActionMenu.Show(string.Empty, items, (UIActionMenuItemModel obj) =>
					{
						var roomId = obj.id;
						actionInProcess = true;
						FIZZSDKWrapper.LeaveTransientRoomRequest(roomId, (IFIZZLeaveRoomRequest req, ELVONOError err) =>
						{
							// On success the flag stays set until OnRoomLeft clears it and hides
							// the view; only an error clears it here.
							if (err != null) {
								
								actionInProcess = false;
							}
						});
					});
				}
			}
		}

		private void OnProfilesFetched(List<ELVONOUserProfile> profiles)
		{
			// Stops at the first profile matching otherUserId; profiles from fetches made
			// elsewhere pass through without effect.
			foreach (var profile in profiles)
			{
				if (profile.UserId.Equals(otherUserId))
				{
					titleLabel.text = profile.Nick;
					return;
				}
			}
		}

		private void OnUpdateProfile(ELVONOUserProfile userProfile)
		{
			// Unlike OnProfilesFetched, this checks that the room is private before comparing ids.
			if (data.Type == ELVONORoomType.RoomTypePrivateRoom)
			{
				if (userProfile.UserId.Equals(otherUserId))
				{
					titleLabel.text = userProfile.Nick;
				}
			}
		}

		private void OnRoomActive(ELVONORoom room)
		{
			if (room.RoomId.Equals(data.RoomId))
            {
				// SetData purges the current room object and resets the chat before title, chat
				// and settings are reloaded from the new room.
				SetData(room);
				LoadTitle();
				LoadChat();
				CheckRoomSettings();
			}
		}

		private void OnRoomDeleted(ELVONORoom room)
		{
			if (room.RoomId.Equals(data.RoomId))
            {
				// The chat stays loaded; only the not-member error and hidden settings button
				// change.
				data = room;
				CheckRoomSettings();
			}
		}

		private void OnRoomLeft(ELVONORoom room)
        {
			if (room.RoomId.Equals(data.RoomId))
            {
				// Clears the pending-leave flag, shows the not-member state, then slides the view
				// out.
				actionInProcess = false;
				data = room;
				CheckRoomSettings();
				chatView.Reset();
				UITransitionSlideOut.Config transitionConfig = new UITransitionSlideOut.Config(0.25f,UITransitionSlide.SlideDirection.right);
				Hide(transitionConfig);
			}
		}

		private void OnAppKickedUserAction(IFIZZAppKickedUserAction action, ELVONORoom room)
		{
			// Only kicks of the local user from this room matter; kicks of other members are
			// ignored here.
			if (action.RoomId.Equals(data.RoomId) && action.KickedUserId.Equals(FIZZSDKWrapper.GetUserId()))
			{
				data = room;
				CheckRoomSettings();
			}
		}

		private void OnAppRemovedUserAction(IFIZZAppRemovedUserAction action, ELVONORoom room)
        {
			// Same check as the kick handlers, but the removed user is read from UserId.
			if (action.RoomId.Equals(data.RoomId) && action.UserId.Equals(FIZZSDKWrapper.GetUserId()))
            {
				data = room;
				CheckRoomSettings();
			}
		}

		private void OnKickUserAction(IFIZZKickUserAction action, ELVONORoom room)
        {
			if (action.RoomId.Equals(data.RoomId) && action.KickedUserId.Equals(FIZZSDKWrapper.GetUserId()))
            {
				data = room;
				CheckRoomSettings();
			}
		}

        private void OnJoinRoomAction(IFIZZJoinRoomAction action, ELVONORoom room)
		{
			if (action.RoomId.Equals(data.RoomId))
            {
				// A full reload happens only when the local user is among the added users, for
				// example after accepting an invite.
				foreach (var user in action.AddedUsers)
				{
					if (user.UserId.Equals(FIZZSDKWrapper.GetUserId()))
					{
						SetData(room);
						LoadTitle();
						LoadChat();
						CheckRoomSettings();
					}
				}
			}
		}

		private void OnUpdateRoomNameAction(IFIZZRoomSettingsAction action, ELVONORoom room)
		{
			if (action.RoomId.Equals(data.RoomId))
			{
				// The title is set straight from the action instead of reloading the room.
				if (action.DidUpdateName())
				{
					titleLabel.text = action.Name;
				}
			}
		}

		private void OnRelationshipsChanged(List<ELVONORelationshipListChange> changeList)
		{
			// Blocking or unblocking can change the error banner, which only private rooms show,
			// so the full settings check runs again.
			if (data.Type == ELVONORoomType.RoomTypePrivateRoom)
			{
				CheckRoomSettings();
			}
		}

	}
}
