/*
 * Wraps a house item as dialog data, passing true and a black background to the base dialog item.
 */
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    public class TarsiHouseDialogItem : DialogItem
    {
        public TarsiHouseDialogItem(TarsiHouseItem item)
            : base(true, Background.GeneralBlack)
        {
            TarsiHouseItem = item;
        }

        public TarsiHouseItem TarsiHouseItem { get; protected set; }
    }
}
