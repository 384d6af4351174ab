/*
 * Dialog data that carries the order-tree cell to show, on the general black background.
 */
using Assets.Common;

namespace Assets.Entities
{
    public class OrderDialogItem : DialogItem
    {
        #region Fields

        public OrderCellItem Cell;

        #endregion

        public OrderDialogItem(OrderCellItem cell) : 
            base(true, DialogItem.Background.GeneralBlack)
        {
            Cell = cell;
        }
    }
}
