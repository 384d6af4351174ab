/*
 * Shows the harvest toolbar above a plantation. It builds one collectable cell per center point
 * defined on the view prefab, shows icons for the remaining crones once growing is finished, and
 * collects the first crone on click. InstantiateController must run before LinkEvents and
 * FillCells, because it creates the GameObject, the cell lists and the pivot script they use. The
 * item's CollectFromPlantation event drives redraws through UpdateCells. SwitchAnimation and
 * StopActiveAnimation set per-animator state hashes, which PlayActiveAnimation replays. A tutorial
 * hand can be attached to the first cell and is removed once the last crone is collected during
 * that tutorial stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Mvc;
using UnityEngine;
using Assets.NGUIUtils;
using Assets.Common;
using Assets.Arch.Interop;
using Assets.Arch.Events;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
    public class PlantationNVTController: NotVanishingToolbarController, IAnimation
    {
        /// <summary>
        /// Cell prefab loaded in the constructor and instantiated once for each entry of the view's
        /// CellsCenters.
        /// </summary>
        private GameObject _prefabNVTCell;
        private NotVanishingToolbarCollectableParentView _view;
        /// <summary>
        /// Set from CronesLeft.Count when the controller is instantiated.
        /// </summary>
        private int _freeNVTCells;

        /// <summary>
        /// Every Animator under the toolbar, in GetComponentsInChildren order; SwitchAnimation
        /// indexes this array by cell number.
        /// </summary>
        private Animator[] _allAnimators;
        /// <summary>
        /// Maps each animator to the Animator.StringToHash state that PlayActiveAnimation will play
        /// on it.
        /// </summary>
        private Dictionary<Animator, int> _animators; // стейты анимирования.
        /// <summary>
        /// SwitchAnimation takes the largest entry plus one as the next cell, or 0 when the list is
        /// empty.
        /// </summary>
        private List<int> _numbersOfProducedStartedCollection;// номера нвт урожая, с которым уже начали взаимодействовать

        private TouchingHandleStatic _touchHandle;

        /// <summary>
        /// Cell objects in creation order; FillCells indexes this list by fruit number, so it must
        /// hold at least FruitsCount entries.
        /// </summary>
        private List<GameObject> _cells = new List<GameObject>();
        /// <summary>
        /// Sorting order for each visible cell index, applied in DrawCellToCollect; e.g. cell 0
        /// gets -3 and cells 1 and 2 both get -2. With four entries, indexes 0 to 3 are valid.
        /// </summary>
        private int[] _deltaSortingOrders = new[] { -3, -2, -2, -1 };

        private const string AnimationNameIdle = "stand";
        private const string AnimationNameOut = "out";

        private PlantationView _windowPivotScript;

        /// <summary>
        /// Loads both prefabs from Resources up front; the dictionary and list are created here
        /// because GetAnimators clears _animators before filling it.
        /// </summary>
        public PlantationNVTController(PlantationItem item, Controller parent) : base(item, parent)
        {
            Prefab = Resources.Load<GameObject>("PlantationNVTsParent");
            _prefabNVTCell = Resources.Load<GameObject>(PrefabProducedNVTsCellName);
            _animators = new Dictionary<Animator, int>();
            _numbersOfProducedStartedCollection = new List<int>();
        }

        public override void InstantiateController()
        {
            base.InstantiateController();
            // Parents the toolbar under the shared NVT root rather than under the plantation, so
            // the position is recomputed from the pivot right after.
            GameObject = NGUITools.AddChild(MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);
            RecalculateNVTPosition(null);
            // Runs before the cells are added below, so it sees only animators already present in
            // the parent prefab.
            GetAnimators();
            var currentItem = (PlantationItem) Item;
            _freeNVTCells = currentItem.CronesLeft.Count;
            _view = GameObject.GetComponent<NotVanishingToolbarCollectableParentView>();
            if (_view == null)
            {
                SystemInformationController.Debug("NVTs script lost!", false);
            }

            if (_view.Cells == null)
            {
                _view.Cells = new List<ManufactureProducedNVTItemView>();
            }

            // One cell per center point: the cell copies the center's world position, rotation and
            // scale, and shows the plantation's first producing resource as its icon.
            foreach (var cenTransform in _view.CellsCenters)
            {
                var cell = NGUITools.AddChild(GameObject, _prefabNVTCell);
                cell.transform.position = cenTransform.position;
                cell.transform.rotation = cenTransform.rotation;
                cell.transform.localScale = cenTransform.localScale;
                cell.transform.parent = GameObject.transform;

                var cellScript = cell.GetComponent<ManufactureProducedNVTItemView>();
                if (cellScript == null)
                {
                    throw new Exception("Cell script not found!");
                }

                NGUIExtentions.SetSprite(cellScript.ProduceItemIcon, currentItem.PlantationType.ProducingGatherable.ProducingResources[0].ResourceType.PrefabForUIName);

                // _view.Cells and _cells are filled in the same order, so index i refers to the
                // same cell in both.
                _view.Cells.Add(cellScript);
                _cells.Add(cell);
            }

            // The pivot comes from the parent's PlantationView; GetPivotPosition falls back to the
            // toolbar's own position only while this is unset.
            _windowPivotScript = Parent.GameObject.GetComponent<PlantationView>();
            if (_windowPivotScript == null)
            {
                throw new Exception("Pivot script lost!");
            }
        }

        public override void LinkEvents()
        {
            UIButton buttonScript = GameObject.GetComponent<UIButton>();
            if (buttonScript == null)
            {
                SystemInformationController.Debug("this NVT must have button script", false);
            }

            // A click collects one crone and plays the finished-product sound; the item's collect
            // event then redraws the cells.
            buttonScript.onClick.Add(new EventDelegate(() =>
            {
                CollectTea();

                MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Finished_Product");
            }));
            var currentItem = (PlantationItem)Item;
            // Each collection from the item calls UpdateCells, which ignores its argument and
            // redraws all cells.
            currentItem.CollectFromPlantation += UpdateCells;
            currentItem.Block += Block;

            base.LinkEvents();
        }

        /// <summary>
        /// Collects the first entry of CronesLeft, so repeated clicks harvest crones in list order;
        /// First() throws if none are left. Afterwards it removes the tutorial hand if that stage
        /// is now complete.
        /// </summary>
        public void CollectTea()
        {
            var currentItem = (PlantationItem) Item;
            var firsCrone = currentItem.CronesLeft.First();
            currentItem.Collect(firsCrone);
            DestroyTouchTutorialHandle();
        }

        public void UpdateCells(int cronesGroupToHide)
        {
            FillCells();
        }

        /// <summary>
        /// Hides the first FruitsCount cells, then shows one cell per remaining crone only while
        /// producing with no growth time left; e.g. 4 fruits with 2 crones left shows cells 0 and 1
        /// and keeps 2 and 3 hidden.
        /// </summary>
        public void FillCells()
        {
            var currentItem = (PlantationItem)Item;
            for (var i = 0; i < currentItem.PlantationType.ProducingGatherable.FruitsCount; i++)
            {
                _cells[i].SetActive(false);
            }

            if (currentItem.CurrentState == StructureState.PRODUCING && currentItem.TimeToFinishGrowing <= 0)
            {
                for (int i = 0; i < currentItem.CronesLeft.Count; i++)
                {
                    DrawCellToCollect(_view.Cells[i], i);
                }
            }
        }

        public override Vector3 GetPivotPosition()
        {
            if (_windowPivotScript == null)
            {
                return GameObject.transform.position;
            }
            return _windowPivotScript.NVTPivot.transform.position;
        }

        #region Anim interface
        /// <summary>
        /// добавляет активную анимацию
        /// </summary>
        public void SwitchAnimation(string animationName)
        {
            // Does nothing until GetAnimators has found at least one animator.
            if (this._animators == null || _allAnimators == null || _animators.Count <= 0 || _allAnimators.Length <= 0)
            {
                return;
            }
            switch (animationName)
            {
                case "CollectProduced":
                    // The next cell to animate is one past the highest started number, or 0 when
                    // none has started; e.g. started {0, 1} gives 2.
                    var numberNeeded = _numbersOfProducedStartedCollection.Count > 0 ? _numbersOfProducedStartedCollection.Max() + 1 : 0;
                    // Only an existing cell gets the out state and has its icon hidden; all
                    // animators are replayed afterwards for any animation name.
                    if (numberNeeded < _view.CellsCenters.Count)
                    {
                        _animators[_allAnimators[numberNeeded]] = Animator.StringToHash(AnimationNameOut);
                        var cellsScript = GameObject.GetComponent<NotVanishingToolbarCollectableParentView>();
                        if (cellsScript == null)
                        {
                            throw new Exception("NVTs script lost!");
                        }
                        cellsScript.Cells[numberNeeded].ProduceItemIcon.gameObject.SetActive(false);
                    }
                    break;
            }
            PlayActiveAnimation();
        }

        public void PlayActiveAnimation()
        {
            if (_animators != null)
            {
                foreach (var pair in _animators)
                {
                    pair.Key.Play(pair.Value);
                }
            }
        }

        /// <summary>
        /// Resets every animator to the idle state and replays, undoing any out state set by
        /// SwitchAnimation.
        /// </summary>
        public void StopActiveAnimation()
        {
            if (_animators != null)
            {
                for (int i = 0; i < _animators.Count; i++)
                {
                    // Keys are copied to a list before each write, because assigning through the
                    // indexer while enumerating the dictionary itself would invalidate the
                    // enumerator.
                    _animators[_animators.Keys.ToList()[i]] = Animator.StringToHash(AnimationNameIdle);
                }
                PlayActiveAnimation();
            }
        }

        /// <summary>
        /// Rebuilds the animator map from scratch and starts every animator at idle; inactive
        /// children are included.
        /// </summary>
        private void GetAnimators()
        {
            _animators.Clear();
            if (this.GameObject != null)
            {
                _allAnimators = GameObject.GetComponentsInChildren<Animator>(true);
                foreach (var t in _allAnimators)
                {
                    _animators.Add(t, Animator.StringToHash(AnimationNameIdle));
                }
            }
        }
        #endregion

        /// <summary>
        /// Makes a cell and its icon visible, resets the icon sprite, and gives all of the cell's
        /// renderers the sorting order for that index; indexToAdd must be below 4.
        /// </summary>
        private void DrawCellToCollect(ManufactureProducedNVTItemView currentCell, int indexToAdd)
        {
            var currentItem = (PlantationItem)Item;

            currentCell.gameObject.SetActive(true);
            currentCell.ProduceItemIcon.gameObject.SetActive(true);
            NGUIExtentions.SetSprite(currentCell.ProduceItemIcon, currentItem.PlantationType.ProducingGatherable.ProducingResources[0].ResourceType.PrefabForUIName);
            var sortingLayers = currentCell.GetComponentsInChildren<Renderer>();
            if (sortingLayers != null)
            {
                foreach (var currRenderer in sortingLayers)
                {
                    currRenderer.sortingOrder = _deltaSortingOrders[indexToAdd];
                }
            }
        }

        /// <summary>
        /// Refreshes the toolbar through Update once the base setup succeeds; the base result is
        /// returned unchanged.
        /// </summary>
        public override bool Instantiate()
        {
            var ans = base.Instantiate();
            if (ans)
            {
                Update();
            }
            return ans;
        }


        /// <summary>
        /// Acts only in the tutorial stage checked below: it soft-blocks the rest of the UI, lifts
        /// this toolbar above dialogs and attaches a static pointing hand to the first cell,
        /// parented so that the hand moves with the cell.
        /// </summary>
        public void CreateTouchTutorialHandle()
        {
            AdminData.TutorialStage curStage = MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.TutorialStageData;
             // 249006 Гнездо лапки

            if (curStage.Id == TutorialStageName.Tutorial_ShowLapkinNestOneMore)
            {
                MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.BlockSoft(true);
                MonoSingleton<Toolbox>.Instance.UserInterfacesManager.PlaceUIAboveDialogs(this);

                var cellToTouch = _view.Cells.First();

                _touchHandle = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightTop, 2.7f);
                _touchHandle.Instantiate();
                _touchHandle.GameObject.transform.parent = cellToTouch.transform;
                _touchHandle.SetPosition(cellToTouch.transform.position);
            }
        }

        /// <summary>
        /// Undoes CreateTouchTutorialHandle only when that tutorial stage is active and no crones
        /// are left, so the hand stays until the last harvest click.
        /// </summary>
        void DestroyTouchTutorialHandle()
        {
            var currentItem = (PlantationItem)Item;

            // 249006 Гнездо лапки
            AdminData.TutorialStage curStage = MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.TutorialStageData;
            if (curStage.Id == TutorialStageName.Tutorial_ShowLapkinNestOneMore  // 249006 Гнездо лапки
                && currentItem.CronesLeft.Count == 0)
            {
                MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.BlockSoft(false);
                RestoreSorting();
                if (_touchHandle != null)
                {
                    _touchHandle.Destroy();
                    _touchHandle = null;
                }
            }

        }

    }
}
