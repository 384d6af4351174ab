/*
 * Lets a user switch a private room between invite-only and invite-only with a password, and set
 * that password. SetData stores a room id; each show fetches the room and sets the password toggle
 * from its current privacy setting. Done compares the toggle with the room's setting, checks the
 * password when password mode is chosen, and sends one update request. isButtonPressed blocks
 * repeat requests until the request fails or an update action arrives. The view slides out when
 * the password is updated or the room becomes invite-only.
 */
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.Models;
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIGroupPasswordView : UITransitableComponent
    {
        [SerializeField] Image backgroundImage;
        [SerializeField] Text titleLabel;
        [SerializeField] Button backButton;
        [SerializeField] Button doneButton;
        [SerializeField] UIPasswordView passwordView;

        /// <summary>
        /// Fetched again on each show from roomId; if GetRoom returns null, both LoadUI and Done do
        /// nothing.
        /// </summary>
        ELVONORoom data = null;
        string roomId = null;

        /// <summary>
        /// Set when a request is sent, and cleared on request error, on either update action, or on
        /// hide.
        /// </summary>
        bool isButtonPressed = false;

        protected override void Awake()
        {
            base.Awake();
            Initialize();
        }

        public override void OnUIShow()
        {
            base.OnUIShow();

            data = FIZZSDKWrapper.GetRoom(roomId);
            LoadUI();
        }

        public override void OnUIHide()
        {
            base.OnUIHide();
            // Cleared on hide so that the view accepts Done again when it reopens.
            isButtonPressed = false;
        }

        public override void OnUIEnable()
        {
            base.OnUIEnable();

            backButton.onClick.AddListener(OnBackButtonPressed);
            doneButton.onClick.AddListener(OnDoneButtonPressed);

            // These subscriptions follow enable and disable rather than show and hide.
            ELVONOEvents.OnUpdateRoomPasswordAction += OnUpdateRoomPasswordAction;
            ELVONOEvents.OnUpdateRoomSettingsAction += OnUpdateRoomSettingsAction;
        }

        public override void OnUIDisable()
        {
            base.OnUIDisable();

            backButton.onClick.RemoveListener(OnBackButtonPressed);
            doneButton.onClick.RemoveListener(OnDoneButtonPressed);

            ELVONOEvents.OnUpdateRoomPasswordAction -= OnUpdateRoomPasswordAction;
            ELVONOEvents.OnUpdateRoomSettingsAction -= OnUpdateRoomSettingsAction;
        }

        public void SetData(string roomId)
        {
            this.roomId = roomId;
        }

        //Private Functions
        void Initialize()
        {
            FIZZUISDK.Instance.CanvasScaler.ApplySafeArea(gameObject.GetComponent<RectTransform>());
            titleLabel.text = Registry.localization.GetText("Group_TitlePassword");
        }

        void LoadUI()
        {
            if (data == null)
            {
                return;
            }

            // Only these two settings move the toggle; any other setting leaves IsEnabled as it
            // was.
            if (data.RoomSettings == ELVONOEnum.ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly)
            {
                passwordView.IsEnabled = false;
            }
            else if (data.RoomSettings == ELVONOEnum.ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword)
            {
                passwordView.IsEnabled = true;
            }
        }

        ELVONOEnum.ELVONORoomPrivacySetting GetCurrentGroupSettings()
        {
            // Toggle on maps to the password setting, and toggle off maps to plain invite-only.
            ELVONOEnum.ELVONORoomPrivacySetting settings = passwordView.IsEnabled ? ELVONOEnum.ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword : ELVONOEnum.ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly;
            return settings;
        }

        void OnBackButtonPressed()
        {
            UITransitionSlideOut.Config config = new UITransitionSlideOut.Config(0.25f, UITransitionSlide.SlideDirection.right);
            Hide(config);
        }

        void OnDoneButtonPressed()
        {
            if (isButtonPressed || data == null)
            {
                return;
            }

            // Example: the room is invite-only and the toggle is on, so the settings differ and
            // the request is sent only if the password is valid. The room has a password and the
            // toggle is on, so a valid new password is sent. The room has a password and the
            // toggle is off, so the switch is sent without a check. The room is invite-only and
            // the toggle is off, so the view simply closes.
            bool settingsChanged = false;

            ELVONOEnum.ELVONORoomPrivacySetting settings = GetCurrentGroupSettings();
            if (data.RoomSettings != settings)
            {
                settingsChanged = true;

                if (settings == ELVONOEnum.ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword)
                {
                    settingsChanged &= passwordView.IsValid();
                }
            }
            else if (settings == ELVONOEnum.ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword)
            {
                settingsChanged |= passwordView.IsValid();
            }
            else
            {
                OnBackButtonPressed();
            }

            if (settingsChanged)
            {
                UpdatePasswordSettings();
            }
        }

        void UpdatePasswordSettings()
        {
            ELVONOEnum.ELVONORoomPrivacySetting settings = GetCurrentGroupSettings();

            isButtonPressed = true;

            // The password field is sent even when switching to invite-only. The callback clears
            // the guard only on error; on success the guard is cleared by the action events.
            FIZZSDKWrapper.UpdateRoomPasswordRequest(passwordView.GetPassword(), settings, data.RoomId, (req, act, err) =>
            {
                if (err != null)
                {
                    isButtonPressed = false;
                }
            });
        }

        void OnUpdateRoomPasswordAction(IFIZZRoomSettingsAction action, ELVONORoom room)
        {
            isButtonPressed = false;

            // The guard is cleared for any password action, but the view closes only if the
            // password actually changed.
            if (action.DidUpdatePassword())
            {
                OnBackButtonPressed();
            }
        }

        void OnUpdateRoomSettingsAction(IFIZZRoomSettingsAction action, ELVONORoom room)
        {
            isButtonPressed = false;
            
            if (action.DidUpdateRoomSettings())
            {
                // Only a switch to plain invite-only closes the view from here.
                if (action.RoomSettings == ELVONOEnum.ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly)
                {
                    OnBackButtonPressed();
                }
            }
        }
    }
}
