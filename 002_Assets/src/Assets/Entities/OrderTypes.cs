/*
 * Builds the lookup of order types by Id that OrderItem indexes, and a null list leaves it empty.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    public class OrderTypes
    {
        #region Properties

        public Dictionary<int, OrderType> Rows { get; private set; }

        #endregion

        public OrderTypes(List<OrderType_Proto> orders)
        {
            Rows = new Dictionary<int, OrderType>();
            if(orders != null)
            {
                for (int i = 0; i < orders.Count; i++)
                {
                    // A repeated Id makes Add throw.
                    Rows.Add(orders[i].Id, new OrderType(orders[i]));
                }
            }
        }
    }
}
