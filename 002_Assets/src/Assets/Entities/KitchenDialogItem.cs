/*
 * Wraps a kitchen item as a dialog entry with fixed base settings.
 */
namespace Assets.Entities
{
    public class KitchenDialogItem : DialogItem
    {
        /// <summary>
        /// Every instance passes true and the general black background to the base; the item is
        /// stored as given.
        /// </summary>
        public KitchenDialogItem(KitchenItem item) : base (true,DialogItem.Background.GeneralBlack)
        {
            KitchenItem = item;
        }

        public KitchenItem KitchenItem { get; protected set; }
    }
}
