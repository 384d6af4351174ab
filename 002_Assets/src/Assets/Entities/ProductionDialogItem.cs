/*
 * Dialog item for the production dialog, holding the manufacture and an optional tea house item
 * (null when omitted), with true and GeneralBlack passed to the base.
 */
using Assets.Entities;

namespace Assets.Entities {
    public class ProductionDialogItem : DialogItem {
        public ProductionDialogItem(ManufactureItem manufactureItem, TeaHouseItem teaHouseItem = null) : base(true, Background.GeneralBlack) {
            ManufactureItem = manufactureItem;
            TeaHouseItem = teaHouseItem;
        }
        public ManufactureItem ManufactureItem;
        public TeaHouseItem TeaHouseItem;
    }
}
