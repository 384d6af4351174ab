/*
 * Shows the restore offer for a library and starts restoration when its button is pressed. The
 * constructor is private, so CreateToolbar is the only way to get one: an already open toolbar of
 * this type is re-pointed at the new item and parent instead of making a second one. Instantiate
 * hides the parent LibraryController's NVT, fills the panel from the library type and, during
 * tutorial stages, adds a pointing hand; ClearToolbar undoes both.
 */
using Assets.Arch.Events;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Ремонт библиотек.
    /// Использует LibraryItem, либо его адаптер для диалогов.
    /// </summary>
    public class LibraryRestoreToolbar : BasicActionToolbarController
    {
        /// <summary>
        /// Created only during tutorial stages, so it is null-checked on clear.
        /// </summary>
        private TouchingHandleStatic _restoreHandle;

        private LibraryRestoreToolbar(LibraryItem item, Arch.Mvc.Controller parent)
            : base(item.AsDialogItem,parent)
        {
        }

        public static LibraryRestoreToolbar CreateToolbar(LibraryItem item, Arch.Mvc.Controller parent)
        {
            LibraryRestoreToolbar restoreLibraryToolbar = null;

            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(LibraryRestoreToolbar)))
            {
                restoreLibraryToolbar = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(LibraryRestoreToolbar)) as LibraryRestoreToolbar;
                // Set to the dialog wrapper, the same object the constructor passes to the base.
                restoreLibraryToolbar.Item = item.AsDialogItem;
                restoreLibraryToolbar.Parent = parent;
            }
            else
            {
                restoreLibraryToolbar = new LibraryRestoreToolbar(item, parent);
            }
            return restoreLibraryToolbar;
        }

        public override bool Instantiate()
        {
            bool instantiate = base.Instantiate();

            if (instantiate)
            {
                LibraryController conrtoller = Parent as LibraryController;
                if (conrtoller != null)
                {
                    conrtoller.ShowNVT(false);
                }


                // Relies on AsDialogItem giving a TempleDialogItem whose TempleItem is this
                // LibraryItem; otherwise the as cast yields null and the Fill call throws.
                var templeItem = (Item as TempleDialogItem).TempleItem as LibraryItem;

                Fill(templeItem.LibraryRoomType.Name,
                   templeItem.LibraryRoomType.TimeForRestore,
                   templeItem.LibraryRoomType.TollForRestore,
                   false,
                   templeItem.LibraryRoomType.RewardForRestore);

                //Tutorial
                if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                {
                    _restoreHandle = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightBottom);
                    _restoreHandle.Instantiate();
                    _restoreHandle.GameObject.transform.parent = GameObject.transform;
                    // Parented to the toolbar's object and placed on the action button it points
                    // at.
                    _restoreHandle.SetPosition(_view.Button.transform.position);
                }
            }

            return instantiate;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            _view.Button.onClick.Add(new global::EventDelegate(() =>
                          {
                              LibraryItem item = (Item as TempleDialogItem).TempleItem as LibraryItem;
                              Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                              // Only starts the request: spending and the server round trip happen
                              // inside StartRestoring, and the toolbar closes without waiting for
                              // them.
                              item.StartRestoring();
                            if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                            {
                                GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
                            }

                            Toolbox.Instance.UserInterfacesManager.CloseToolbar();
                          }));
        }


        protected override void ClearToolbar()
        {
            LibraryController conrtoller = Parent as LibraryController;
            if (conrtoller != null)
            {
                // Shows again the NVT hidden in Instantiate.
                conrtoller.ShowNVT(true);
            }

            if (_restoreHandle != null)
            {
                _restoreHandle.Destroy();
            }

            base.ClearToolbar();
        }
    }

}
