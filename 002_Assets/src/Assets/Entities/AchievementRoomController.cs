/*
 * Places the achievement room in the scene and keeps its door in step with the player's
 * achievements. Instantiate builds the object, links input and item events, occupies its place and
 * then calls Update, which asks the item to raise either its open-door or its close-door event.
 * Opening shows the door effects, replaces the marker above the room and plays the enter
 * animation; closing hides them, removes the marker and returns to idle. Tapping the room or
 * clicking the marker opens the achievement dialog.
 */
using Assets.Entities;
using Assets.Arch.Mvc;
using UnityEngine;
using Assets.Common;
using Assets.Arch.Events;

namespace Assets.Entities
{
    public class AchievementRoomController : PlaceableController
    {
        private int _animationHash;
        private Animator _animator;
        private InputListener _inputListener;
        private AchievementRoomCompleteNVT _completeAchievementNVT;


        public AchievementRoomController(AchievementRoomItem item) :
            base(item, Toolbox.Instance.SceneController)
        {
            Prefab = Resources.Load<GameObject>(item.AchievementRoomType.PrefabForScene);
        }

        public override bool Instantiate()
        {
            var instantiated = base.Instantiate();
            if (instantiated)
            {
                // LinkEvents must come before Update, since Update raises the door events that
                // these handlers subscribe to.
                InstantiateController();
                LinkEvents();

                OccupyPlace();

                Update();
            }

            return instantiated;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            AchievementRoomItem item = (AchievementRoomItem)Item;


            _inputListener = GameObject.GetComponentInChildren<InputListener>();
            if (_inputListener != null)
            {
                // Taps on the room open the dialog; the event argument is not used.
                _inputListener.AddListener<PushEvent>(ShowAchievementDialog);
            }

            item.OpenDoorEv += OpenDoor;
            item.CloseDoorEv += CloseDoor;

            item.OpenDialog += OpenMainDialog;
        }

        private void OpenMainDialog()
        {
            ShowAchievementDialog(null);
        }

        private void CloseDoor()
        {
            AchievementRoomView view = GameObject.GetComponent<AchievementRoomView>();

            view.OpenDoor.SetActive(false);
            view.Sparkle.SetActive(false);
            view.Enter2.SetActive(false);

            // The marker above the room is removed while the door is closed.
            if (_completeAchievementNVT != null) _completeAchievementNVT.Destroy(null);

            SwitchAnimation("idle");
            
        }

        private void OpenDoor()
        {
            AchievementRoomView view = GameObject.GetComponent<AchievementRoomView>();

            view.OpenDoor.SetActive(true);
            view.Sparkle.SetActive(true);
            view.Enter2.SetActive(true);

            // Any earlier marker is removed first, so only one stays above the room however often
            // the door opens.
            if (_completeAchievementNVT != null) _completeAchievementNVT.Destroy(null);

            _completeAchievementNVT = new AchievementRoomCompleteNVT((AchievementRoomItem)Item, this);
            _completeAchievementNVT.Instantiate();

            SwitchAnimation("enter");
        }

        private void ShowAchievementDialog(InputEvent obj)
        {
	        AchievementRoomItem item = (AchievementRoomItem) Item;
			
			AchievementDialogController dialog = AchievementDialogController.CreateDialog(item, this);
			dialog.Instantiate();
		}

        public void SwitchAnimation(string animationName)
        {
            // The animator is looked up again on each switch rather than cached once.
            _animator = GameObject.GetComponentInChildren<Animator>();

            StopActiveAnimation();

            _animationHash = Animator.StringToHash(animationName);

            PlayActiveAnimation();
        }

        public void PlayActiveAnimation()
        {
            if (_animator != null)
            {
                _animator.Play(_animationHash);
            }
        }

        /// <summary>
        /// Fires the idle trigger after stopping playback; with no animator it does nothing.
        /// </summary>
        public void StopActiveAnimation()
        {
            if (_animator != null)
            {
                int animationStop = Animator.StringToHash("idle");

                _animator.StopPlayback();
                _animator.SetTrigger(animationStop);
            }
        }

        public override void Update()
        {
            base.Update();
            AchievementRoomItem item = (AchievementRoomItem)Item;

            // Re-checks the door on every controller update, so it follows changes in achievement
            // state.
            item.UpdateDoorState();

        }
    }
}
