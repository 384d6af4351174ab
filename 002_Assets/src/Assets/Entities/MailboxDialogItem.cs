/*
 * Wraps a MailboxItem as dialog data so the mailbox dialog can reach its letters and events.
 */
using UnityEngine;


namespace Assets.Entities
{
    public class MailboxDialogItem : DialogItem
    {
        public MailboxItem MailboxItem { get; protected set; }

        public MailboxDialogItem(MailboxItem item) : base(true, Background.GeneralBlack)
        {
            MailboxItem = item;
        }
    }
}
