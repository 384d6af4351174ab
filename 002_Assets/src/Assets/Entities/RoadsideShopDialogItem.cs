/*
 * Carries what the roadside shop dialog opens with: the shop item to show and the names of the
 * dialog and cell prefabs to load.
 */
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    public class RoadsideShopDialogItem : DialogItem
    {
        public RoadsideShopDialogItem() : base(true, Background.GeneralBlue)
        {
        }

        public RoadsideShopItem RoadsideShopItem;

        public const string PrefabForUIName = "RoadsideShopDialog";
        public const string PrefabForCell = "RoadsideShopCell";
    }
}
