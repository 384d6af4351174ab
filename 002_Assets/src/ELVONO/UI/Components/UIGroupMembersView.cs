/*
 * Shows the member list of one user room in a recycled custom scroll list, and acts as that list's
 * data source. SetData must run first: it fetches the room by id, and the show, refresh and event
 * paths all read it. On show or refresh, CheckRoomSettings starts the slide-out if the room is
 * deleted, left, kicked or not a user room, and LoadUI then reloads the members and redraws the
 * list. While shown, the view listens for room events, checks each one's room id, and either
 * reloads the list or closes itself. Tapping a member opens an action menu that offers kick and
 * profile choices.
 */
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.Models;
using ELVONO.UI.Components.Extentions;
using ELVONO.UI.Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// Implements ICustomScrollRectDataSource so that scrollrect pulls its rows through
    /// GetListItem, GetItemCount and GetItemType.
    /// </summary>
    public class UIGroupMembersView : UITransitableComponent, ICustomScrollRectDataSource
    {
        [SerializeField] Text title;
        [SerializeField] Image background;
        [SerializeField] Button backButton;
        [SerializeField] Button addButton;
        [SerializeField] Text membersCountText;

        [SerializeField] CustomScrollRect scrollrect;

        UISearchView searchView;

        /// <summary>
        /// Prefab template loaded once in Initialize; GetListItem clones it only when the scroll
        /// list has no recycled object to hand back.
        /// </summary>
        UIGroupMemberCellView memberCellView;

        /// <summary>
        /// Room fetched in SetData. CheckRoomSettings, LoadUI and every event handler read it
        /// without a null check, so SetData has to be called before the view is shown.
        /// </summary>
        ELVONORoom data;
        /// <summary>
        /// Starts as an empty list so GetItemCount works before the first load; LoadUI then
        /// replaces it with whatever the room's MembersList returns.
        /// </summary>
        List<ELVONOUserInRoom> membersData = null;

        protected override void Awake()
        {
            base.Awake();

            // Initialize registers this view with scrollrect, so it has to run before any LoadUI
            // call refreshes the list.
            Initialize();
            Localize();
        }

        void Start()
        {
            // applyConfig comes from the base class; UpdateConfiguration has an empty body here.
            if (applyConfig)
            {
                UpdateConfiguration();
            }
        }

        public override void OnUIEnable()
        {
            base.OnUIEnable();

            // These listeners are added on enable and removed on disable, so the button handlers
            // are not added twice across enable cycles.
            backButton.onClick.AddListener(OnBackButtonPressed);
            addButton.onClick.AddListener(OnAddButtonPressed);
        }

        public override void OnUIDisable()
        {
            base.OnUIDisable();

            backButton.onClick.RemoveListener(OnBackButtonPressed);
            addButton.onClick.RemoveListener(OnAddButtonPressed);
        }

        public override void OnUIShow()
        {
            base.OnUIShow();

            // CheckRoomSettings only starts the hide transition and does not return early, so
            // LoadUI still runs afterwards; LoadUI itself skips rooms that are not user rooms.
            CheckRoomSettings();
            LoadUI(true);

            // These fourteen subscriptions last only while the view is shown; OnUIHide removes the
            // same fourteen handlers.
            ELVONOEvents.OnMemberListUpdated += OnMemberListUpdated;
            ELVONOEvents.OnRoomDeleted += OnRoomDeleted;
            ELVONOEvents.OnKickUserAction += OnKickUserAction;
            ELVONOEvents.OnAppKickedUserAction += OnAppKickedUserAction;
            ELVONOEvents.OnJoinRoomAction += OnJoinRoomAction;
            ELVONOEvents.OnJoinRoomRequestAction += OnJoinRoomRequestAction;
            ELVONOEvents.OnLeaveRoomAction += OnLeaveRoomAction;
            ELVONOEvents.OnRoomLeft += OnRoomLeft;
            ELVONOEvents.OnAppRemovedUserAction += OnAppRemovedUserAction;
            ELVONOEvents.OnRoomInviteAction += OnRoomInviteAction;
            ELVONOEvents.OnCancelRoomInviteAction += OnCancelRoomInviteAction;
            ELVONOEvents.OnAdminRejectedRequestAction += OnAdminRejectedRequestAction;
            ELVONOEvents.OnUserCanceledRequestAction += OnUserCanceledRequestAction;
            ELVONOEvents.OnUserRejectedInviteAction += OnUserRejectedInviteAction;
        }

        public override void OnUIHide()
        {
            base.OnUIHide();

            ELVONOEvents.OnMemberListUpdated -= OnMemberListUpdated;
            ELVONOEvents.OnRoomDeleted -= OnRoomDeleted;
            ELVONOEvents.OnKickUserAction -= OnKickUserAction;
            ELVONOEvents.OnAppKickedUserAction -= OnAppKickedUserAction;
            ELVONOEvents.OnJoinRoomAction -= OnJoinRoomAction;
            ELVONOEvents.OnJoinRoomRequestAction -= OnJoinRoomRequestAction;
            ELVONOEvents.OnLeaveRoomAction -= OnLeaveRoomAction;
            ELVONOEvents.OnRoomLeft -= OnRoomLeft;
            ELVONOEvents.OnAppRemovedUserAction -= OnAppRemovedUserAction;
            ELVONOEvents.OnRoomInviteAction -= OnRoomInviteAction;
            ELVONOEvents.OnCancelRoomInviteAction -= OnCancelRoomInviteAction;
            ELVONOEvents.OnAdminRejectedRequestAction -= OnAdminRejectedRequestAction;
            ELVONOEvents.OnUserCanceledRequestAction -= OnUserCanceledRequestAction;
            ELVONOEvents.OnUserRejectedInviteAction -= OnUserRejectedInviteAction;
        }

        public override void OnUIRefresh()
        {
            base.OnUIRefresh();

            CheckRoomSettings();
            // Refresh repeats the show-time check and reload, and it also resets the scroll
            // position.
            LoadUI(true);
        }

        public void UpdateConfiguration()
        {

        }

        public void SetData(ELVONORoom room, string title)
        {
            // Only the RoomId of the passed room is used; the stored room is the one
            // FIZZSDKWrapper.GetRoom returns for that id.
            this.title.text = title;
            data = FIZZSDKWrapper.GetRoom(room.RoomId);
        }

        //Private Methods
        void Initialize()
        {
            FIZZUISDK.Instance.CanvasScaler.ApplySafeArea(gameObject.GetComponent<RectTransform>());
            membersData = new List<ELVONOUserInRoom>();

            memberCellView = Utils.LoadPrefabs<UIGroupMemberCellView>("Widgets/Groups/GroupMemberCellView");
            searchView = FIZZUISDK.Instance.SearchView;
            // Registers this object as the data source, which must happen before RefreshContent or
            // GoToScrollItem are called.
            scrollrect.Initialize(this);
        }

        void Localize()
        {

        }

        /// <summary>
        /// Event handlers call this without resetScroll so the user keeps their place; only show
        /// and refresh jump back to the top. For a room that is not a user room it returns at once,
        /// and the previous list stays as it was.
        /// </summary>
        void LoadUI(bool resetScroll = false)
        {
            if (data.Type != ELVONOEnum.ELVONORoomType.RoomTypeUserRoom)
            {
                return;
            }

            // Only a joined owner sees the add button; OnAddButtonPressed repeats no owner check.
            addButton.gameObject.SetActive(IsUserRoomOwner());

            membersData = data.MembersList;
            scrollrect.RefreshContent();

            // Jumping to item 0 is skipped for an empty list, where no item 0 exists.
            if (resetScroll && membersData.Count > 0)
            {
                scrollrect.GoToScrollItem(0);
            }
        }

        bool IsUserRoomOwner()
        {
            // Both checks must pass: an owner who has left or been kicked fails the status check
            // and is not treated as owner.
            bool isRoomOwner = data.OwnerId.Equals(FIZZSDKWrapper.GetUserId());
            bool userStatusIsJoined = data.UserStatus == ELVONOEnum.ELVONORoomUserStatus.RoomUserStatusJoined;
            return isRoomOwner && userStatusIsJoined;
        }

        void OnBackButtonPressed()
        {
            // Slides out to the right over 0.25 seconds; the close paths for deleted, left and
            // kicked rooms reuse this method.
            UITransitionSlideOut.Config config = new UITransitionSlideOut.Config(0.25f, UITransitionSlide.SlideDirection.right);
            Hide(config);
        }

        void OnAddButtonPressed()
        {
            // This counts every entry in membersData, whatever each entry's UserStatus. For
            // example, with UserLimit 50 and 50 entries the toast is shown and the search view
            // does not open.
            int memberCount = membersData.Count;

            // Disable adding new members if already reach the limit
            if (memberCount >= data.UserLimit)
            {
                string errorMsg = Registry.localization.GetText("Group_MaxMemberLimitReached");
                FIZZUISDK.Instance.ToastView.Show(errorMsg);
                return;
            }

            if (searchView != null)
            {
                // Opens the search view in group-invite mode, with the room name as the title and
                // the room id as the invite target.
                searchView.Show(data.Name, UISearchView.UISearchViewType.UserSearchGroupInviteView, 0, null, false, data.RoomId);
            }
        }

        void CheckRoomSettings()
        {
            // Any one of these conditions closes the view: the room is deleted, the current user
            // has left or been kicked, or the room is not a user room.
            if (data.IsDeleted
                || data.UserStatus == ELVONOEnum.ELVONORoomUserStatus.RoomUserStatusLeft
                || data.UserStatus == ELVONOEnum.ELVONORoomUserStatus.RoomUserStatusKicked
                || data.Type != ELVONOEnum.ELVONORoomType.RoomTypeUserRoom)
            {
                OnBackButtonPressed();
            }
        }

        void OnGroupMemberCellPressed(int index, ELVONOUserProfile userProfile)
        {
            // The index looks up the entry in membersData; the lambda below captures this entry,
            // so the chosen action applies to the tapped user even if the list reloads before the
            // choice is made.
            ELVONOUserInRoom user = membersData[index];

            List<UIActionMenuItemModel> actions = new List<UIActionMenuItemModel>();

            // Kick is offered only when the viewer is a joined owner, the target is someone else,
            // and the target is still joined.
            if (IsUserRoomOwner()
                && !user.ProfileId.Equals(FIZZSDKWrapper.GetUserId())
                && user.UserStatus == ELVONOEnum.ELVONORoomUserStatus.RoomUserStatusJoined)
            {
                actions.Add(new UIActionMenuItemModel()
                {
                    id = "MemberAction_Kick",
                    text = Registry.localization.GetText("MemberAction_Kick")
                });
            }

            // Profile is offered for everyone except the viewer. Tapping one's own row therefore
            // builds no actions, and no menu opens.
            if (!user.ProfileId.Equals(FIZZSDKWrapper.GetUserId()))
            {
                actions.Add(new UIActionMenuItemModel()
                {
                    id = "MemberAction_Profile",
                    text = Registry.localization.GetText("Profile")
                });
            }

            // With no profile, the menu title falls back to an empty nick.
            string userNick = userProfile == null ? string.Empty : userProfile.Nick;

            if (actions.Count > 0 && FIZZUISDK.Instance.ActionMenu != null)
            {
                FIZZUISDK.Instance.ActionMenu.Show(userNick, actions, (UIActionMenuItemModel action) =>
                {
                    if (action.id.Equals("MemberAction_Kick"))
                    {
                        // Only sends the request; the list changes later, when OnKickUserAction
                        // arrives for this room.
                        FIZZSDKWrapper.KickUserRequest(user.ProfileId, data.RoomId);
                    }
                    else if (action.id.Equals("MemberAction_Profile"))
                    {
                        if (FIZZUISDK.Instance.ProfileView != null)
                        {
                            FIZZUISDK.Instance.ProfileView.ShowProfile(user.ProfileId);
                        }
                    }
                });
            }
        }

        //Protocols
        #region [ELVONO Scroll List based on type id delegate functions]
        public GameObject GetListItem(int index, int itemType, GameObject obj)
        {
            // A null obj means there is no recycled row, so a fresh copy of the prefab is made.
            if (obj == null)
            {
                obj = Instantiate<GameObject>(memberCellView.gameObject);
            }

            UIGroupMemberCellView cell = obj.GetComponent<UIGroupMemberCellView>();
            // The handler, data and row number are set on every call, because a recycled object
            // may still hold an earlier row's values.
            cell.onCellPressed = OnGroupMemberCellPressed;
            cell.SetData(membersData[index]);
            cell.rowNumber = index;

            return obj;
        }

        public int GetItemCount()
        {
            return membersData.Count;
        }

        public int GetItemType(int index)
        {
            // Every row uses the same cell prefab, so the type is always 0.
            return 0;
        }
        #endregion

        //Delegates
        void OnMemberListUpdated(ELVONORoom room)
        {
            // Each handler below ignores events for other rooms, and it reloads without resetting
            // the scroll position.
            if (room.RoomId.Equals(data.RoomId))
            {
                LoadUI();
            }
        }

        void OnRoomInviteAction(IFIZZRoomInviteAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                LoadUI();
            }
        }

        void OnCancelRoomInviteAction(IFIZZCancelRoomInviteAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                LoadUI();
            }
        }

        void OnAdminRejectedRequestAction(IFIZZAdminRejectedRequestAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                LoadUI();
            }
        }

        void OnUserCanceledRequestAction(IFIZZUserCanceledRequestAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                LoadUI();
            }
        }

        void OnUserRejectedInviteAction(IFIZZUserRejectedInviteAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                LoadUI();
            }
        }

        void OnAppKickedUserAction(IFIZZAppKickedUserAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                LoadUI();
            }
        }

        void OnJoinRoomAction(IFIZZJoinRoomAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                LoadUI();
            }
        }

        void OnJoinRoomRequestAction(IFIZZJoinRequestAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                LoadUI();
            }
        }

        void OnAppRemovedUserAction(IFIZZAppRemovedUserAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                LoadUI();
            }
        }

        void OnKickUserAction(IFIZZKickUserAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                // If the current user was the one kicked, the view closes; any other kick only
                // reloads the list.
                if (action.KickedUserId.Equals(FIZZSDKWrapper.GetUserId()))
                {
                    OnBackButtonPressed();
                }
                else
                {
                    LoadUI();
                }
            }
        }

        void OnLeaveRoomAction(IFIZZLeaveRoomAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                // The current user's own departure does not reload the list here; OnRoomLeft
                // closes the view for a matching room.
                if (!action.LeftUserId.Equals(FIZZSDKWrapper.GetUserId()))
                {
                    LoadUI();
                }
            }
        }

        void OnRoomLeft(ELVONORoom room)
        {
            if (room.RoomId.Equals(data.RoomId))
            {
                OnBackButtonPressed();
            }
        }

        void OnRoomDeleted(ELVONORoom room)
        {
            if (room.RoomId.Equals(data.RoomId))
            {
                // A deleted room closes the view, the same way as leaving the room.
                OnBackButtonPressed();
            }
        }
    }
}
