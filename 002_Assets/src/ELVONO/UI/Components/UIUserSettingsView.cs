/*
 * Shows and edits the current user's settings: nick, mood, avatar, the auto translation flag and a
 * link to the blocked users list. LoadUI fills every field from FIZZSDKWrapper when the view is
 * shown or refreshed. Nick and mood submissions are trimmed, checked for length and connection,
 * then sent as profile update requests. actionInProcess blocks further submissions until a request
 * fails or the matching profile event arrives. Avatar changes go through the avatar selection
 * view, whose events are attached only while it is open, and failed requests put the stored value
 * back in the field.
 */
using System;
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.Requests;
using ELVONO.UI.Config;
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{    
    public class UIUserSettingsView : UITransitableComponent
    {
        // Stores
        private const string KEY_GAME_TOKEN = "userToken";
        
        // UI Fields
        [SerializeField] private Text titleLabel;
        [SerializeField] private Image mainBackground;
        [SerializeField] private Image headerBackground;
        [SerializeField] private Button backButton;
        [SerializeField] private UIAvatar avatar;
        [SerializeField] private UIUpdateSettingsInput userNickSettings;
        [SerializeField] private UIUpdateSettingsInput userMoodSettings;
        [SerializeField] private GameObject autoTranslationContainer;
        [SerializeField] private Image autoTranslationIcon;
        [SerializeField] private Text autoTranslationText;
        [SerializeField] private UIToggle autoTranslationToggleButton;
        [SerializeField] private Text blockListTitle;
        [SerializeField] private GameObject blockedUsersView;
        [SerializeField] private Button blockedUserButton;
        [SerializeField] private Text blockedUserCountLabel;
        [SerializeField] private Text buildDetailText;
        [SerializeField] private ScrollRect settingsScrollView;

        // Properties
        private bool actionInProcess;

        protected override void Awake()
        {
            base.Awake();

            // Initialize
            Initialize();

            // Update Text
            Localization();
        }

        private void Start()
        {
            // applyConfig comes from the base class. When it is set, the UIConfig settings are
            // applied once at start, after Awake has already set the localized text.
            if (applyConfig)
                UpdateConfiguration(UIConfig.userSettingsViewConfig);
        }

        // View Methods
        public override void OnUIShow()
        {
            // Initialize runs again on each show, so a flag left set by a request that never
            // answered is cleared here before LoadUI.
            base.OnUIShow();

            // Initialize
            Initialize();

            // Load UI
            LoadUI();
        }

        public override void OnUIHide()
        {
            base.OnUIHide();
            
        }
        
        public override void OnUIRefresh()
        {
            base.OnUIRefresh();

            LoadUI();
        }

        public override void OnEnable()
        {
            base.OnEnable();

            // These listeners and profile event handlers follow the component's enable state.
            // OnDisable removes the same set.
            backButton.onClick.AddListener(OnBackButtonPressed);
            userNickSettings.onSettingsUpdate.AddListener(OnSubmitNick);
            userMoodSettings.onSettingsUpdate.AddListener(OnSubmitMood);
            blockedUserButton.onClick.AddListener(OnAddBlockUserButtonPressed);
            autoTranslationToggleButton.onValueChanged.AddListener(OnAutoTranslationValueChanged);

            ELVONOEvents.OnProfileNickUpdate += OnProfileNickUpdate;
            ELVONOEvents.OnProfileMoodUpdate += OnProfileMoodUpdate;
        }

        public override void OnDisable()
        {
            base.OnDisable();

            backButton.onClick.RemoveListener(OnBackButtonPressed);
            userNickSettings.onSettingsUpdate.RemoveListener(OnSubmitNick);
            userMoodSettings.onSettingsUpdate.RemoveListener(OnSubmitMood);
            blockedUserButton.onClick.RemoveListener(OnAddBlockUserButtonPressed);
            autoTranslationToggleButton.onValueChanged.RemoveListener(OnAutoTranslationValueChanged);
           
            ELVONOEvents.OnProfileNickUpdate -= OnProfileNickUpdate;
            ELVONOEvents.OnProfileMoodUpdate -= OnProfileMoodUpdate;
        }

        /// <summary>
        /// Update UI Configuration
        /// </summary>
        /// <param name="config"></param>
        public void UpdateConfiguration(UIUserSettingsViewConfig config)
        {
            // Only the listed elements are styled. headerBackground, the title, the back button
            // and the blocked-user widgets keep their scene settings.
            mainBackground.UpdateConfiguration(config.mainBackgroundConfig);          
            avatar.UpdateConfiguration(config.avatarConfig);            
            userNickSettings.UpdateConfiguration(config.userNickSettingsConfig);            
            userMoodSettings.UpdateConfiguration(config.userMoodSettingsConfig);
            autoTranslationIcon.UpdateConfiguration(config.autoTranslationIconConfig);
            autoTranslationText.UpdateConfiguration(config.autoTranslationTextConfig);
            blockListTitle.UpdateConfiguration(config.blockListTitleConfig);
            buildDetailText.UpdateConfiguration(config.buildDetailTextConfig);
        }

        // Private Methods
        
        /// <summary>
        /// Update Localization.
        /// </summary>
        private void Localization()
        {
            titleLabel.text = Registry.localization.GetText("Settings_TitleSettings");
            autoTranslationText.text = Registry.localization.GetText("Settings_AutoTranslation");
            blockListTitle.text = Registry.localization.GetText("Settings_BlockList");
            userNickSettings.SetPlaceHolderText(Registry.localization.GetText("Settings_EnterNick"));
            userMoodSettings.SetPlaceHolderText(Registry.localization.GetText("Settings_EnterMood"));
        }

        /// <summary>
        /// Setting Safe Area and input limits.
        /// </summary>
        private void Initialize()
        {            
            FIZZUISDK.Instance.CanvasScaler.ApplySafeArea(gameObject.GetComponent<RectTransform>());
            
            actionInProcess = false;
            // Nick must be 3 to 20 characters and mood 0 to 30. OnSubmitNick and OnSubmitMood
            // check the 3 and 30 bounds again after trimming.
            userNickSettings.SetCharacterLimit(3, 20);
            userMoodSettings.SetCharacterLimit(0, 30);
        }

        private void LoadUI()
        {
            // In a ScrollRect, a vertical normalized position of 1 is the top, so the settings
            // always open scrolled to the top.
            settingsScrollView.verticalNormalizedPosition = 1.0f;
            
            // User Fields
            userNickSettings.SetText(FIZZSDKWrapper.GetUserNick(), false);
            userMoodSettings.SetText(FIZZSDKWrapper.GetUserMood(), false);
            
            // Show Avatar
            ShowAvatar(FIZZSDKWrapper.GetMyProfile().Avatar);

            // AutoTranslation
            var appMeta = FIZZSDKWrapper.GetAppMeta();
            bool translationAvailable = appMeta.IsTranslationEnabled;
            // The auto translation row is hidden when the app meta has translation disabled. The
            // toggle state is read from the wrapper only when the row is shown.
            autoTranslationContainer.SetActive(translationAvailable);
            if (translationAvailable)
            {
                autoTranslationToggleButton.isOn = FIZZSDKWrapper.IsAutoTranslationEnabled();
            }

            blockedUsersView.gameObject.SetActive(true);
            ELVONORelationshipList blockedUsersList =
                FIZZSDKWrapper.GetRelationshipList(ELVONORelationshipListType.RelationshipListTypeBlocked);
            
            // A count of 0 shows an empty label rather than "0"; for example, 4 blocked users show
            // "4".
            blockedUserCountLabel.text =
                blockedUsersList.Users.Count > 0 ? blockedUsersList.Users.Count.ToString() : string.Empty;
            
            // Build details
            buildDetailText.text = "UISDK: v0.5.14 | SDK " + FIZZSDK.SDKVersion;
        }

        private void ShowAvatar(ELVONOAvatarInfo avatarInfo)
        {
            avatar.LoadAvatar(avatarInfo, false, true);
        }

        /// <summary>
        /// Handler for submitted Nick.
        /// </summary>
        /// <param name="nick"></param>
        private void OnSubmitNick(string nick)
        {
            if (actionInProcess)
                return;

            // The text is trimmed and the trimmed value echoed first, so "  Sam " is both shown
            // and compared as "Sam".
            nick = nick.Trim();
            userNickSettings.SetText(nick, false);

            // Unchanged nick
            string currentNick = FIZZSDKWrapper.GetUserNick();
            // An unchanged nick sends no request and leaves actionInProcess false.
            if (nick.Equals(currentNick))
                return;

            // Nick limit
            if (nick.Length < 3)
            {
                // For example, "ab" has 2 characters, below 3, so the localized limit message is
                // shown with 3 filled in and nothing is sent.
                userNickSettings.SetErrorMessage(string.Format(Registry.localization.GetText("Settings_NickLimit"), 3));
                return;
            }

            // Check connection
            bool isConnected = FIZZSDKWrapper.IsConnected();
            // When offline, a toast is shown if a toast view exists, and the field is reset to the
            // stored nick.
            if (!isConnected)
            {
                if (FIZZUISDK.Instance.ToastView != null)
                {
                    FIZZUISDK.Instance.ToastView.Show(Registry.localization.GetText("ELVONOErrorCode_ErrorCodeNoAck"));
                }

                userNickSettings.SetText(FIZZSDKWrapper.GetUserNick(), false);
                return;
            }
            
            // The flag is set before the request so repeated submits are ignored. On success the
            // callback leaves it set, and OnProfileNickUpdate clears it.
            actionInProcess = true;
            FIZZSDKWrapper.UpdateProfileNickRequest(nick,
                delegate(IFIZZUpdateProfileRequest req, ELVONOError err)
                {
                    if (err != null)
                    {
                        // On error the flag is cleared and the field returns to the stored nick.
                        actionInProcess = false;
                        userNickSettings.SetText(FIZZSDKWrapper.GetUserNick(), false);
                    }
                });

        }

        /// <summary>
        /// Handler for submitted Mood.
        /// </summary>
        /// <param name="mood"></param>
        private void OnSubmitMood(string mood)
        {
            if (actionInProcess)
                return;

            // Mood may be empty, since only the maximum length is checked. An empty mood that
            // differs from the stored one is sent.
            mood = mood.Trim();
            userMoodSettings.SetText(mood, false);

            // Unchanged mood
            if (mood.Equals(FIZZSDKWrapper.GetUserMood()))
                return;

            // Mood length validation
            if (mood.Length > 30)
            {
                // For example, a trimmed mood of 31 characters shows the limit message with 30
                // filled in.
                userMoodSettings.SetErrorMessage(string.Format(Registry.localization.GetText("Settings_MoodLimit"), 30));
                return;
            }

            // Check connection
            bool isConnected = FIZZSDKWrapper.IsConnected();
            if (!isConnected)
            {
                if (FIZZUISDK.Instance.ToastView != null)
                {
                    FIZZUISDK.Instance.ToastView.Show(Registry.localization.GetText("ELVONOErrorCode_ErrorCodeNoAck"));
                }

                userMoodSettings.SetText(FIZZSDKWrapper.GetUserMood(), false);
                return;
            }

            // As with the nick, success leaves the flag set until OnProfileMoodUpdate arrives.
            actionInProcess = true;
            FIZZSDKWrapper.UpdateProfileMoodRequest(mood, delegate(IFIZZUpdateProfileRequest request, ELVONOError error)
            {
                if (error != null)
                {
                    actionInProcess = false;
                    userMoodSettings.SetText(FIZZSDKWrapper.GetUserMood(), false);
                }
            });
        }

        /// <summary>
        /// Backbutton event.
        /// </summary>
        private void OnBackButtonPressed()
        {
            // Slide Right
            UITransitionSlideOut.Config config =
                new UITransitionSlideOut.Config(0.25f, UITransitionSlide.SlideDirection.right);
            Hide(config);
        }

        /// <summary>
        /// Auto translation Flag(toggle) event.
        /// </summary>
        /// <param name="autoTranslate"></param>
        private void OnAutoTranslationValueChanged(bool autoTranslate)
        {
            // The toggle has already changed in the UI before the request answers. On error it is
            // set back to the previous value.
            FIZZSDKWrapper.SetAutoTranslation(autoTranslate, delegate(ELVONOError err)
            {
                if (err != null)
                {
                    if (FIZZUISDK.Instance.ToastView != null)
                    {
                        FIZZUISDK.Instance.ToastView.Show(
                            Registry.localization.GetText("ELVONOErrorCode_ErrorCodeNoAck"));
                    }

                    // The handler is removed while isOn is reverted. This stops the revert from
                    // sending another SetAutoTranslation if setting isOn raises onValueChanged.
                    autoTranslationToggleButton.onValueChanged.RemoveListener(OnAutoTranslationValueChanged);
                    autoTranslationToggleButton.isOn = !autoTranslate;
                    // The handler is added back only while the component is active and enabled.
                    // Otherwise OnEnable adds it later, and adding it here too would register it
                    // twice.
                    if (isActiveAndEnabled)
                        autoTranslationToggleButton.onValueChanged.AddListener(OnAutoTranslationValueChanged);
                }
            });
        }

        /// <summary>
        /// Shows Avater Selection UI.
        /// </summary>
        private void OnAvatarSelectionButtonPressed()
        {
            // Avatar events are attached before the selection view opens, and
            // OnAvatarUIClosedEvent detaches them when it closes. With no selection view, neither
            // step happens.
            EnableAvatarSelectionEvents();
            if (FIZZUISDK.Instance.AvatarSelectionView != null)
            {
                FIZZUISDK.Instance.AvatarSelectionView.ShowAvatarSelection(FIZZSDKWrapper.GetMyProfile().Avatar);
            }
        }

        /// <summary>
        /// Shows Blocked Users View.
        /// </summary>
        private void OnAddBlockUserButtonPressed()
        {
            // Does nothing when no blocked users view is registered.
            if (FIZZUISDK.Instance.BlockedUsersView != null)
            {
                UITransitionSlideIn.Config config =
                    new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right);
                FIZZUISDK.Instance.BlockedUsersView.Show(RouterHistoryMode.pushState, config);
            }
        }

        /// <summary>
        /// User nick Change event handler.
        /// </summary>
        /// <param name="nick"></param>
        private void OnProfileNickUpdate(string nick)
        {
            // The event carries the stored nick, so the field shows it and any pending request
            // counts as finished.
            userNickSettings.SetText(nick, false);
            actionInProcess = false;
        }
        
        /// <summary>
        /// User mood Change event handler.
        /// </summary>
        /// <param name="mood"></param>
        private void OnProfileMoodUpdate(string mood)
        {
            userMoodSettings.SetText(mood, false);
            actionInProcess = false;
        }

        /// <summary>
        /// Adds Avatar Selection Event Delegates.
        /// </summary>
        private void EnableAvatarSelectionEvents()
        {
            if (FIZZUISDK.Instance.AvatarSelectionView != null)
            {
                // These listeners are added each time the selection opens. OnAvatarUIClosedEvent
                // must remove them, or the next opening would add a second set.
                FIZZUISDK.Instance.AvatarSelectionView.avatarSelectedEvent.AddListener(OnAvatarSelectedEvent);
                FIZZUISDK.Instance.AvatarSelectionView.avatarUpdatedEvent.AddListener(OnAvatarUpdatedEvent);
                FIZZUISDK.Instance.AvatarSelectionView.avatarUIClosedEvent.AddListener(OnAvatarUIClosedEvent);
            }
        }

        /// <summary>
        /// Removes Avatar Selection Event Delegates.
        /// </summary>
        private void DisableAvatarSelectionEvents()
        {
            if (FIZZUISDK.Instance.AvatarSelectionView != null)
            {
                FIZZUISDK.Instance.AvatarSelectionView.avatarSelectedEvent.RemoveListener(OnAvatarSelectedEvent);
                FIZZUISDK.Instance.AvatarSelectionView.avatarUpdatedEvent.RemoveListener(OnAvatarUpdatedEvent);
                FIZZUISDK.Instance.AvatarSelectionView.avatarUIClosedEvent.RemoveListener(OnAvatarUIClosedEvent);
            }
        }

        /// <summary>
        /// Avatar Selection Delegate events.
        /// </summary>
        /// <param name="avatarInfo"></param>
        private void OnAvatarSelectedEvent(ELVONOAvatarInfo avatarInfo)
        {
            // Entered, show the avatar
            ShowAvatar(avatarInfo);
        }

        private void OnAvatarUpdatedEvent(ELVONOAvatarInfo avatarInfo)
        {
            // A null avatar, or one without a URL, is ignored.
            if (avatarInfo != null && !string.IsNullOrEmpty(avatarInfo.AvatarUrl))
            {
                // Update only if the avatar changed
                bool avatarChanged = FIZZSDKWrapper.GetMyProfile().Avatar == null ||
                                     !avatarInfo.AvatarUrl.Equals(FIZZSDKWrapper.GetMyProfile().Avatar.AvatarUrl);
                if (avatarChanged)
                {
                    bool isConnected = FIZZSDKWrapper.IsConnected();
                    // When offline, the network popup is shown and the preview returns to the
                    // stored avatar.
                    if (!isConnected)
                    {
                        if (FIZZUISDK.Instance.AlertView != null)
                        {
                            FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
                        }

                        ShowAvatar(FIZZSDKWrapper.GetMyProfile().Avatar);
                        return;
                    }

                    FIZZSDKWrapper.UpdateProfileAvatarRequest(avatarInfo,
                        delegate(IFIZZUpdateProfileRequest request, ELVONOError error)
                        {
                            // On error the preview is reset to the stored profile avatar. On
                            // success the selected avatar stays on display.
                            if (error != null)
                            {
                                ShowAvatar(FIZZSDKWrapper.GetMyProfile().Avatar);
                            }
                        });
                }
            }
        }

        private void OnAvatarUIClosedEvent(ELVONOAvatarInfo avatarInfo)
        {
            // Closing the selection view, with or without a choice, removes the three listeners
            // that EnableAvatarSelectionEvents added.
            DisableAvatarSelectionEvents();
        }
    }
}
