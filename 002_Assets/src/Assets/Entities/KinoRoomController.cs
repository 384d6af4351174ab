/*
 * Scene controller for a cinema room object. Instantiate builds it from the prefab named by its
 * room type, occupies its grid place, links input and item events, then picks an animation. A push
 * plays the bump animation and, in normal mode, opens the room dialog or a closed-zone or
 * coming-soon popup. The room shows the idle animation when a rewarded cinema-room ad is ready and
 * work otherwise; KinoRoomDialogController calls ChangeState again when it hides.
 */
using UnityEngine;
using Assets.Arch.Mvc;
using Assets.Arch.Events;
using Assets.Arch.Interop;
using Assets.Common;

namespace Assets.Entities
{
    public class KinoRoomController : PlaceableController, IAnimation
    {
        #region Animations
        private int _animationHash;
        private Animator _animator;
        #endregion

        private InputListener _inputListener;

        public KinoRoomController(KinoRoomItem item, Controller parent) : base(item, parent)
        {
            Prefab = Resources.Load<GameObject>(item.KinoRoomType.PrefabForSceneName);
        }

        /// <summary>
        /// Creates the scene object only when the prefab loaded; otherwise nothing is spawned.
        /// </summary>
        public override void InstantiateController()
        {
            KinoRoomItem kinoRoomItem = Item as KinoRoomItem;
            if (Prefab != null)
            {
                base.InstantiateController();
            }
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            _inputListener = GameObject.GetComponentInChildren<InputListener>();
            if (_inputListener != null)
            {
                // Both handlers subscribe to the same push event, so one push both bumps and
                // interacts.
                _inputListener.AddListener<PushEvent>(Bump);
                _inputListener.AddListener<PushEvent>(Interact);
            }

            KinoRoomItem kinoRoomItem = Item as KinoRoomItem;
            kinoRoomItem.Block += BlockPlaceableController;
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();

            KinoRoomItem kinoRoomItem = Item as KinoRoomItem;
            kinoRoomItem.Block -= BlockPlaceableController;
        }

        public override void Interact(InputEvent e)
        {
            base.Interact(e);

            KinoRoomItem kinoRoomItem = Item as KinoRoomItem;
            if (Toolbox.Instance.isNormalModeActive)
            {
                if (kinoRoomItem.KinoRoomType.IsOpened)
                {
                    // The room's shape offsets its position before the zone check. The dialog
                    // opens only when that point lies in an opened zone.
                    var returnedPos = GridUtils.CalculatePositionWithShape(kinoRoomItem.KinoRoomType.Shape, kinoRoomItem.Position);

                    if (Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(returnedPos))
                    {
                        KinoRoomDialogController dialogController = KinoRoomDialogController.CreateDialog(kinoRoomItem, this);
                        dialogController.Instantiate();
                    }
                    else
                    {
                        ComingSoonFabric.InstantiateZoneClosedPopup(returnedPos);
                    }
                }
                else
                {
                    // A locked room shows its name and the level at which it becomes available,
                    // formatted into the localized coming-soon text.
                    PopupPanelSimpleTextController comingSoonController = ComingSoonFabric.CreatePopup(kinoRoomItem.KinoRoomType.Name,
                        string.Format(Localization.Get("coming_soon_everything"), kinoRoomItem.KinoRoomType.LevelForAvailable));
                    comingSoonController.Instantiate();
                }
            }
        }

        public override void Bump(InputEvent e)
        {
            base.Bump(e);
            
            SwitchAnimation("bump");
        }

        /// <summary>
        /// The order matters: the scene object must exist before the place is occupied and events
        /// are linked, and ChangeState needs the Animator inside it.
        /// </summary>
        public override bool Instantiate()
        {
            bool result = base.Instantiate();
            if (result)
            {
                InstantiateController();
                OccupyPlace();
                LinkEvents();

                ChangeState();
            }
            return result;
        }

        public void ChangeState()
        {
            KinoRoomItem kinoRoomItem = Item as KinoRoomItem;
            if (Toolbox.Instance.ADsManager.HasReadyADs(ADsManager.PlaceType.CinemaRoomSimpleReward))
            {
                SwitchAnimation("idle");
            }
            else
            {
                SwitchAnimation("work");
            }
        }

        /// <summary>
        /// Fetches the Animator on every call, since the scene object is created after this
        /// controller. It then resets to idle and plays the requested state by hash.
        /// </summary>
        public void SwitchAnimation(string animationName)
        {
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
        /// Stops playback and sets the idle trigger before a new state is played. A missing
        /// Animator makes this a no-op.
        /// </summary>
        public void StopActiveAnimation()
        {
            if (_animator != null)
            {
                int _animationIdle = Animator.StringToHash("idle");
                _animator.StopPlayback();
                _animator.SetTrigger(_animationIdle);
            }
        }
    }
}
