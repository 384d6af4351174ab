/*
 * Drives the settings dialog's three tabs. The profile tab shows player id, nickname, social
 * logins and avatar choice; the options tab holds music, sound, language and help links; the
 * community tab holds outside links. CreateDialog reuses an open instance, and Instantiate fills
 * the view and then links events only when the base instantiation succeeded, since both
 * dereference the view. Click handlers write preferences or send server queries and then refill
 * the affected part of the view, while login, logout and avatar-set events from other managers
 * refill socials and avatars. UnLinkEvents removes each subscription made in LinkEvents and clears
 * every tab and option button.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.NGUIUtils;
using Message;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Settings dialog: profile (avatar, nickname, social accounts), options (music, sound, language)
    /// and community tabs.
    /// </summary>
    public class SettingsDialogController : DialogController
    {
        /// <summary>
        /// Selects which content panel is shown; the tab button for the active panel is disabled.
        /// </summary>
        public enum Tabs
        {
            Profile,
            Options,
            Community
        }

        /// <summary>
        /// Starts on the profile tab; SetActiveTab may change it before the view exists, and Fill
        /// applies the stored value when it runs.
        /// </summary>
        private Tabs _activeTab = Tabs.Profile;
        /// <summary>
        /// Prefab for one avatar cell, loaded in the constructor and cloned once per avatar in
        /// FillAvatars.
        /// </summary>
        private GameObject _avatarPrefab;
        /// <summary>
        /// Avatar cells now in the grid, kept so FillAvatars can destroy them before building the
        /// list again; without this each refill would stack new cells on the old ones.
        /// </summary>
        private readonly List<SettingsAvatarView> _avatarViews = new List<SettingsAvatarView>();

        private SettingsDialogController(SettingsDialogItem item, Controller parent)
            : base(item, parent)
        {
            Prefab = Resources.Load<GameObject>("SettingsDialog");
            _avatarPrefab = Resources.Load<GameObject>("SettingsAvatar");
        }

        /// <summary>
        /// Null until the base controller has created its view, or when that view is not a
        /// SettingsDialogView.
        /// </summary>
        private SettingsDialogView _view
        {
            get { return _uniView as SettingsDialogView; }
        }

        /// <summary>
        /// Returns the already open instance when there is one, so callers never get a second copy;
        /// otherwise returns a new controller that the caller still has to Instantiate.
        /// </summary>
        public static SettingsDialogController CreateDialog(Controller parent)
        {
            SettingsDialogController result = null;
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(SettingsDialogController)))
            {
                result = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(SettingsDialogController)) as SettingsDialogController;
            }
            else
            {
                result = new SettingsDialogController(new SettingsDialogItem(), parent);
            }
            return result;
        }

        /// <summary>
        /// Can be called before the view exists: the tab is stored and shown later by Fill, while
        /// with a view the panels and buttons switch at once.
        /// </summary>
        public void SetActiveTab(Tabs tab)
        {
            _activeTab = tab;
            if (_view != null)
            {
                ShowActiveTab();
            }
        }

        public override bool Instantiate()
        {
            bool result = base.Instantiate();
            if (result)
            {
                Fill(new DialogView.Settings(true, false));
                LinkEvents();
            }
            return result;
        }

        #region Events
        public override void LinkEvents()
        {
            base.LinkEvents();
            // The social manager is captured once here and used by the login click handlers below.
            var socials = Toolbox.Instance.AllSocialNetworksManager;
            // Login and logout both go to FillSocials, which updates the done and reward markers
            // and also rebuilds avatars, since the offered social avatars depend on which accounts
            // are logged in.
            socials.FacebookManager.OnLogIn += FillSocials;
            socials.FacebookManager.OnLogOut += FillSocials;
            socials.KongregateManager.OnLogIn += FillSocials;
            socials.KongregateManager.OnLogOut += FillSocials;
            // When player data reports a new avatar, the cells are rebuilt so the selection mark
            // moves to it.
            Toolbox.Instance.PlayerObserverData.PlayerData.OnAvatarWasSet += FillAvatars;

            AddClick(_view.ProfileTabButton, () => SetActiveTab(Tabs.Profile));
            AddClick(_view.OptionsTabButton, () => SetActiveTab(Tabs.Options));
            AddClick(_view.CommunityTabButton, () => SetActiveTab(Tabs.Community));

            AddClick(_view.ProfileNicknameFocusButton, () => _view.ProfileNicknameInput.isSelected = true);
            AddClick(_view.ProfileConfirmNicknameButton, ChangeNickname);
            // Login is only started when the account is not logged in yet; a tap while logged in
            // does nothing.
            AddClick(_view.ProfileFacebookButton, () =>
            {
                if (!socials.FacebookManager.IsLoggedIn())
                {
                    socials.FacebookManager.LogIn();
                }
            });
            AddClick(_view.ProfileKongregateButton, () =>
            {
                if (!socials.KongregateManager.IsLoggedIn())
                {
                    socials.KongregateManager.LogIn();
                }
            });

            // Buttons flip the stored preference; the drag buttons report an int, where any value
            // above zero means on and zero or below means off.
            AddClick(_view.OptionsMusicButton, () => SetMusicOn(!PlayerPrefsData.IsMusicOn));
            AddClick(_view.OptionsSoundButton, () => SetSoundOn(!PlayerPrefsData.IsSoundOn));
            _view.OptionsMusicDragButton.Update += HandleOnMusicSliderChanged;
            _view.OptionsSoundDragButton.Update += HandleOnSoundSliderChanged;

            AddClick(_view.OptionsEnglishButton, () => SetLanguage(LanguageCustomSettings.NGUIValue_English));
            // The second language button applies the language matched to the device system
            // language.
            AddClick(_view.OptionsParametrisedLangButton, () => SetLanguage(SystemLanguageData.NGUILangValue));

            var settings = Toolbox.Instance.Settings;
            // Settings is captured at link time, but each URL property is read when its button is
            // clicked.
            AddClick(_view.OptionsFAQButton, () => Application.OpenURL(settings.FAQUrl));
            AddClick(_view.OptionsSupportButton, () => Application.OpenURL(settings.SupportUrl));
            AddClick(_view.OptionsPrivacyPolicyButton, () => Application.OpenURL(settings.PrivacyPolicyUrl));
            AddClick(_view.OptionsTermOfUseButton, () => Application.OpenURL(settings.TermsOfUseUrl));
            AddClick(_view.CommunityTwitterButton, () => Application.OpenURL(settings.TwitterUrl));
            AddClick(_view.CommunityFacebookButton, () => Application.OpenURL(settings.FacebookUrl));
            AddClick(_view.CommunityInstagramButton, () => Application.OpenURL(settings.InstagramUrl));
            AddClick(_view.CommunityYoutubeButton, () => Application.OpenURL(settings.YoutubeUrl));
        }

        public override void UnLinkEvents()
        {
            var socials = Toolbox.Instance.AllSocialNetworksManager;
            socials.FacebookManager.OnLogIn -= FillSocials;
            socials.FacebookManager.OnLogOut -= FillSocials;
            socials.KongregateManager.OnLogIn -= FillSocials;
            socials.KongregateManager.OnLogOut -= FillSocials;
            Toolbox.Instance.PlayerObserverData.PlayerData.OnAvatarWasSet -= FillAvatars;

            // Clear empties each button's whole onClick list, so any other handlers on these
            // buttons go too.
            _view.ProfileTabButton.onClick.Clear();
            _view.OptionsTabButton.onClick.Clear();
            _view.CommunityTabButton.onClick.Clear();
            _view.ProfileNicknameFocusButton.onClick.Clear();
            _view.ProfileConfirmNicknameButton.onClick.Clear();
            _view.ProfileFacebookButton.onClick.Clear();
            _view.ProfileKongregateButton.onClick.Clear();
            _view.OptionsMusicButton.onClick.Clear();
            _view.OptionsSoundButton.onClick.Clear();
            _view.OptionsMusicDragButton.Update -= HandleOnMusicSliderChanged;
            _view.OptionsSoundDragButton.Update -= HandleOnSoundSliderChanged;
            _view.OptionsEnglishButton.onClick.Clear();
            _view.OptionsParametrisedLangButton.onClick.Clear();
            _view.OptionsFAQButton.onClick.Clear();
            _view.OptionsSupportButton.onClick.Clear();
            _view.OptionsPrivacyPolicyButton.onClick.Clear();
            _view.OptionsTermOfUseButton.onClick.Clear();
            _view.CommunityTwitterButton.onClick.Clear();
            _view.CommunityFacebookButton.onClick.Clear();
            _view.CommunityInstagramButton.onClick.Clear();
            _view.CommunityYoutubeButton.onClick.Clear();
            // The base unlink runs last, after this dialog has finished using the view.
            base.UnLinkEvents();
        }

        /// <summary>
        /// Wraps each action so every click first plays the click sound and then runs the action.
        /// </summary>
        private static void AddClick(UIButton button, EventDelegate.Callback action)
        {
            button.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                action();
            }));
        }

        private void HandleOnMusicSliderChanged(int value)
        {
            // For example a drag value of 1 turns music on and 0 turns it off; SetMusicOn then
            // snaps the slider back to exactly 1 or 0.
            SetMusicOn(value > 0);
        }

        private void HandleOnSoundSliderChanged(int value)
        {
            SetSoundOn(value > 0);
        }
        #endregion

        #region View
        public override void Fill(DialogView.Settings settings)
        {
            // Base fill runs first; then the version, id and nickname, socials (which also rebuild
            // avatars), sound sliders, languages and finally the stored active tab.
            base.Fill(settings);
            var playerData = Toolbox.Instance.PlayerObserverData.PlayerData;
            _view.Version.text = Toolbox.Instance.VersionClientBuild;
            _view.PlayerId.text = playerData.Id;
            _view.ProfileNicknameInput.value = playerData.Nickname;

            FillSocials();
            FillSoundOptions();
            FillLanguages();
            ShowActiveTab();
        }

        /// <summary>
        /// Only the panel matching the active tab is shown, and its tab button is disabled so it
        /// cannot be clicked again while the other two stay enabled.
        /// </summary>
        private void ShowActiveTab()
        {
            _view.ProfileObject.SetActive(_activeTab == Tabs.Profile);
            _view.OptionsObject.SetActive(_activeTab == Tabs.Options);
            _view.CommunityObject.SetActive(_activeTab == Tabs.Community);
            _view.ProfileTabButton.isEnabled = _activeTab != Tabs.Profile;
            _view.OptionsTabButton.isEnabled = _activeTab != Tabs.Options;
            _view.CommunityTabButton.isEnabled = _activeTab != Tabs.Community;
        }

        /// <summary>
        /// Rebuilds every avatar cell: one social avatar per logged-in account comes first, then
        /// the configured avatars in their stored order. For example, with one account logged in
        /// and three configured avatars, four cells are made.
        /// </summary>
        private void FillAvatars()
        {
            for (int i = 0; i < _avatarViews.Count; i++)
            {
                Object.Destroy(_avatarViews[i].gameObject);
            }
            _avatarViews.Clear();

            var socials = Toolbox.Instance.AllSocialNetworksManager;
            List<string> avatars = new List<string>();
            if (socials.FacebookManager.IsLoggedIn())
            {
                avatars.Add(FriendableItem.AvatarFacebook);
            }
            if (socials.KongregateManager.IsLoggedIn())
            {
                avatars.Add(FriendableItem.AvatarKongregate);
            }
            avatars.AddRange(Toolbox.Instance.AdminData.PlayerDataType.Avatars);

            FriendableItem player = Toolbox.Instance.PlayerObserverData.PlayerData.AsFriendableItem();
            for (int i = 0; i < avatars.Count; i++)
            {
                string avatarName = avatars[i];
                var avatarView = NGUITools.AddChild(_view.ProfileAvatarsGrid.gameObject, _avatarPrefab).GetComponent<SettingsAvatarView>();
                UserIdType platform = FriendableItem.GetPlatformForSelectedAvatar(avatarName);
                // Configured avatars (platform USER_NICKNAME) load their texture from bundles by
                // name; social avatars show the player's current avatar texture and a platform
                // sprite.
                avatarView.AvatarTexture.mainTexture = platform == UserIdType.USER_NICKNAME
                    ? AssetBundleLoader.GetAsset<Texture>(avatarName)
                    : player.Avatar;
                avatarView.PlatformSprite.gameObject.SetActive(platform != UserIdType.USER_NICKNAME);
                // The selection mark compares against the avatar name read once before the loop.
                avatarView.IsSelectedObject.SetActive(avatarName == player.AvatarName);
                avatarView.Button.onClick.Add(new EventDelegate(() =>
                {
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                    // The current avatar name is read again at click time, so tapping the avatar
                    // already in use sends no query.
                    if (avatarName != Toolbox.Instance.PlayerObserverData.PlayerData.AsFriendableItem().AvatarName)
                    {
                        SetAvatarServerQuery(avatarName);
                    }
                }));
                _avatarViews.Add(avatarView);
            }
            // Asks the grid to lay out the newly added cells.
            _view.ProfileAvatarsGrid.repositionNow = true;
        }

        /// <summary>
        /// Done markers follow login state; each reward badge shows only while that account's
        /// first-login flag is unset and at least one reward is configured.
        /// </summary>
        private void FillSocials()
        {
            var socials = Toolbox.Instance.AllSocialNetworksManager;
            var flags = Toolbox.Instance.PlayerObserverData.PlayerData.Flags;
            var playerDataType = Toolbox.Instance.AdminData.PlayerDataType;

            bool facebookLoggedIn = socials.FacebookManager.IsLoggedIn();
            _view.ProfileFacebookDoneObject.SetActive(facebookLoggedIn);
            _view.ProfileFacebookRewardObject.SetActive(!flags.FirstTimeAuthorisedInFacebook && playerDataType.RewardForAutorisingInFacebook.Count > 0);
            if (playerDataType.RewardForAutorisingInFacebook.Count > 0)
            {
                // Icon and count come from the first configured reward only; N0 adds group
                // separators, so 1500 shows as 1,500 in an English culture.
                Requirement reward = playerDataType.RewardForAutorisingInFacebook.First();
                _view.ProfileFacebookRewardCurrencyIcon.SetSprite(reward.GetPrefabForUIName());
                _view.ProfileFacebookRewardCount.text = reward.Count.ToString("N0");
            }

            bool kongregateLoggedIn = socials.KongregateManager.IsLoggedIn();
            _view.ProfileKongregateDoneObject.SetActive(kongregateLoggedIn);
            _view.ProfileKongregateRewardObject.SetActive(!flags.FirstTimeAuthorisedInKongregate && playerDataType.RewardForAutorisingInKongregate.Count > 0);
            if (playerDataType.RewardForAutorisingInKongregate.Count > 0)
            {
                Requirement reward = playerDataType.RewardForAutorisingInKongregate.First();
                _view.ProfileKongregateRewardCurrencyIcon.SetSprite(reward.GetPrefabForUIName());
                _view.ProfileKongregateRewardCount.text = reward.Count.ToString("N0");
            }
            // Avatars are rebuilt here because login state decides which social avatars are
            // offered.
            FillAvatars();
        }

        private void FillSoundOptions()
        {
            // Sliders only ever show 0 or 1, mirroring the on or off preference.
            _view.OptionsMusicSlider.value = PlayerPrefsData.IsMusicOn ? 1 : 0;
            _view.OptionsSoundSlider.value = PlayerPrefsData.IsSoundOn ? 1 : 0;
        }

        private static LanguageCustomSettings.LanguageData SystemLanguageData
        {
            // Device system language mapped to language data; used for both the second language
            // button and its click.
            get { return LanguageCustomSettings.TryToGetLangData(Application.systemLanguage); }
        }

        private void FillLanguages()
        {
            var systemLanguage = SystemLanguageData;
            // The second button appears only when the system language is not English, so an
            // English device shows the English button alone.
            bool hasOtherLanguage = systemLanguage.NGUILangValue != LanguageCustomSettings.NGUIValue_English;
            _view.OptionsParametrisedLangObject.SetActive(hasOtherLanguage);
            if (hasOtherLanguage)
            {
                _view.OptionsParametrisedLangNameLocalize.key = systemLanguage.LocalizationKey;
                _view.OptionsParametrisedLangFlagIcon.SetSprite(systemLanguage.FlagIconName);
            }
            // Check marks follow the current localization language, so when it is neither English
            // nor the system language no mark is shown.
            _view.OptionsEnglishCheckIcon.gameObject.SetActive(Localization.language == LanguageCustomSettings.NGUIValue_English);
            _view.OptionsParametrisedLangCheckIcon.gameObject.SetActive(hasOtherLanguage && Localization.language == systemLanguage.NGUILangValue);
            _view.OptionsLanguageGrid.repositionNow = true;
        }
        #endregion

        #region Options
        private void SetMusicOn(bool isOn)
        {
            // Stores the preference, mutes or unmutes music to match, then redraws the sliders.
            PlayerPrefsData.IsMusicOn = isOn;
            Toolbox.Instance.MusicManager.MuteMusic(!isOn);
            FillSoundOptions();
        }

        private void SetSoundOn(bool isOn)
        {
            PlayerPrefsData.IsSoundOn = isOn;
            Toolbox.Instance.MusicManager.MuteSounds(!isOn);
            FillSoundOptions();
        }

        private void SetLanguage(string nguiLanguage)
        {
            // Setting the language and then refilling moves the check mark to the chosen button.
            Localization.language = nguiLanguage;
            FillLanguages();
        }
        #endregion

        #region Profile
        private void ChangeNickname()
        {
            // The trimmed nickname is written back into the input so the player sees it; an empty
            // or unchanged name sends no query.
            string nickname = PlayerData.TrimPlayerNickname(_view.ProfileNicknameInput.value);
            _view.ProfileNicknameInput.value = nickname;
            if (string.IsNullOrEmpty(nickname) || nickname == Toolbox.Instance.PlayerObserverData.PlayerData.Nickname)
            {
                return;
            }
            Toolbox.Instance.PlayerObserverData.PlayerData.ChangeNicknameServerQuery(nickname);
        }

        /// <summary>
        /// Only sends the query; the avatar cells are rebuilt when player data raises its
        /// avatar-set event, not here.
        /// </summary>
        private void SetAvatarServerQuery(string avatarName)
        {
            var proto = new PlayerDataMessage_Proto();
            proto.Function = PlayerDataFunction.PLAYER_DATA_SET_AVATAR;
            proto.AvatarName = avatarName;
            RPCDispatcher.Instance.SendDataMessage(MessageModule.PLAYER_DATA, proto);
        }
        #endregion
    }
}
