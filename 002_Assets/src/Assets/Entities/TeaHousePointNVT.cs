/*
 * Shows a clickable marker for a tea house in the NVT UI layer. The marker follows the building's
 * pivot point and forwards clicks to the parent TeaHouseController's Interact. Its sprite reflects
 * the locked, restore or restore-finished state, and in any other state the marker hides itself.
 * During a restore with time left outside a tutorial stage, it also calls the parent's
 * StateChangedActions, which brings up the timer marker instead.
 */
using System;
using Assets.Arch.Events;
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
    public class TeaHousePointNVT : NotVanishingToolbarController
    {
        private WindowToControllerPivotPoint _windowPivotScript;

        private UISprite _nvtSprite;

        private UIButton _nvtButton;

        public TeaHousePointNVT(TeaHouseItem item, Controller parent = null) : base(item, parent)
        {
            Prefab = Resources.Load<GameObject>("LocationPointCommonNVT");
        }

        public override Vector3 GetPivotPosition()
        {
            // Until a pivot script is found, the marker's own position is used.
            if (_windowPivotScript == null)
            {
                return GameObject.transform.position;
            }
            return _windowPivotScript.PivotPoint.position;
        }

        public override void LinkEvents()
        {
            TeaHouseItem item = Item as TeaHouseItem;
            TeaHouseController parent = Parent as TeaHouseController;

            // Update writes to these two components, so it depends on LinkEvents having run first.
            _nvtSprite = GameObject.GetComponent<UISprite>();

            _nvtButton = GameObject.GetComponent<UIButton>();
            if (_nvtButton != null)
            {
                // The click passes a null input event to the parent's Interact.
                _nvtButton.onClick.Add(new EventDelegate(() =>
                {
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                    (Parent as TeaHouseController).Interact(null);
                }));
            }

            item.BlockPlaceableController += Block;

            base.LinkEvents();
        }

        public override void InstantiateController()
        {
            // The marker is added under the shared NVT parent rather than under the building. A
            // missing pivot script on the parent throws.
            GameObject = NGUITools.AddChild(Toolbox.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);
            _windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint>();
            if (_windowPivotScript == null)
            {
                throw new Exception("Pivot script lost!");
            }

            RecalculateNVTPosition();
        }

        public override void Update()
        {
            TeaHouseItem item = Item as TeaHouseItem;

            string spriteName = String.Empty;

            // Locked takes precedence: an item unavailable on this level, or not on an opened
            // zone, shows the locked sprite whatever its state.
            if(!item.IsAvaliableOnThisLevel ||
                (!Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(GridUtils.CalculatePositionWithShape(item.TeaHouseType.Shape, item.Position))))
            {
                spriteName = "NVTLocked";
                _nvtSprite.spriteName = spriteName;
                _nvtButton.normalSprite = spriteName;
            }
            else if (item.CurrentState == StructureState.DESTROYED)
            {
                spriteName = "NVTLocationRestore";
                _nvtSprite.spriteName = spriteName;
                _nvtButton.normalSprite = spriteName;
            }
            else if ((item.CurrentState == StructureState.RESTORING) && (item.TimeToFinishRestore <= 0))
            {
                spriteName = "NVTAllCorrect";
                _nvtSprite.spriteName = spriteName;
                _nvtButton.normalSprite = spriteName;
            }
            else
            {
                // Other states, such as COMPLETE or a restore still running, hide the marker.
                GameObject.SetActive(false);
            }

            // In this branch StateChangedActions takes the RESTORING path with time left, which
            // shows the timer and does not call this Update again.
            if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow &&
                item.TimeToFinishRestore > 0 && item.CurrentState == StructureState.RESTORING)
            {
                GameObject.SetActive(false);
                TeaHouseController parent = Parent as TeaHouseController;
                parent.StateChangedActions();
            }
        }

        public override bool Instantiate()
        {
            bool isInstantiated = base.Instantiate();

            if (isInstantiated)
            {
                // Update runs right after creation so the first sprite matches the item's state.
                Update();
            }

            return isInstantiated;
        }

    }
}
