/*
 * Dialog data that carries the order tree to show, on the general black background.
 */
using Assets.Common;

namespace Assets.Entities
{
    public class OrderTreeDialogItem : DialogItem
    {
        #region Properties

        public OrderTreeItem OrderTreeItem { get; private set; }

        #endregion

        public OrderTreeDialogItem(OrderTreeItem treeItem) : 
            base(true, DialogItem.Background.GeneralBlack)
        {
            OrderTreeItem = treeItem;
        }
    }
}
