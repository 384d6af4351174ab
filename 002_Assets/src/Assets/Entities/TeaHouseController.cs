/*
 * Drives the in-scene behaviour of one tea house item. It loads the building prefab and three
 * particle-effect prefabs, builds the view, and subscribes to item, zone and garbage events. From
 * the item's StructureState it picks which state animator is active, which effect plays, and which
 * toolbar or popup a tap opens. Instantiate has to run first, because it creates the GameObject,
 * input listener and view that later handlers read. Item events then call StateChangedActions,
 * ShowNVTPoints and MakeProducingAnimation, which keep the point marker, timer marker,
 * produced-resource markers and effects in step.
 */
using Assets.Arch.Events;
using Assets.Arch.Interop;
using Assets.Arch.Mvc;
using Assets.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities 
{
    public class TeaHouseController : PlaceableController, IAnimation
    {
        /// <summary>
        /// Clip state names passed to Animator.Play. The Dead names go to the destroyed-state
        /// animator and the Work names to the restored one, so the same string can select a
        /// different clip on each animator.
        /// </summary>
        private const string DeadIdle   = "idle";
        private const string DeadBump   = "bump";
        private const string WorkIdle   = "idle";
        private const string WorkBump   = "bump";
        private const string WorkWork   = "work";
        private const string WorkBumpWork = "bump_work";

        /// <summary>
        /// Effect prefabs loaded once in the constructor. The matching ParticleSystem fields below
        /// stay null until PlayWorkEffect, PlayReadyEffect or UpgradeTeaHouse first instantiates
        /// them under a view pivot; after that the same instance is reused.
        /// </summary>
        private GameObject _workEffectPrefab;
        private GameObject _readyEffectPrefab;
        private GameObject _gradeEffectPrefab;

        private ParticleSystem _workEffect;
        private ParticleSystem _readyEffect;
        private ParticleSystem _gradeEffect;

        /// <summary>
        /// State name that PlayActiveAnimation replays; only SwitchAnimation assigns it.
        /// </summary>
        private string _currentAnimationName;

        private InputListener _mainInputListener;
        private TeaHouseView _view;

        /// <summary>
        /// When true, UpdateProducedNVTs hides the produced-resource markers instead of showing and
        /// refilling them.
        /// </summary>
        public bool IsMainToolbarOpened;
        private TeaHouseProducedNVTController _producedNVTController;
        /// <summary>
        /// Point marker over the building. ShowNVT shows it only while no restore time remains, and
        /// shows the timer marker otherwise.
        /// </summary>
        private TeaHousePointNVT _NVT;
        private TeaHouseTimerController _timerNVT;

        public TeaHouseController(TeaHouseItem item, Controller parent=null):base(item, parent)
        {
            // The scene prefab name comes from the item's tea house type, and the cast result is
            // dereferenced directly.
            Prefab = AssetBundleLoader.GetAsset<GameObject>((item as TeaHouseItem).TeaHouseType.PrefabForSceneName);
            _workEffectPrefab = AssetBundleLoader.GetAsset<GameObject>("teaHouseWorkEffect");
            _readyEffectPrefab = AssetBundleLoader.GetAsset<GameObject>("teaHouseReadyEffect");
            _gradeEffectPrefab = AssetBundleLoader.GetAsset<GameObject>("teaHouseGradeEffect");
        }

        /// <summary>
        /// Instantiate in scene
        /// </summary>
        public override bool Instantiate()
        {
            bool isInstantiated = base.Instantiate();

            if (isInstantiated)
            {
                // Order matters here: InstantiateController sets _mainInputListener and _view, and
                // LinkEvents and Update read them, so both calls must come after it.
                InstantiateController();
                OccupyPlace();
                LinkEvents();
                Update();

                // Markers and the producing animation are set only after Update has activated the
                // right state animator, because SwitchAnimation plays on whichever animator
                // matches the current state.
                ShowNVTPoints();
                MakeProducingAnimation();
            }

            return isInstantiated;
        }

        /// <summary>
        /// TeaHouse controller creation
        /// </summary>
        public override void InstantiateController()
        {
            TeaHouseItem item = Item as TeaHouseItem;
            if (Prefab != null)
            {
                base.InstantiateController();

                // The listener is looked up among the children of the GameObject that
                // base.InstantiateController just created. Without a prefab it stays null, and
                // LinkEvents then skips the input subscriptions.
                _mainInputListener = GameObject.GetComponentInChildren<InputListener>();
            }

            // Stops whatever the current-state animator is playing. It does nothing if the
            // GameObject or view is missing.
            StopActiveAnimation();

            _view = GameObject.GetComponent<TeaHouseView>();
        }

        public void ShowNVTPoints()
        {
            TeaHouseItem item = Item as TeaHouseItem;

            // The marker is rebuilt when it was never made or its GameObject has been destroyed,
            // since a destroyed Unity object compares equal to null. Otherwise it is only made
            // visible and refreshed.
            if (((_NVT != null) && (_NVT.GameObject == null)) || (_NVT == null))
            {
                _NVT = new TeaHousePointNVT(Item as TeaHouseItem, this);
                _NVT.Instantiate();
            }
            else
            {
                ShowNVT(true);
                _NVT.Update();
            }

            // Produced-resource markers are refreshed on every call, including each zone update
            // and each building state change.
            UpdateProducedNVTs();
        }

        public void ShowNVT(bool isVisible)
        {
            TeaHouseItem item = (Item as TeaHouseItem);
            // A positive remaining restore time means the building is mid-restore. The point
            // marker and timer marker are then shown as opposites, and passing isVisible false
            // hides both.
            bool inChange = item.TimeToFinishRestore > 0;

            if (_NVT != null && _NVT.GameObject != null)
                _NVT.GameObject.SetActive(isVisible && !inChange);

            if (_timerNVT != null && _timerNVT.GameObject != null)
                _timerNVT.GameObject.SetActive(isVisible && inChange);
        }

        public override void LinkEvents()
        {
            TeaHouseItem teaHouseItem = (TeaHouseItem)Item;

            if (_mainInputListener != null)
            {
                // Both handlers run on each push: Interact chooses the toolbar or popup, and
                // BumpIt plays the bump sound and animation.
                _mainInputListener.AddListener<PushEvent>(Interact);
                _mainInputListener.AddListener<PushEvent>(BumpIt);
            }
            
            Toolbox.Instance.DynamicData.ZoneItems.OnUpdateZones += ShowNVTPoints;

            Toolbox.Instance.DynamicData.GarbageItems.OnRemoveGarbage += teaHouseItem.RemoveGarbage;

            teaHouseItem.ProducingQueueChanged += MakeProducingAnimation;
            teaHouseItem.SomeStaffProduced += AddProducedNVTCell;

            // Multicast delegates run in subscription order, so StateChangedActions updates the
            // effects and timer before ShowNVTPoints rebuilds or refreshes the markers.
            teaHouseItem.ChangeBuildingState += StateChangedActions;
            teaHouseItem.ChangeBuildingState += ShowNVTPoints;

            teaHouseItem.UpgradeTeaHouse += UpgradeTeaHouse;
            teaHouseItem.BlockPlaceableController += BlockPlaceableController;
            teaHouseItem.ProducingBoosted += ProducingBoosted;

            base.LinkEvents();
        }

        private void MakeProducingAnimation()
        {
            TeaHouseItem item = Item as TeaHouseItem;

            // Any queued tea switches to the work clip and work effect. An empty queue returns to
            // idle and hides the effect.
            if (item.TeasQueue.Count >= 1)
            {
                SwitchAnimation(WorkWork);
                PlayWorkEffect(true);
            }
            else if (item.TeasQueue.Count == 0)
            {
                SwitchAnimation(WorkIdle);
                PlayWorkEffect(false);
            }
        }

        private void AddProducedNVTCell()
        {
            if (_producedNVTController != null)
                _producedNVTController.ItemProduced();
        }

        /// <summary>
        /// Handler for the item's upgrade event. It unsubscribes itself, so it runs at most once
        /// per subscription.
        /// </summary>
        public void UpgradeTeaHouse()
        {
            TeaHouseItem item = (TeaHouseItem)Item;

            // Shows the restored look immediately; the Update at the end sets the animators again
            // from the item's state.
            _view.RestoredStateAnimator.gameObject.SetActive(true);
            _view.DestroyedStateAnimator.gameObject.SetActive(false);

            item.UpgradeTeaHouse -= UpgradeTeaHouse;

            _NVT.Update();

            // The grade effect is created on first use under GradeEffectPivot at local origin,
            // placed above the building, and reused on later upgrades.
            if (_gradeEffect == null)
            {
                GameObject effect = MonoBehaviour.Instantiate(_gradeEffectPrefab,
                                        _view.GradeEffectPivot.transform as Transform) as GameObject;
                effect.transform.localPosition = Vector3.zero;

                _gradeEffect = effect.GetComponent<ParticleSystem>();

                _gradeEffect.gameObject.PlaceAbove(GameObject);
            }

            _gradeEffect.Play(true);

            // Each restore reward is dropped and collected at the building's world position.
            for (int i = 0; i < item.TeaHouseType.RewardForRestore.Count; i++)
            {
                Requirement req = item.TeaHouseType.RewardForRestore[i];
                Toolbox.Instance.RequirementsManager.DropAndCollect(req, GameObject.transform.position, true);
            }

            Toolbox.Instance.MusicManager.AudioController.PlaySound("Sound_of_grade");

            Update();
        }

        public void StateChangedActions()
        {
            TeaHouseItem item = (TeaHouseItem)Item;

            // State changes are handled only for items available on this level; otherwise nothing
            // happens.
            if (item.IsAvaliableOnThisLevel)
            {
                Update();

                if (item.CurrentState == StructureState.DESTROYED)
                {
                    // A destroyed building with no garbage left goes straight to the restore
                    // toolbar. With garbage present, the popup that points at the garbage is shown
                    // instead, except during a tutorial stage.
                    if (item.GarbagesAroundObject.Count == 0)
                    {
                        OpenStartRestoreToolbar();
                    }
                    else if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                    {
                        ShowMustDestroyGarbagePopup();
                    }
                }
                else if (item.CurrentState == StructureState.RESTORING)
                {
                    // ShowTimerNVT creates a timer marker only when no timer toolbar is already
                    // open for this controller.
                    ShowTimerNVT();

                    // Zero or negative time left means the restore is finished and waits for a
                    // tap, so the ready effect replaces the work effect.
                    if (item.TimeToFinishRestore <= 0)
                    {
                        PlayReadyEffect(true);
                        PlayWorkEffect(false);

                        _NVT.Update();
                    }
                    else
                    {
                        PlayReadyEffect(false);
                        PlayWorkEffect(true);
                    }
                }
                else if (item.CurrentState == StructureState.COMPLETE)
                {
                    PlayReadyEffect(false);
                    // In COMPLETE the work effect follows the production queue, the same way
                    // MakeProducingAnimation does.
                    PlayWorkEffect(item.TeasQueue.Count >= 1);

                    _NVT.Update();
                }

                // Chooses between the point marker and the timer marker from the remaining restore
                // time.
                ShowNVT(true);
            }
        }

        public override void Update()
        {
            base.Update();
            TeaHouseItem item = Item as TeaHouseItem;

            // DESTROYED and RESTORING both count as not restored. Every other state shows the
            // restored animator and hides the destroyed one.
            bool isRestored = !((item.CurrentState == StructureState.DESTROYED)
                                    || (item.CurrentState == StructureState.RESTORING));

            _view.DestroyedStateAnimator.gameObject.SetActive(!isRestored);
            _view.RestoredStateAnimator.gameObject.SetActive(isRestored);
        }

        public override void Interact(InputEvent e)
        {
            base.Interact(e);

            TeaHouseItem item = Item as TeaHouseItem;
            // Any open toolbar is closed before the tap is routed.
            Toolbox.Instance.UserInterfacesManager.CloseToolbar();

            if (item.IsAvaliableOnThisLevel)
            {
                // The grid cells covered by the building's shape are passed to IsOnOpenedZone.
                // When it returns false, the zone-closed popup is shown for those cells.
                var positions = GridUtils.CalculatePositionWithShape(item.TeaHouseType.Shape, item.Position);

                if (Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(positions))
                {
                    if (item.CurrentState == StructureState.COMPLETE ||
                        item.CurrentState == StructureState.PRODUCING )
                    {
                        ShowToolbar();
                    }
                    else if ((item.CurrentState == StructureState.RESTORING) &&
                                (item.TimeToFinishRestore <= 0))
                    {
                        item.Restore();
                    }
                    else if (item.CurrentState == StructureState.DESTROYED && 
                              item.GarbagesAroundObject.Count == 0)
                    {
                        OpenStartRestoreToolbar();
                    }
                    else if (item.CurrentState == StructureState.RESTORING)
                    {
                        OpenBoostRestoreToolbar();
                    }
                    else if (item.CurrentState == StructureState.DESTROYED &&
                                item.GarbagesAroundObject.Count != 0)
                    {
                        ShowMustDestroyGarbagePopup();
                    }
                }
                else
                {
                    ComingSoonFabric.InstantiateZoneClosedPopup(positions);
                }
            }
            else
            {
                // Items not available on this level show a coming-soon popup, with the type's
                // LevelAvaliable formatted into the localized text.
                PopupPanelSimpleTextController simpleText = ComingSoonFabric.CreatePopup(item.TeaHouseType.Name,
                                                                    string.Format(
                                                                        Localization.Get("coming_soon_everything"),
                                                                        item.TeaHouseType.LevelAvaliable));
                simpleText.Instantiate();
            }
        }

        private void OpenBoostRestoreToolbar()
        {
            TeaHouseItem item = Item as TeaHouseItem;

            // Opens the boost toolbar only if it is not already the open toolbar for this
            // controller. The camera first moves to the building, and the toolbar is created in
            // the move callback.
            if (Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(TeaHouseBoostController),this))
            {
                Toolbox.Instance.UserInterfacesManager.CloseToolbar();

                CameraUtils.MoveToObject(GameObject, new Vector3(0, 0, 0), () =>
                {
                    TeaHouseBoostController toolbar = TeaHouseBoostController.CreateToolbar(item, this);
                    toolbar.Instantiate();
                }
                , null);
            }
        }

        private void OpenStartRestoreToolbar()
        {
            TeaHouseItem item = Item as TeaHouseItem;
            // Same pattern as OpenBoostRestoreToolbar, but for the recovery toolbar.
            if (Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(TeaHouseRecoveryController),this as Controller))
            {
                Toolbox.Instance.UserInterfacesManager.CloseToolbar();

                CameraUtils.MoveToObject(GameObject, new Vector3(0, 0, 0), () =>
                {
                    TeaHouseRecoveryController toolbar = TeaHouseRecoveryController.CreateToolbar(item, this);
                    toolbar.Instantiate();
                }
                , null);
            }
        }

        private void ShowMustDestroyGarbagePopup()
        {
            TeaHouseItem item = (TeaHouseItem)Item;
            // The camera targets the controller of the first garbage row id in the list, so the
            // list must be non-empty. Both callers check that the count is not zero first.
            List<int> garbages = item.GarbagesAroundObject;
            CameraUtils.MoveToObject(Item.FindExistingController(Toolbox.Instance.DynamicData.GarbageItems.Rows[garbages.First()]).GameObject, new Vector3(0, 0, 0), () =>
            {
                var toolbar = new PopupPanelMustDestroyGarbage(item, this);
                toolbar.Instantiate();
            }
            , null);
        }

        private void ShowToolbar()
        {
            if (Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(TeaHouseToolbarController),this))
            {
                Toolbox.Instance.UserInterfacesManager.CloseToolbar();

                CameraUtils.MoveToObject(GameObject, Vector3.zero, () =>
                {
                    // If the produced-resource markers are active in the hierarchy, a tap collects
                    // the produce instead of opening the toolbar.
                    if (_producedNVTController != null && _producedNVTController.GameObject.activeInHierarchy)
                    {
                        _producedNVTController.CollectProduced();
                    }
                    else
                    {
                        TeaHouseToolbarController toolbar = TeaHouseToolbarController.CreateToolbar(Item as TeaHouseItem, this, false);
                        toolbar.Instantiate();
                    }
                }
                , null);
            }
        }

        public void ShowTimerNVT()
        {
            TeaHouseItem item = Item as TeaHouseItem;
            // Each call that passes this check creates a new timer controller and overwrites the
            // reference in _timerNVT.
            if (Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(TeaHouseTimerController),this))
            {
                Toolbox.Instance.UserInterfacesManager.CloseToolbar();

                _timerNVT = new TeaHouseTimerController(item, this);
                _timerNVT.Instantiate();
            }
        }

        ///<summary>
        /// Reaction to input event
        /// </summary>
        public void BumpIt(InputEvent e)
        {
            TeaHouseItem item = (TeaHouseItem)Item;
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Collection_room_bump");

            // Both bump names are "bump", but the clip plays on the destroyed-state animator for
            // DESTROYED and RESTORING and on the restored animator otherwise.
            if ((item.CurrentState == StructureState.DESTROYED) ||
                (item.CurrentState == StructureState.RESTORING))
            {
                SwitchAnimation(DeadBump);
            }
            else
            {
                SwitchAnimation(WorkBump);
            }
        }

        private void ProducingBoosted(ProducibleType boostedProducible, System.Action callback)
        {
            TeaHouseItem item = Item as TeaHouseItem;
            ToolbarController activeToolbar = Toolbox.Instance.UserInterfacesManager.ActiveToolbar;
            // Drops the boosted producible's resources at the building only when the active
            // toolbar is missing or is not the tea house toolbar.
            if (activeToolbar==null ||  
                (activeToolbar!=null && 
                (activeToolbar.GetType()!=typeof(TeaHouseToolbarController))))
            {
                foreach (var resource in boostedProducible.ProducingResources)
                {
                    Toolbox.Instance.RequirementsManager.DropAndCollect(resource, GameObject.transform.position, true);
                }
            }
        }


        public void UpdateProducedNVTs()
        {
            // Created on the first call and kept afterwards.
            if (_producedNVTController == null)
            {
                _producedNVTController = new TeaHouseProducedNVTController(this);
                _producedNVTController.Instantiate();
            }

            if (!IsMainToolbarOpened)
            {
                _producedNVTController.Show();
                _producedNVTController.FillProducedResourcesNVTs();
            }
            else
            {
                _producedNVTController.Hide(null);
            }
        }

        public void FillTutorialNVT()
        {
            if (_producedNVTController != null)
                _producedNVTController.CreateTouchTutorialHandle();
        }

        private void PlayWorkEffect(bool isShow)
        {
            if (isShow)
            {
                // Created on first use under WorkEffectPivot and placed above the building.
                // Showing it hides the ready effect, and PlayReadyEffect does the reverse, so the
                // two are never active together.
                if (_workEffect == null)
                {
                    GameObject effect = MonoBehaviour.Instantiate(_workEffectPrefab, _view.WorkEffectPivot.transform as Transform) as GameObject;
                    effect.transform.localPosition = Vector3.zero;

                    _workEffect  = effect.GetComponent<ParticleSystem>();
                    _workEffect.gameObject.PlaceAbove(GameObject);
                }

                _workEffect.gameObject.SetActive(true);

                _workEffect.Play(true);

                if (_readyEffect != null)
                {
                    _readyEffect.gameObject.SetActive(false);
                }
            }
            else
            {
                if (_workEffect != null)
                {
                    _workEffect.gameObject.SetActive(false);
                }
            }
        }

        private void PlayReadyEffect(bool isShow)
        {
            if (isShow)
            {
                // Created the same way as the work effect, but under ReadyEffectPivot.
                if (_readyEffect == null)
                {
                    GameObject effect = MonoBehaviour.Instantiate(_readyEffectPrefab, _view.ReadyEffectPivot.transform as Transform) as GameObject;
                    effect.transform.localPosition = Vector3.zero;

                    _readyEffect = effect.GetComponent<ParticleSystem>();
                    _readyEffect.gameObject.PlaceAbove(GameObject);
                }

                _readyEffect.gameObject.SetActive(true);
                _readyEffect.Play(true);

                if (_workEffect != null)
                {
                    _workEffect.gameObject.SetActive(false);
                }
            }
            else
            {
                if (_readyEffect != null)
                {
                    _readyEffect.gameObject.SetActive(false);
                }
            }
        }

        public void SwitchAnimation(string animationName)
        {
            // Stop is called on the animator that matches the current state before the name
            // changes. If the state changed since the last play, that is the new state's animator.
            StopActiveAnimation();

            _currentAnimationName = animationName;

            PlayActiveAnimation();
        }

        public void PlayActiveAnimation()
        {
            Animator animationController = null;
            animationController = GetAnimatorOfCurrentState();

            if (animationController != null)
            {
                animationController.Play(_currentAnimationName);
            }
        }

        public void StopActiveAnimation()
        {
            Animator animationController = GetAnimatorOfCurrentState();
            if (animationController != null)
            {
                animationController.StopPlayback();
            }
        }

        private Animator GetAnimatorOfCurrentState()
        {
            // Returns null when the GameObject or its TeaHouseView is missing, and callers then do
            // nothing. Otherwise the animator is picked from the item's current state on each
            // call.
            Animator animationController = null;
            TeaHouseItem item = Item as TeaHouseItem;

            if (GameObject != null)
            {
                TeaHouseView view = GameObject.GetComponent<TeaHouseView>();
                if (view != null)
                {
                    if ((item.CurrentState == StructureState.DESTROYED) ||
                          (item.CurrentState == StructureState.RESTORING))
                    {
                        animationController = view.DestroyedStateAnimator;
                    }
                    else
                    {
                        animationController = view.RestoredStateAnimator;
                    }
                }
            }

            return animationController;
        }

        private IEnumerator WaitAndSwitchFromBump()
        {
            Animator animationController = null;
            animationController = GetAnimatorOfCurrentState();

            if (animationController != null)
            {
                TeaHouseItem item = (TeaHouseItem)Item;
                float foundCliplength = AnimationUtils.GetAnimationStateLength(animationController, DeadBump);
                if ((item.CurrentState == StructureState.DESTROYED) ||
                    (item.CurrentState == StructureState.RESTORING))
                {
                    foundCliplength = AnimationUtils.GetAnimationStateLength(animationController, DeadBump);
                }
                else if ((item.CurrentState == StructureState.COMPLETE) ||
                         (item.CurrentState == StructureState.UPGRADED))
                {
                    foundCliplength = AnimationUtils.GetAnimationStateLength(animationController, WorkBump);
                }
                else
                {
                    foundCliplength = AnimationUtils.GetAnimationStateLength(animationController, WorkBumpWork);
                }

                yield return new WaitForSeconds(foundCliplength);

                string continiousAnimationName = string.Empty;
                if ((item.CurrentState == StructureState.DESTROYED) ||
                     (item.CurrentState == StructureState.RESTORING))
                {
                    continiousAnimationName = DeadIdle;
                }
                else if ((item.CurrentState == StructureState.COMPLETE || item.CurrentState == StructureState.UPGRADED))
                {
                    continiousAnimationName = WorkIdle;
                }
                else
                {
                    continiousAnimationName = WorkWork;
                }

                SwitchAnimation(continiousAnimationName);
            }
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();

            TeaHouseItem teaHouseItem = (TeaHouseItem)Item;

            // Removes the zone, garbage and item subscriptions that LinkEvents added, so the
            // controller stops receiving them.
            Toolbox.Instance.DynamicData.ZoneItems.OnUpdateZones -= ShowNVTPoints;

            // This is the item's own RemoveGarbage method, which LinkEvents subscribed on the
            // item's behalf.
            Toolbox.Instance.DynamicData.GarbageItems.OnRemoveGarbage -= teaHouseItem.RemoveGarbage;

            teaHouseItem.ProducingQueueChanged -= MakeProducingAnimation;
            teaHouseItem.SomeStaffProduced -= AddProducedNVTCell;

            teaHouseItem.ChangeBuildingState -= StateChangedActions;
            teaHouseItem.ChangeBuildingState -= ShowNVTPoints;

            teaHouseItem.UpgradeTeaHouse -= UpgradeTeaHouse;
            teaHouseItem.BlockPlaceableController -= BlockPlaceableController;
            teaHouseItem.ProducingBoosted -= ProducingBoosted;

        }
    }
}
