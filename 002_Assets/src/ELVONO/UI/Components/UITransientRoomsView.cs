/*
 * Lists transient rooms in a group scroll view that has a join cell, and opens the group chat for
 * a tapped room. While shown, the view listens to room events and passes each transient-room
 * change to the scroll view's AddorRemoveGroup. These event subscriptions are added in OnUIShow
 * and removed in OnUIHide, while button and scroll view listeners follow enable and disable. The
 * join cell opens an input dialog whose text is sent as a join request. actionInProcess blocks a
 * second dialog and the back button until that request answers.
 */
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.Requests;
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UITransientRoomsView : UITransitableComponent
    {
        [SerializeField]
        private Text titleLabel;

        [SerializeField]
        private Button backButton;

        [SerializeField]
        private UIGroupsScrollView groupsScrollView;

        /// <summary>
        /// True from sending a join request until its callback runs, and reset to false on every
        /// show.
        /// </summary>
        private bool actionInProcess;
        /// <summary>
        /// Set when a group chat is opened from this list. The next show or refresh passes false
        /// once as SetData's second argument and then clears the flag, so returning from a chat is
        /// handled differently from a plain show.
        /// </summary>
        private bool groupChatResetScrollHack;


        protected override void Awake()
        {
            base.Awake();

            Initialize();
        }

        // UITComponent Methods
        public override void OnUIEnable()
        {
            base.OnUIEnable();

            backButton.onClick.AddListener(HandleBackButton);

            groupsScrollView.onGroupJoinSelected.AddListener(HandleGroupJoinSelected);
            groupsScrollView.onGroupSelected.AddListener(HandleGroupSelected);
        }

        public override void OnUIDisable()
        {
            base.OnUIDisable();

            backButton.onClick.RemoveListener(HandleBackButton);

            groupsScrollView.onGroupJoinSelected.RemoveListener(HandleGroupJoinSelected);
            groupsScrollView.onGroupSelected.RemoveListener(HandleGroupSelected);
        }


        // UIView Methods
        public override void OnUIShow()
        {
            base.OnUIShow();

            ELVONOEvents.OnRoomJoined += OnRoomJoined;
            ELVONOEvents.OnRoomActive += OnRoomActive;
            ELVONOEvents.OnRoomCreated += OnRoomCreated;
            ELVONOEvents.OnRoomDeleted += OnRoomDeleted;
            ELVONOEvents.OnKickUserAction += OnKickUserAction;
            ELVONOEvents.OnRoomLeft += OnRoomLeft;


            // Setting up view
            groupsScrollView.SetData(
                FIZZSDKWrapper.GetRoomIds(ELVONORoomType.RoomTypeTransientRoom, ELVONORoomFilterList.Create()),
                !groupChatResetScrollHack);
            groupChatResetScrollHack = false;
            actionInProcess = false;
        }

        public override void OnUIHide()
        {
            base.OnUIHide();

            ELVONOEvents.OnRoomJoined -= OnRoomJoined;
            ELVONOEvents.OnRoomActive -= OnRoomActive;
            ELVONOEvents.OnRoomCreated -= OnRoomCreated;
            ELVONOEvents.OnRoomDeleted -= OnRoomDeleted;
            ELVONOEvents.OnKickUserAction -= OnKickUserAction;
            ELVONOEvents.OnRoomLeft -= OnRoomLeft;
        }

        public override void OnUIRefresh()
        {
            base.OnUIRefresh();

            groupsScrollView.SetData(
                FIZZSDKWrapper.GetRoomIds(ELVONORoomType.RoomTypeTransientRoom, ELVONORoomFilterList.Create()),
                !groupChatResetScrollHack);
            groupChatResetScrollHack = false;
        }

        public override void OnUITransitionComplete()
        {
            base.OnUITransitionComplete();
        }

        // Private Methods
        private void Initialize()
        {
            FIZZUISDK.Instance.CanvasScaler.ApplySafeArea(gameObject.GetComponent<RectTransform>());

            // Setting Group Scrollview
            groupsScrollView.EnableJoinCell = true;
            // The join cell and room type are set once here in Awake, before OnUIShow first calls
            // SetData.
            groupsScrollView.RoomType = ELVONORoomType.RoomTypeTransientRoom;

            // Setting Text
            titleLabel.text = Registry.localization.GetText("TransientRoom_Title");
        }

        private void ShowJoinTransientRoomDialog()
        {
            if (actionInProcess)
                return;

            string okBtnText = Registry.localization.GetText("General_Ok");
            string cancelBtnText = Registry.localization.GetText("General_Cancel");
            string title = Registry.localization.GetText("TransientRoom_DialogTitle");
            string message = Registry.localization.GetText("TransientRoom_DialogMessage");

            // Without an alert view, tapping the join cell does nothing.
            if (FIZZUISDK.Instance.AlertView != null)
            {
                FIZZUISDK.Instance.AlertView.InputPopup(title, message, false, cancelBtnText, okBtnText,
                    (text, buttonIndex) =>
                    {
                        // Only button index 1 starts a join; any other index closes the dialog
                        // with no request. The entered text is passed as the room id exactly as
                        // typed.
                        if (buttonIndex == 1)
                        {
                            JoinTransientRoom(text);
                        }
                    });
            }
        }

        // Actions
        private void JoinTransientRoom(string roomId)
        {
            actionInProcess = true;
            FIZZSDKWrapper.CreateJoinTransientRoomRequest(
                roomId,
                delegate(IFIZZJoinRoomRequest req, ELVONOError ack) { actionInProcess = false; });
        }

        // UI Event Handlers
        private void HandleBackButton()
        {
            if (actionInProcess)
                return;

            // Slide Right
            UITransitionSlideOut.Config config =
                new UITransitionSlideOut.Config(0.25f, UITransitionSlide.SlideDirection.right);
            Hide(config);
        }

        private void HandleGroupSelected(string roomId)
        {
            // An empty id, or a missing group chat view, makes the tap do nothing.
            if (!string.IsNullOrEmpty(roomId) && FIZZUISDK.Instance.GroupChatView != null)
            {
                groupChatResetScrollHack = true;
                UITransitionSlideIn.Config config =
                    new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right);
                // Data is set on the chat view before Show, so it opens on the chosen room.
                FIZZUISDK.Instance.GroupChatView.SetData(FIZZSDKWrapper.GetRoom(roomId));
                FIZZUISDK.Instance.GroupChatView.Show(RouterHistoryMode.pushState, config);
            }
        }

        private void HandleGroupJoinSelected()
        {
            ShowJoinTransientRoomDialog();
        }

        // ELVONOEvents Handler
        private void OnRoomActive(ELVONORoom room)
        {
            // Each room event is filtered to transient rooms. The same AddorRemoveGroup call
            // serves activation, joins, creations, deletions and leaves, so the scroll view
            // decides whether the room is added or removed.
            if (room.Type == ELVONORoomType.RoomTypeTransientRoom)
            {
                groupsScrollView.AddorRemoveGroup(room);
            }
        }

        private void OnRoomJoined(ELVONORoom room)
        {
            if (room.Type == ELVONORoomType.RoomTypeTransientRoom)
            {
                groupsScrollView.AddorRemoveGroup(room);
            }
        }

        private void OnRoomCreated(ELVONORoom room)
        {
            if (room.Type == ELVONORoomType.RoomTypeTransientRoom)
            {
                groupsScrollView.AddorRemoveGroup(room);
            }
        }

        private void OnRoomDeleted(ELVONORoom room)
        {
            if (room.Type == ELVONORoomType.RoomTypeTransientRoom)
            {
                groupsScrollView.AddorRemoveGroup(room);
            }
        }

        private void OnRoomLeft(ELVONORoom room)
        {
            if (room.Type == ELVONORoomType.RoomTypeTransientRoom)
            {
                groupsScrollView.AddorRemoveGroup(room);
            }
        }

        private void OnKickUserAction(IFIZZKickUserAction action, ELVONORoom room)
        {
            // A kick changes the list only when the kicked user is the current user. Kicks of
            // other users leave it as it is.
            if (room.Type == ELVONORoomType.RoomTypeTransientRoom &&
                action.UserId.Equals(FIZZSDKWrapper.GetUserId()))
            {
                groupsScrollView.AddorRemoveGroup(room);
            }
        }

        private void OnAppKickedUserAction(IFIZZAppKickedUserAction action)
        {
            // Works like OnKickUserAction, but the action carries only a room id, so the room is
            // fetched before its type is checked.
            if (action.UserId.Equals(FIZZSDKWrapper.GetUserId()))
            {
                ELVONORoom room = FIZZSDKWrapper.GetRoom(action.RoomId);
                if (room.Type == ELVONORoomType.RoomTypeTransientRoom)
                {
                    groupsScrollView.AddorRemoveGroup(room);
                }
            }
        }

        private void OnAppRemovedUserAction(IFIZZAppRemovedUserAction action)
        {
            // Same check as OnAppKickedUserAction, applied to a removal by the app.
            if (action.UserId.Equals(FIZZSDKWrapper.GetUserId()))
            {
                ELVONORoom room = FIZZSDKWrapper.GetRoom(action.RoomId);
                if (room.Type == ELVONORoomType.RoomTypeTransientRoom)
                {
                    groupsScrollView.AddorRemoveGroup(room);
                }
            }
        }
    }
}
