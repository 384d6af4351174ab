/*
 * Builds a lookup of cell types by Id from proto data, and a null list leaves it empty.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    public class OrderCellTypes
    {
        #region Properties

        public Dictionary<int, OrderCellType> Rows { get; private set; }

        #endregion

        public OrderCellTypes(List<OrderTreeCellType_Proto> orderTypes)
        {
            Rows = new Dictionary<int, OrderCellType>();
            if(orderTypes != null)
            {
                for (int i = 0; i < orderTypes.Count; i++)
                {
                    // A repeated Id makes Dictionary.Add throw, so Ids must be unique.
                    Rows.Add(orderTypes[i].Id, new OrderCellType(orderTypes[i]));
                }
            }
        }
    }
}
