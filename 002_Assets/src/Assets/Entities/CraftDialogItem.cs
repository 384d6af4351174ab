/*
 * Dialog data holding a CraftItem and a PrefabDialogName field preset to CraftNewItem.
 */
namespace Assets.Entities
{
    public class CraftDialogItem : DialogItem
    {
        public string PrefabDialogName = "CraftNewItem";

        public CraftItem Craft;

        public CraftDialogItem(CraftItem item)
            : base(true, Background.GeneralBlack)
        {
            Craft = item;
        }
    }
}
