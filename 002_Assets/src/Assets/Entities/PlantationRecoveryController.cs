/*
 * Offers the restore action for a destroyed plantation. CreateToolbar reuses an open instance of
 * this type or builds a new one. Instantiate hides the parent's NVT and fills the toolbar with the
 * recovery time, the restore toll and the restore reward, and Destroy shows the NVT again. The
 * button starts restoring, refreshes the parent and closes the toolbar.
 */
using Assets.Common;
using Assets.Arch.Events;
using Assets.Arch.Mvc;
using Assets.Arch.Interop;

namespace Assets.Entities
{
    public class PlantationRecoveryController: BasicActionToolbarController
    {
        /// <summary>
        /// Private, so instances come only through CreateToolbar.
        /// </summary>
        private PlantationRecoveryController(PlantationItem item, Controller parent)
            : base(item, parent)
        {
            
        }

        public static PlantationRecoveryController CreateToolbar(PlantationItem item, Controller parent)
        {
            PlantationRecoveryController returnToolbar = null;
            // A reused instance gets the new item and parent, so it describes the plantation it
            // was opened for.
            if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(PlantationRecoveryController)))
            {
                returnToolbar = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(PlantationRecoveryController)) as PlantationRecoveryController;
                returnToolbar.Item = item;
                returnToolbar.Parent = parent;
            }
            else
            {
               returnToolbar = new PlantationRecoveryController(item, parent);
            }

            return returnToolbar;
        }

        public override bool Instantiate()
        {
            var ans = base.Instantiate();
            if (ans)
            {
                var currentParent = (PlantationController)Parent;
                if (currentParent != null)
                {
                    // The NVT stays hidden while this toolbar is open; Destroy shows it again.
                    currentParent.ShowNVT(false);
                }
                var currentItem = (PlantationItem)Item;

                Fill(currentItem.PlantationType.Name, currentItem.PlantationType.RecoveryTime,
                     currentItem.PlantationType.TollForRestore, false, currentItem.PlantationType.RewardForRestore);
            }
            return ans;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            // Restoring starts before the parent's Update so the refresh sees the item's new
            // state; the toolbar closes last.
            _view.Button.onClick.Add(new EventDelegate(() =>
            {
                MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
                var currentItem = (PlantationItem)Item;
                currentItem.StartRestoring();
                var currentParent = (PlantationController)Parent;
                currentParent.Update();
                MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar(false);
            }));
        }

        public override void Destroy(Item item = null)
        {
            var currentParent = (PlantationController)Parent;
            if (currentParent != null)
            {
                currentParent.ShowNVT(true);
            }

            base.Destroy(item);
        }
    }
}
