/*
 * Drives the mailbox letters dialog for one MailboxItem wrapped in a MailboxDialogItem.
 * CreateDialog returns the already open dialog if there is one, and the caller then instantiates
 * whatever it gets. Instantiate fills the view, subscribes to the item and the view, and applies
 * the item's current block state. Letter buttons ask the item to handle a letter, which blocks the
 * item. The server answer then removes that letter, unblocks the item and refreshes the dialog
 * through the same events.
 */
using System;
using UnityEngine;

namespace Assets.Entities
{
    public class MailboxDialogController : DialogController
    {
        /// <summary>
        /// Casts the base dialog view; the result is null if that view is of another type.
        /// </summary>
        private MailboxDialogView _view
        {
            get { return _uniView as MailboxDialogView; }
        }

        #region o_o

        private MailboxDialogController(MailboxItem item, Arch.Mvc.Controller parent) : base(new MailboxDialogItem(item), parent)
        {
            Prefab = Resources.Load<GameObject>(item.Type.PrefabForUIName);
        }

        public static MailboxDialogController CreateDialog(MailboxItem item, Arch.Mvc.Controller parent)
        {
            MailboxDialogController dialog = null; 

            // When a mailbox dialog is already open, it is reused and the item and parent passed
            // in are ignored.
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(MailboxDialogController)))
            {
                dialog =  Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(MailboxDialogController)) as MailboxDialogController;
            }
            else
            {
                dialog = new MailboxDialogController(item, parent);
            }


            return dialog;
        }


        #endregion

        public override bool Instantiate()
        {
            bool result = base.Instantiate();
            if (result)
            {
                // Update runs before events are linked, so the view is filled once even if the
                // item never changes.
                Update();
                LinkEvents();
                MailboxItem item = (Item as MailboxDialogItem).MailboxItem;
                // Applies a block already in force, such as a letter request still waiting for its
                // answer.
                Block(item.IsBlocked);
            }
            return result;
        }

        #region events

        public override void LinkEvents()
        {
            base.LinkEvents();
            MailboxItem item = (Item as MailboxDialogItem).MailboxItem;
            item.Block += Block;
            item.Update += Update;

            _view.OnOkLetterClicked += HandleOnOkLetterClicked;
            _view.OnCollectLetterClicked += HandleOnCollectLetterClicked;
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();
            MailboxItem item = (Item as MailboxDialogItem).MailboxItem;
            item.Block -= Block;
            item.Update -= Update;

            _view.OnOkLetterClicked -= HandleOnOkLetterClicked;
            _view.OnCollectLetterClicked -= HandleOnCollectLetterClicked;
        }

        #endregion

        public override void Update()
        {
            base.Update();
            Fill(new DialogView.Settings(true, false));
        }


        public override void Fill(DialogView.Settings settings)
        {
            base.Fill(settings);

            MailboxItem item = (Item as MailboxDialogItem).MailboxItem;
            // While the item is blocked the view keeps its old content; the refresh comes with the
            // Update event that follows the unblock.
            if (!item.IsBlocked && _view != null)
            {
                _view.UpdateView(item);
            }
        }

        protected override void ClearDialog()
        {
            base.ClearDialog();
            if (_view != null)
            {
            }
        }
        
        #region events

        private void HandleOnOkLetterClicked(MailboxLetterDialogView letterView)
        {
            MailboxItem item = (Item as MailboxDialogItem).MailboxItem;
            item.InteractWithLetter(letterView.Letter);
        }

        private void HandleOnCollectLetterClicked(MailboxLetterDialogView letterView)
        {
            MailboxItem item = (Item as MailboxDialogItem).MailboxItem;


            MailboxLetter letter = letterView.Letter;

            // A view with no letter is logged and ignored, so nothing is sent to the server.
            if (letter == null)
            {
                SystemInformationController.Debug("Letter is NULL in MailboxLetterDialogView");
                return;
            }


            switch (letter.Subtype)
            {
                case LetterSubtype.Basic:
                    break;
                case LetterSubtype.GiftWithReward:
                    break;
                case LetterSubtype.GiftPrivate:
                    break;
                case LetterSubtype.Achievements:
                    // Only achievement letters drop their rewards here, each one collected at the
                    // letter view's drop point before the server request.
                    if (letter.Reward != null && letter.Reward.Count > 0)
                    {
                        RequirementsManager reqManager = Toolbox.Instance.RequirementsManager;
                        Vector3 dropPosition = letterView.GetDropPosition();
                        foreach (Requirement reward in letter.Reward)
                        {
                            reqManager.DropAndCollect(reward, dropPosition, false);
                        }
                    }
                    break;
                default:
                    break;
            }



            // Blocks the item and sends the interact request for this letter.
            item.InteractWithLetter(letterView.Letter);
        }

        #endregion

        private void Block(bool willBeBlocked)
        {

            if (_view != null)
            {
                _view.Block(willBeBlocked);
            }
        }


    }
}
