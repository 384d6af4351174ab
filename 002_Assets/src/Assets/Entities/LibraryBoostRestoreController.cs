/*
 * Drives the toolbar shown over a library item that is restoring, whose button calls the item's
 * BoostRestoring. CreateToolbar reuses an already open toolbar of this type, retargeting it to the
 * new item and parent, or builds a new one. Instantiate fills the title from the room type name
 * and refreshes. The click handler needs two presses: the first arms confirmation, the second
 * boosts and closes the parent's child toolbar. The base timer reads its remaining time from
 * TimeToFinishRestore and its full time from the room type's TimeForRestore.
 */
using Assets.Common;
using DG.Tweening;
using UnityEngine;

namespace Assets.Entities
{
    public class LibraryBoostRestoreController : BasicBoostToolbarController
    {
        private TouchingHandleStatic _handle;

        /// <summary>
        /// Private, so instances come only from CreateToolbar, which keeps to one open toolbar of
        /// this type.
        /// </summary>
        private LibraryBoostRestoreController(LibraryItem item, Arch.Mvc.Controller parent) : base(item, parent)
        {
        }

        public static LibraryBoostRestoreController CreateToolbar(LibraryItem item, Arch.Mvc.Controller parent)
        {
            LibraryBoostRestoreController toolbar = null;

            bool isAlreadyOpened =
                Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(
                    typeof(LibraryBoostRestoreController));

            if (isAlreadyOpened)
            {
                toolbar =
                    Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(
                        typeof(LibraryBoostRestoreController)) as LibraryBoostRestoreController;
                // A reused toolbar keeps its view but is pointed at the new item and parent, so
                // later reads of Item use the current library.
                toolbar.Item = item;
                toolbar.Parent = parent;
            }
            else
            {
                toolbar = new LibraryBoostRestoreController(item, parent);
            }

            return toolbar;
        }

        public override bool Instantiate()
        {
            bool instantiated = base.Instantiate();
            if (instantiated)
            {
                var librItem = Item as LibraryItem;
                this.Fill(librItem.LibraryRoomType.Name);
                Update();
            }

            return instantiated;
        }


        public override void LinkEvents()
        {
            base.LinkEvents();

            // Each click plays the sound; only a click made while confirmation is armed boosts,
            // and it disarms first so that toolbar cannot boost twice.
            _view.Button.onClick.Add(new EventDelegate(() =>
                {
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");

                    if (_view.Button.IsConfirmationActive)
                    {
                        _view.Button.IsConfirmationActive = false;

                        var item = (LibraryItem) Item;

                        item.BoostRestoring();

                        Toolbox.Instance.UserInterfacesManager.CloseChildToolbar(Parent);
                    }
                    else
                    {
                        _view.Button.IsConfirmationActive = true;
                    }

                }));
        }


        protected override int GetTimeToFinish()
        {
            return (Item as LibraryItem).TimeToFinishRestore;
        }

        protected override int GetFullTime()
        {
            return (Item as LibraryItem).LibraryRoomType.TimeForRestore;
        }

        /// <summary>
        /// Returning true has the base class check the confirmation state during updates.
        /// </summary>
        protected override bool GetNeedToCheckConfirmationInUpdate()
        {
            return true;
        }

        protected override void ClearToolbar()
        {
            base.ClearToolbar();
            if (_handle != null) _handle.Destroy();
        }
    }
}
