/*
 * Shows the completed producibles of a manufacture item in a toolbar and lets the player collect
 * them by tapping it. The constructor loads the prefabs, and InstantiateController builds the view
 * and its single cell. LinkEvents then hooks Fill to the item's OnUpdate and the button to the
 * parent controller, and UnLinkEvents undoes this. Because _view is set only in
 * InstantiateController, that call must come before LinkEvents, Fill, Block or the tutorial
 * methods. During the collect tutorial, the toolbar also holds a pointing hand between
 * CreateTouchTutorialHandle and the first button press.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.NGUIUtils;
using Assets.Arch.Mvc;
using System.Linq;

namespace Assets.Entities
{
    public class ManufactureProducedNVTController : NotVanishingToolbarController
    {
        GameObject _prefabNVTCell;
        NotVanishingToolbarCollectableParentView _view;
        ManufactureMainState _manufactureView;
        TouchingHandleStatic _touchHandle;



        public ManufactureProducedNVTController(ManufactureController controller) : base(controller.Item, controller)
        {
            Prefab = Resources.Load<GameObject>("ManufactureNVTsParent");
            _prefabNVTCell = Resources.Load<GameObject>(PrefabProducedNVTsCellName);
        }


        public override void InstantiateController()
        {
            base.InstantiateController();
            // The toolbar is parented to the shared UI parent rather than to the manufacture, so
            // its position is recalculated right after.
            GameObject = NGUITools.AddChild(Toolbox.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);
            RecalculateNVTPosition();

            _manufactureView = Parent.GameObject.GetComponent<ManufactureMainState>();
            // A missing ManufactureMainState only logs a message, and GetPivotPosition then falls
            // back to the toolbar's own position.
            if (_manufactureView == null)
            {
                SystemInformationController.Debug("Manufacture nvt should be a child of manufacture!");            
            }

            _view = GameObject.GetComponent<NotVanishingToolbarCollectableParentView>();
            // The list is replaced on each instantiation, and only one cell is created, at
            // CellsCenters[0]. With three completed producibles, only index 0 gets a cell, and the
            // Count check in Fill skips indexes 1 and 2.
            _view.Cells = new List<ManufactureProducedNVTItemView>();            
            var centerOfFirstCell = _view.CellsCenters[0];

            var lastCell = NGUITools.AddChild(GameObject, _prefabNVTCell);
            lastCell.transform.position = centerOfFirstCell.position;
            lastCell.transform.localScale = centerOfFirstCell.localScale;
                                            
            ManufactureProducedNVTItemView lastView = lastCell.GetComponent<ManufactureProducedNVTItemView>();
            _view.Cells.Add(lastView);                        
        }
      


        public override void LinkEvents()
        {
            base.LinkEvents();
            // The cast assumes the item is a ManufactureItem; any other type gives null and the
            // next line throws.
            var item = Item as ManufactureItem;
            item.OnUpdate += Fill;
            // A press first removes the tutorial hand and undoes its UI blocking, then forwards
            // the collect to the parent's Interact with null.
            _view.Button.onClick.Add(new EventDelegate(() =>
            {
                DestroyTouchTutorialHandle();
                (Parent as ManufactureController).Interact(null);
            }));
        }


       
        public void Fill()
        {            
            // Fill is reached through OnUpdate as well, so it returns without effect before the
            // view exists.
            if (GameObject != null && _view != null)
            {
                var manufacture = Item as ManufactureItem;
                // All cells are hidden first, so cells beyond the current completed count stay
                // hidden.
                for (int i = 0; i < _view.Cells.Count; i++)
                {
                    _view.Cells[i].gameObject.SetActive(false);
                }
                
                for (int i = 0; i<manufacture.CompletedProducibles.Count; i++)
                {
                    var producible = manufacture.CompletedProducibles[i];
                    if (_view.Cells.Count > i)
                    {               
                        var cellView = _view.Cells[i];
                        cellView.gameObject.SetActive(true);
                        cellView.ProduceItemIcon.SetSprite(producible.ProducibleItem.Producible.PrefabForUIName);                        
                    }
                }
                // With no completed producibles, the whole toolbar is hidden rather than left
                // empty.
                GameObject.SetActive(manufacture.CompletedProducibles.Count > 0);
            }
        }
        

        public override bool Instantiate()
        {
            var status = base.Instantiate();

            // Cells are filled only when the base instantiation reports success.
            if (status)
            {
                Fill();
            }
            return status;
        }

        public override Vector3 GetPivotPosition()
        {
            if (_manufactureView == null)
            {
                return GameObject.transform.position;
            }
            return _manufactureView.NVTsPivot.position;
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();
            var item = Item as ManufactureItem;
            item.OnUpdate -= Fill;
            // Clear drops every click handler on the button, not only the one added in LinkEvents.
            _view.Button.onClick.Clear();
        }

        public void CreateTouchTutorialHandle()
        {
            var tutorialStageData = Toolbox.Instance.PlayerObserverData.PlayerData.TutorialStageData;
            // The hand appears only in the collect tutorial stage: input is soft-blocked, the
            // toolbar is raised above dialogs, and the hand is parented to the first cell so it
            // follows it.
            if (tutorialStageData.Id == TutorialStageName.Tutorial_ManufactureCollect)
            {
                Toolbox.Instance.UserInterfacesManagerController.BlockSoft(true);
                Toolbox.Instance.UserInterfacesManager.PlaceUIAboveDialogs(this);
                var cell = _view.Cells.First();
                _touchHandle = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightTop, 2.7f);
                _touchHandle.Instantiate();
                _touchHandle.GameObject.transform.parent = cell.transform;
                _touchHandle.SetPosition(cell.transform.position);
            }
        }

        /// <summary>
        /// The new modifier hides the base member of that name. The method reverses
        /// CreateTouchTutorialHandle only while the stage still matches, and a null handle is
        /// skipped.
        /// </summary>
        private new void DestroyTouchTutorialHandle()
        {
            var tutorialStageData = Toolbox.Instance.PlayerObserverData.PlayerData.TutorialStageData;
            if (tutorialStageData.Id == TutorialStageName.Tutorial_ManufactureCollect)
            {
                Toolbox.Instance.UserInterfacesManagerController.BlockSoft(false);
                RestoreSorting();
                if (_touchHandle != null)
                {
                    _touchHandle.Destroy();
                    _touchHandle = null;
                }
            }
        }

        public override void Block(bool shouldBeBlocked)
        {
            base.Block(shouldBeBlocked);

            // Blocked tints every renderer, inactive children included, with the blocked colour,
            // and unblocking resets them to white.
            var color = shouldBeBlocked ? UnityColorExt.BlockedColor : Color.white;

            var renderers = GameObject.GetComponentsInChildren<Renderer>(true);
            foreach (var renderer in renderers)
            {
                if (renderer is SpriteRenderer)
                {
                    (renderer as SpriteRenderer).color = color;
                }
                else
                {
                    // Non-sprite renderers are tinted through material, which in Unity gives each
                    // renderer its own material instance.
                    renderer.material.color = color;
                }
            }
        }
    }
}
