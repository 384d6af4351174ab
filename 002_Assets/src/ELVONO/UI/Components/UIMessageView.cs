/*
 * Shows the user's private chat rooms in a scrolling list split into three tabs (all, friends,
 * non-friends) and opens a picked room in the shared group chat view. OnUIShow builds the tab bar.
 * Tab presses go through TabButtonPressed, which stores the tab and reloads room ids from
 * FIZZSDKWrapper using that tab's filter. OnUIEnable and OnUIDisable add and remove the same room,
 * relationship and UI listeners, so these handlers only run while the view is enabled. Room events
 * patch the visible list through CheckRoomForTab, while relationship changes and refreshes reload
 * the current tab; the create button opens a user search whose result finds or requests a
 * one-to-one room.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ELVONO.ELVONOEnum;
using ELVONO.UI.Core;
using ELVONO.UI.Config;
using ELVONO.Models;

namespace ELVONO.UI.Components
{
	public class UIMessageView : UITransitableComponent
	{
		[SerializeField]
		private UIButtonBar buttonBar = null;

		[SerializeField]
		private UIGroupsScrollView groupsScrollView = null;

		[SerializeField]
		private Button createButton = null;

		// Keys for Button Bar Bar
		private const string KEY_MESSAGES_ALL = "Message_All";
		/// <summary>
		/// These keys are stored as each tab item's data and compared in TabButtonPressed and
		/// CheckRoomForTab, so they only have to match each other; the visible tab titles come from
		/// localization instead.
		/// </summary>
		private const string KEY_MESSAGES_FRIENDS = "Messsage_Friends";
		private const string KEY_MESSAGES_OTHERS = "Messages_Others";

		// Active button bar tab, default to ALL
		private UIButtonBarItemModel selectedItemModel = null;
        /// <summary>
        /// Set when a room is opened from the list. The next Show*Messages call passes false
        /// instead of true as SetData's second argument and then clears the flag, so only the first
        /// reload after opening a room is affected.
        /// </summary>
        private bool groupChatResetScrollHack = false;


        // ===========================
        // UI Component Stuffs
        // ===========================

        protected override void Awake()
        {
            // Cleared before base.Awake runs so the base sees it; this view's configuration is
            // applied by Initialize through UpdateConfiguration instead.
            applyConfig = false;
            base.Awake();
            Initialize();
        }

        public override void OnUIShow()
		{
			base.OnUIShow();
			// Setup Button Bar
			var items = new List<UIButtonBarItemModel>();
			items.Add(new UIButtonBarItemModel() { text = Registry.localization.GetText("Message_TitleAll"), data = KEY_MESSAGES_ALL });
			items.Add(new UIButtonBarItemModel() { text = Registry.localization.GetText("Message_TitleFriends"), data = KEY_MESSAGES_FRIENDS });
			items.Add(new UIButtonBarItemModel() { text = Registry.localization.GetText("Message_TitleOthers"), data = KEY_MESSAGES_OTHERS });

			// Passes the key of the last chosen tab so it is restored when the view is shown
			// again; before any tab has been pressed, an empty string is passed.
			buttonBar.SetupTabs(items, selectedItemModel != null ? selectedItemModel.data : string.Empty, false);
		}

		public override void OnUIEnable()
		{
			base.OnUIEnable();

			// Every subscription here has a matching removal in OnUIDisable; without it, the
			// handlers would stay attached to these static events after the view is disabled.
			ELVONO.Events.ELVONOEvents.OnRoomActive += OnRoomActive;
			ELVONO.Events.ELVONOEvents.OnRoomJoined += OnRoomJoined;
			ELVONO.Events.ELVONOEvents.OnRoomCreated += OnRoomCreated;
			ELVONO.Events.ELVONOEvents.OnRoomDeleted += OnRoomDeleted;
			ELVONO.Events.ELVONOEvents.OnRelationshipsChanged += OnRelationshipsChanged;

			buttonBar.onBarItemPressed.AddListener(TabButtonPressed);
			groupsScrollView.onGroupSelected.AddListener(OnMessageSelected);
			createButton.onClick.AddListener(OnCreateButtonPressed);

            // Listen for device orientation callback to make adjustments to the view
            FIZZUISDK.Instance.CanvasScaler.OnDeviceOrientationChanged.AddListener(UpdateViewOrientation);
		}

		public override void OnUIDisable()
		{
			base.OnUIDisable();

			ELVONO.Events.ELVONOEvents.OnRoomActive -= OnRoomActive;
			ELVONO.Events.ELVONOEvents.OnRoomJoined -= OnRoomJoined;
			ELVONO.Events.ELVONOEvents.OnRoomCreated -= OnRoomCreated;
			ELVONO.Events.ELVONOEvents.OnRoomDeleted -= OnRoomDeleted;
			ELVONO.Events.ELVONOEvents.OnRelationshipsChanged -= OnRelationshipsChanged;

			buttonBar.onBarItemPressed.RemoveListener(TabButtonPressed);
			groupsScrollView.onGroupSelected.RemoveListener(OnMessageSelected);
			createButton.onClick.RemoveListener(OnCreateButtonPressed);

            FIZZUISDK.Instance.CanvasScaler.OnDeviceOrientationChanged.RemoveListener(UpdateViewOrientation);
		}

		/// <summary>
		/// Reloads whichever tab is current. If no tab has been pressed yet, selectedItemModel is
		/// null and TabButtonPressed ignores it.
		/// </summary>
		public override void OnUIRefresh()
		{
			base.OnUIRefresh();

			// Used to make sure message with unread message still appear
			// while user is in the message view.
			TabButtonPressed(selectedItemModel);
		}
			
		// ===========================
		// Public Methods
		// ===========================

		public void UpdateConfiguration(UIMessageViewConfig config)
		{
			// Only the scroll view part of the message view config is used here.
			groupsScrollView.UpdateConfiguration(config.groupsScrollView);
		}


        // ===========================
        // Private Methods
        // ===========================

        private void Initialize()
        {
            // The list is limited to private rooms and hides the join cell, matching the
            // private-room ids loaded by the Show*Messages methods.
            groupsScrollView.EnableJoinCell = false;
            groupsScrollView.RoomType = ELVONORoomType.RoomTypePrivateRoom;
            UpdateConfiguration(UIConfig.messageViewConfig);
            // Applies the current orientation once at start, because the orientation listener is
            // only added in OnUIEnable.
            UpdateViewOrientation(FIZZUISDK.Instance.CanvasScaler.Orientation);
        }

        private void UpdateViewOrientation(DeviceOrientation orientation)
        {
            // Both branches place the button at (-15, 15). Other orientations, such as face up or
            // unknown, leave its position unchanged.
            if (orientation == DeviceOrientation.Portrait || orientation == DeviceOrientation.PortraitUpsideDown)
            {
                createButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-15, 15);
            }
            else if (orientation == DeviceOrientation.LandscapeLeft || orientation == DeviceOrientation.LandscapeRight)
            {
                createButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-15, 15);
            }
        }

        private void TabButtonPressed(UIButtonBarItemModel selected)
        {
            // Null items or items with empty data are ignored and keep the previous selection. An
            // unrecognised key is still stored but loads nothing.
            if (selected != null && !string.IsNullOrEmpty(selected.data))
            {
                selectedItemModel = selected;

                switch (selected.data)
                {
                    case KEY_MESSAGES_ALL:
                        ShowAllMessages();
                        break;
                    case KEY_MESSAGES_FRIENDS:
                        ShowFriendsMessages();
                        break;
                    case KEY_MESSAGES_OTHERS:
                        ShowOthersMessages();
                        break;
                    default:
                        break;
                }
            }
        }

		private void ShowAllMessages()
		{
            // An empty filter list loads every private room; the friends and others tabs differ
            // only in the single filter passed to Create.
            groupsScrollView.SetData(FIZZSDKWrapper.GetRoomIds(ELVONORoomType.RoomTypePrivateRoom, ELVONORoomFilterList.Create()), !groupChatResetScrollHack);
            groupChatResetScrollHack = false;
        }

        private void ShowFriendsMessages()
        {
             groupsScrollView.SetData(FIZZSDKWrapper.GetRoomIds(ELVONORoomType.RoomTypePrivateRoom, ELVONORoomFilterList.Create(ELVONORoomFilter.RoomFilterPrivateRoomWithFriends)), !groupChatResetScrollHack);
            groupChatResetScrollHack = false;
        }

        private void ShowOthersMessages()
        {
            groupsScrollView.SetData(FIZZSDKWrapper.GetRoomIds(ELVONORoomType.RoomTypePrivateRoom, ELVONORoomFilterList.Create(ELVONORoomFilter.RoomFilterPrivateRoomWithNonFriends)), !groupChatResetScrollHack);
            groupChatResetScrollHack = false;
        }

		private void OnMessageSelected(string roomId)
		{
			// Empty ids are ignored. The flag is set before the chat opens so the next tab reload,
			// for example on refresh, uses false for SetData's second argument.
			if (!string.IsNullOrEmpty(roomId) && FIZZUISDK.Instance.GroupChatView != null)
			{
                groupChatResetScrollHack = true;
                FIZZUISDK.Instance.GroupChatView.SetData(FIZZSDK.GetRoom(roomId));
                ShowUIGroupView();
			}
		}

		private void OnCreateButtonPressed()
		{
			if(FIZZUISDK.Instance.SearchView != null)
			{
				// Listeners are added just before the search opens and removed on both completion
				// and cancel, so each search holds exactly one pair.
				AddSearchViewListeners();
				FIZZUISDK.Instance.SearchView.Show(Registry.localization.GetText("Message_TitleNewMessage"), UISearchView.UISearchViewType.UserSearchView, 0, null, false, string.Empty);
			}
		}

		private void OnSearchCompleted(List<string> selectedUserId)
		{
			RemoveSearchViewListeners();

			// Only the first selected user is used; a null or empty selection just closes out the
			// listeners.
			if(selectedUserId != null && selectedUserId.Count > 0)
			{
				GetPrivateChatRoom(selectedUserId[0]);
			}
		}

		private void OnSearchCenceled()
		{
			RemoveSearchViewListeners();
		}

		private void GetPrivateChatRoom(string userId)
		{
			var roomModel = FIZZSDKWrapper.GetPrivateChatRoom(userId);
			// With no existing one-to-one room, a creation request is sent. If this view is still
			// enabled, the room is later opened by OnRoomCreated, which sets the chat data and
			// shows it.
			if(roomModel == null)
			{
				// No 1-1 room found, make request to create one
				FIZZSDKWrapper.PrivateChatRoomCreationRequest(userId, null);
			}
			else if(FIZZUISDK.Instance.GroupChatView != null)
			{
				FIZZUISDK.Instance.GroupChatView.SetData(roomModel);
				ShowUIGroupView();
			}
		}

        private void ShowUIGroupView()
        {
            if (FIZZUISDK.Instance.GroupChatView != null)
            {
                // The chat view slides in from the right over 0.25 seconds and is pushed onto
                // router history, so it can be navigated back from.
                var options = new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right);
                FIZZUISDK.Instance.GroupChatView.Show(RouterHistoryMode.pushState, options);
            }
        }

        // ===========================
        // Search View Completion
        // ===========================

        void AddSearchViewListeners()
		{
			if(FIZZUISDK.Instance.SearchView != null)
			{
				FIZZUISDK.Instance.SearchView.onSearchCompleted.AddListener(OnSearchCompleted);
				FIZZUISDK.Instance.SearchView.onSearchCanceled.AddListener(OnSearchCenceled);
			}
		}

		void RemoveSearchViewListeners()
		{
			if(FIZZUISDK.Instance.SearchView != null)
			{
				FIZZUISDK.Instance.SearchView.onSearchCompleted.RemoveListener(OnSearchCompleted);
				FIZZUISDK.Instance.SearchView.onSearchCanceled.RemoveListener(OnSearchCenceled);
			}
		}

        // ===========================
        // ELVONO Message EventHook
        // ===========================

        private void CheckRoomForTab(ELVONORoom room)
		{
			// This relies on a tab having been pressed, since selectedItemModel is read directly.
			// For example, on the friends tab a room whose other user is a friend is passed to
			// AddorRemoveGroup, while a room with a non-friend leaves the list unchanged.
			if(selectedItemModel.data.Equals(KEY_MESSAGES_ALL))
			{
				groupsScrollView.AddorRemoveGroup(room);
			}
			else if(selectedItemModel.data.Equals(KEY_MESSAGES_FRIENDS) && FIZZSDKWrapper.IsUserInRelationshipList(Utils.GetOneToOneRoomOtherUserId(room), ELVONORelationshipListType.RelationshipListTypeFriends))
			{
				groupsScrollView.AddorRemoveGroup(room);
			}
			else if(selectedItemModel.data.Equals(KEY_MESSAGES_OTHERS) && !FIZZSDKWrapper.IsUserInRelationshipList(Utils.GetOneToOneRoomOtherUserId(room), ELVONORelationshipListType.RelationshipListTypeFriends))
			{
				groupsScrollView.AddorRemoveGroup(room);
			}
		}

		private void OnRoomActive(ELVONORoom room)
		{
			if(room.Type == ELVONORoomType.RoomTypePrivateRoom)
			{
				CheckRoomForTab(room);
			}
		}

        private void OnRoomCreated(ELVONORoom room)
        {
            // Creation also opens the chat, because this event follows
            // PrivateChatRoomCreationRequest from GetPrivateChatRoom; ShowUIGroupView checks for a
            // missing chat view itself.
            if (room.Type == ELVONORoomType.RoomTypePrivateRoom)
            {
                CheckRoomForTab(room);

                // Set Data on shared view since it has the same callback as create.
                if (FIZZUISDK.Instance.GroupChatView != null)
                {
                    FIZZUISDK.Instance.GroupChatView.SetData(room);
                }
                ShowUIGroupView();
            }
        }

        private void OnRoomJoined(ELVONORoom room)
        {
            if (room.Type == ELVONORoomType.RoomTypePrivateRoom)
            {
                CheckRoomForTab(room);
            }
        }

        private void OnRoomDeleted(ELVONORoom room)
		{
			if(room.Type == ELVONORoomType.RoomTypePrivateRoom)
			{
				// Do just a search and removal, doesn't matter what tab this room was in.
				// This is to avoid issue with "joined group" not in the "all" tab.
				groupsScrollView.AddorRemoveGroup(room);
			}
		}

		private void OnRelationshipsChanged(List<ELVONORelationshipListChange> response)
		{
            // A relationship change can move a room between the friends and others tabs, so the
            // current tab is reloaded in full rather than patched.
            TabButtonPressed(selectedItemModel);
		}
	}
}
