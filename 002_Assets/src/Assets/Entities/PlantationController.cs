/*
 * Runs the scene side of one plantation: it builds the plantation's view and wires taps on the
 * whole plantation and on each tree crown to actions chosen by the `PlantationItem`'s state and
 * timers. Item events for state changes, collection, rewards and zone updates call back into
 * `Update`, `CollectCroneGroup`, `GiveReward` and `AddOrShowNVTStatesPoints`, which keep crowns,
 * effects, state markers and the timer in step with the item. `LinkEvents` creates the
 * produced-resources controller that `Update` and the planting toolbar read, so `Instantiate`
 * links events before its first `Update`. Toolbars open only after `MoveToObject` calls back, and
 * each is skipped if the same toolbar for this plantation is already open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Events;
using Assets.Arch.Interop;
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;
using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
    public class PlantationController : PlaceableController, IAnimation
    {
        /// <summary>
        /// Effect prefabs are loaded in the constructor, but the particle objects are created only
        /// on first use.
        /// </summary>
        private GameObject _gradeEffectPrefab;
        private GameObject _readyEffectPrefab;

        /// <summary>
        /// The root object's input listener; crown taps are registered on each crown's own
        /// listener.
        /// </summary>
        private InputListener _listener;

        /// <summary>
        /// Source of the crown groups, branch animators and effect pivots used throughout; set in
        /// `InstantiateController`.
        /// </summary>
        private PlantationView _view;
        private ParticleSystem _gradeEffect;
        private ParticleSystem _readyEffect;

        /// <summary>
        /// State marker shown for destroyed or unplanted plantations. It is rebuilt when missing or
        /// when its GameObject has been destroyed.
        /// </summary>
        private PlantationPointNVT _statesNVTController;
        /// <summary>
        /// Countdown shown while restoring or growing. It is replaced on each `AddNVTTimer` call.
        /// </summary>
        private PlantationTimerController _rippeningTimer;
        /// <summary>
        /// Shown only when growing has finished; its GameObject's active state also gates the
        /// planting toolbar.
        /// </summary>
        private PlantationNVTController _producedNVTController;

        public event Action<int> HideCollectedTeaFromTree;
        public event Action<int> OnCollectedTea;

        private const string AnimationNameMainLine = "idle";
        private const string AnimationNameBump = "bump";

        /// <summary>
        /// Last animation passed to `SwitchAnimation`; it is replayed on every branch animator.
        /// </summary>
        private string _currentAnimationName;

        public PlantationController(PlantationItem item, Controller parent) : base(item, parent)
        {
            // The scene prefab is chosen by the plantation type's asset name.
            Prefab = AssetBundleLoader.GetAsset<GameObject>(item.PlantationType.PrefabForSceneName);

            _gradeEffectPrefab = AssetBundleLoader.GetAsset<GameObject>("plantation_grade");
            _readyEffectPrefab = AssetBundleLoader.GetAsset<GameObject>("PlantationSparkles");
        }

        public override void InstantiateController()
        {
            base.InstantiateController();

            _view = GameObject.GetComponent<PlantationView>();
        }

        /// <summary>
        /// `Update` runs last because it reads `_producedNVTController`, which is created inside
        /// `LinkEvents`.
        /// </summary>
        public override bool Instantiate()
        {
            var isSuccess = base.Instantiate();

            if (isSuccess)
            {
                InstantiateController();
                OccupyPlace();

                LinkEvents();

                Update();
            }


            return isSuccess;
        }

        public override void LinkEvents()
        {
            var plantationItem = (PlantationItem)Item;

            _listener = GameObject.GetComponent<InputListener>();

            // Crown tap handlers are added only when the root has an `InputListener`. Crown groups
            // are walked as `CronesGroups[group].Group[tree]`, and trees with no crown are
            // skipped.
            if (_listener != null)
            {
                _listener.AddListener<PushEvent>(InteractWithPlantation);

                for (var groupNumber = 0; groupNumber < _view.CronesGroups.Count; groupNumber++)
                {

                    var singleTreeGroup = _view.CronesGroups[groupNumber].Group;

                    for (int i = 0; i < singleTreeGroup.Count; i++)
                    {
                        var cronesTree = singleTreeGroup[i].Crone;
                        if (cronesTree != null)
                        {
                            cronesTree.AddListener<PushEvent>(InteractWithSingleTree);
                        }
                    }
                }
            }

            // Zone updates and finished timers both refresh the state markers. The matching
            // unsubscriptions are in `UnLinkEvents`.
            Toolbox.Instance.DynamicData.ZoneItems.OnUpdateZones += AddOrShowNVTStatesPoints;
            plantationItem.FinishTimer += AddOrShowNVTStatesPoints;

            plantationItem.CollectFromPlantation += CollectCroneGroup;
            plantationItem.StateChanged += Update;
            plantationItem.Block += BlockPlaceableController;
            plantationItem.GiveReward += GiveReward;

            // Created before `base.LinkEvents()` so it already exists when the first `Update`
            // runs.
            _producedNVTController = new PlantationNVTController(plantationItem, this);
            _producedNVTController.Instantiate();

            base.LinkEvents();
        }

        /// <summary>
        /// Plays the grade effect once, then drops and collects each reward at the plantation's
        /// position.
        /// </summary>
        private void GiveReward(List<Requirement> rewards)
        {
            MakeGradeEffect();

            for (int i = 0; i < rewards.Count; i++)
            {
                var requirement = rewards[i];

                Toolbox.Instance.RequirementsManager.DropAndCollect(requirement, GameObject.transform.position,
                    true);
            }
        }

        /// <summary>
        /// The state marker follows `isVisible` only while the plantation is destroyed or needs
        /// planting, and is forced off when complete. The timer follows `isVisible` only while a
        /// restore or grow countdown is above zero; in other states it is left as it was.
        /// </summary>
        public void ShowNVT(bool isVisible)
        {
            PlantationItem item = (PlantationItem)(object)Item;


            if (item.CurrentState == StructureState.DESTROYED || item.CurrentState == StructureState.NEED_TO_BE_PLANTED)
            {
                if (_statesNVTController != null && _statesNVTController.GameObject != null)
                {
                    _statesNVTController.GameObject.SetActive(isVisible);
                }
            }
            else if (item.CurrentState == StructureState.COMPLETE && _statesNVTController != null &&
                     _statesNVTController.GameObject != null)
            {
                _statesNVTController.GameObject.SetActive(false);
            }


            if (item.CurrentState == StructureState.RESTORING && item.TimeToFinishRestoring > 0 ||
                item.CurrentState == StructureState.PRODUCING && item.TimeToFinishGrowing > 0)
            {
                if (_rippeningTimer != null && _rippeningTimer.GameObject != null)
                {
                    _rippeningTimer.GameObject.SetActive(isVisible);
                }
            }
        }

        /// <summary>
        /// The sparkle effect is created under `ReadyEffectPivot` on first need and raised above
        /// the plantation object. It plays in COMPLETE or PRODUCING (even while growing) and is
        /// deactivated in any other state.
        /// </summary>
        private void ShowReadyEffect()
        {
            PlantationItem item = (PlantationItem)(object)Item;

            if (item.CurrentState == StructureState.COMPLETE ||
                item.CurrentState == StructureState.PRODUCING)
            {
                if (_readyEffect == null)
                {
                    var readyEffectGameObject =
                        UnityEngine.Object.Instantiate(_readyEffectPrefab, _view.ReadyEffectPivot.transform);

                    readyEffectGameObject.transform.localPosition = UnityEngine.Vector3.zero;

                    _readyEffect = readyEffectGameObject.GetComponent<ParticleSystem>();
                    _readyEffect.gameObject.PlaceAbove(GameObject);
                }

                _readyEffect.gameObject.SetActive(true);
                _readyEffect.Play(true);
            }
            else if (_readyEffect != null)
            {
                _readyEffect.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Chooses crown and leaf visibility per group from the item's state. `CronesLeft` holds
        /// 1-based group numbers. For example, with three groups and `CronesLeft` = {1,3} after
        /// growing, groups 0 and 2 show crowns and group 1 shows leaves. Destroyed or complete
        /// hides both, and every other case shows only leaves.
        /// </summary>
        public void SetCronesVisible()
        {
            var plantation = Item as PlantationItem;

            if (_view != null)
            {
                for (int groupNumber = 0; groupNumber < _view.CronesGroups.Count; groupNumber++)
                {
                    var singleTreeGroup = _view.CronesGroups[groupNumber].Group;

                    bool isShow = true;
                    bool isLeafShow = true;

                    if (plantation.CurrentState == StructureState.DESTROYED ||
                        plantation.CurrentState == StructureState.COMPLETE)
                    {
                        isShow = false;
                        isLeafShow = false;
                    }
                    else if (plantation.CurrentState == StructureState.PRODUCING && plantation.TimeToFinishGrowing <= 0)
                    {
                        isShow = plantation.CronesLeft.Contains(groupNumber + 1);
                        isLeafShow = !isShow;
                    }
                    else
                    {
                        isShow = false;
                        isLeafShow = true;
                    }

                    for (int j = 0; j < singleTreeGroup.Count; j++)
                    {
                        singleTreeGroup[j].SetCronesOrLeafsVisible(isShow, isLeafShow);
                    }
                }
            }
            else
            {
                Debug.LogError("Plantation Tree Components not found");
            }
        }

        /// <summary>
        /// Opens the ripening/boost toolbar while a countdown is running, and always during a
        /// tutorial stage regardless of timers.
        /// </summary>
        public void MoveToAndShowRipeningTimer()
        {
            PlantationItem plantation = (PlantationItem)(object)Item;

            if ((plantation.CurrentState == StructureState.RESTORING && plantation.TimeToFinishRestoring > 0) ||
                (plantation.CurrentState == StructureState.PRODUCING && plantation.TimeToFinishGrowing > 0) ||
                Toolbox.Instance.TutorialManager.IsTutorialStageNow)
            {
                if (Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(PlantationRipeningAndBoostController), this))
                {
                    Toolbox.Instance.UserInterfacesManager.CloseToolbar();

                    GameObject.MoveToObject(UnityEngine.Vector3.zero, () =>
                    {
                        var controller = PlantationRipeningAndBoostController.CreateToolbar(plantation, this);
                        controller.Instantiate();
                    });
                }
            }
        }

        /// <summary>
        /// The old timer is removed before a new one is built, so repeated `Update` calls leave at
        /// most one timer.
        /// </summary>
        public void AddNVTTimer()
        {
            PlantationItem plantation = (PlantationItem)(object)Item;

            if ((plantation.CurrentState == StructureState.RESTORING && plantation.TimeToFinishRestoring > 0) ||
                (plantation.CurrentState == StructureState.PRODUCING && plantation.TimeToFinishGrowing > 0))
            {
                RemoveNVTTimer();

                _rippeningTimer = new PlantationTimerController(plantation, this);
                _rippeningTimer.Instantiate();
            }
        }

        public void RemoveNVTTimer()
        {
            _rippeningTimer?.Destroy();
        }

        /// <summary>
        /// Opens the recovery toolbar only for destroyed or unplanted plantations, after closing
        /// any open toolbar.
        /// </summary>
        private void MoveToAndShowPlantOrRecoveryToolbar()
        {
            PlantationItem plantation = (PlantationItem)(object)Item;

            if (plantation.CurrentState == StructureState.DESTROYED ||
                plantation.CurrentState == StructureState.NEED_TO_BE_PLANTED)
            {
                if (Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(PlantationRecoveryController), this))
                {
                    Toolbox.Instance.UserInterfacesManager.CloseToolbar();

                    GameObject.MoveToObject(UnityEngine.Vector3.zero, () =>
                    {
                        var controller = PlantationRecoveryController.CreateToolbar(plantation, this);
                        controller.Instantiate();
                    });
                }
            }
        }

        /// <summary>
        /// Plantation types with an `Id` above 3 play a sound and show a coming-soon popup.
        /// Returning true makes every tap handler stop there.
        /// </summary>
        private bool TempComingSoonCrutch()
        {
            PlantationItem plantation = (PlantationItem)(object)Item;

            bool isPlantationComingSoon = plantation.PlantationType.Id > 3;

            if (isPlantationComingSoon)
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Wow_3sec");

                var popupController = ComingSoonFabric.CreatePopup(plantation.PlantationType.Name,
                    Localization.Get("coming_soon_universal_description", true));

                popupController.Instantiate();
            }

            return isPlantationComingSoon;
        }

        /// <summary>
        /// After the coming-soon check, the plantation always bumps, even outside normal mode. It
        /// then requires normal mode, an unlocked level, and every cell of the plantation's shape
        /// inside an opened zone before dispatching on state.
        /// </summary>
        public void InteractWithPlantation(InputEvent e = null)
        {
            if (!TempComingSoonCrutch())
            {
                var plantation = (PlantationItem)(object)Item;

                BumpIt(e);

                if (Toolbox.Instance.isNormalModeActive)
                {
                    if (plantation.IsAvaliableOnThisLevel)
                    {
                        List<Vector3> plantationShapePosition =
                            GridUtils.CalculatePositionWithShape(plantation.PlantationType.Shape, plantation.Position);

                        if (Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(plantationShapePosition))
                        {
                            // A restore whose time has run out is claimed on tap. Effects and
                            // sound play, each restore reward is dropped, the position is removed
                            // from `OSPSystem`, and only then is the item restored.
                            if (plantation.CurrentState == StructureState.RESTORING && plantation.TimeToFinishRestoring <= 0)
                            {
                                MakeGradeEffect();
                                ShowReadyEffect();

                                Toolbox.Instance.MusicManager.AudioController.PlaySound("Wow_3sec");

                                for (int i = 0; i < plantation.PlantationType.RewardForRestore.Count; i++)
                                {
                                    Toolbox.Instance.RequirementsManager.DropAndCollect(
                                        plantation.PlantationType.RewardForRestore[i],
                                        GameObject.transform.position, true);
                                }

                                Toolbox.Instance.OSPSystem.RemovePosition(plantation.Position);
                                plantation.Restore();
                            }
                            else if (plantation.CurrentState == StructureState.PRODUCING &&
                                     plantation.TimeToFinishGrowing <= 0)
                            {
                                // A tap on the plantation body collects the first group still in
                                // `CronesLeft`.
                                plantation.Collect(plantation.CronesLeft.First());
                            }
                            else if (plantation.CurrentState == StructureState.DESTROYED)
                            {
                                MoveToAndShowPlantOrRecoveryToolbar();
                            }
                            else if (plantation.CurrentState == StructureState.NEED_TO_BE_PLANTED)
                            {
                                MoveToAndShowPlantingToolbar();
                            }
                            else if (plantation.CurrentState == StructureState.RESTORING && plantation.TimeToFinishRestoring > 0 ||
                                     plantation.CurrentState == StructureState.PRODUCING && plantation.TimeToFinishGrowing > 0)
                            {
                                MoveToAndShowRipeningTimer();
                            }
                        }
                        else
                        {
                            ComingSoonFabric.InstantiateZoneClosedPopup(plantationShapePosition);
                        }
                    }
                    else
                    {
                        PopupPanelSimpleTextController levelPopupController = ComingSoonFabric.CreatePopup(
                            plantation.PlantationType.Name,
                            string.Format(Localization.Get("coming_soon_everything", true), plantation.PlantationType.LevelAvaliable));
                        levelPopupController.Instantiate();
                    }
                }
            }
        }

        /// <summary>
        /// When growing is finished, the tap's screen position is converted to world space and
        /// tested against each crown's collider; any other state falls back to the whole-plantation
        /// handler.
        /// </summary>
        private void InteractWithSingleTree(InputEvent e)
        {
            if (!TempComingSoonCrutch())
            {
                var plantation = (PlantationItem)(object)Item;

                if (Toolbox.Instance.isNormalModeActive)
                {
                    if (plantation.CurrentState == StructureState.PRODUCING &&
                        plantation.TimeToFinishGrowing <= 0)
                    {
                        var isHidden = false;

                        for (int groupNumber = 0; groupNumber < _view.CronesGroups.Count && !isHidden; groupNumber++)
                        {
                            var singleTreeGroup = _view.CronesGroups[groupNumber].Group;

                            for (int i = 0; i < singleTreeGroup.Count && !isHidden; i++)
                            {
                                var treeParts = singleTreeGroup[i];

                                if (treeParts.Crone != null)
                                {
                                    var seedCollider = treeParts.Crone.GetComponent<Collider2D>();

                                    UnityEngine.Vector3 positionCameraWorld = Toolbox.Instance.UserInterfacesManagerController.MainCamera.ScreenToWorldPoint(((PushEvent)e).Position);
                                    // Using the collider's own depth makes `Bounds.Contains`
                                    // depend only on x and y.
                                    positionCameraWorld.z = seedCollider.bounds.center.z;

                                    if (seedCollider.bounds.Contains(positionCameraWorld))
                                    {
                                        // Converts the zero-based loop index to the 1-based
                                        // numbering of `CronesLeft`. For example, tapping group
                                        // index 1 gives 2; if `CronesLeft` = {1,3}, group 1 is
                                        // collected instead.
                                        int formalGroupNumber = groupNumber + 1;

                                        int leftCroneNumber;

                                        if (plantation.CronesLeft.Contains(formalGroupNumber))
                                        {
                                            leftCroneNumber = formalGroupNumber;
                                        }
                                        else
                                        {
                                            leftCroneNumber = plantation.CronesLeft.First();
                                        }

                                        plantation.Collect(leftCroneNumber);

                                        // Ends both loops, so one tap collects at most one group.
                                        isHidden = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        InteractWithPlantation(e);
                    }
                }
            }
        }

        public void MoveToAndShowPlantingToolbar()
        {
            if (!TempComingSoonCrutch())
            {
                PlantationItem plantation = (PlantationItem)(object)Item;

                // The planting toolbar also requires the produced-resources marker to be inactive.
                if (plantation.CurrentState == StructureState.NEED_TO_BE_PLANTED &&
                    !_producedNVTController.GameObject.activeInHierarchy &&
                    Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(PlantationPlantController),
                        this))
                {    
                    Toolbox.Instance.UserInterfacesManager.CloseToolbar();

                    GameObject.MoveToObject(UnityEngine.Vector3.zero, () =>
                    {
                        var controller = PlantationPlantController.CreateToolbar(plantation, this);
                        controller.Instantiate();
                    });
                }
            }
        }

        /// <summary>
        /// Plays the grade sound on every call. The particle object is created under
        /// `GradeEffectPivot` once and replayed afterwards.
        /// </summary>
        public void MakeGradeEffect()
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Sound_of_grade");
            if (_gradeEffect == null)
            {
                var gradeEffectGameObject =
                    UnityEngine.Object.Instantiate(_gradeEffectPrefab, _view.GradeEffectPivot.transform);

                gradeEffectGameObject.transform.localPosition = UnityEngine.Vector3.zero;

                _gradeEffect = gradeEffectGameObject.GetComponent<ParticleSystem>();
                _gradeEffect.gameObject.PlaceAbove(GameObject);
            }
            _gradeEffect.Play(true);
        }

        /// <summary>
        /// Called by the item's `CollectFromPlantation` event. The argument is used directly as a
        /// zero-based index into `CronesGroups`.
        /// </summary>
        public void CollectCroneGroup(int treeGroupNumberToHide)
        {
            var plantation = Item as PlantationItem;

            Toolbox.Instance.MusicManager.AudioController.PlaySound("Tree_Bump");

            var singleTreeGroup = _view.CronesGroups[treeGroupNumberToHide].Group;

            for (int i = 0; i < singleTreeGroup.Count; i++)
            {
                singleTreeGroup[i].SetCronesOrLeafsVisible(false, true);
            }

            for (int i = 0; i < plantation.PlantationType.ProducingGatherable.ProducingResources.Count; i++)
            {
                var resource = plantation.PlantationType.ProducingGatherable.ProducingResources[i];

                // Every produced resource drops from the first tree's branch animator position in
                // the collected group.
                Toolbox.Instance.RequirementsManager.DropAndCollect(resource,
                    _view.CronesGroups[treeGroupNumberToHide].Group[0].BranchAnimator.transform.position, true);
            }

            // Only the collected group's branches play the bump animation, unlike `BumpIt`, which
            // bumps every group.
            BumpPartOfPlantation(singleTreeGroup);
        }

        public void AddOrShowNVTStatesPoints()
        {
            var plantation = (PlantationItem)Item;


            // A controller whose GameObject was destroyed counts as missing and is rebuilt;
            // otherwise the existing marker is shown and refreshed.
            if (_statesNVTController != null && _statesNVTController.GameObject == null ||
                _statesNVTController == null)
            {
                _statesNVTController = new PlantationPointNVT(Item as PlantationItem, this);
                _statesNVTController.Instantiate();
            }
            else
            {
                ShowNVT(true);
                _statesNVTController.Update();
            }
        }

        /// <summary>
        /// Subscribed to `StateChanged`, so every state change reapplies the effects, crowns,
        /// markers and timer from the current item state.
        /// </summary>
        public override void Update()
        {
            base.Update();

            ShowReadyEffect();
            SetCronesVisible();

            AddOrShowNVTStatesPoints();

            PlantationItem plantationItem = (Item as PlantationItem);

            // In friend mode the produced-resources marker is left as it is.
            if (!Toolbox.Instance.isFriendModeActive)
            {
                // True once the plantation is producing and its grow time has reached zero or
                // below; cells are filled only then.
                var allMaterialsReadyToGrow = plantationItem.CurrentState == StructureState.PRODUCING &&
                                              !(plantationItem.TimeToFinishGrowing > 0);

                _producedNVTController.GameObject.SetActive(allMaterialsReadyToGrow);

                if (allMaterialsReadyToGrow)
                {
                    _producedNVTController.FillCells();
                }
            }

            if (plantationItem.CurrentState == StructureState.RESTORING && plantationItem.TimeToFinishRestoring > 0 ||
                plantationItem.CurrentState == StructureState.PRODUCING && plantationItem.TimeToFinishGrowing > 0)
            {
                AddNVTTimer();
            }
            else
            {
                RemoveNVTTimer();
            }
        }

        public void BumpIt(InputEvent e)
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Tree_Bump");
            SwitchAnimation(AnimationNameBump);
        }

        /// <summary>
        /// Stops playback and restarts the named state, by its hash, on the branch animator of
        /// every tree in every group.
        /// </summary>
        public void SwitchAnimation(string animationName)
        {
            _currentAnimationName = animationName;


            for (int groupNumber = 0; groupNumber < _view.CronesGroups.Count; groupNumber++)
            {
                var singleTreeGroup = _view.CronesGroups[groupNumber].Group;

                for (int i = 0; i < singleTreeGroup.Count; i++)
                {
                    singleTreeGroup[i].BranchAnimator.StopPlayback();
                    singleTreeGroup[i].BranchAnimator.Play(Animator.StringToHash(_currentAnimationName));
                }
            }
        }

        private void BumpPartOfPlantation(List<PlantationTreeParts> treeGroups)
        {
            for (int i = 0; i < treeGroups.Count; i++)
            {
                treeGroups[i].BranchAnimator.StopPlayback();
                treeGroups[i].BranchAnimator.Play(Animator.StringToHash(AnimationNameBump));
            }
        }

        public void FillTutorialNVT()
        {
            _producedNVTController?.CreateTouchTutorialHandle();
        }

        public void PlayActiveAnimation()
        {
        }

        /// <summary>
        /// Returns all branches to the idle animation; `PlayActiveAnimation` does nothing.
        /// </summary>
        public void StopActiveAnimation()
        {
            SwitchAnimation(AnimationNameMainLine);
        }

        /// <summary>
        /// Reverses the item and zone subscriptions made in `LinkEvents`.
        /// </summary>
        public override void UnLinkEvents()
        {
            base.UnLinkEvents();

            var plantationItem = (Item as PlantationItem);

            Toolbox.Instance.DynamicData.ZoneItems.OnUpdateZones -= AddOrShowNVTStatesPoints;
            plantationItem.FinishTimer -= AddOrShowNVTStatesPoints;

            plantationItem.CollectFromPlantation -= CollectCroneGroup;
            plantationItem.StateChanged -= Update;
            plantationItem.Block -= BlockPlaceableController;
            plantationItem.GiveReward -= GiveReward;

            // `GetComponentsInChildren` also returns the root object's own listener, and every
            // listener found has all its handlers removed.
            InputListener[] inputListeners = GameObject.GetComponentsInChildren<InputListener>();

            for (int i = 0; i < inputListeners.Length; i++)
            {
                inputListeners[i].RemoveAllListeners();
            }
        }
    }
}
