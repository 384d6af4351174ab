/*
 * Controls a garbage object placed in the scene. It loads the object's prefab plus the fire and
 * ash prefabs, and mirrors the item's state (text only, burning, burned down) onto the view,
 * adding a fire or ash child once. A push on the object plays a subtype sound and a bump
 * animation. In normal mode the push also moves the camera to the object and, by state, opens the
 * destroy or speed-up toolbar or gathers the ash. The item drives the controller through three
 * events. ChangeVisualState reruns Update, BlockGarbage tints the object and blocks its input, and
 * SendGatherAshComplete drops rewards and shrinks the object before destroying it.
 */
using System;
using Assets.Common;
using DG.Tweening;
using UnityEngine;
using Assets.Arch.Events;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
    public class GarbageController : PlaceableController
    {
        GameObject _prefabFire;
        GameObject _prefabAsh;

        int _animationHash;
        Animator _animator;
        GarbageView _garbageView;
        InputListener _inputListener;


        public GarbageController(GarbageItem item, Assets.Arch.Mvc.Controller parent)
            : base(item, parent)
        {
            // The scene prefab is named by the garbage type, while fire and ash are loaded under
            // fixed names for every garbage.
            Prefab = AssetBundleLoader.GetAsset<GameObject>(item.GarbageType.PrefabForScene);
            _prefabFire = AssetBundleLoader.GetAsset<GameObject>("fire");
            _prefabAsh = AssetBundleLoader.GetAsset<GameObject>("ash");
        }

        public override void InstantiateController()
        {
            base.InstantiateController();
            // Null when the scene object lacks a GarbageView, and Update then skips all state
            // handling.
            _garbageView = GameObject.GetComponent<GarbageView>();
        }

        public override bool Instantiate()
        {
            var result = base.Instantiate();
            var _item = Item as GarbageItem;
            if (result)
            {
                // Order: controller parts first, then the occupied place and the events, then
                // Update so the initial state shows at once.
                InstantiateController();
                OccupyPlace();
                LinkEvents();
                Update();
            }
            return result;
        }

        public override void Update()
        {
            base.Update();
            var _garbage = Item as GarbageItem;
            if (_garbageView != null)
            {
                // Burning adds fire and BurnedDown adds ash before the view is toggled. Both
                // adders do nothing when the child exists, so the repeated Update calls from
                // ChangeVisualState create each child only once.
                switch (_garbage.CurrentState)
                {
                    case GarbageState.TextOnly:
                        _garbageView.SetComponentsActive(true, false, false);
                        break;
                    case GarbageState.Burning:
                        AddFire();
                        _garbageView.SetComponentsActive(true, true, false);
                        break;
                    case GarbageState.BurnedDown:
                        AddAsh();
                        _garbageView.SetComponentsActive(false, false, true);
                        break;
                }
            }
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            GarbageItem garbage = (GarbageItem) Item;
            _inputListener = GameObject.GetComponentInChildren<InputListener>();
            if (_inputListener != null)
            {
                // Pushes reach MoveToAndInterract only when a child InputListener exists.
                // GatherAshCompleted later removes this handler, so it needs that listener to be
                // non-null.
                _inputListener.AddListener<PushEvent>(MoveToAndInterract);
            }
            // Each call of LinkEvents adds these item handlers again, so calling it twice
            // subscribes twice.
            garbage.ChangeVisualState += Update;
            garbage.BlockGarbage += Block;
            garbage.SendGatherAshComplete += GatherAshCompleted;
        }

        void AddFire()
        {
            if (_garbageView.Fire == null)
            {
                GameObject fire = UnityEngine.Object.Instantiate(_prefabFire);

                fire.PlaceAbove(GameObject, 1);

                // Parented and placed at local zero, so the fire sits on the object's origin and
                // moves with it. Storing it on the view stops later Updates from making another.
                fire.transform.parent = GameObject.transform;
                fire.transform.localPosition = Vector3.zero;

                _garbageView.Fire = fire;
            
            }
        }

        void AddAsh()
        {
            if (_garbageView.Ash == null)
            {
                GameObject ash = UnityEngine.Object.Instantiate(_prefabAsh);

                ash.PlaceAbove(GameObject, 1);

                ash.transform.parent = GameObject.transform;
                ash.transform.localPosition = Vector3.zero;

                _garbageView.Ash = ash;
            }
        }

        void GatherAshCompleted()
        {
            Update();
            // The ash state is shown and pushes stop being handled. One drop is made per reward
            // entry at the object's position, then the object shrinks to zero over 2 s and is
            // destroyed.
            _inputListener.RemoveListener<PushEvent>(MoveToAndInterract);

            GarbageItem garbage = (GarbageItem)Item;
            for (int i = 0; i < garbage.RewardForDestroy.Count; i++)
            {
                MonoSingleton<Toolbox>.Instance.RequirementsManager.DropAndCollect(garbage.RewardForDestroy[i], GameObject.transform.position, true);
            }
            GameObject.transform.DOScale(0f, 2f).OnComplete(() =>
            {
                Destroy();
            });
        }

        void Block(bool shouldBeBlocked)
        {
            if (GameObject != null)
            {
                // Blocking tints with the shared blocked color and unblocking restores white.
                // Sprites are tinted through color; other renderers go through material, which in
                // Unity gives each renderer its own material copy.
                Color color = shouldBeBlocked ? UnityColorExt.BlockedColor : Color.white;
                if (_inputListener != null)
                {
                    _inputListener.IsBlocked = shouldBeBlocked;
                }
                Renderer[] _renderer = GameObject.GetComponentsInChildren<Renderer>();
                foreach (var r in _renderer)
                {
                    if (r is SpriteRenderer)
                    {
                        (r as SpriteRenderer).color = color;
                    }
                    else
                    {
                        r.material.color = color;
                    }
                }
            }
        }

        public void MoveToAndInterract(InputEvent obj)
        {
            // Closed now, then again after the camera arrives, so any toolbar opened during the
            // move is closed before the state is acted on.
            MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar(false);
            var item = (GarbageItem)Item;

            PlayBumpGarbage(item.GarbageType.Subtype);

            SwitchAnimation("bump");

            // Outside normal mode a push only plays the sound and the bump animation.
            if (MonoSingleton<Toolbox>.Instance.isNormalModeActive)
            {
                CameraUtils.MoveToObject(GameObject, Vector3.zero, () =>
                {
                    MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar(false);
                    // The state is read when the camera arrives, not at the push, so a state
                    // change during the move decides the action.
                    switch (item.CurrentState)
                    {
                        case GarbageState.TextOnly:
                            // The guard runs before creating a toolbar. CreateToolbar itself also
                            // reuses an instance that is already open.
                            if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(DestroyGarbageController), this, false))
                            {
                                DestroyGarbageController destroyController = DestroyGarbageController.CreateToolbar((GarbageItem) Item, this);
                                destroyController.Instantiate();
                            }
                            break;
                        case GarbageState.Burning:
                            if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(SpeedUpGarbageController), this, false))
                            {
                                SpeedUpGarbageController speedUpController = SpeedUpGarbageController.CreateToolbar(item, this);
                                speedUpController.Instantiate();
                            }
                            break;
                        case GarbageState.BurnedDown:
                            // Ash is gathered only when the whole reward fits in storage.
                            // Otherwise the push does nothing further.
                            if (MonoSingleton<Toolbox>.Instance.RequirementsManager.CheckIsRequirementFitsInStorage(item.RewardForDestroy))
                            {
                                item.GatherAsh();
                                MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Ash_drop");
                            }
                            break;
                    }
                });
            }
        }

        public void PlayBumpGarbage(GarbageSubtype sort)
        {
            // Subtypes not listed here play no sound.
            switch (sort)
            {
                case GarbageSubtype.BURNING_GARBAGE:
                    MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Thunder");
                    break;
                case GarbageSubtype.MUD_GARBAGE:
                    MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Mud_squish");
                    break;
                case GarbageSubtype.ROCKS_GARBAGE:
                    MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Rocks");
                    break;
                case GarbageSubtype.WOOD_GARBAGE:
                    MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Tree_Creak");
                    break;
            }
        }

        public void SwitchAnimation(string animationName)
        {
            // The animator is looked up again on each switch. When none exists, both stop and play
            // do nothing.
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

        public void StopActiveAnimation()
        {
            // Stopping calls StopPlayback and sets the "Mainline" trigger. The new state is then
            // played directly by its hash.
            if (_animator != null)
            {
                int hash = Animator.StringToHash("Mainline");
                _animator.StopPlayback();
                _animator.SetTrigger(hash);
            }

        }
    }
}
