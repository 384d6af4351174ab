/*
 * Wraps a ceremony item as a dialog item, passing true and the GeneralBlack background to its
 * base.
 */
namespace Assets.Entities
{
    public class CeremonyDialogItem : DialogItem
    {
        public CeremonyDialogItem(CeremonyItem item) : base(true, DialogItem.Background.GeneralBlack)
        {
            CeremonyItem = item;
        }

        public CeremonyItem CeremonyItem { get; protected set; }
    }
}
