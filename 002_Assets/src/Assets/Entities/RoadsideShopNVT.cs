/*
 * Shows a marker for a roadside shop in the toolbar layer. It is created under the manager's NVT
 * parent, placed from the parent object's pivot, and on click asks the parent
 * RoadsideShopController to interact. Update gives it the locked sprite while the shop is
 * unavailable on this level or outside an opened zone, and hides it otherwise.
 */
using Assets.Arch.Mvc;
using Assets.Common;
using System;
using UnityEngine;

namespace Assets.Entities
{
    public class RoadsideShopNVT : NotVanishingToolbarController
    {
        public RoadsideShopNVT(RoadsideShopItem item, Controller parent)
            : base(item, parent)
        {
            Prefab = Resources.Load<GameObject>("LocationPointCommonNVT");
        }

        private WindowToControllerPivotPoint _windowPivotScript;

        private UISprite _nvtSprite;

        private UIButton _nvtButton;

        public override UnityEngine.Vector3 GetPivotPosition()
        {
            // Falls back to the marker's own position until InstantiateController has found the
            // pivot script.
            if (_windowPivotScript == null)
            {
                return GameObject.transform.position;
            }

            return _windowPivotScript.PivotPoint.position;
        }

        public override void LinkEvents()
        {
            RoadsideShopItem itemData = Item as RoadsideShopItem;
            RoadsideShopController parent = Parent as RoadsideShopController;

            UIButton nvtButton = GameObject.GetComponent<UIButton>();

            if (nvtButton != null)
            {
                nvtButton.onClick.Add(new EventDelegate(() =>
                {
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                    (Parent as RoadsideShopController).Interact(null);
                }));
            }

            base.LinkEvents();
        }

        public override void InstantiateController()
        {
            this.GameObject = NGUITools.AddChild(Toolbox.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);

            _windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint>();

            // The parent's object must carry the pivot script; without it creation stops with an
            // exception.
            if (_windowPivotScript == null)
            {
                throw new Exception("Pivot script lost!");
            }

            _nvtSprite = this.GameObject.GetComponent<UISprite>();
            _nvtButton = this.GameObject.GetComponent<UIButton>();

            RecalculateNVTPosition(null);
        }

        public override void Update()
        {
            RoadsideShopItem _curShopItem = Item as RoadsideShopItem;
            string state = string.Empty;
            // The zone check gets the position computed from the shop type's shape and the shop's
            // position; either failing test locks the marker.
            if (!_curShopItem.IsAvaliableOnThisLevel || !Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(GridUtils.CalculatePositionWithShape(_curShopItem.RoadsideShopType.Shape, _curShopItem.Position)))
            {
                state = "NVTLocked";
                _nvtSprite.spriteName = state;
                _nvtButton.normalSprite = state;
                return;
            }

            // Reached only when the shop is available and in an opened zone.
            GameObject.SetActive(false);
        }

        public override bool Instantiate()
        {
            bool result = base.Instantiate();

            if (result)
            {
                // Update runs right after a successful creation so the marker starts in the
                // matching state.
                Update();
            }

            return result;
        }
    }
}
