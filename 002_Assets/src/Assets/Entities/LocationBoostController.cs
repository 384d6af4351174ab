/*
 * Drives the toolbar for a location point's restore timer. CreateToolbar reuses an already open
 * toolbar of this type by retargeting its Item and Parent, or else constructs a new one.
 * Instantiation fills the toolbar with the point type's name and hides the parent's NVT, and
 * ClearToolbar shows the NVT again. The button needs two clicks: the first arms confirmation, and
 * the second stops the timer listener, restores the boost and closes the parent's child toolbar.
 * The countdown values come from the item's remaining restore time and its type's full restore
 * time.
 */
using Assets.Arch.Interop.Timers;
using UnityEngine;

namespace Assets.Entities {
    public class LocationBoostController : BasicBoostToolbarController {

        /// <summary>
        /// Private, so instances come only through CreateToolbar.
        /// </summary>
        LocationBoostController(LocationPointItem item, Assets.Arch.Mvc.Controller parent) : base(item, parent) { }

        public static LocationBoostController CreateToolbar(LocationPointItem item, Assets.Arch.Mvc.Controller parent) {
            LocationBoostController toolbar = null;
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(LocationBoostController))) {
                // Runs only after IsAlreadyOpenSelectedToolbar reports an open toolbar of this
                // type, and the result is retargeted rather than rebuilt.
                toolbar = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(LocationBoostController)) as LocationBoostController;
                toolbar.Item = item;
                toolbar.Parent = parent;
            }
            else {
                toolbar = new LocationBoostController(item, parent);
            }

            return toolbar;
        }

        public override bool Instantiate() {
            bool result = base.Instantiate();
            // When the parent has no GameObject, filling and hiding the NVT are skipped, but the
            // base result is still returned.
            if (result && Parent.GameObject != null) {
                var locationPointItem = Item as LocationPointItem;
                Fill(locationPointItem.LocationPointType.Name);
                Update();
                var locationPointController = Parent as LocationPointController;
                if (locationPointController != null) locationPointController.ShowNVT(false);
            }
            return result;
        }

        public override void LinkEvents() {
            base.LinkEvents();
            _view.Button.onClick.Add(new EventDelegate(() => {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                if (_view.Button.IsConfirmationActive) {
                    _view.Button.IsConfirmationActive = false;
                    // The timer listener is detached before BoostRestore, so it stops reaching
                    // this toolbar once the restore is confirmed.
                    TimerDispatcher.Instance.RemoveListener(_timerListener);
                    
                    var lpi = Item as LocationPointItem;
                    lpi.BoostRestore();

                    Toolbox.Instance.UserInterfacesManager.CloseChildToolbar(Parent);
                }
                else {
                    _view.Button.IsConfirmationActive = true;
                }
            }));
        }

        protected override int GetTimeToFinish() {
            var locationPointItem = Item as LocationPointItem;
            return locationPointItem.RestoreTimeLeft;
        }

        protected override int GetFullTime() {
            var locationPointItem = Item as LocationPointItem;
            return locationPointItem.LocationPointType.TimeForRestore;
        }

        protected override bool GetNeedToCheckConfirmationInUpdate() {
            return true;
        }

        /// <summary>
        /// Undoes the ShowNVT(false) from Instantiate before the base cleanup runs.
        /// </summary>
        protected override void ClearToolbar() {
            var controllerParent = Parent as LocationPointController;
            if (controllerParent != null) controllerParent.ShowNVT(true);
            base.ClearToolbar();
        }
    }
}
