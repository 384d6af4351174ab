/*
 * Drives the scene object of an altar item. The constructor loads the altar prefab, and
 * Instantiate, once the base succeeds, finds the AltarSceneView component, subscribes to input and
 * item events, occupies the grid place and refreshes the visuals. Update switches between ghost
 * and restored views, and the NVT object, by whether the item state is COMPLETE. A push plays the
 * bump animation and asks the item to open its dialog; the item's OpenMainDialogEv then runs
 * ShowDialog, which picks a teaser, a closed-zone popup, a restore toolbar or the main dialog.
 * LinkEvents and UnLinkEvents must subscribe and unsubscribe the same handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Entities
{
    public class AltarController : PlaceableController, Assets.Arch.Interop.IAnimation
    {
        public AltarController(AltarItem item) : base(item, MonoSingleton<Toolbox>.Instance.SceneController)
        {
            Prefab = Resources.Load<GameObject>("tf_altar_scene");
            _prefabBurstEffect = Resources.Load<GameObject>("tf_alltar_shake_effect");
        }

        #region Factory

        public override bool Instantiate()
        {
            var isInstantiate = base.Instantiate();
            // Only a successful base instantiation gets the component lookup, subscriptions and
            // place occupation; otherwise the result is just passed back.
            if (isInstantiate == true)
            {
                InstantiateController();
                LinkEvents();
                OccupyPlace();

                // Runs last because Update dereferences _mainStateScript, which
                // InstantiateController has just assigned.
                Update();
            }

            return isInstantiate;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();

            _mainStateScript = GameObject.GetComponent<global::AltarSceneView>();
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            var listener = GameObject.GetComponent<Assets.Arch.Events.InputListener>();
            listener.AddListener<Assets.Arch.Events.PushEvent>(Bump);
            // Both handlers listen to the same PushEvent, so one push both plays the bump
            // animation and requests the dialog.
            listener.AddListener<Assets.Arch.Events.PushEvent>(Interact);

            // Item is cast without a null check, so this controller expects an AltarItem, which
            // the constructor's parameter type ensures.
            var altarItem = Item as AltarItem;
            altarItem.OpenMainDialogEv += ShowDialog;
            altarItem.ItemRestored += PlayRestore;
            altarItem.UpdateController += Update;
            altarItem.GiveRewardFromController += GiveReward;
            altarItem.Block += BlockPlaceableController;
        }

        #endregion

        private global::AltarSceneView _mainStateScript;

        public override void Update()
        {
            base.Update();

            var altarItem = Item as AltarItem;
            // Any state other than COMPLETE, including DESTROYED, shows the ghost and hides the
            // restored view.
            var isUpgradeComplete = altarItem.State == Assets.Common.StructureState.COMPLETE;
            _mainStateScript.Ghost.SetActive(!isUpgradeComplete);
            _mainStateScript.RestoredView.SetActive(isUpgradeComplete);

            UpdateNVT();
        }

        private string _currentAnimationName;

        public override void Bump(Assets.Arch.Events.InputEvent e)
        {
            base.Bump(e);

            SwitchAnimation(BumpAnimationName);
        }

        public override void Interact(Assets.Arch.Events.InputEvent e)
        {
            base.Interact(e);

            var altarItem = Item as AltarItem;
            // Notify altar item for open main dialog
            altarItem.OpenMainDialog();
        }

        private void ShowDialog()
        {
            var altarItem = Item as AltarItem;
            var maxLevel = altarItem.Type.LevelForAvaliable;
            // The player's level must be at least the type's LevelForAvaliable; with a required
            // level of 5, a level-5 player passes and a level-4 player gets the teaser dialog.
            var hasLevel = MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.Level >= maxLevel;
            if (hasLevel == true)
            {
                // Expands the item's shape from its position into the grid cells it covers, so the
                // zone check applies to the whole footprint.
                var positions = Assets.Common.GridUtils.CalculatePositionWithShape(altarItem.Type.Shape, altarItem.Position);
                var hasZone = MonoSingleton<Toolbox>.Instance.DynamicData.ZoneItems.IsOnOpenedZone(positions);
                if (hasZone == true)
                {
                    if (altarItem.State == Assets.Common.StructureState.DESTROYED)
                    {
                        // The toolbar is opened only when this call returns true; in that case any
                        // current toolbar is closed and the camera moves to the altar first.
                        var hasToolbarOpen = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(AltarRestoreToolbar), this, false);
                        if (hasToolbarOpen)
                        {
                            MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar(false);
                            // The toolbar is created in the callback, so it appears only after the
                            // camera move finishes.
                            Assets.Common.CameraUtils.MoveToObject(GameObject, Vector3.zero, () =>
                            {
                                var toolbar = AltarRestoreToolbar.CreateToolbar(altarItem, this);
                                toolbar.Instantiate();
                            });
                        }
                    }
                    else if (altarItem.State == Assets.Common.StructureState.COMPLETE)
                    {
                        Assets.Common.CameraUtils.MoveToObject(GameObject, Vector3.zero, () =>
                        {
                            var dialog = AltarDialogController.CreateDialog(altarItem, this);
                            dialog.Instantiate();
                        });
                    }
                }
                else
                {
                    ComingSoonFabric.InstantiateZoneClosedPopup(positions);
                }
            }
            else
            {
                // The localized text gets the required level substituted into its format
                // placeholder.
                var c = ComingSoonFabric.CreateDialog(altarItem.Type.Name, "coming_soon_altar",
                    "tf_tiser_altar", string.Format(global::Localization.Get("coming_soon_everything"), maxLevel));
                c.Instantiate();
            }
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();

            var altarItem = Item as AltarItem;
            altarItem.OpenMainDialogEv -= ShowDialog;
            altarItem.ItemRestored -= PlayRestore;
            altarItem.UpdateController -= Update;
            altarItem.GiveRewardFromController -= GiveReward;
            altarItem.Block -= BlockPlaceableController;
        }

        private void GiveReward(List<Requirement> rewards)
        {
            var altarItem = Item as AltarItem;

            for (int i = 0; i < rewards.Count; i++)
            {
                // Each reward is dropped at the world position derived from the altar's grid
                // position; an empty list drops nothing.
                MonoSingleton<Toolbox>.Instance.RequirementsManager.DropAndCollect(rewards[i],
                    (Vector3) Assets.Common.GridUtils.CalculatePosition(altarItem.Position), true);
            }
        }

        private global::AltarNVT _NVT;

        private void UpdateNVT()
        {
            var altarItem = Item as AltarItem;

            if (
                _NVT != null && (_NVT.GameObject == null) // proxy check if NVT Object was destroyed
                || _NVT == null)
            {
                _NVT = new global::AltarNVT(altarItem, this);
                _NVT.Instantiate();
            }
            else
            {
                _NVT.Update();
            }

            var isUpgradeComplete = altarItem.State == Assets.Common.StructureState.COMPLETE;
            // The NVT stays visible until the altar reaches COMPLETE.
            ShowNVT(!isUpgradeComplete);
        }

        public void ShowNVT(bool isVisible)
        {
            // Does nothing until UpdateNVT has created the NVT object, and while that object is
            // destroyed.
            if (_NVT != null && _NVT.GameObject != null)
            {
                _NVT.GameObject.SetActive(isVisible);
            }
        }

        public const string IdleAnimationName = "idle";
        public const string BumpAnimationName = "bump";

        public void SwitchAnimation(string animationName)
        {
            _currentAnimationName = animationName;
            PlayActiveAnimation();
        }

        public void PlayActiveAnimation()
        {
            if (_mainStateScript.Animator != null)
            {
                // The animation is played by the hash of its state name, so the names must match
                // states in the Animator.
                _mainStateScript.Animator.Play(Animator.StringToHash(_currentAnimationName));
            }
        }

        public void StopActiveAnimation()
        {
            if (_mainStateScript.Animator != null)
            {
                _mainStateScript.Animator.StopPlayback();
            }

            // After stopping, the current name falls back to idle, so a later PlayActiveAnimation
            // plays idle.
            _currentAnimationName = IdleAnimationName;
        }

        #region Burst FX
        private GameObject _prefabBurstEffect;
        private GameObject _instansedBurstEffect;

        public void PlayRestore()
        {
            // Refreshing first makes the restored view active before the restoring effect plays on
            // it.
            Update();

            _mainStateScript.RestoringEffect.gameObject.SetActive(true);
            _mainStateScript.RestoringEffect.Play();

            MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Sound_of_grade");
        }
        #endregion
    }
}
