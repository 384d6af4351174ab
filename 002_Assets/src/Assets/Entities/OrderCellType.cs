/*
 * Describes one kind of order-tree cell from its proto: its Id, its recovery time and the order
 * subtypes it accepts.
 */
using Assets.Arch.Mvc;
using System.Collections.Generic;

namespace Assets.Entities
{
    public class OrderCellType : Type
    {
        #region Properties

        public int Id { get; set; }

        public List<OrderSubtype> AvailableOrderSubtypes { get; private set; }

        public int TimeForRecovery { get; private set; }

        #endregion

        public OrderCellType(OrderTreeCellType_Proto orderCellType)
        {
            Id = orderCellType.Id;
            TimeForRecovery = orderCellType.TimeForRecovery;
            AvailableOrderSubtypes = new List<OrderSubtype>();
            // Copies the subtypes into a new list, so later edits to the proto's list don't reach
            // this type.
            for (int i = 0; i < orderCellType.AvailableOrderSubTypes.Count; i++)
            {
                AvailableOrderSubtypes.Add(orderCellType.AvailableOrderSubTypes[i]);
            }
        }
    }
}
