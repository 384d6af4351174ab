/*
 * Shows and edits the settings of one group room: its avatar, name, privacy type and user limit,
 * plus buttons for the member list, join requests, password, leaving and deleting. SetData must be
 * called before the view is enabled, because OnUIEnable, OnUIShow and OnUIRefresh re-fetch the
 * room through FIZZSDKWrapper.GetRoom(data.RoomId). LoadUI then fills the widgets, and only an
 * owner who has also joined gets editable controls. Each edit is checked locally and then sent as
 * a request to FIZZSDKWrapper, while isActionInProcess blocks further edits until an error
 * callback or the matching ELVONOEvents update clears it. The same global events keep the member
 * count current and close the screen when the room is deleted, left or the user is kicked.
 */
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.Requests;
using ELVONO.UI.Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// Screen component whose visibility and transitions come from UITransitableComponent; its
    /// subscriptions live only between OnUIEnable and OnUIDisable.
    /// </summary>
    public class UIGroupSettingsView : UITransitableComponent
    {
        #region SERIALIZED FIELDS
        [SerializeField] private Image backgroundImage;
        [SerializeField] private Image headerBackgroundImage;
        [SerializeField] private Text titleLabel;
        [SerializeField] private Button backButton;
        [SerializeField] private UIAvatar avatar;
        [SerializeField] private Button changeAvatarButton;
        /// <summary>
        /// Scrolled back to the top on every LoadUI.
        /// </summary>
        [SerializeField] private ScrollRect detailsContainer;

        [SerializeField] private UIUpdateSettingsInput nameSettingsInput;
        /// <summary>
        /// Dropdown whose index 0 to 3 stands for Public, PrivateClosed, PrivateInviteOnly and
        /// Secret, in the order LoadTypeOptions adds them.
        /// </summary>
        [SerializeField] private Dropdown typeSettingsInput;
        /// <summary>
        /// LoadUI caps this input at 3 characters, so at most 999 can be typed; the real range is
        /// checked in OnUpdateLimit.
        /// </summary>
        [SerializeField] private UIUpdateSettingsInput limitSettingsInput;

        [SerializeField] private Button passwordButton;
        [SerializeField] private Button requestButton;
        [SerializeField] private Button membersButton;
        /// <summary>
        /// Shows data.MembersList.Count and is refreshed by the room event handlers.
        /// </summary>
        [SerializeField] private Text membersCountText;

        [SerializeField] private Button leaveButton;
        [SerializeField] private Button deleteButton;
        [SerializeField] private Text userLimitLabel;
        #endregion

        #region PRIVATE PROPERTIES
        /// <summary>
        /// Picker shared through FIZZUISDK.Instance; this view listens to it only between
        /// OnChangeAvatarPressed and the picker's close event.
        /// </summary>
        private UIAvatarSelectionView avatarSelectionView;
        /// <summary>
        /// Current room snapshot, replaced by GetRoom on enable, show and refresh, and by the
        /// updated room passed to the settings-update events.
        /// </summary>
        private ELVONORoom data;
        /// <summary>
        /// The order of these labels is the dropdown index, which must match
        /// GetRoomTypeForCurrentSetting and the switch in OnTypeChange.
        /// </summary>
        private List<string> roomTypeOptions = new List<string>();
        /// <summary>
        /// Set when a name, type, limit, leave or delete request is sent; cleared by that request's
        /// error callback, by the matching update event for name, limit and type, or by ResetUI.
        /// While it is set, edits and navigation buttons are ignored.
        /// </summary>
        private bool isActionInProcess = false;

        /// <summary>
        /// Name bounds are counted after trimming, in both the input and OnUpdateName.
        /// </summary>
        private const int NAME_MIN_LENGTH = 3;
        private const int NAME_MAX_LENGTH = 20;
        #endregion

        #region LIFE-CYCLE METHODS
        /// <summary>
        /// Initialize runs once per component lifetime, so the static labels and the name limits
        /// are set only here.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            Initialize();
        }

        /// <summary>
        /// Each listener added here is removed in OnUIDisable; keeping the two lists in step
        /// prevents duplicate handlers and calls into a disabled view.
        /// </summary>
        public override void OnUIEnable()
        {
            base.OnUIEnable();
            backButton.onClick.AddListener(OnBackButtonPressed);
            changeAvatarButton.onClick.AddListener(OnChangeAvatarPressed);
            nameSettingsInput.onSettingsUpdate.AddListener(OnUpdateName);
            typeSettingsInput.onValueChanged.AddListener(OnTypeChange);
            limitSettingsInput.onSettingsUpdate.AddListener(OnUpdateLimit);
            requestButton.onClick.AddListener(OnRequestsButtonPressed);
            membersButton.onClick.AddListener(OnMembersButtonPressed);
            passwordButton.onClick.AddListener(OnPasswordButtonPressed);
            leaveButton.onClick.AddListener(OnLeaveButtonPressed);
            deleteButton.onClick.AddListener(OnDeleteButtonPressed);

            ELVONOEvents.OnRoomLeft += OnRoomLeft;
            ELVONOEvents.OnRoomDeleted += OnRoomDeleted;
            ELVONOEvents.OnKickUserAction += OnKickUserAction;
            ELVONOEvents.OnLeaveRoomAction += OnLeaveRoomAction;
            ELVONOEvents.OnMemberListUpdated += OnMemberListUpdated;
            ELVONOEvents.OnAppKickedUserAction += OnAppKickedUserAction;
            ELVONOEvents.OnJoinRoomAction += OnJoinRoomAction;
            ELVONOEvents.OnJoinRoomRequestAction += OnJoinRoomRequestAction;
            ELVONOEvents.OnAppRemovedUserAction += OnAppRemovedUserAction;
            ELVONOEvents.OnRoomInviteAction += OnRoomInviteAction;
            ELVONOEvents.OnCancelRoomInviteAction += OnCancelRoomInviteAction;
            ELVONOEvents.OnAdminRejectedRequestAction += OnAdminRejectedRequestAction;
            ELVONOEvents.OnUserCanceledRequestAction += OnUserCanceledRequestAction;
            ELVONOEvents.OnUserRejectedInviteAction += OnUserRejectedInviteAction;
            ELVONOEvents.OnUpdateRoomAvatarAction += OnUpdateRoomAvatarAction;
            ELVONOEvents.OnUpdateRoomLimitAction += OnUpdateRoomLimitAction;
            ELVONOEvents.OnUpdateRoomNameAction += OnUpdateRoomNameAction;
            ELVONOEvents.OnUpdateRoomPasswordAction += OnUpdateRoomPasswordAction;
            ELVONOEvents.OnUpdateRoomSettingsAction += OnUpdateRoomSettingsAction;

            // Re-reads the room by id so later handlers compare against fresh data; this throws if
            // SetData was never called.
            data = FIZZSDKWrapper.GetRoom(data.RoomId);
        }

        /// <summary>
        /// Mirror of OnUIEnable, removing exactly the same listeners and event handlers.
        /// </summary>
        public override void OnUIDisable()
        {
            base.OnUIDisable();
            backButton.onClick.RemoveListener(OnBackButtonPressed);
            changeAvatarButton.onClick.RemoveListener(OnChangeAvatarPressed);
            nameSettingsInput.onSettingsUpdate.RemoveListener(OnUpdateName);
            typeSettingsInput.onValueChanged.RemoveListener(OnTypeChange);
            limitSettingsInput.onSettingsUpdate.RemoveListener(OnUpdateLimit);
            requestButton.onClick.RemoveListener(OnRequestsButtonPressed);
            membersButton.onClick.RemoveListener(OnMembersButtonPressed);
            passwordButton.onClick.RemoveListener(OnPasswordButtonPressed);
            leaveButton.onClick.RemoveListener(OnLeaveButtonPressed);
            deleteButton.onClick.RemoveListener(OnDeleteButtonPressed);

            ELVONOEvents.OnRoomLeft -= OnRoomLeft;
            ELVONOEvents.OnRoomDeleted -= OnRoomDeleted;
            ELVONOEvents.OnKickUserAction -= OnKickUserAction;
            ELVONOEvents.OnLeaveRoomAction -= OnLeaveRoomAction;
            ELVONOEvents.OnMemberListUpdated -= OnMemberListUpdated;
            ELVONOEvents.OnAppKickedUserAction -= OnAppKickedUserAction;
            ELVONOEvents.OnJoinRoomAction -= OnJoinRoomAction;
            ELVONOEvents.OnJoinRoomRequestAction -= OnJoinRoomRequestAction;
            ELVONOEvents.OnAppRemovedUserAction -= OnAppRemovedUserAction;
            ELVONOEvents.OnRoomInviteAction -= OnRoomInviteAction;
            ELVONOEvents.OnCancelRoomInviteAction -= OnCancelRoomInviteAction;
            ELVONOEvents.OnAdminRejectedRequestAction -= OnAdminRejectedRequestAction;
            ELVONOEvents.OnUserCanceledRequestAction -= OnUserCanceledRequestAction;
            ELVONOEvents.OnUserRejectedInviteAction -= OnUserRejectedInviteAction;
            ELVONOEvents.OnUpdateRoomAvatarAction -= OnUpdateRoomAvatarAction;
            ELVONOEvents.OnUpdateRoomLimitAction -= OnUpdateRoomLimitAction;
            ELVONOEvents.OnUpdateRoomNameAction -= OnUpdateRoomNameAction;
            ELVONOEvents.OnUpdateRoomPasswordAction -= OnUpdateRoomPasswordAction;
            ELVONOEvents.OnUpdateRoomSettingsAction -= OnUpdateRoomSettingsAction;
        }

        /// <summary>
        /// The room is re-read before LoadUI, and CheckRoomSettings runs last, so a room deleted or
        /// left while the screen was away is filled in once and then closed at once.
        /// </summary>
        public override void OnUIShow()
        {
            base.OnUIShow();

            data = FIZZSDKWrapper.GetRoom(data.RoomId);

            LoadUI();

            CheckRoomSettings();
        }

        /// <summary>
        /// Clearing the inputs and the guard on hide means the next show starts with no stale error
        /// text or blocked actions.
        /// </summary>
        public override void OnUIHide()
        {
            base.OnUIHide();
            ResetUI();
        }

        /// <summary>
        /// ResetUI runs before LoadUI so the dropdown options and input states are rebuilt from
        /// scratch rather than added twice.
        /// </summary>
        public override void OnUIRefresh()
        {
            base.OnUIRefresh();

            data = FIZZSDKWrapper.GetRoom(data.RoomId);
            ResetUI();
            LoadUI();

            CheckRoomSettings();
        }
        #endregion

        #region PUBLIC METHODS
        /// <summary>
        /// Only stores the room; the widgets are filled on the next show or refresh.
        /// </summary>
        public void SetData(ELVONORoom room)
        {
            this.data = room;
        }
        #endregion

        #region PRIVATE METHODS
        private void Initialize()
        {
            // Fits this screen's RectTransform into the device safe area through the shared canvas
            // scaler.
            FIZZUISDK.Instance.CanvasScaler.ApplySafeArea(gameObject.GetComponent<RectTransform>());
            avatarSelectionView = FIZZUISDK.Instance.AvatarSelectionView;

            titleLabel.text = Registry.localization.GetText("Group_TitleSettings");
            leaveButton.GetComponentInChildren<Text>().text = Registry.localization.GetText("Group_LeaveGroup");
            deleteButton.GetComponentInChildren<Text>().text = Registry.localization.GetText("Group_DeleteGroup");
            requestButton.GetComponentInChildren<Text>().text = Registry.localization.GetText("GroupSettings_Requests");
            userLimitLabel.text = Registry.localization.GetText("GroupSettings_UserLimit");

            // Passes the same 3 to 20 bounds that OnUpdateName enforces on submit.
            nameSettingsInput.SetCharacterLimit(NAME_MIN_LENGTH, NAME_MAX_LENGTH);
        }

        /// <summary>
        /// Fills every widget from data; it is called from OnUIShow and OnUIRefresh after data has
        /// been re-fetched.
        /// </summary>
        private void LoadUI()
        {
            // A value of 1 on verticalNormalizedPosition is the top of a ScrollRect.
            detailsContainer.verticalNormalizedPosition = 1;

            bool isOwner = IsUserRoomOwner();
            changeAvatarButton.gameObject.SetActive(isOwner);

            nameSettingsInput.IsInteractable = isOwner;
            typeSettingsInput.interactable = isOwner;
            limitSettingsInput.IsInteractable = isOwner;
            requestButton.gameObject.SetActive(isOwner);
            // SetupDeleteLeaveButtons, called just below, sets the leave button's visibility again
            // from the membership status as well.
            leaveButton.gameObject.SetActive(!isOwner);

            membersCountText.text = data.MembersList.Count.ToString();

            // Three digits is enough for any limit up to 999.
            limitSettingsInput.InputField.characterLimit = 3;

            SetupDeleteLeaveButtons();

            // Both invite-only variants count, so the owner can reach the password screen whether
            // or not a password is already set.
            bool isInviteOnly = data.RoomSettings == ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly ||
                data.RoomSettings == ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword;
            passwordButton.gameObject.SetActive(isOwner && isInviteOnly);

            // Loads a null avatar first and then the room's avatar, with a different last
            // argument.
            avatar.LoadAvatar(null, false, false);
            avatar.LoadAvatar(data.Avatar, false, true);

            nameSettingsInput.SetText(data.Name);
            limitSettingsInput.SetText(data.UserLimit.ToString());
            // Runs last because it reads data.RoomSettings to select the dropdown entry.
            LoadTypeOptions();
        }

        /// <summary>
        /// Restores placeholders, clears input state and empties the dropdown; LoadTypeOptions
        /// refills it.
        /// </summary>
        private void ResetUI()
        {
            nameSettingsInput.SetPlaceHolderText(Registry.localization.GetText("Group_EnterName"));
            nameSettingsInput.Reset();
            typeSettingsInput.ClearOptions();
            limitSettingsInput.SetPlaceHolderText(Registry.localization.GetText("Group_EnterLimit"));
            limitSettingsInput.Reset();

            // Any request still in flight no longer blocks input once the screen is hidden or
            // refreshed.
            isActionInProcess = false;
        }

        /// <summary>
        /// Rebuilds the four localized options and selects the one for the current privacy setting.
        /// </summary>
        private void LoadTypeOptions()
        {
            roomTypeOptions.Clear();
            roomTypeOptions.Add(Registry.localization.GetText("Group_TypePublic"));
            roomTypeOptions.Add(Registry.localization.GetText("Group_TypePrivateClosed"));
            roomTypeOptions.Add(Registry.localization.GetText("Group_TypePrivateInvite"));
            roomTypeOptions.Add(Registry.localization.GetText("Group_TypeSecret"));

            typeSettingsInput.ClearOptions();
            typeSettingsInput.AddOptions(roomTypeOptions);

            int roomType = GetRoomTypeForCurrentSetting(data.RoomSettings);
            // In Unity's Dropdown, assigning value raises onValueChanged when the index changes,
            // so OnTypeChange can run here. It sends nothing because the index maps back to
            // data.RoomSettings, or it returns at the invite-only password case.
            typeSettingsInput.value = roomType;
            // Sets the caption directly from the same index so the shown text matches the room's
            // setting.
            typeSettingsInput.captionText.text = roomTypeOptions[GetRoomTypeForCurrentSetting(data.RoomSettings)];
        }

        /// <summary>
        /// Shows delete to a joined owner and leave to a joined non-owner, and hides both when the
        /// user has not joined or the room is deleted.
        /// </summary>
        private void SetupDeleteLeaveButtons()
        {
            if (data.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined &&
                !data.IsDeleted)
            {
                //user belongs to the room
                if (IsUserRoomOwner())
                {
                    //User belongs to the room and is the owner
                    leaveButton.gameObject.SetActive(false);
                    deleteButton.gameObject.SetActive(true);
                }
                else
                {
                    //User belongs to the room and is not the owner
                    leaveButton.gameObject.SetActive(true);
                    deleteButton.gameObject.SetActive(false);
                }
            }
            else
            {
                //Room either does not belongs to this user or is deleted
                leaveButton.gameObject.SetActive(false);
                deleteButton.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Ownership counts only while the user has also joined. For example, an owner whose status
        /// is Left gets false, so every edit control is locked.
        /// </summary>
        private bool IsUserRoomOwner()
        {
            // Compares the room's OwnerId with the signed-in user id from the SDK wrapper.
            bool roomOwner = data.OwnerId.Equals(FIZZSDKWrapper.GetUserId());
            bool joinedRoom = data.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined;
            return roomOwner && joinedRoom;
        }

        /// <summary>
        /// Attaches the picker's selected, closed and updated events to this view; paired with
        /// RemoveAvatarEvents.
        /// </summary>
        private void RegisterAvatarEvents()
        {
            if (avatarSelectionView != null)
            {
                avatarSelectionView.avatarSelectedEvent.AddListener(OnAvatarSelected);
                avatarSelectionView.avatarUIClosedEvent.AddListener(OnAvatarUIClose);
                avatarSelectionView.avatarUpdatedEvent.AddListener(OnAvatarUpdated);
            }
        }

        /// <summary>
        /// Called when the picker closes so this view stops reacting to picker events meant for
        /// other screens.
        /// </summary>
        private void RemoveAvatarEvents()
        {
            if (avatarSelectionView != null)
            {
                avatarSelectionView.avatarSelectedEvent.RemoveListener(OnAvatarSelected);
                avatarSelectionView.avatarUIClosedEvent.RemoveListener(OnAvatarUIClose);
                avatarSelectionView.avatarUpdatedEvent.RemoveListener(OnAvatarUpdated);
            }
        }

        /// <summary>
        /// Maps a privacy setting to a dropdown index. Both invite-only variants give 2 and any
        /// unlisted value falls back to 0, the Public entry.
        /// </summary>
        private int GetRoomTypeForCurrentSetting(ELVONORoomPrivacySetting settings)
        {
            int roomType;
            switch (settings)
            {
                case ELVONORoomPrivacySetting.RoomPrivacySettingPublic:
                    roomType = 0;
                    break;
                case ELVONORoomPrivacySetting.RoomPrivacySettingSecret:
                    roomType = 3;
                    break;
                case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateClosed:
                    roomType = 1;
                    break;
                case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly:
                case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword:
                    roomType = 2;
                    break;
                default:
                    roomType = 0;
                    break;
            }
            return roomType;
        }

        /// <summary>
        ///  Check whether the room has been deleted or left while the user
        ///  is on the room setting UI. If so, close this screen.
        /// </summary>
        private void CheckRoomSettings()
        {
            // A kicked status is treated like leaving, since the user can no longer manage the
            // room.
            if (data.IsDeleted || data.UserStatus == ELVONORoomUserStatus.RoomUserStatusLeft ||
                data.UserStatus == ELVONORoomUserStatus.RoomUserStatusKicked)
            {
                OnBackButtonPressed();
            }
        }
        #endregion

        #region UI ACTION HANDLERS
        /// <summary>
        /// Slides the screen out to the right over 0.25 seconds; the event handlers use the same
        /// path to close the screen.
        /// </summary>
        private void OnBackButtonPressed()
        {
            UITransitionSlideOut.Config config = new UITransitionSlideOut.Config(0.25f, UITransitionSlide.SlideDirection.right);
            Hide(config);
        }

        private void OnChangeAvatarPressed()
        {
            // Listeners are attached before the picker opens so its first selection event reaches
            // this view.
            RegisterAvatarEvents();
            if (avatarSelectionView != null)
            {
                avatarSelectionView.ShowAvatarSelection(data.Avatar);
            }
        }

        /// <summary>
        /// Called when the name input submits. The text is trimmed, checked against the length
        /// bounds, compared with the current name, checked for a connection, and only then sent.
        /// </summary>
        private void OnUpdateName(string userName)
        {
            if (isActionInProcess)
                return;

            // Trimming comes first, so "  ab " becomes "ab", and its length of 2 fails the minimum
            // of 3.
            userName = userName.Trim();

            // Writes the trimmed text back so the field shows what is being validated.
            nameSettingsInput.SetText(userName);

            if (userName.Length < NAME_MIN_LENGTH || userName.Length > NAME_MAX_LENGTH)
            {
                // The message is formatted only with the minimum length, even though the check
                // also rejects names longer than 20.
                nameSettingsInput.SetErrorMessage(string.Format(Registry.localization.GetText("Group_NameLimit"), NAME_MIN_LENGTH));
                return;
            }

            // An unchanged name sends no request and leaves the guard unset.
            if (!data.Name.Equals(userName))
            {
                bool isConnected = FIZZSDKWrapper.IsConnected();
                if (!isConnected)
                {
                    if (FIZZUISDK.Instance.ToastView != null)
                    {
                        FIZZUISDK.Instance.ToastView.Show(Registry.localization.GetText("ELVONOErrorCode_ErrorCodeNoAck"));
                    }
                    // With no connection, the field goes back to the stored name and nothing is
                    // sent.
                    nameSettingsInput.SetText(data.Name);
                    return;
                }

                // Only the error callback clears the guard here; on success it stays set until
                // OnUpdateRoomNameAction confirms the change.
                isActionInProcess = true;
                FIZZSDKWrapper.UpdateRoomNameRequest(userName, data.RoomId, (IFIZZActionRequest req, IFIZZRoomSettingsAction act, ELVONOError err) =>
                {
                    if (err != null)
                    {
                        //OnError
                        nameSettingsInput.SetText(data.Name);
                        isActionInProcess = false;
                    }
                });
            }
        }

        /// <summary>
        /// Called when the dropdown index changes, either from the user or from LoadTypeOptions
        /// assigning the value.
        /// </summary>
        private void OnTypeChange(int index)
        {
            if (isActionInProcess)
                return;

            // The password button is only hidden here. It is shown again only in
            // OnUpdateRoomSettingsAction once the new setting is confirmed.
            bool shouldShowPassword = index == 2 && IsUserRoomOwner();
            if (!shouldShowPassword)
            {
                passwordButton.gameObject.SetActive(shouldShowPassword);
            }

            ELVONORoomPrivacySetting selectedType;
            // Inverse of GetRoomTypeForCurrentSetting; index 2 always maps to the plain
            // invite-only setting.
            switch (index)
            {
                case 0:
                    selectedType = ELVONORoomPrivacySetting.RoomPrivacySettingPublic;
                    break;
                case 1:
                    selectedType = ELVONORoomPrivacySetting.RoomPrivacySettingPrivateClosed;
                    break;
                case 2:
                    selectedType = ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly;
                    break;
                case 3:
                    selectedType = ELVONORoomPrivacySetting.RoomPrivacySettingSecret;
                    break;
                default:
                    selectedType = ELVONORoomPrivacySetting.RoomPrivacySettingPublic;
                    break;
            }

            if (selectedType != data.RoomSettings)
            {
                // A room that is invite-only with a password also shows index 2, which maps to
                // plain invite-only. Returning here keeps that mismatch from sending a request
                // that would change the room's setting.
                if (selectedType == ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly &&
                    data.RoomSettings == ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword)
                {
                    return;
                }

                isActionInProcess = true;
                // The guard stays set after a successful send until the settings-update event
                // arrives.
                FIZZSDKWrapper.UpdateRoomPrivacySettingsRequest(selectedType, data.RoomId, (IFIZZActionRequest req, IFIZZRoomSettingsAction act, ELVONOError err) =>
                {
                    if (err != null)
                    {
                        //OnError
                        typeSettingsInput.captionText.text = roomTypeOptions[GetRoomTypeForCurrentSetting(data.RoomSettings)];
                        isActionInProcess = false;
                    }
                });
            }
        }

        /// <summary>
        /// Called when the limit input submits. The limit must lie between the current member count
        /// and the app-wide RoomUserLimit, inclusive.
        /// </summary>
        private void OnUpdateLimit(string limit)
        {
            if (isActionInProcess)
                return;

            try
            {
                limit = limit.Trim();

                int currentUsersCount = data.MembersList.Count;
                // Empty input becomes 0, which fails the range check unless the room has no
                // members. Input such as "abc", or a number beyond the int range, makes Convert
                // throw and lands in the catch block.
                int limitValue = string.IsNullOrEmpty(limit) ? 0 : Convert.ToInt32(limit);
                // The lower bound is the current member count. For example, with 5 members and an
                // app limit of 50, an input of 4 or 60 shows the range message, and 20 is sent if
                // it differs from data.UserLimit.
                int minVal = currentUsersCount;

                if (limitValue < minVal || limitValue > FIZZSDKWrapper.GetAppMeta().RoomUserLimit)
                {
                    limitSettingsInput.SetErrorMessage(string.Format(Registry.localization.GetText("General_LimitRangeMsg"),
                        minVal, FIZZSDKWrapper.GetAppMeta().RoomUserLimit));
                    return;
                }

                // An unchanged limit sends nothing.
                if (limitValue != data.UserLimit)
                {
                    isActionInProcess = true;
                    FIZZSDKWrapper.UpdateRoomUserLimitRequest(limitValue, data.RoomId, (IFIZZActionRequest req, IFIZZRoomSettingsAction act, ELVONOError err) =>
                    {
                        if (err != null)
                        {
                            //OnError
                            limitSettingsInput.SetText(data.UserLimit.ToString());
                            isActionInProcess = false;
                        }
                    });
                }
            }
            catch (Exception err)
            {
                // Parse failures are logged, the stored limit is restored and the same range
                // message is shown.
                Debug.Log(err.Message);
                limitSettingsInput.SetText(data.UserLimit.ToString());
                limitSettingsInput.SetErrorMessage(string.Format(Registry.localization.GetText("General_LimitRangeMsg"),
                    data.MembersList.Count, FIZZSDKWrapper.GetAppMeta().RoomUserLimit));
            }
        }

        /// <summary>
        /// Opens the join-requests list for this room; ignored while a request is pending.
        /// </summary>
        private void OnRequestsButtonPressed()
        {
            if (!isActionInProcess)
            {
                if (FIZZUISDK.Instance.GroupRequestsView != null)
                {
                    FIZZUISDK.Instance.GroupRequestsView.ShowRequests(data.RoomId);
                }
            }
        }

        /// <summary>
        /// Passes the current room snapshot and pushes the members screen onto the router history
        /// with a 0.25 second slide in from the right.
        /// </summary>
        private void OnMembersButtonPressed()
        {
            if (!isActionInProcess)
            {
                if (FIZZUISDK.Instance.GroupMembersView != null)
                {
                    FIZZUISDK.Instance.GroupMembersView.SetData(data, Registry.localization.GetText("GroupMembers_Title"));
                    UITransitionSlideIn.Config config = new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right);
                    FIZZUISDK.Instance.GroupMembersView.Show(RouterHistoryMode.pushState, config);
                }
            }
        }

        /// <summary>
        /// Hands only the room id to the password screen and pushes it onto the history.
        /// </summary>
        private void OnPasswordButtonPressed()
        {
            if (!isActionInProcess)
            {
                if (FIZZUISDK.Instance.GroupPasswordView != null)
                {
                    FIZZUISDK.Instance.GroupPasswordView.SetData(data.RoomId);
                    UITransitionSlideIn.Config config = new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right);
                    FIZZUISDK.Instance.GroupPasswordView.Show(RouterHistoryMode.pushState, config);
                }
            }
        }

        /// <summary>
        /// Connectivity is checked before the guard, so an offline tap always shows the toast. The
        /// request is sent only after the user confirms; the No button has no callback.
        /// </summary>
        private void OnLeaveButtonPressed()
        {
            bool isConnected = FIZZSDKWrapper.IsConnected();
            if (!isConnected)
            {
                if (FIZZUISDK.Instance.ToastView != null)
                {
                    FIZZUISDK.Instance.ToastView.Show(Registry.localization.GetText("ELVONOErrorCode_ErrorCodeNoAck"));
                }
                return;
            }

            if (isActionInProcess)
                return;

            string noLabel = Registry.localization.GetText("General_No");
            string yesLabel = Registry.localization.GetText("General_Yes");
            string noteLabel = Registry.localization.GetText("General_Note");
            string leaveMsg = Registry.localization.GetText("Group_LeaveQuestion");

            if (FIZZUISDK.Instance.AlertView != null)
            {
                FIZZUISDK.Instance.AlertView.TwoButtonPopup(noteLabel, leaveMsg, noLabel, null, yesLabel, () =>
                {
                    // On success nothing here clears the guard; a matching OnRoomLeft event closes
                    // the screen, and hiding runs ResetUI.
                    isActionInProcess = true;
                    FIZZSDKWrapper.LeaveRoomRequest(data.RoomId, (IFIZZLeaveRoomRequest request, ELVONOError error) =>
                    {
                        if (error != null)
                        {
                            //OnError
                            isActionInProcess = false;
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Same flow as leaving: a connectivity toast, then the guard check, then a confirmation
        /// popup, then the delete request.
        /// </summary>
        private void OnDeleteButtonPressed()
        {
            bool isConnected = FIZZSDKWrapper.IsConnected();
            if (!isConnected)
            {
                if (FIZZUISDK.Instance.ToastView != null)
                {
                    FIZZUISDK.Instance.ToastView.Show(Registry.localization.GetText("ELVONOErrorCode_ErrorCodeNoAck"));
                }
                return;
            }

            if (isActionInProcess)
                return;

            string noLabel = Registry.localization.GetText("General_No");
            string yesLabel = Registry.localization.GetText("General_Yes");
            string noteLabel = Registry.localization.GetText("General_Note");
            string deleteMsg = Registry.localization.GetText("Group_DeleteQuestion");

            if (FIZZUISDK.Instance.AlertView != null)
            {
                FIZZUISDK.Instance.AlertView.TwoButtonPopup(noteLabel, deleteMsg, noLabel, null, yesLabel, () =>
                {
                    // On success the guard stays set until a matching OnRoomDeleted event closes
                    // the screen and ResetUI runs on hide.
                    isActionInProcess = true;
                    FIZZSDKWrapper.DeleteRoomRequest(data.RoomId, (IFIZZDeleteRoomRequest request, ELVONOError error) =>
                    {
                        if (error != null)
                        {
                            //OnError
                            isActionInProcess = false;
                        }
                    });
                });
            }
        }
        #endregion

        #region AVATAR ACTION HANDLERS
        /// <summary>
        /// Previews the chosen avatar only; nothing is sent until the picker reports an update.
        /// </summary>
        private void OnAvatarSelected(ELVONOAvatarInfo avatarInfo)
        {
            avatar.LoadAvatar(avatarInfo, false, false);
        }

        /// <summary>
        /// Detaches from the picker so later selections made from other screens do not reach this
        /// view.
        /// </summary>
        private void OnAvatarUIClose(ELVONOAvatarInfo avatarInfo)
        {
            RemoveAvatarEvents();
        }

        /// <summary>
        /// Sends an update when the room has no avatar and one is given, or when both URLs are
        /// non-empty and differ. For example, stored URL A and new URL B sends the request, while
        /// an empty new URL sends nothing. The isActionInProcess guard is not used on this path.
        /// </summary>
        private void OnAvatarUpdated(ELVONOAvatarInfo avatarInfo)
        {
            if ((avatarInfo != null && data != null && data.Avatar == null) || 
                (avatarInfo != null && data != null && !string.IsNullOrEmpty(avatarInfo.AvatarUrl) && data.Avatar != null &&
                !string.IsNullOrEmpty(data.Avatar.AvatarUrl) && !avatarInfo.AvatarUrl.Equals(data.Avatar.AvatarUrl)))
            {
                FIZZSDKWrapper.UpdateRoomAvatarRequest(avatarInfo, data.RoomId, (IFIZZActionRequest req, IFIZZRoomSettingsAction act, ELVONOError err) =>
                {
                    if (err != null)
                    {
                        //OnError
                        avatar.LoadAvatar(data.Avatar, false, false);
                    }
                });
            }
        }
        #endregion

        #region FIZZEVENT ACTION HANDLERS
        /// <summary>
        /// Reads the count from the current data object; the membership handlers below do not
        /// replace data with their room argument.
        /// </summary>
        private void UpdateMembersCount()
        {
            membersCountText.text = data.MembersList.Count.ToString();
        }

        /// <summary>
        /// When the kicked user is the signed-in user, the screen closes; otherwise only the count
        /// changes.
        /// </summary>
        private void OnKickUserAction(IFIZZKickUserAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                if (action.KickedUserId.Equals(FIZZSDKWrapper.GetUserId()))
                {
                    OnBackButtonPressed();
                }
                else
                {
                    UpdateMembersCount();
                }
            }
        }

        /// <summary>
        /// Only other users leaving update the count; the user's own leave is handled by
        /// OnRoomLeft.
        /// </summary>
        private void OnLeaveRoomAction(IFIZZLeaveRoomAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId) && !action.LeftUserId.Equals(FIZZSDKWrapper.GetUserId()))
            {
                UpdateMembersCount();
            }
        }

        /// <summary>
        /// Closes the screen when this room is deleted, whether by this user or by someone else.
        /// </summary>
        private void OnRoomDeleted(ELVONORoom room)
        {
            if (room.RoomId.Equals(data.RoomId))
            {
                OnBackButtonPressed();
            }
        }

        /// <summary>
        /// Closes the screen when the user has left this room.
        /// </summary>
        private void OnRoomLeft(ELVONORoom room)
        {
            if (room.RoomId.Equals(data.RoomId))
            {
                OnBackButtonPressed();
            }
        }

        /// <summary>
        /// Recounts members for this room only; events for other rooms are ignored.
        /// </summary>
        private void OnMemberListUpdated(ELVONORoom room)
        {
            if (room.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        /// <summary>
        /// Invite and request events for this room also trigger a recount from the stored member
        /// list.
        /// </summary>
        private void OnRoomInviteAction(IFIZZRoomInviteAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        private void OnCancelRoomInviteAction(IFIZZCancelRoomInviteAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        private void OnAdminRejectedRequestAction(IFIZZAdminRejectedRequestAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        private void OnUserCanceledRequestAction(IFIZZUserCanceledRequestAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        private void OnUserRejectedInviteAction(IFIZZUserRejectedInviteAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        /// <summary>
        /// App-level kicks of other users only update the count; a self-kick closes the screen
        /// through OnKickUserAction instead.
        /// </summary>
        private void OnAppKickedUserAction(IFIZZAppKickedUserAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        private void OnJoinRoomAction(IFIZZJoinRoomAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        /// <summary>
        /// Join requests for this room trigger a recount like the other membership events.
        /// </summary>
        private void OnJoinRoomRequestAction(IFIZZJoinRequestAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        private void OnAppRemovedUserAction(IFIZZAppRemovedUserAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        /// <summary>
        /// Shows the confirmed avatar and adopts the updated room, so later comparisons in
        /// OnAvatarUpdated use the new URL.
        /// </summary>
        private void OnUpdateRoomAvatarAction(IFIZZRoomSettingsAction action, ELVONORoom updateELVONORoom)
        {
            string roomId = action.RoomId;
            if (data.RoomId.Equals(roomId) && action.DidUpdateAvatar())
            {
                avatar.LoadAvatar(action.Avatar, false, false);
                data = updateELVONORoom;
            }
        }

        /// <summary>
        /// Confirmation of the limit request: shows the server value, adopts the room and releases
        /// the guard.
        /// </summary>
        private void OnUpdateRoomLimitAction(IFIZZRoomSettingsAction action, ELVONORoom updateELVONORoom)
        {
            string roomId = action.RoomId;
            if (data.RoomId.Equals(roomId) && action.DidUpdateUserLimit())
            {
                limitSettingsInput.SetText(action.UserLimit);
                data = updateELVONORoom;
                isActionInProcess = false;
            }
        }

        /// <summary>
        /// Confirmation of the name request: shows the server name, adopts the room and releases
        /// the guard.
        /// </summary>
        private void OnUpdateRoomNameAction(IFIZZRoomSettingsAction action, ELVONORoom updateELVONORoom)
        {
            string roomId = action.RoomId;
            if (data.RoomId.Equals(roomId) && action.DidUpdateName())
            {
                nameSettingsInput.SetText(action.Name);
                data = updateELVONORoom;
                isActionInProcess = false;
            }
        }

        /// <summary>
        /// Only the room snapshot changes; no widget shows the password.
        /// </summary>
        private void OnUpdateRoomPasswordAction(IFIZZRoomSettingsAction action, ELVONORoom updateELVONORoom)
        {
            string roomId = action.RoomId;
            if (data.RoomId.Equals(roomId) && action.DidUpdatePassword())
            {
                data = updateELVONORoom;
            }
        }

        /// <summary>
        /// Confirmation of a privacy change: updates the caption and the password button, then
        /// releases the guard.
        /// </summary>
        private void OnUpdateRoomSettingsAction(IFIZZRoomSettingsAction action, ELVONORoom updateELVONORoom)
        {
            string roomId = action.RoomId;
            if (data.RoomId.Equals(roomId) && action.DidUpdateRoomSettings())
            {
                int roomTypeInt = GetRoomTypeForCurrentSetting(action.RoomSettings);
                typeSettingsInput.captionText.text = roomTypeOptions[GetRoomTypeForCurrentSetting(action.RoomSettings)];
                // data is replaced before IsUserRoomOwner runs, so ownership is checked against
                // the updated room.
                data = updateELVONORoom;
                // This is the only place the password button is shown after a type change: only
                // for index 2, and only to a joined owner.
                passwordButton.gameObject.SetActive(roomTypeInt == 2 && IsUserRoomOwner());
                isActionInProcess = false;
            }
        }
        #endregion
    }
}
