/*
 * Shows another player's sticker message with avatar and nickname. SetData fills the nick and its
 * colour from the action, shows the sticker, then loads the sender's profile. A cached profile is
 * applied at once; otherwise a fetch is requested, and the OnProfilesFetched or OnUpdateProfile
 * handler applies the profile when it arrives, replacing the nick and loading the avatar. Those
 * handlers and the avatar button listener are attached only while the cell is enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ELVONO.Models;
using ELVONO.Events;
using ELVONO.Actions;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
    public class UILeftStickerCellView : UIChatCellView
    {
        #region members

        [SerializeField]
        private UIAvatar avatar;
        [SerializeField]
        private TextWithEmoji nickLabel;
        [SerializeField]
        private UISticker stickerView;
        /// <summary>
        /// Called with the cell's rowNumber when the avatar is tapped. It must be assigned before
        /// then, because AvatarClicked calls it without a null check.
        /// </summary>
        public Action<int> onCellAvatarClicked;

        #endregion

        #region mono

        // Use this for initialization
        protected override void Awake()
        {
            base.Awake();
            Initialize();
        }

        void OnEnable()
        {
            // OnDisable removes these subscriptions. A disabled cell therefore ignores profile
            // events, and re-enabling it does not add a second handler.
            ELVONOEvents.OnProfilesFetched += OnProfilesFetched;
            ELVONOEvents.OnUpdateProfile += OnUpdateProfile;
            avatar.transform.parent.GetComponent<Button>().onClick.AddListener(AvatarClicked);
        }

        void OnDisable()
        {
            ELVONOEvents.OnProfilesFetched -= OnProfilesFetched;
            ELVONOEvents.OnUpdateProfile -= OnUpdateProfile;
            avatar.transform.parent.GetComponent<Button>().onClick.RemoveListener(AvatarClicked);
        }

        #endregion

        #region public methods

        public override void SetData(IFIZZAction model, bool appTranslationEnabled, bool autoTranslationEnabled)
        {
            base.SetData(model, appTranslationEnabled, autoTranslationEnabled);
            // This nick comes from the action and stays only until SetupProfile overwrites it with
            // the profile's nick.
            nickLabel.text = _model.Nick;
            nickLabel.color = Utils.GetUserNickColor(_model.UserId);
            IFIZZStickerAction stickerMsg = model as IFIZZStickerAction;
            IFIZZSticker sticker = FIZZSDKWrapper.GetSticker(stickerMsg.StickerId);
            stickerView.SetData(sticker, true, true);
            LoadProfile();
        }

        #endregion

        #region private methods

        private void Initialize()
        {
        }

        private void AvatarClicked()
        {
            onCellAvatarClicked(rowNumber);
        }

        private void LoadProfile()
        {
            ELVONOUserProfile profile = FIZZSDKWrapper.GetProfile(_model.UserId);
            if (profile != null)
            {
                SetupProfile(profile);
            }
            else
            {
                FIZZSDKWrapper.FetchUserProfilesRequest(new System.Collections.Generic.List<string>{_model.UserId});
            }
        }

        private void SetupProfile(ELVONOUserProfile profile)
        {
            avatar.LoadAvatar(profile.Avatar);
            nickLabel.text = profile.Nick;
        }

        private void OnProfilesFetched(System.Collections.Generic.List<ELVONOUserProfile> profiles)
        {
            // The handler compares against the model the cell holds now, so profiles fetched for a
            // user the cell showed earlier are ignored. The first match wins.
            string userId = _model.UserId;
            foreach (ELVONOUserProfile profile in profiles)
            {
                if (profile.UserId.Equals(userId)) {
                    SetupProfile(profile);
                    return;
                }
            }
        }

        private void OnUpdateProfile(ELVONOUserProfile userProfile)
        {
            string userId = _model.UserId;
            if (userId.Equals(userProfile.UserId)) {
                SetupProfile(userProfile);
            }
        }

        #endregion
    }
}
