/*
 * Shows a toolbar icon over a stall that stays on screen, positioned from the parent's pivot
 * point. Its sprite shows whether the stall is locked, being restored or finished, and the icon is
 * hidden in any other case. Clicking it plays a click sound, asks the parent StallController to
 * interact, and makes the item refresh. InstantiateController must run before LinkEvents, and
 * LinkEvents before Update, because they set and then read the GameObject and the sprite and
 * button on it.
 */
using System;
using UnityEngine;
using Assets.Arch.Mvc;
using Assets.NGUIUtils;

namespace Assets.Entities
{
    public class StallNVT : NotVanishingToolbarController
    {
        private WindowToControllerPivotPoint _windowPivotScript;

        private UISprite _nvtSprite;
        private UIButton _nvtButton;

        public StallNVT(StallItem item, Controller parent) :
            base(item, parent)
        {
            Prefab = Resources.Load<GameObject>("LocationPointCommonNVT");
        }

        /// <summary>
        /// Falls back to the icon's own position while the pivot script is unknown.
        /// </summary>
        public override Vector3 GetPivotPosition()
        {
            if (_windowPivotScript == null)
            {
                return GameObject.transform.position;
            }
            return _windowPivotScript.PivotPoint.position;
        }

        public override void LinkEvents()
        {
            var item = Item as StallItem;

            _nvtSprite = GameObject.GetComponent<UISprite>();
            _nvtButton = GameObject.GetComponent<UIButton>();
            // The button is optional; without it the icon still shows but cannot be clicked.
            if (_nvtButton != null) _nvtButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                (Parent as StallController).Interact(null);
                item.MakeUpdate();
            }));

            // Subscribes to the item so that blocking and refresh notifications reach this icon.
            item.BlockPlaceableController += Block;
            item.Update += Update;

            base.LinkEvents();
        }

        public override void InstantiateController()
        {
            // The icon is created under the shared NVT parent rather than under the stall.
            GameObject = Toolbox.Instance.UserInterfacesManagerController.ParentForNVT.AddChild(Prefab);

            _windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint>();
            // A parent without the pivot component is treated as fatal, because positioning relies
            // on it.
            if (_windowPivotScript == null)
            {
                throw new Exception("Pivot script lost!");
            }

            RecalculateNVTPosition();
        }

        public override void Update()
        {
            var stallItem = Item as StallItem;

            string locker = string.Empty;

            // The locked test comes first, so a stall that is off this level or outside an opened
            // zone shows the locked sprite even while producing. The zone check uses the stall's
            // position combined with its type's shape.
            if ((!stallItem.IsAvaliableOnThisLevel) || (!Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(Common.GridUtils.CalculatePositionWithShape(stallItem.StallType.Shape, stallItem.TryGetPosition()))))
            {
                locker = "NVTLocked";
                _nvtSprite.spriteName = locker;
                _nvtButton.normalSprite = locker;
            }
            else if (stallItem.State == Common.StructureState.PRODUCING)
            {
                locker = "NVTLocationRestore";
                _nvtSprite.spriteName = locker;
                _nvtButton.normalSprite = locker;
            }
            else if ((stallItem.State == Common.StructureState.COMPLETE) && (stallItem.TimeToFinishRestore <= 0))
            {
                locker = "NVTAllCorrect";
                _nvtSprite.spriteName = locker;
                _nvtButton.normalSprite = locker;
            }
            else
            {
                GameObject.SetActive(false);
            }
        }

        public override bool Instantiate()
        {
            bool result = base.Instantiate();

            if (result)
            {
                // Sets the sprite right after a successful instantiation.
                Update();
            }

            return result;
        }
    }
}
