/*
 * Loading screen for travelling between farms. It switches the cloud loader view to airplane
 * progress mode and builds two avatars: the left one shows the previously visited friend and the
 * right one shows the friend being visited, and each falls back to the player's own data. The
 * airplane label names the visited friend or shows the home text. Progress drives the airplane bar
 * and a rounded percent label, and Hide destroys both avatars before the base hide runs.
 */
using Assets.Entities;
using Assets.Arch.Interop.Timers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Entities
{
    public class FriendLoaderController : LoaderWithInteractiveCloudsController
    {
        private FriendAvatarController _leftUserAvatar;
        private FriendAvatarController _rightUserAvatar;

        public FriendLoaderController()
        {
            if (_view != null)
            {
                _view.SetView(DefaultLoaderView.Mode.WithAirplaneProgressBar);
            }

            Fill();
        }

        private void Fill()
        {
            if (_view != null)
            {
                FriendableItem playerFriendable = Toolbox.Instance.PlayerObserverData.PlayerData.AsFriendableItem();
                FriendableItem leftFriendable =
                    Toolbox.Instance.PlayerObserverData.PreviousVisitedFriend != null
                        ? Toolbox.Instance.PlayerObserverData.PreviousVisitedFriend
                        : playerFriendable;

                // Both avatars use the same SimpleLine settings, and each takes its depth from its
                // own pivot widget so it draws at that pivot's layer.
                _leftUserAvatar = new FriendAvatarController(leftFriendable, _view.LeftAvatarPivotWidget.gameObject,
                    new FriendAvatarController.SettingsData(
                        null,
                        FriendAvatarController.PrefabType.SimpleLine,
                        4,
                        80,
                        _view.LeftAvatarPivotWidget.depth
                    )
                );

                _leftUserAvatar.Instantiate();
                // All four PartsVisibility flags are passed as false, and the right avatar below
                // gets the same flags.
                _leftUserAvatar.SetPartsVisibility(new FriendAvatarController.PartsVisibility(false, false, false, false));

                FriendableItem rightFriendable =
                    Toolbox.Instance.PlayerObserverData.CurrentlyVisitingFriend != null
                        ? Toolbox.Instance.PlayerObserverData.CurrentlyVisitingFriend
                        : playerFriendable;

                _rightUserAvatar = new FriendAvatarController(rightFriendable, _view.RightAvatarPivotWidget.gameObject,
                    new FriendAvatarController.SettingsData(
                        null,
                        FriendAvatarController.PrefabType.SimpleLine,
                        4,
                        80,
                        _view.RightAvatarPivotWidget.depth
                    )
                );

                _rightUserAvatar.Instantiate();
                _rightUserAvatar.SetPartsVisibility(new FriendAvatarController.PartsVisibility(false, false, false, false));

                // With no friend being visited, the label uses the plain home text instead of
                // formatting a name into the friends text.
                _view.AirplaneDescriptionLabel.text = Toolbox.Instance.PlayerObserverData.CurrentlyVisitingFriend != null
                    ? string.Format(Localization.Get("Loader_friends"),
                        Toolbox.Instance.PlayerObserverData.CurrentlyVisitingFriend.Name)
                    : Localization.Get("Loader_home");
            }
        }

        protected override void ProgressChanged()
        {
            // The base setter has already clamped Progress to 0..1, so a value of 0.456 fills the
            // bar to 0.456 and shows 46%.
            int progress = Mathf.RoundToInt(this.Progress * 100);
            _view.AirplaneProgressBar.value = this.Progress;
            _view.AirplaneProgressLabel.text = progress + "%";
        }

        public override void Hide(System.Action callback)
        {
            // The avatars are destroyed before base.Hide, so they are gone before the camera move
            // and the callback run.
            if (_leftUserAvatar != null)
                _leftUserAvatar.Destroy();

            if (_rightUserAvatar != null)
                _rightUserAvatar.Destroy();

            base.Hide(callback);
        }
    }
}
