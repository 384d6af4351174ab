/*
 * Temple item that raises an event to open its main dialog and tracks a blocked flag, notifying
 * Block listeners when MakeBlock is called.
 */
using Assets.Arch.Events;
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    public class TempleItem : Item
    {
        #region Events

        public event System.Action OpenMainDialogEv;
        public event System.Action<bool> Block;

        #endregion

        #region Properties

        public bool IsBlocked { get; private set; }
        /// <summary>
        /// Each read creates a new TempleDialogItem.
        /// </summary>
        public TempleDialogItem AsDialogItem { get { return new TempleDialogItem(this); } }

        #endregion

        public TempleItem()
        {
        }

        public virtual void OpenMainDialog()
        {
            if (OpenMainDialogEv != null)
            {
                OpenMainDialogEv();
            }
        }

        public void MakeBlock(bool block)
        {
            // The flag is stored before listeners are told, so handlers reading IsBlocked see the
            // new value.
            IsBlocked = block;
            if (Block != null)
            {
                Block(block);
            }
        }
    }
}
