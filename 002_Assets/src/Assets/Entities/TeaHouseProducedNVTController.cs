/*
 * Shows the tea house's finished teas as a row of clickable cells above the building and runs
 * their collection. Cells are built once from the view's cell centers in InstantiateController.
 * They are redrawn from TeaHouseItem.CompletedTeas by FillProducedResourcesNVTs, or one at a time
 * by ItemProduced. A button click goes to CollectProduced, which asks the item to collect; the
 * item's CollectComletedProducible event, linked in LinkEvents, reaches CollectProducedThing. That
 * method drops resources, plays the cell's out animation and records the cell index in
 * _numbersOfProducedStartedCollection, until a coroutine waits out the clip and redraws once no
 * collection is still playing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.NGUIUtils;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities {
    public class TeaHouseProducedNVTController : NotVanishingToolbarController {
        private enum AnimationType {
            CollectProduced
        }

        /// <summary>
        /// Every Animator under the toolbar, inactive ones included, in the order
        /// GetComponentsInChildren returns them; a cell index is used directly as an index into
        /// this array.
        /// </summary>
        private Animator[] _allAnimators;
        /// <summary>
        /// State hash each animator should play; PlayActiveAnimation replays all entries, so a
        /// change here only shows after that call.
        /// </summary>
        private Dictionary<Animator, int> _animators;
        private GameObject _prefabNVTCell;
        private new NotVanishingToolbarCollectableParentView _view;
        /// <summary>
        /// Cell indices whose out animation is still running. The next cell to collect from is the
        /// largest entry plus one, or 0 when the list is empty; e.g. with [0, 1] recorded the next
        /// is 2.
        /// </summary>
        private List<int> _numbersOfProducedStartedCollection;
        private TeaHouseView _teaHouseView;
        private TouchingHandleStatic _touchHandle;
        private const string AnimationNameIdle = "stand";
        private const string AnimationNameOut = "out";

        /// <summary>
        /// Sorting order given to a cell's renderers, indexed by cell index, so later cells get an
        /// equal or higher order than earlier ones; it has six entries.
        /// </summary>
        private int[] _deltaSortingOrders = new[] {2, 3, 3, 4, 4, 4};

        /// <summary>
        /// Only loads the prefabs; no scene objects exist until InstantiateController runs.
        /// </summary>
        public TeaHouseProducedNVTController(TeaHouseController controller) : base(controller.Item, controller) {
            Prefab = Resources.Load<GameObject>("ManufactureNVTsParent");
            _prefabNVTCell = Resources.Load<GameObject>(PrefabProducedNVTsCellName);
            _animators = new Dictionary<Animator, int>();
            _numbersOfProducedStartedCollection = new List<int>();
        }

        public override void InstantiateController() {
            base.InstantiateController();

            // The toolbar is created under the shared UI parent rather than under the tea house,
            // so RecalculateNVTPosition is called to place it.
            GameObject = Toolbox.Instance.UserInterfacesManagerController.ParentForNVT.AddChild(Prefab);
            RecalculateNVTPosition();

           
            // Needed by GetPivotPosition; when it is absent the toolbar falls back to its own
            // position.
            _teaHouseView = Parent.GameObject.GetComponent<TeaHouseView>();
            if (_teaHouseView == null)
                SystemInformationController.Debug($"TeaHouseView on produced NVT lost!");
             
            _view = GameObject.GetComponent<NotVanishingToolbarCollectableParentView>();
            if (_view == null)
                SystemInformationController.Debug($"NVTs script lost!");

            if (_view.Cells == null)
                _view.Cells = new List<ManufactureProducedNVTItemView>();
            // One cell per center, copying the center's world position, rotation and scale; cells
            // are appended to Cells in center order, which is the index order the other methods
            // rely on.
            foreach (var cellCenter in _view.CellsCenters) {
                GameObject cellInstance = GameObject.AddChild(_prefabNVTCell);
                cellInstance.transform.position = cellCenter.position;
                cellInstance.transform.rotation = cellCenter.rotation;
                cellInstance.transform.localScale = cellCenter.localScale;
                cellInstance.transform.parent = GameObject.transform;

                var cellScript = cellInstance.GetComponent<ManufactureProducedNVTItemView>();
                if (cellScript == null)
                    SystemInformationController.Debug($"Cell script not found!");
                _view.Cells.Add(cellScript);
            }

            StopActiveAnimation();
        }

        public override void LinkEvents() {
            base.LinkEvents();

            var teaHouseItem = (TeaHouseItem) Item;
            // CollectProducedThing does the visible collection work whenever the item raises this
            // event.
            teaHouseItem.CollectComletedProducible += CollectProducedThing;
            teaHouseItem.BlockCollectingProcess += Block;

            _view.Button.onClick.Add(new EventDelegate(() => CollectProduced()));
        }

        public void FillProducedResourcesNVTs() {
            // Nothing is redrawn while the tea house's main toolbar is open.
            if (!((TeaHouseController) Parent).IsMainToolbarOpened) {
                if (GameObject != null) {
                    var teaHouseItem = (TeaHouseItem) Item;
                    var nvtCells = GameObject.GetComponent<NotVanishingToolbarCollectableParentView>();
                    if (nvtCells == null)
                        SystemInformationController.Debug($"NVTs script lost!");

                    nvtCells.Cells[0].ProduceItemIcon.gameObject.SetActive(true);
                    // All cells are hidden first so cells left from an earlier, longer list do not
                    // stay visible.
                    foreach (var cell in nvtCells.Cells)
                        cell.gameObject.SetActive(false);
                    var cellIndex = 0;

                    // Teas beyond the number of cells are skipped; e.g. with 6 cells and 8
                    // completed teas only the first 6 are drawn.
                    for (int i = 0; i < teaHouseItem.CompletedTeas.Count; i++) {
                        var producibleType = teaHouseItem.CompletedTeas[i].TeaProducingItem.TeaType.ProducingTea;
                        if (nvtCells.Cells.Count > cellIndex) {
                            var currentCell = nvtCells.Cells[cellIndex];
                            DrawCellToCollect(currentCell, producibleType, cellIndex);
                            cellIndex++;
                        }
                    }

                    // The whole toolbar is hidden when nothing is ready.
                    GameObject.SetActive(teaHouseItem.CompletedTeas.Count > 0);
                    StopActiveAnimation();
                }
            }
        }

        public override bool Instantiate() {
            var result = base.Instantiate();
            if (result) {
                // Cells are filled before GetAnimators rebuilds the animator map with idle states
                // for the current children.
                FillProducedResourcesNVTs();
                GetAnimators();
            }

            return result;
        }

        public void CollectProduced() {
            var teaHouseItem = (TeaHouseItem) Item;
            // An empty list or blocked collecting makes the click do nothing, tutorial hint
            // included.
            if (teaHouseItem.CompletedTeas.Count > 0 && !teaHouseItem.IsCollectingBlocked) {
                var indexOfFirstFreeCell = (_numbersOfProducedStartedCollection.Count > 0)
                    ? _numbersOfProducedStartedCollection.Max() + 1
                    : 0; //like list goes from zero so indexOfFirstFreeCell then should be zero too
                // Collection is refused when every cell is already animating out; e.g. with 6
                // centers and 0 to 5 recorded, the next index 6 is out of range.
                if (indexOfFirstFreeCell < _view.CellsCenters.Count) //if we have a free cell
                    teaHouseItem.CollectProduced();

                DestroyTouchTutorialHandle();
            }
        }

        public override Vector3 GetPivotPosition() {
            if (_teaHouseView == null)
                return GameObject.transform.position;
            else
                return _teaHouseView.ReadyNVTsPivot.transform.position;
        }

        private void SwitchAnimation(AnimationType animationType) {
            if (_animators != null && _allAnimators != null && _animators.Count > 0 && _allAnimators.Length > 0) {
                switch (animationType) {
                    // The index is computed before CollectProducedThing records it, so it matches
                    // the cell the resources were dropped from. That cell's animator switches to
                    // the out state and its icon is hidden; all other animators keep their current
                    // state when PlayActiveAnimation replays them.
                    case AnimationType.CollectProduced: {
                        var indexOfFirstFreeCell = (_numbersOfProducedStartedCollection.Count > 0)
                            ? _numbersOfProducedStartedCollection.Max() + 1
                            : 0;
                        if (indexOfFirstFreeCell < _view.CellsCenters.Count) {
                            _animators[_allAnimators[indexOfFirstFreeCell]] = Animator.StringToHash(AnimationNameOut);
                            var nvtCells = GameObject.GetComponent<NotVanishingToolbarCollectableParentView>();
                            if (nvtCells == null)
                                throw new Exception($"NVTs script lost!");
                            nvtCells.Cells[indexOfFirstFreeCell].ProduceItemIcon.gameObject.SetActive(false);
                        }

                        break;
                    }
                }

                PlayActiveAnimation();
                // Unity runs the coroutine synchronously up to its first yield, so WaitAndRedraw
                // also computes its index before the new entry is added.
                Toolbox.Instance.StartCoroutine(WaitAndRedraw());
            }
        }

        public void PlayActiveAnimation() {
            if (_animators != null)
                foreach (var animator in _animators) {
                    animator.Key.Play(animator.Value);
                }
        }

        public void StopActiveAnimation() {
            if (_animators != null) {
                // Values are overwritten through a copied key list rather than while enumerating
                // the dictionary itself.
                for (int i = 0; i < _animators.Count; i++)
                {
                    _animators[_animators.Keys.ToList()[i]] = Animator.StringToHash(AnimationNameIdle);
                }

                PlayActiveAnimation();
            }
        }

        /// <summary>
        /// Rebuilds the map from scratch; if GameObject is null the map stays empty and the
        /// animation methods do nothing.
        /// </summary>
        private void GetAnimators() {
            _animators.Clear();
            if (GameObject != null) {
                _allAnimators = GameObject.GetComponentsInChildren<Animator>(true);
                foreach (var animator in _allAnimators) {
                    _animators.Add(animator, Animator.StringToHash(AnimationNameIdle));
                }
            }
        }

        /// <summary>
        /// Waits the length of the collected cell's out clip, then drops that index. Only when no
        /// collection is still animating are all cells redrawn from CompletedTeas, which also
        /// resets every animator to idle.
        /// </summary>
        private System.Collections.IEnumerator WaitAndRedraw() {
            var indexOfItemToCollect = (_numbersOfProducedStartedCollection.Count > 0)
                ? _numbersOfProducedStartedCollection.Max() + 1
                : 0;
            if (indexOfItemToCollect < _view.CellsCenters.Count) {
                Animator animator = _allAnimators[indexOfItemToCollect];
                AnimationClip foundClip =
                    animator.runtimeAnimatorController.animationClips.FirstOrDefault(elem =>
                        elem.name == AnimationNameOut);
                yield return new WaitForSeconds(foundClip.length);

                _numbersOfProducedStartedCollection.Remove(indexOfItemToCollect);
                if (_numbersOfProducedStartedCollection.Count == 0)
                    FillProducedResourcesNVTs();
            }
        }

        /// <summary>
        /// Called for a single new tea: it sets the item's state from whether any tea is ready and
        /// draws only the newest tea, in the cell matching its position in CompletedTeas.
        /// </summary>
        public void ItemProduced() {
            if (!((TeaHouseController) Parent).IsMainToolbarOpened) {
                var teaHouseItem = (TeaHouseItem) Item;
                var nvtCells = GameObject.GetComponent<NotVanishingToolbarCollectableParentView>();
                if (nvtCells == null)
                    throw new Exception($"NVTs script lost!");

                var countOfCompletedTeas = teaHouseItem.CompletedTeas.Count;
                var indexOfLastCompletedTea = countOfCompletedTeas - 1;
                if (countOfCompletedTeas > 0) {
                    GameObject.SetActive(true);
                    teaHouseItem.CurrentState = StructureState.PRODUCED;
                } else
                    teaHouseItem.CurrentState = StructureState.COMPLETE;
                

                // E.g. with 3 completed teas and 6 cells, cell 2 is drawn; a seventh tea gets no
                // cell.
                if (countOfCompletedTeas <= nvtCells.Cells.Count && indexOfLastCompletedTea >= 0) {
                    var currentCell = nvtCells.Cells[indexOfLastCompletedTea];
                    var producibleType = teaHouseItem.CompletedTeas[teaHouseItem.CompletedTeas.Count - 1]
                        .TeaProducingItem.TeaType.ProducingTea;
                    DrawCellToCollect(currentCell, producibleType, indexOfLastCompletedTea);
                    StopActiveAnimation();
                }
            }
        }

        /// <summary>
        /// indexToAdd selects the sorting order, so it must be below the length of
        /// _deltaSortingOrders.
        /// </summary>
        private void DrawCellToCollect(ManufactureProducedNVTItemView currentCell, ProducibleType producible,
            int indexToAdd) {
            currentCell.gameObject.SetActive(true);
            currentCell.ProduceItemIcon.gameObject.SetActive(true);
            currentCell.ProduceItemIcon.SetSprite(producible.PrefabForUIName);
            var renderers = currentCell.GetComponentsInChildren<Renderer>();
            if (renderers != null) {
                foreach (var renderer in renderers) {
                    renderer.sortingOrder = _deltaSortingOrders[indexToAdd];
                }
            }
        }

        /// <summary>
        /// The drop position is the cell about to animate out. The index is added only after
        /// SwitchAnimation so that this loop, SwitchAnimation and WaitAndRedraw all use the same
        /// index; the callback runs last.
        /// </summary>
        public void CollectProducedThing(ProducibleType producibleToCollect, Action callback = null) {
            var indexOfFirstFreeCell = (_numbersOfProducedStartedCollection.Count > 0)
                ? _numbersOfProducedStartedCollection.Max() + 1
                : 0;
            for (int i = 0; i < producibleToCollect.ProducingResources.Count; i++) {
                var resource = producibleToCollect.ProducingResources[i];
                Toolbox.Instance.RequirementsManager.DropAndCollect(resource,
                    _view.CellsCenters[indexOfFirstFreeCell].transform.position, false);
            }
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Finished_Product");
            SwitchAnimation(AnimationType.CollectProduced);
            _numbersOfProducedStartedCollection.Add(indexOfFirstFreeCell);
            if (callback != null) callback();
            
           
        }

        /// <summary>
        /// Only during the green tea house collect tutorial stage: soft-blocks other UI, lifts this
        /// toolbar above dialogs and parents the hint hand to the first cell so it moves with that
        /// cell.
        /// </summary>
        public void CreateTouchTutorialHandle() {
            var tutorialStageData = Toolbox.Instance.PlayerObserverData.PlayerData.TutorialStageData;
            if (tutorialStageData.Id == TutorialStageName.Tutorial_GreenTeaHouseCollect) {
                Toolbox.Instance.UserInterfacesManagerController.BlockSoft(true);
                Toolbox.Instance.UserInterfacesManager.PlaceUIAboveDialogs(this);
                var firstNode = _view.Cells.First();
                //устанавливаем подсказку
                _touchHandle =
                    new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightTop, 2.7f);
                _touchHandle.Instantiate();
                _touchHandle.GameObject.transform.parent = firstNode.transform;
                _touchHandle.SetPosition(firstNode.transform.position);
            }
        }

        /// <summary>
        /// Undoes CreateTouchTutorialHandle for that same stage; CollectProduced calls it on every
        /// accepted click.
        /// </summary>
        private void DestroyTouchTutorialHandle() {
            var tutorialStageData = Toolbox.Instance.PlayerObserverData.PlayerData.TutorialStageData;
            if (tutorialStageData.Id == TutorialStageName.Tutorial_GreenTeaHouseCollect) {
                Toolbox.Instance.UserInterfacesManagerController.BlockSoft(false);
                RestoreSorting();
                if (_touchHandle != null) {
                    _touchHandle.Destroy();
                    _touchHandle = null;
                }
            }
        }

        /// <summary>
        /// Mirrors LinkEvents; Clear removes every listener on the button, not only the one added
        /// there.
        /// </summary>
        public override void UnLinkEvents() {
            base.UnLinkEvents();
            var teaHouseItem = (TeaHouseItem) Item;
            teaHouseItem.CollectComletedProducible -= CollectProducedThing;
            teaHouseItem.BlockCollectingProcess -= Block;
            _view.Button.onClick.Clear();
        }
    }
}
