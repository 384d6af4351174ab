/*
 * Drives the group-creation screen: each call to Show resets every field and then slides the
 * screen in. While enabled, it listens for connection changes, room creation and its own controls,
 * and it drops those listeners when disabled. At create time it reads the trimmed name, the
 * dropdown choice, the password, the chosen avatar and the member ids gathered from the shared
 * search view, and passes them to FIZZSDKWrapper.ChatRoomCreationRequest. It moves on when the
 * OnRoomCreated event arrives, not in the request callback: for user rooms, the group members view
 * replaces this screen. While a request is pending, a flag blocks repeat creates and any avatar or
 * member changes.
 */
using System.Collections.Generic;
using ELVONO.Models;
using ELVONO.UI.Components;
using ELVONO.UI.Core;
using ELVONO.Events;
using ELVONO.ELVONOEnum;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// The UI for the chat group create screen
    /// </summary>
    public class UIGroupCreateView : UITransitableComponent {

        /// <summary>
        /// The limits apply to the trimmed name and are inclusive: 3 to 20 characters pass, so "ab"
        /// fails and so does a 21-character name.
        /// </summary>
        private const int NAME_MIN_LENGTH = 3;
        private const int NAME_MAX_LENGTH = 20;
        /// <summary>
        /// Caps the members picked here. The search limit is 199 minus the current count, and the
        /// create request is sent 199+1 = 200.
        /// </summary>
        private const int GROUP_MAX_MEMBERS = 199;

        [SerializeField] private Image backgroundImage;
        [SerializeField] private Image headerBackgroundImage;
        [SerializeField] private Text titleLabel;
        [SerializeField] private Button backButton;
        [SerializeField] private Button createButton;
        [SerializeField] private UIAvatar avatar;
        [SerializeField] private Button changeAvatarButton;
        [SerializeField] private ScrollRect detailsContainer;
        [SerializeField] private UIUpdateSettingsInput nameSettingsInput;
        [SerializeField] private Dropdown typeSettingsInput;
        [SerializeField] private UIPasswordView passwordView;
        [SerializeField] private Button addUserButton;
        [SerializeField] private UIGroupCreateMemberCellView memberCell;

        /// <summary>
        /// GetGroupSettings compares the dropdown index with UIGroupCreateType values, so the order
        /// in which UpdateType adds these labels must line up with those values.
        /// </summary>
        private List<string> roomTypeOptions = new List<string>();
        /// <summary>
        /// Holds the chosen user ids, which go unchanged to the search view and the create request.
        /// PopulateUsers skips ids already here, so separate searches add no repeats.
        /// </summary>
        private List<string> groupMembers = new List<string>();
        /// <summary>
        /// A staging buffer: OnSearchCompleted fills it and PopulateUsers empties it.
        /// </summary>
        private List<string> searchedResults = new List<string>();
        /// <summary>
        /// Keyed by user id so that a removal can find and destroy its cell. Its keys are kept in
        /// step with groupMembers.
        /// </summary>
        private Dictionary<string, UIGroupCreateMemberCellView> memberCells =
                                            new Dictionary<string, UIGroupCreateMemberCellView>();

        /// <summary>
        /// Set when a request is sent. It is cleared only when the callback reports an error or
        /// when Initialize runs again.
        /// </summary>
        private bool isCreateInProgress;
        /// <summary>
        /// Stays null until the avatar picker reports an update, and null is what the request gets
        /// when no avatar was chosen.
        /// </summary>
        private ELVONOAvatarInfo avatarInfo;
        private UISearchView searchView;
        private UIAvatarSelectionView avatarSelectionView;

        public UIGroupCreateView()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            FIZZUISDK.Instance.CanvasScaler.ApplySafeArea(gameObject.GetComponent<RectTransform>());
            // The search view is cached once here, whereas the avatar selection view is fetched
            // again on every Initialize.
            searchView = FIZZUISDK.Instance.SearchView;
        }

        public override void OnUIShow() {
            base.OnUIShow();
            // Matches the create button to the current connection when the screen shows. The
            // connect and disconnect handlers keep it in step after that.
            createButton.interactable = FIZZSDKWrapper.IsConnected();
        }

        public override void OnUIEnable() {
            base.OnUIEnable();
            // Each subscription here has a matching removal in OnUIDisable, so a disabled screen
            // stops reacting to events and button clicks.
            ELVONOEvents.OnElvonoConnected += OnElvonoConnected;
            ELVONOEvents.OnElvonoDisconnected += OnElvonoDisconnected;
            ELVONOEvents.OnRoomCreated += OnRoomCreated;
            backButton.onClick.AddListener(OnBackButtonPressed);
            createButton.onClick.AddListener(OnCreateButtonPressed);
            addUserButton.onClick.AddListener(OnAddMemberButtonPressed);
            changeAvatarButton.onClick.AddListener(OnChangeAvatarPressed);
            nameSettingsInput.onSettingsUpdate.AddListener(OnUpdateName);
            typeSettingsInput.onValueChanged.AddListener(OnTypeChange);
        }

        public override void OnUIDisable() {
            base.OnUIDisable();
            ELVONOEvents.OnElvonoConnected -= OnElvonoConnected;
            ELVONOEvents.OnElvonoDisconnected -= OnElvonoDisconnected;
            ELVONOEvents.OnRoomCreated -= OnRoomCreated;
            backButton.onClick.RemoveListener(OnBackButtonPressed);
            createButton.onClick.RemoveListener(OnCreateButtonPressed);
            addUserButton.onClick.RemoveListener(OnAddMemberButtonPressed);
            changeAvatarButton.onClick.RemoveListener(OnChangeAvatarPressed);
            nameSettingsInput.onSettingsUpdate.RemoveListener(OnUpdateName);
            typeSettingsInput.onValueChanged.RemoveListener(OnTypeChange);
        }

        //Public Methods
        public void Show() {
            // Runs before the transition, so the screen appears empty rather than holding the
            // previous attempt's data.
            Initialize();
            var config = new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right);
            // Uses pushState, whereas the members view later opens with replaceState and takes
            // this screen's place.
            base.Show(RouterHistoryMode.pushState, config);
        }

        //Private Methods
        private void Initialize()
        {
            avatarInfo = null;
            avatarSelectionView = FIZZUISDK.Instance.AvatarSelectionView;
            // Passes null to match avatarInfo, which was cleared above.
            avatar.LoadAvatar(null);
            UpdateTitle();
            UpdateType();
            nameSettingsInput.Reset();
            nameSettingsInput.SetPlaceHolderText(Registry.localization.GetText("Group_EnterName"));
            nameSettingsInput.SetText(string.Empty, false);
            nameSettingsInput.SetCharacterLimit(NAME_MIN_LENGTH, NAME_MAX_LENGTH);
            createButton.GetComponentInChildren<Text>().text = Registry.localization.GetText("General_Create");
            addUserButton.GetComponentInChildren<Text>().text = Registry.localization.GetText("CreateRoom_AddMember");
            passwordView.Hide();
            // Cleared after hiding, so GetGroupSettings yields plain invite-only unless the
            // password view is enabled again.
            passwordView.IsEnabled = false;
            groupMembers.Clear();
            // Destroys the cells left from an earlier attempt, matching the cleared groupMembers.
            ResetMemberCells();
            // In a ScrollRect, a normalized vertical position of 1 is the top.
            detailsContainer.verticalNormalizedPosition = 1;
            isCreateInProgress = false;
        }

        private void UpdateTitle()
        {
            titleLabel.text = Registry.localization.GetText("Group_TitleCreate");
        }

        private void UpdateType()
        {
            roomTypeOptions.Clear();
            roomTypeOptions.Add(Registry.localization.GetText("Group_TypePublic"));
            roomTypeOptions.Add(Registry.localization.GetText("Group_TypePrivateClosed"));
            roomTypeOptions.Add(Registry.localization.GetText("Group_TypePrivateInvite"));
            roomTypeOptions.Add(Registry.localization.GetText("Group_TypeSecret"));
            typeSettingsInput.interactable = true;
            typeSettingsInput.ClearOptions();
            typeSettingsInput.AddOptions(roomTypeOptions);
            // Index 0 is the Public label added first, which is also GetGroupSettings' fallback.
            typeSettingsInput.value = 0;
        }

        /// <summary>
        /// Checks the trimmed name first and shows a localized message built from both limits; for
        /// example, "  ab  " trims to "ab", which has length 2 and fails. Only a name that passes
        /// reaches the password check, which fails when the password variant is chosen and
        /// passwordView.IsValid is false. That branch sets no message here.
        /// </summary>
        private bool VerifyInput()
        {
            var isValid = true;
            var nickName = nameSettingsInput.GetText();
            nickName = nickName.Trim();

            if( nickName.Length <NAME_MIN_LENGTH || nickName.Length > NAME_MAX_LENGTH) {
                nameSettingsInput.SetErrorMessage(string.Format(Registry.localization.GetText("General_LengthRangeMsg"), NAME_MIN_LENGTH, NAME_MAX_LENGTH));
                isValid = false;
            } else if (GetGroupSettings().Equals(ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword) && !passwordView.IsValid()) {
                isValid = false;
            }
            return isValid;
        }

        private void RegisterAvatarEvents()
        {
            if (avatarSelectionView != null)
            {
                avatarSelectionView.avatarSelectedEvent.AddListener(OnAvatarSelected);
                avatarSelectionView.avatarUIClosedEvent.AddListener(OnAvatarUIClose);
                avatarSelectionView.avatarUpdatedEvent.AddListener(OnAvatarUpdated);
            }
        }

        private void RemoveAvatarEvents()
        {
            if (avatarSelectionView != null)
            {
                avatarSelectionView.avatarSelectedEvent.RemoveListener(OnAvatarSelected);
                avatarSelectionView.avatarUIClosedEvent.RemoveListener(OnAvatarUIClose);
                avatarSelectionView.avatarUpdatedEvent.RemoveListener(OnAvatarUpdated);
            }
        }

        private ELVONORoomPrivacySetting GetGroupSettings()
        {
            var roomType = ELVONORoomPrivacySetting.RoomPrivacySettingPublic;
            // Maps the dropdown index to a privacy setting. An index that matches no case keeps
            // the initial Public. The invite case becomes the password variant only when
            // passwordView.IsEnabled is true.
            switch (typeSettingsInput.value)
            {
                case (int)UIGroupCreateType.GROUP_CREATE_TYPE_PUBLIC:
                    roomType = ELVONORoomPrivacySetting.RoomPrivacySettingPublic;
                    break;
                case (int)UIGroupCreateType.GROUP_CREATE_TYPE_PRIVATE_CLOSED:
                    roomType = ELVONORoomPrivacySetting.RoomPrivacySettingPrivateClosed;
                    break;
                case (int)UIGroupCreateType.GROUP_CREATE_TYPE_PRIVATE_INVITE:
                    roomType = ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly;
                    if (passwordView.IsEnabled)
                    {
                        roomType = ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword;
                    }
                    break;
                case (int)UIGroupCreateType.GROUP_CREATE_TYPE_SECRET:
                    roomType = ELVONORoomPrivacySetting.RoomPrivacySettingSecret;
                    break;
                default:
                    break;
            }
            return roomType;
        }

        private void ResetMemberCells()
        {
            // The dictionary is cleared after the loop, because removing entries while enumerating
            // a Dictionary throws. In Unity, Destroy takes effect at the end of the frame.
            foreach(KeyValuePair<string, UIGroupCreateMemberCellView> item in memberCells){
                var cell = item.Value;
                UnityEngine.Object.Destroy(cell.gameObject);
            }
            memberCells.Clear();
        }

        /// <summary>
        /// Turns staged search results into cells. For example, with members [a] and results [a,
        /// b], only b gets a cell, and members become [a, b].
        /// </summary>
        private void PopulateUsers()
        {
            foreach(var userId in searchedResults)
            {
                if(groupMembers.Contains(userId)){
                    continue;
                }
                var cell = UnityEngine.Object.Instantiate(memberCell) as UIGroupCreateMemberCellView;
                // Instantiate copies the template's active state, so the copy is activated before
                // use.
                cell.gameObject.SetActive(true);
                // Parents each cell beside the add button so it joins the same layout. Passing
                // false keeps the cell's local transform values.
                cell.transform.SetParent(addUserButton.transform.parent, false);
                cell.transform.localScale = new Vector3(1,1,1);
                cell.SetData(userId);
                cell.onClick = OnMemberCellPressed;
                memberCells.Add(userId, cell);
                groupMembers.Add(userId);
            }
            // Emptied so that the next search does not replay these ids.
            searchedResults.Clear();
        }

        /// <summary>
        /// Does nothing for an empty id or a missing action menu. Otherwise it offers a single
        /// Remove action. Unless a request is pending, that action destroys the cell and drops the id from both memberCells and
        /// groupMembers, which keeps the two in step. The ContainsKey check skips ids that have no
        /// cell.
        /// </summary>
        private void OnMemberCellPressed(string userId)
        {
            if(!string.IsNullOrEmpty(userId))
            {
                var optionsList = new List<UIActionMenuItemModel>();
                optionsList.Add(new UIActionMenuItemModel(){id = "MemberAction_Remove", text = Registry.localization.GetText("Remove")});
                if (FIZZUISDK.Instance.ActionMenu != null)
                {
                    FIZZUISDK.Instance.ActionMenu.Show(string.Empty, optionsList, delegate (UIActionMenuItemModel action) {
                        if (action.id.Equals("MemberAction_Remove") && !isCreateInProgress){
                            if(memberCells.ContainsKey(userId)){
                                var cell = memberCells[userId];
                                UnityEngine.Object.Destroy(cell.gameObject);
                                memberCells.Remove(userId);
                                groupMembers.Remove(userId);
                            }
                        }
                    });
                }
            }
        }

        //UI events

        private void OnUpdateName(string nickName) {
            // The trimmed text is written back to the field, so surrounding spaces vanish as soon
            // as the name is updated.
            nickName = nickName.Trim();
            nameSettingsInput.SetText(nickName, false);
            if (nickName.Length < NAME_MIN_LENGTH ||
                nickName.Length > NAME_MAX_LENGTH ) {
                nameSettingsInput.SetErrorMessage(string.Format(Registry.localization.GetText("Group_NameLimit"), NAME_MIN_LENGTH));
            }
        }

        private void OnTypeChange(int index) {
            // Choosing invite-only shows the password view but leaves it disabled.
            // GetGroupSettings therefore returns plain invite-only until IsEnabled becomes true.
            // Other types only hide the view, which is enough because IsEnabled is consulted only
            // in the invite case, and choosing that case again resets it.
            if(index == (int)UIGroupCreateType.GROUP_CREATE_TYPE_PRIVATE_INVITE){
                passwordView.Show();
                passwordView.IsEnabled = false;
            }else{
                passwordView.Hide();
            }
        }

        private void OnChangeAvatarPressed() {
            if (isCreateInProgress) {
                return;
            }

            // The listeners are added on each open and removed by OnAvatarUIClose, so they exist
            // only while the picker is open. The picker receives the current avatarInfo.
            RegisterAvatarEvents();
            if (avatarSelectionView != null)
            {
                avatarSelectionView.ShowAvatarSelection(avatarInfo);
            }
        }

        private void OnBackButtonPressed()
        {
            var config = new UITransitionSlideOut.Config(0.25f, UITransitionSlide.SlideDirection.right);
            Hide(config);
        }

        /// <summary>
        /// Fills the members view with the new room and uses replaceState, so going back does not
        /// return to this create form.
        /// </summary>
        private void OnMembersButtonPressed(ELVONORoom room)
        {
            if (FIZZUISDK.Instance.GroupMembersView != null){
                FIZZUISDK.Instance.GroupMembersView.SetData(room, Registry.localization.GetText("CreateRoom_AddMember"));
                var config = new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right);
                FIZZUISDK.Instance.GroupMembersView.Show(RouterHistoryMode.replaceState, config);
            }
        }

        private void OnCreateButtonPressed()
        {
            // When disconnected, it shows the popup and returns before any validation runs.
            if (!FIZZSDKWrapper.IsConnected())
            {
                if (FIZZUISDK.Instance.AlertView != null) {
                    FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
                }
                return;
            }

            // VerifyInput runs first, so its messages show even while a request is pending. The
            // dropdown is locked so the type cannot change mid-request. The callback only undoes
            // this on error; after a success the flag stays set until the next Initialize, and
            // further taps are ignored.
            if (VerifyInput() && !isCreateInProgress) {
                isCreateInProgress = true;
                typeSettingsInput.interactable = false;
                var name = nameSettingsInput.GetText();
                name = name.Trim();
                var roomSettingEnum = GetGroupSettings();
                // The password is read whatever type is chosen and is sent as is.
                var sharedKey = passwordView.GetPassword();
                // Capacity passed is 199 + 1 = 200.
                FIZZSDKWrapper.ChatRoomCreationRequest(name, roomSettingEnum, groupMembers, sharedKey, avatarInfo, GROUP_MAX_MEMBERS+1, ((req, err) =>
                {
                    if(err != null){
                        isCreateInProgress = false;
                        typeSettingsInput.interactable = true;
                    }
                }));
            }
        }

        private void OnAddMemberButtonPressed()
        {
            if (isCreateInProgress) {
                return;
            }

            string messageText = Registry.localization.GetText("Group_MaxMemberLimitReached");
            // At 199 members, it shows a toast instead of opening search. Otherwise search opens
            // with the remaining room; for example, 150 members leaves 49.
            if (groupMembers.Count >= GROUP_MAX_MEMBERS) {
                if (FIZZUISDK.Instance.ToastView != null) {
                    FIZZUISDK.Instance.ToastView.Show(messageText);
                }
                return;
            }

            if (searchView != null)
            {
                // Added on each open. Whichever of completed or canceled fires removes both, so
                // listeners never stack across opens.
                searchView.onSearchCompleted.AddListener(OnSearchCompleted);
                searchView.onSearchCanceled.AddListener(OnSearchCenceled);
                searchView.Show(Registry.localization.GetText("Search_TitleAddToGroup"), UISearchView.UISearchViewType.UserSearchView, GROUP_MAX_MEMBERS - groupMembers.Count, groupMembers);
            }
        }

        //Avatar event handlers
        private void OnAvatarSelected(ELVONOAvatarInfo selectedAvatar) {
            // Only updates the preview. The create request uses avatarInfo, which OnAvatarUpdated
            // sets.
            avatar.LoadAvatar(selectedAvatar);
        }

        private void OnAvatarUIClose(ELVONOAvatarInfo avatarInfo) {
            // Closing the picker drops all three avatar listeners.
            RemoveAvatarEvents();
        }

        private void OnAvatarUpdated(ELVONOAvatarInfo updatedAvatar) {
            avatarInfo = updatedAvatar;
        }

        //Search event handlers
        private void OnSearchCompleted(List<string> users)
        {
            if (searchView != null)
            {
                searchView.onSearchCompleted.RemoveListener(OnSearchCompleted);
                searchView.onSearchCanceled.RemoveListener(OnSearchCenceled);
            }
            // Results are appended to the buffer, and PopulateUsers then skips ids already chosen.
            searchedResults.AddRange(users);
            PopulateUsers();
        }

        private void OnSearchCenceled()
        {
            if (searchView != null)
            {
                searchView.onSearchCompleted.RemoveListener(OnSearchCompleted);
                searchView.onSearchCanceled.RemoveListener(OnSearchCenceled);
            }
        }

        //ELVONOEvent listeners
        private void OnElvonoConnected()
        {
            createButton.interactable = true;
        }

        private void OnElvonoDisconnected()
        {
            createButton.interactable = false;
        }

        private void OnRoomCreated(ELVONORoom room)
        {
            // Only user rooms lead to the members view; other room types are ignored.
            if (room.Type == ELVONORoomType.RoomTypeUserRoom)
            {
                OnMembersButtonPressed(room);
            }
        }
    }
}
