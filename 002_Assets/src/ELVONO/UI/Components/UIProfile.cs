/*
 * Shows a popup with another user's avatar, nick and mood, and lets the local user friend,
 * unfriend, block, unblock or favourite them, or open a private chat with them. ShowProfile stores
 * the id and pops the view up. OnUIShow then uses the cached profile or asks the SDK wrapper to
 * fetch it, and the fetch and update events pass a matching profile to SetProfile, which redraws
 * the labels and button sprites. Each relationship action sets _relationshipInProgress to swallow
 * repeated taps. A request error clears that flag; otherwise OnRelationshipsChanged clears it and
 * refreshes the buttons. Private chat creation follows the same pattern with
 * _groupCreationInProgress and OnRoomCreated.
 */
using System.Collections.Generic;
using ELVONO.Events;
using ELVONO.Models;
using ELVONO.UI.Core;
using ELVONO.UI.Config;
using ELVONO.ELVONOEnum;
using ELVONO.Requests;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace ELVONO.UI.Components {
    public class UIProfile : UITransitableComponent {

        [SerializeField] protected Image        background;
        [SerializeField] protected Button       closeButton;

        [SerializeField] protected UIAvatar             avatar;
        [SerializeField] protected TextWithEmoji        nickText;
        [SerializeField] protected TextWithEmoji        moodText;

        [SerializeField] protected Button       friendButton;
        [SerializeField] protected Button       chatButton;
        [SerializeField] protected Button       blockButton;
        [SerializeField] protected Button       favouriteFriendButton;
        [SerializeField] protected Image        favouriteFriendFillerImage;
        [SerializeField] protected Image        overlayImage;
        
        /// <summary>
        /// Id of the user passed to ShowProfile. Incoming profile events are matched against it, so
        /// it is set before any profile data exists.
        /// </summary>
        private string                          profileId;
        /// <summary>
        /// Null until a profile matching profileId arrives. The block, favourite and chat actions,
        /// and the friend action once it is connected and privileged, return without doing anything
        /// while this is null.
        /// </summary>
        private ELVONOUserProfile                 profile;
        /// <summary>
        /// True while a private room creation request is pending. It is cleared by a request error,
        /// by OnRoomCreated or by hiding the view.
        /// </summary>
        private bool _groupCreationInProgress;
        /// <summary>
        /// True while a friend, block or favourite request is pending. It is cleared by a request
        /// error, by OnRelationshipsChanged or by hiding the view.
        /// </summary>
        private bool _relationshipInProgress;
        protected override void Awake () {
            base.Awake();
            // Runs in Awake, before OnEnable adds the orientation listener, so the background
            // layout here is based on the orientation current at load time.
            FIZZUISDK.Instance.CanvasScaler.ApplySafeArea(gameObject.GetComponent<RectTransform>());
            UpdateViewOrientation(FIZZUISDK.Instance.CanvasScaler.Orientation);
        }

        void Start () {
            // Child widgets are restyled from the shared profileConfig only when the inherited
            // applyConfig flag is set.
            if (applyConfig) {
                UpdateConfiguration(UI.Config.UIConfig.profileConfig);
            }
        }
        public override void OnEnable () {
            base.OnEnable();
            // These are static events, so each += here must be matched by a -= in OnDisable;
            // otherwise a disabled or destroyed view would keep receiving them.
            ELVONOEvents.OnUpdateProfile += OnUpdateProfile;
            ELVONOEvents.OnProfilesFetched += OnProfilesFetched;
            ELVONOEvents.OnRelationshipsChanged += OnRelationshipsChanged;
            ELVONOEvents.OnRoomCreated += OnRoomCreated;
            favouriteFriendButton.onClick.AddListener(OnFavouriteFriendButtonPressed);
            closeButton.onClick.AddListener(OnCloseButtonPressed); 
            FIZZUISDK.Instance.CanvasScaler.OnDeviceOrientationChanged.AddListener(UpdateViewOrientation);
        }

        public override void OnDisable () {
            base.OnDisable();
            ELVONOEvents.OnUpdateProfile -= OnUpdateProfile;
            ELVONOEvents.OnProfilesFetched -= OnProfilesFetched;
            ELVONOEvents.OnRelationshipsChanged -= OnRelationshipsChanged;
            ELVONOEvents.OnRoomCreated -= OnRoomCreated;
            favouriteFriendButton.onClick.RemoveListener(OnFavouriteFriendButtonPressed);
            closeButton.onClick.RemoveListener(OnCloseButtonPressed);
            FIZZUISDK.Instance.CanvasScaler.OnDeviceOrientationChanged.RemoveListener(UpdateViewOrientation);
        }

        public override void OnUIShow () {
            base.OnUIShow();
            // Fetches on every show, so reopening the view for the same id picks up the latest
            // cached profile.
            FetchUserProfile();
        }

        public override void OnUIHide () {
            base.OnUIHide();
            // Clears both flags so a request still pending when the view was hidden cannot lock
            // the buttons the next time it is shown.
            _groupCreationInProgress = false;
            _relationshipInProgress = false;
        }

        public override void OnUITransitionComplete () {
            base.OnUITransitionComplete();
            // The overlay needs an EventTrigger with a PointerClick entry. Tapping it closes the
            // view, and onCloseButtonClickedEvent removes this listener again.
            var trigger     = overlayImage.GetComponent<EventTrigger> ();

            foreach (EventTrigger.Entry item in trigger.triggers) {
                if (item.eventID == EventTriggerType.PointerClick) {
                    item.callback.AddListener (onCloseButtonClickedEvent);
                    break;
                }
            }
        }

        // comes from profile button in profile view
        public void ShowProfile (string profileId) {
            // Keeps profile null so no action can target the previous user while the new one
            // loads.
            this.profileId = profileId;
            this.profile = null;
            ResetUI ();
            // Blanks the labels so the previous user's nick and mood are not shown while the new
            // profile is fetched.
            nickText.text = string.Empty;
            moodText.text = string.Empty;
            Popup ();
            // Dims the overlay 0.25 s after the popup starts. Invoke looks the method up by name,
            // so renaming EnableOverlayImage breaks this without a compile error.
            Invoke ("EnableOverlayImage", 0.25f);
        }

        /// <summary>
        /// Shared close path for the close button, the overlay tap and a chat being opened. The
        /// data argument is not used, so null is passed from code.
        /// </summary>
        private void onCloseButtonClickedEvent (BaseEventData data) {
            var trigger     = overlayImage.GetComponent<EventTrigger> ();
            foreach (EventTrigger.Entry item in trigger.triggers) {
                if (item.eventID == EventTriggerType.PointerClick) {
                    // Removes every overlay click listener so they do not accumulate across shows;
                    // OnUITransitionComplete adds one back.
                    item.callback.RemoveAllListeners ();
                }
            }
            overlayImage.color = new Color (0, 0, 0, 0);
            // Slides the view out towards the bottom over 0.25 s, after the dim is cleared.
            UITransitionSlideOut.Config config = new UITransitionSlideOut.Config(0.25f, UITransitionSlide.SlideDirection.bottom);
            Hide (config);
        }

        /**
         * Check if the user is my friend or you can send friend request 
         * to the user based on relationshiplist type
         */
        public void onFriendButtonClickedEvent() {
            // The checks run in order: pending request, connection, privilege, then loaded
            // profile. Only the first three give the user feedback.
            if(_relationshipInProgress) {
                return;
            }
            var connected = FIZZSDKWrapper.IsConnected();
            if(!connected){
                if(FIZZUISDK.Instance.AlertView != null){
                    FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
                }
                return;
            }
            var isPrivileged = FIZZSDKWrapper.IsPrivilegedUser();
            if(!isPrivileged){
                if(FIZZUISDK.Instance.AlertView != null){
                    FIZZUISDK.Instance.AlertView.ShowPrivilegedUserPopup();
                }
                return;
            }
            if(profile == null || string.IsNullOrEmpty(profile.UserId)) { return;}
            var isFriend = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeFriends);
            // Unfriending needs confirmation, and with no AlertView nothing happens. The flag is
            // only set inside the Yes callback, so choosing No leaves the buttons usable.
            if (isFriend) {
                var cancelButtonText = Registry.localization.GetText("General_No");
                var buttonText = Registry.localization.GetText("General_Yes");
                var title = Registry.localization.GetText("General_Note");
                var message = Registry.localization.GetText("Profile_UnFriendMessage");
                if(FIZZUISDK.Instance.AlertView != null){
                    FIZZUISDK.Instance.AlertView.TwoButtonPopup (title, message, cancelButtonText, null, buttonText, () => {
                        _relationshipInProgress = true;
                        // Only an error clears the flag here. On success the flag stays set until
                        // OnRelationshipsChanged reports the new state.
                        FIZZSDKWrapper.UnfriendUserRequest(profile.UserId, (req,err) => {
                            if(err != null) {
                                _relationshipInProgress = false;
                            }
                        });
                    }); 
                }
                return;
            } else {
                var isRequestSent = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeSentFriendRequests);
                var isRequestReceived = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeReceivedFriendRequests);
                if(isRequestSent || isRequestReceived){
                    // A received request takes priority: if both lists contain the user, the
                    // "RelationshipAlreadyExists" text is shown.
                    var toastMessage = isRequestReceived?Registry.localization.GetText("SendFriendRequest_RelationshipAlreadyExists"):Registry.localization.GetText("SendFriendRequest_AlreadySentFriendRequest");
                    if(FIZZUISDK.Instance.ToastView != null){
                        FIZZUISDK.Instance.ToastView.Show(toastMessage);
                    }
                } else {
                    _relationshipInProgress = true;
                    //Send Friend Request
                    FIZZSDKWrapper.SendFriendRequest(profile.UserId, (req,err) => {
                        if(err != null){
                            _relationshipInProgress = false;
                        }
                    });
                }
            }
        }

        // opens the private chat with the user, requesting its creation when it doesn't exist yet
        public void onChatButtonClickedEvent () {
            // Unlike the friend and block actions, this does not check privilege; only the pending
            // flag and the connection are checked.
            if(_groupCreationInProgress) {
                return;
            }
            var connected = FIZZSDKWrapper.IsConnected();
            if(!connected){
                if(FIZZUISDK.Instance.AlertView != null){
                    FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
                }
                return;
            }
            showPrivateChatView();
        }

        /// <summary>
        /// Pushes sizes and styles from the config into each child widget. The favourite button and
        /// the images are not configured here.
        /// </summary>
        private void UpdateConfiguration (UIProfileConfig config) {
            closeButton.UpdateConfiguration (config.closeButtonConfig);
            avatar.UpdateConfiguration (config.avatarConfig);
            nickText.UpdateConfiguration (config.nickConfig);
            moodText.UpdateConfiguration (config.moodConfig);

            friendButton.UpdateConfiguration (config.friendButtonConfig);
            chatButton.UpdateConfiguration (config.chatButtonConfig);
            blockButton.UpdateConfiguration (config.blockButtonConfig);
        }

        private void showPrivateChatView () {
            // Does nothing until a profile is loaded.
            if (profile != null && !string.IsNullOrEmpty(profile.UserId)) {
                var privateRoom = FIZZSDKWrapper.GetPrivateChatRoom(profile.UserId);
                // With no existing room, the view stays open until OnRoomCreated closes it and
                // opens the new room. With an existing room, it closes and opens the chat straight
                // away.
                if ( privateRoom == null) {
                    _groupCreationInProgress = true;
                    FIZZSDKWrapper.PrivateChatRoomCreationRequest(profile.UserId, (request, error) => {
                        if ( error != null) {
                            _groupCreationInProgress = false;
                        }
                    });
                }else {
                    onCloseButtonClickedEvent(null);
                    showUIGroupView(privateRoom);
                }
            }
        }

        /// <summary>
        /// Here the loaded profile is checked before privilege, so a guest tapping before the
        /// profile loads gets no popup.
        /// </summary>
        public void onBlockButtonClickedEvent() {
            if(_relationshipInProgress) {
                return;
            }
            var connected = FIZZSDKWrapper.IsConnected();
            if(!connected){
                if(FIZZUISDK.Instance.AlertView != null){
                    FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
                }
                return;
            }
            if(profile == null || string.IsNullOrEmpty(profile.UserId)) { return;}

            var isPrivileged = FIZZSDKWrapper.IsPrivilegedUser();
            if(!isPrivileged){
                if(FIZZUISDK.Instance.AlertView != null){
                    FIZZUISDK.Instance.AlertView.ShowPrivilegedUserPopup();
                }
                return;
            }
            var isBlocked = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeBlocked);
            // Unblocking is sent at once, without confirmation; only blocking asks first.
            if(isBlocked){
                _relationshipInProgress = true;
                FIZZSDKWrapper.UnBlockUserRequest(profile.UserId, (req,err) => {
                    if(err != null) {
                        _relationshipInProgress = false;
                    }
                });
            } else {
                var cancelButtonText = Registry.localization.GetText("General_No");
                var buttonText = Registry.localization.GetText("General_Yes");
                var title = Registry.localization.GetText("General_Note");
                var message = Registry.localization.GetText("Profile_BlockUserMessage");

                // When the user is a friend, the confirmation uses a different message, replacing
                // the generic block text.
                var isFriend = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeFriends);
                if(isFriend){
                    message = Registry.localization.GetText("Profile_BlockFriendMessage");
                }
                if(FIZZUISDK.Instance.AlertView != null){
                    FIZZUISDK.Instance.AlertView.TwoButtonPopup (title, message, cancelButtonText, null, buttonText,delegate{
                        _relationshipInProgress = true;
                        FIZZSDKWrapper.BlockUserRequest(profile.UserId, (req,err) => {
                            if(err != null) {
                                _relationshipInProgress = false;
                            }
                        });
                    }); 
                }
            }
        }

        /*
        This will toggle the Favourite Status
        */
        private void OnFavouriteFriendButtonPressed()
        {
            // No privilege check is made. The button is only visible for friends, because
            // SetupAddFavouriteState hides it otherwise.
            if(_relationshipInProgress) {
                return;
            }
            var connected = FIZZSDKWrapper.IsConnected();
            if(!connected){
                if(FIZZUISDK.Instance.AlertView != null){
                    FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
                }
                return;
            }

            if(profile == null || string.IsNullOrEmpty(profile.UserId)) { return;}

            // Toggles the favourite state: the current membership of the favourite list decides
            // whether a remove or an add request is sent.
            var isFavourite = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeFavFriends);
            if (isFavourite) {
                _relationshipInProgress = true;
                FIZZSDKWrapper.RemoveFavouriteFriendRequest(profile.UserId, (req,err) => {
                    if(err != null) {
                        _relationshipInProgress = false;
                    }
                });
            } else{
                _relationshipInProgress = true;
                FIZZSDKWrapper.AddFavouriteFriendRequest(profile.UserId, (req,err) => {
                    if(err != null) {
                        _relationshipInProgress = false;
                    }
                });
            }
        }

        private void FetchUserProfile () {
            // This local variable hides the profile field. The field is only assigned through
            // SetProfile.
            var profile = FIZZSDKWrapper.GetProfile(profileId);
            if (profile != null) {
                SetProfile (profile);
            } else if (!string.IsNullOrEmpty(profileId)) {
                // A null callback is passed, so the result arrives only through the
                // OnProfilesFetched event. An empty id that is not cached triggers no request.
                FIZZSDKWrapper.FetchUserProfilesRequest (new List<string>{ profileId },null);
            }
        }

        private void SetProfile (ELVONOUserProfile profile) {
            // Resets the avatar and hides the favourite button before the new data is drawn.
            // SetupButtons then shows the favourite button again for friends.
            ResetUI ();
            this.profile = profile;
            LoadUI ();
            SetupButtons ();
        }

        /// <summary>
        /// Requires profile to be non-null; it is only called from SetProfile.
        /// </summary>
        private void LoadUI () {
            avatar.LoadAvatar (profile.Avatar, false, false);
            nickText.text = profile.Nick;
            moodText.text = profile.UserMood;
        }

        private void UpdateMessageButtonAlpha() {
            chatButton.interactable = false;
        }

        /// <summary>
        /// Treats any non-privileged user as a guest and makes the block and friend buttons
        /// non-interactable.
        /// </summary>
        private void CheckAndDisableGuestUI () {
            var isGuest = !FIZZSDKWrapper.IsPrivilegedUser();
            blockButton.interactable = !isGuest;
            friendButton.interactable = !isGuest;
        }

        /// <summary>
        /// Each setup method reads profile.UserId, so profile must be non-null. SetProfile and
        /// OnRelationshipsChanged both ensure this.
        /// </summary>
        private void SetupButtons () {
            SetupBlockState ();
            SetupAddFriendState ();
            SetupAddFavouriteState ();
        }

        private void ResetUI () {
            /// Reset to default values 
            avatar.Reset ();
            // Keeps the favourite button hidden until the relationship state is known.
            favouriteFriendButton.gameObject.SetActive (false);
        }

        private void SetupBlockState () {
            var isBlocked = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeBlocked);
            if(isBlocked){
                // Sprites are loaded by resource name, so these names must match existing sprite
                // assets.
                blockButton.GetComponent<Image>().sprite = Utils.LoadSprite("mute_active");
            } else {
                blockButton.GetComponent<Image>().sprite = Utils.LoadSprite("mute_inactive");
            }
        }

        private void SetupAddFriendState () {
            var isFriend = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeFriends);
            if (isFriend) {
                // Three states are shown: friend, pending (a request sent or received), or not
                // related.
                friendButton.GetComponent<Image>().sprite = Utils.LoadSprite("acceptedFriend");
            } else {
                var isRequestSent = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeSentFriendRequests);
                var isRequestReceived = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeReceivedFriendRequests);
                if(isRequestSent || isRequestReceived){
                    friendButton.GetComponent<Image>().sprite = Utils.LoadSprite("pending");
                } else {
                    friendButton.GetComponent<Image>().sprite = Utils.LoadSprite("AddFriend");
                }
            }
        }

        private void SetupAddFavouriteState () {
            // Hidden first, then shown only when the user is in the friends list.
            favouriteFriendButton.gameObject.SetActive (false);
            var isFriend = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeFriends);
            if (isFriend) {
                favouriteFriendButton.gameObject.SetActive (true);
                var isFavourite = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeFavFriends);
                if (isFavourite) {
                    // Byte values are scaled to Unity's 0–1 channel range, e.g. 204 / 255f ≈ 0.8.
                    // Non-favourites get an even grey of 128 / 255f ≈ 0.5 on every channel.
                    favouriteFriendFillerImage.color = new Color (254 / 255f, 204 / 255f, 94 / 255f);
                } else {
                    favouriteFriendFillerImage.color = new Color (128 / 255f, 128 / 255f, 128 / 255f);
                }
            } else {
                favouriteFriendButton.gameObject.SetActive (false);
            }
        }

        private void showUIGroupView(ELVONORoom room) {
            if (FIZZUISDK.Instance.GroupChatView != null) {
                // The chat view slides in from the right and is shown in pushState history mode
                // after its room data is set.
                UITransitionSlideIn.Config config = new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right);
                FIZZUISDK.Instance.GroupChatView.SetData (room);
                FIZZUISDK.Instance.GroupChatView.Show (RouterHistoryMode.pushState,config);
            }
        }

        private void EnableOverlayImage() {
            // Half-transparent black dim behind the popup; closing resets it to fully transparent.
            overlayImage.color = new Color (0, 0, 0, 0.5f);
        }

        /// Called when the player changes orientation on the mobile.
        private void UpdateViewOrientation (DeviceOrientation orientation) {

            //The Profile shouldnt Span complete width because it does not look good in landscape mode
            if (orientation == DeviceOrientation.LandscapeLeft || orientation == DeviceOrientation.LandscapeRight) {
                // In landscape, offsetMax becomes (0, current resolution width), which moves the
                // background's top edge up by that many units and sets its right offset to zero.
                background.rectTransform.offsetMax = Vector2.up * FIZZUISDK.Instance.CanvasScaler.CurrentResolution.x;
            } else if (orientation == DeviceOrientation.Portrait || orientation == DeviceOrientation.PortraitUpsideDown) {
                RectTransform tt = gameObject.GetComponent<RectTransform>();
                Vector2 fullSize = Vector2.zero;
                Utils.CalcRectTransformDimensions (tt, ref fullSize);

                // Height of the area between the vertical anchors. Example: fullSize.y = 1000,
                // anchorMin.y = 0, anchorMax.y = 0.6 gives 1000 − 0 − 400 = 600.
                float wantedY = fullSize.y - tt.anchorMin.y * fullSize.y - (1 - tt.anchorMax.y) * fullSize.y;
                // Converts the part outside the anchors into resolution units. With resolution y =
                // 2000: (1000 − 600) × (2000 / 1000) = 800.
                var height = (fullSize.y - wantedY) * (FIZZUISDK.Instance.CanvasScaler.CurrentResolution.y / fullSize.y);
                // Sets the top offset to the resolution height minus that part; in the example,
                // 2000 − 800 = 1200.
                background.rectTransform.offsetMax = Vector2.up * (FIZZUISDK.Instance.CanvasScaler.CurrentResolution.y - height);
            }
        }

        /// <summary>
        /// Adapter for the close button's parameterless onClick.
        /// </summary>
        void OnCloseButtonPressed () {
            onCloseButtonClickedEvent(null);
        }

        /// <summary>
        /// A fetch event may carry profiles for other users. Only the first one whose UserId equals
        /// profileId is applied.
        /// </summary>
        void OnProfilesFetched( List<ELVONOUserProfile> profiles ){
            if(profiles != null){
                if(string.IsNullOrEmpty(profileId)){ return; }
                foreach (var profile in profiles)
                {
                    if(profile.UserId.Equals(profileId)) {
                        SetProfile(profile);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Profile updates for other users are ignored. While profileId is null the comparison is
        /// false, so nothing is applied.
        /// </summary>
        void OnUpdateProfile(ELVONOUserProfile userProfile){
            if(userProfile.UserId.Equals(profileId)) {
                SetProfile(userProfile);
            }
        }
        /// <summary>
        /// Clears the pending flag on any relationship change, whichever user it concerns, and
        /// refreshes the buttons if a profile is loaded.
        /// </summary>
        void OnRelationshipsChanged(List<ELVONORelationshipListChange> response){
            if (profile != null) {
                SetupButtons();
            }
            _relationshipInProgress = false;
        }

        void OnRoomCreated( ELVONORoom room ){
            // Any non-null room reported while this view is enabled closes the profile and opens
            // that room's chat.
            _groupCreationInProgress = false;
            if (room != null) { 
                onCloseButtonClickedEvent(null);
                showUIGroupView(room);
            } 
        }
    }
}
