/*
 * Runs the groups screen. A three-tab bar switches between a scroll list of user rooms, the same
 * list with the owned filter added, and a panel of user-room requests. OnUIShow builds the tabs
 * and reselects the last one, and OnUIRefresh rebuilds the list for it. selectedItemModel is the
 * shared state that later room events read to decide whether the visible list changes. Room events
 * subscribed in OnUIEnable and dropped in OnUIDisable pass user rooms to the scroll view's
 * AddorRemoveGroup, so the list updates without a full reload. Selecting a row slides in the group
 * chat, the join cell opens group search, and the create button opens group creation for
 * privileged users.
 */
namespace ELVONO.UI.Components
{
    using UnityEngine;
    using UnityEngine.UI;
    using Core;
    using ELVONO;
    using ELVONO.Models;
    using ELVONO.Actions;
    using System.Collections.Generic;
    using ELVONO.Events;

    /// <summary>
    /// Every subscription added in OnUIEnable has a matching removal in OnUIDisable. Handlers
    /// therefore fire only while the view is enabled, and re-enabling does not stack duplicate
    /// callbacks.
    /// </summary>
    public class UIGroupsView : UITransitableComponent
    {
        [SerializeField] private UIButtonBar buttonBar;
        [SerializeField] private UIGroupsScrollView groupsScrollView;
        [SerializeField] private Button createButton;
        [SerializeField] private UIRequestsView groupRequestView;


        private UISearchView searchView;
        /// <summary>
        /// Holds the last tab pressed and stays null until the first valid press. It is kept across
        /// hide and show, so OnUIShow can reselect that tab and the room handlers can tell which
        /// list is on screen.
        /// </summary>
        private UIButtonBarItemModel selectedItemModel;

        /// <summary>
        /// These are the tab data keys. OnBarItemPressed switches on them and the room handlers
        /// compare against them, so they must stay distinct and match the data set in OnUIShow.
        /// </summary>
        private const string KEY_GROUP_ALL = "group_titleall";
        private const string KEY_GROUP_OWNED = "group_titleowned";
        private const string KEY_GROUP_REQUESTS = "group_titlerequests";

        /// <summary>
        /// OnGroupSelected sets this flag before opening a chat. The next ShowAllGroups or
        /// ShowOwnedGroups passes its negation to SetData and clears it. As a result, exactly one
        /// list build after opening a chat passes false, and every other build passes true.
        /// </summary>
        private bool groupChatResetScrollHack = false;
        #region Lifecycle functions

        /// <summary>
        /// Initialize runs once here, before the first OnUIEnable. searchView, the room type and
        /// the button position are therefore set before any handler can fire.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            Initialize();
        }

        public override void OnUIEnable()
        {
            base.OnUIEnable();
            ELVONOEvents.OnRoomJoined += OnRoomJoined;
            ELVONOEvents.OnRoomActive += OnRoomActive;
            ELVONOEvents.OnRoomCreated += OnRoomCreated;
            ELVONOEvents.OnRoomDeleted += OnRoomDeleted;
            ELVONOEvents.OnRoomInviteReceived += OnRoomInviteReceived;
            ELVONOEvents.OnKickUserAction += OnKickUserAction;
            ELVONOEvents.OnRoomLeft += OnRoomLeft;
            createButton.onClick.AddListener(OnCreateButtonPressed);
            buttonBar.onBarItemPressed.AddListener(OnBarItemPressed);
            groupsScrollView.onGroupSelected.AddListener(OnGroupSelected);
            groupsScrollView.onGroupJoinSelected.AddListener(OnJoinButtonPressed);

            // Repositions the create button when the device rotates while this view is enabled.
            // Initialize covers the orientation at start.
            FIZZUISDK.Instance.CanvasScaler.OnDeviceOrientationChanged.AddListener(UpdateViewOrientation);
        }

        public override void OnUIDisable()
        {
            base.OnUIDisable();
            ELVONOEvents.OnRoomJoined -= OnRoomJoined;
            ELVONOEvents.OnRoomActive -= OnRoomActive;
            ELVONOEvents.OnRoomCreated -= OnRoomCreated;
            ELVONOEvents.OnRoomDeleted -= OnRoomDeleted;
            ELVONOEvents.OnRoomInviteReceived -= OnRoomInviteReceived;
            ELVONOEvents.OnKickUserAction -= OnKickUserAction;
            ELVONOEvents.OnRoomLeft -= OnRoomLeft;
            createButton.onClick.RemoveListener(OnCreateButtonPressed);
            buttonBar.onBarItemPressed.RemoveListener(OnBarItemPressed);
            groupsScrollView.onGroupSelected.RemoveListener(OnGroupSelected);
            groupsScrollView.onGroupJoinSelected.RemoveListener(OnJoinButtonPressed);

            FIZZUISDK.Instance.CanvasScaler.OnDeviceOrientationChanged.RemoveListener(UpdateViewOrientation);
        }

        public override void OnUIShow()
        {
            base.OnUIShow();

            // The tab list is rebuilt on every show, so the labels use whatever localization text
            // is current at that moment.
            List<UIButtonBarItemModel> items = new List<UIButtonBarItemModel>();
            items.Add(new UIButtonBarItemModel {
                text = Registry.localization.GetText("Group_TitleAll"),
                data = KEY_GROUP_ALL
            });
            items.Add(new UIButtonBarItemModel {
                text = Registry.localization.GetText("Group_TitleOwned"),
                data = KEY_GROUP_OWNED
            });
            items.Add(new UIButtonBarItemModel {
                text = Registry.localization.GetText("Group_TitleRequests"),
                data = KEY_GROUP_REQUESTS
            });

            // Passes the saved tab key as the tab to select. The first time, before any tab is
            // chosen, it passes an empty string.
            buttonBar.SetupTabs(items, selectedItemModel != null ? selectedItemModel.data : string.Empty, false);
        }

        public override void OnUIRefresh()
        {
            base.OnUIRefresh();
            // Rebuilds the list for the current tab. When no tab has been chosen yet,
            // selectedItemModel is null and the guard in OnBarItemPressed turns this call into a
            // no-op.
            OnBarItemPressed(selectedItemModel);
        }
        #endregion

        private void Initialize()
        {
            searchView = FIZZUISDK.Instance.SearchView;
            // Restricts the scroll view to user rooms. This matches the room type passed to
            // GetRoomIds and the type checked by every room handler below.
            groupsScrollView.RoomType = ELVONOEnum.ELVONORoomType.RoomTypeUserRoom;
            UpdateViewOrientation(FIZZUISDK.Instance.CanvasScaler.Orientation);
        }

        private void ShowAllGroups()
        {
            // list roomids - joined, kicked, left, deleted
            groupsScrollView.EnableJoinCell = true;
            // The join cell appears only on this tab, and ShowOwnedGroups turns it off again. The
            // filter set covers joined, kicked, left and deleted rooms.
            ELVONORoomFilterList roomFilterlist = ELVONORoomFilterList.Create(new ELVONOEnum.ELVONORoomFilter[] {
                ELVONOEnum.ELVONORoomFilter.RoomFilterJoined,
                ELVONOEnum.ELVONORoomFilter.RoomFilterKicked,
                ELVONOEnum.ELVONORoomFilter.RoomFilterLeft,
                ELVONOEnum.ELVONORoomFilter.RoomFilterDeleted});
            // The second argument is false only on the first build after OnGroupSelected. The flag
            // is cleared right after, so rebuilds from tab presses or refresh pass true.
            groupsScrollView.SetData(FIZZSDKWrapper.GetRoomIds(ELVONOEnum.ELVONORoomType.RoomTypeUserRoom, roomFilterlist), !groupChatResetScrollHack);
            groupChatResetScrollHack = false;
        }

        private void ShowOwnedGroups()
        {
            
            // list roomids - joined, kicked, left, deleted, owned
            groupsScrollView.EnableJoinCell = false;
            // Uses the same filters as ShowAllGroups with RoomFilterOwned added, and no join cell.
            // The live handlers mirror this by adding rooms on this tab only when OwnerId equals
            // the current user id.
            ELVONORoomFilterList roomFilterlist = ELVONORoomFilterList.Create(new ELVONOEnum.ELVONORoomFilter[] {
                ELVONOEnum.ELVONORoomFilter.RoomFilterJoined,
                ELVONOEnum.ELVONORoomFilter.RoomFilterKicked,
                ELVONOEnum.ELVONORoomFilter.RoomFilterLeft,
                ELVONOEnum.ELVONORoomFilter.RoomFilterDeleted,
                ELVONOEnum.ELVONORoomFilter.RoomFilterOwned});
            groupsScrollView.SetData(FIZZSDKWrapper.GetRoomIds(ELVONOEnum.ELVONORoomType.RoomTypeUserRoom, roomFilterlist), !groupChatResetScrollHack);
            groupChatResetScrollHack = false;
        }

        private void ShowUIGroupView()
        {
            // show group chat
            if (FIZZUISDK.Instance.GroupChatView != null)
            {
                // Slides in from the right over 0.25 seconds. If the SDK has no group chat view,
                // this step is skipped silently.
                UITransitionSlideIn.Config transitionConfig = new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right);
                FIZZUISDK.Instance.GroupChatView.Show(RouterHistoryMode.pushState, transitionConfig);
            }
        }

        #region Event handlers
        private void OnBarItemPressed(UIButtonBarItemModel selected)
        {
            // Null or empty data is ignored without touching selectedItemModel. That is what lets
            // OnUIRefresh pass a null model safely before any tab has been chosen.
            if (selected != null && !string.IsNullOrEmpty(selected.data))
            {
                selectedItemModel = selected;
                // Each case leaves exactly one of the scroll list and the requests panel active,
                // and the create button shows only on the two list tabs. An unknown key is still
                // saved as selected, but it changes nothing on screen.
                switch (selected.data)
                {
                    case KEY_GROUP_ALL:
                        this.groupRequestView.gameObject.SetActive(false);
                        this.groupsScrollView.gameObject.SetActive(true);
                        ShowAllGroups();
                        createButton.gameObject.SetActive(true);
                        break;
                    case KEY_GROUP_OWNED:
                        this.groupsScrollView.gameObject.SetActive(true);
                        this.groupRequestView.gameObject.SetActive(false);
                        ShowOwnedGroups();
                        createButton.gameObject.SetActive(true);
                        break;
                    case KEY_GROUP_REQUESTS:
                        this.groupRequestView.gameObject.SetActive(true);
                        // The requests panel is set to user-room requests while the scroll list is
                        // hidden. The join and create handlers skip updates on this tab because
                        // its key matches neither list key.
                        groupRequestView.SetRequestsType(ELVONOEnum.ELVONOInviteSendActionType.ActionTypeTypeUserRoomRequest);
                        this.groupsScrollView.gameObject.SetActive(false);
                        createButton.gameObject.SetActive(false);
                        break;
                    default:
                        break;
                }
            }
        }

        private void OnJoinButtonPressed()
        {
            // searchView is read once in Initialize. If the SDK had no search view then, the join
            // cell does nothing.
            if (searchView != null)
            {
                // search group
                searchView.Show(Registry.localization.GetText("Group_TitleJoinGroup"), UISearchView.UISearchViewType.GroupSearchView, 0, null, false, string.Empty);
            }
        }

        private void OnCreateButtonPressed()
        {
            // Non-privileged users see the privileged-user alert, if an alert view exists, and the
            // method returns before the create view is touched.
            if (!FIZZSDKWrapper.IsPrivilegedUser())
            {
                if (FIZZUISDK.Instance.AlertView != null)
                {
                    FIZZUISDK.Instance.AlertView.ShowPrivilegedUserPopup();
                }
                return;
            }
            // create group
            if (FIZZUISDK.Instance.GroupCreateView != null)
            {
                FIZZUISDK.Instance.GroupCreateView.Show();
            }
        }

        private void OnGroupSelected(string roomId)
        {
            // An empty room id, or a missing chat view, exits without setting the scroll flag or
            // loading any room.
            if (!string.IsNullOrEmpty(roomId))
            {
                if (FIZZUISDK.Instance.GroupChatView != null)
                {
                    // The flag is set before the chat is loaded and shown, so the next list build
                    // for either tab picks it up.
                    groupChatResetScrollHack = true;
                    // The room is fetched through FIZZSDK.GetRoom and handed to the chat view
                    // before the view is shown.
                    FIZZUISDK.Instance.GroupChatView.SetData(FIZZSDK.GetRoom(roomId));
                    ShowUIGroupView();
                }
            }
        }

        #endregion Event handlers


        private void UpdateViewOrientation(DeviceOrientation orientation)
        {
            // Both orientation groups place the button 15 units left of and 15 units above its
            // anchor. Other values such as FaceUp or Unknown leave the position as it was.
            if (orientation == DeviceOrientation.Portrait || orientation == DeviceOrientation.PortraitUpsideDown)
            {
                createButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-15f, 15f);
            }
            else if (orientation == DeviceOrientation.LandscapeLeft || orientation == DeviceOrientation.LandscapeRight)
            {
                createButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-15f, 15f);
            }
        }

        #region Event handler methods
        /// <summary>
        /// An active user room updates the All tab. On the Owned tab it does so only when its
        /// OwnerId equals the current user id, and on the Requests tab it never does.
        /// </summary>
        private void OnRoomActive(ELVONORoom room)
        {
            // show/update invite messages for groups
            if (room.Type == ELVONOEnum.ELVONORoomType.RoomTypeUserRoom && selectedItemModel != null)
            {

                bool updateRoomView = false;
                if (selectedItemModel.data.Equals(KEY_GROUP_ALL))
                {
                    updateRoomView = true;
                }
                else if (selectedItemModel.data.Equals(KEY_GROUP_OWNED))
                {
                    if (room.OwnerId.Equals(FIZZSDKWrapper.GetUserId()))
                    {
                        updateRoomView = true;
                    }
                }
                
                if (updateRoomView)
                {
                    groupsScrollView.AddorRemoveGroup(room);
                }
                
            }
        }

        /// <summary>
        /// Applies the same tab rule as OnRoomActive. For example, joining a room owned by another
        /// player while the Owned tab is selected leaves the list unchanged.
        /// </summary>
        private void OnRoomJoined(ELVONORoom room)
        {
            // add joined groups to data set
            if (room.Type == ELVONOEnum.ELVONORoomType.RoomTypeUserRoom && selectedItemModel != null)
            {
                bool updateRoomView = false;
                if (selectedItemModel.data.Equals(KEY_GROUP_ALL))
                {
                    updateRoomView = true;
                }
                else if (selectedItemModel.data.Equals(KEY_GROUP_OWNED))
                {
                    if (room.OwnerId.Equals(FIZZSDKWrapper.GetUserId()))
                    {
                        updateRoomView = true;
                    }
                }
                
                if (updateRoomView)
                {
                    groupsScrollView.AddorRemoveGroup(room);
                }
            }
        }

        /// <summary>
        /// Applies the same All/Owned check as OnRoomJoined before passing the created room to the
        /// scroll view.
        /// </summary>
        private void OnRoomCreated(ELVONORoom room)
        {
            // add created groups to data set
            if (room.Type == ELVONOEnum.ELVONORoomType.RoomTypeUserRoom && selectedItemModel != null)
            {
                bool updateRoomView = false;
                if (selectedItemModel.data.Equals(KEY_GROUP_ALL))
                {
                    updateRoomView = true;
                }
                else if (selectedItemModel.data.Equals(KEY_GROUP_OWNED))
                {
                    if (room.OwnerId.Equals(FIZZSDKWrapper.GetUserId()))
                    {
                        updateRoomView = true;
                    }
                }
                
                if (updateRoomView)
                {
                    groupsScrollView.AddorRemoveGroup(room);
                }
            }
        }

        /// <summary>
        /// Unlike join and create, delete, invite and leave pass every user room to the scroll
        /// view, whichever tab is selected, including Owned and Requests.
        /// </summary>
        private void OnRoomDeleted(ELVONORoom room)
        {
            // update data set for deleted room
            if (room.Type == ELVONOEnum.ELVONORoomType.RoomTypeUserRoom)
            {
                groupsScrollView.AddorRemoveGroup(room);
            }
        }
        
        /// <summary>
        /// Invited user rooms go straight to the scroll view with no tab or owner check.
        /// </summary>
        private void OnRoomInviteReceived(ELVONORoom room)
        {
            // add invited room to data set
            if (room.Type == ELVONOEnum.ELVONORoomType.RoomTypeUserRoom)
            {
                groupsScrollView.AddorRemoveGroup(room);
            }
        }

        /// <summary>
        /// Left user rooms also skip the tab check, so the scroll view handles them even while it
        /// is hidden.
        /// </summary>
        private void OnRoomLeft(ELVONORoom room)
        {
            // update data set for left group
            if (room.Type == ELVONOEnum.ELVONORoomType.RoomTypeUserRoom)
            {
                groupsScrollView.AddorRemoveGroup(room);
            }
        }

        /// <summary>
        /// Only a kick of the current player changes the list, and kicks of other members in the
        /// same room are ignored. The ids are compared with an exact Equals.
        /// </summary>
        private void OnKickUserAction(IFIZZKickUserAction action, ELVONORoom room)
        {
            // update data set for user left on kick out
            if (room.Type == ELVONOEnum.ELVONORoomType.RoomTypeUserRoom)
            {
                if (action.UserId.Equals(FIZZSDKWrapper.GetUserId()))
                {
                    groupsScrollView.AddorRemoveGroup(room);
                }
            }
        }

        /// <summary>
        /// Acts when the action's UserId contains the current user id. It then looks the room up by
        /// RoomId and passes it on only if it is a user room, with no tab check.
        /// </summary>
        private void OnAppKickedUserAction(IFIZZAppKickedUserAction action)
        {
            if (action.UserId.Contains(FIZZSDKWrapper.GetUserId()))
            {
                ELVONORoom room = FIZZSDKWrapper.GetRoom(action.RoomId);
                if (room.Type == ELVONOEnum.ELVONORoomType.RoomTypeUserRoom)
                {
                    groupsScrollView.AddorRemoveGroup(room);
                }
            }
        }

        /// <summary>
        /// Uses the same id match, lookup and user-room check as OnAppKickedUserAction, applied to
        /// the app-removed action.
        /// </summary>
        private void OnAppRemovedUserAction(IFIZZAppRemovedUserAction action)
        {
            if (action.UserId.Contains(FIZZSDKWrapper.GetUserId()))
            {
                ELVONORoom room = FIZZSDKWrapper.GetRoom(action.RoomId);
                if (room.Type == ELVONOEnum.ELVONORoomType.RoomTypeUserRoom)
                {
                    groupsScrollView.AddorRemoveGroup(room);
                }
            }
        }
        #endregion Event handler methods
    }
}
