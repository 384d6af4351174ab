/*
 * Keeps order-tree cells keyed by cell Id, built from proto data, and tracks which one is
 * selected. Cells point at orders through their OrderId, which FindByOrderId searches. A server
 * answer adds new cells together with their orders in the global order list, and MakeSelect stores
 * the choice and notifies listeners.
 */
using Assets.Arch.Interop;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Entities
{
    public class OrderCellItems : IItemsCalculate
    {
        /// <summary>
        /// Raised by MakeSelect with the chosen cell Id, after the selected Id has already been
        /// stored.
        /// </summary>
        public event Action<int> Select;

        #region Properties

        public Dictionary<int, OrderCellItem> Rows { get; private set; }

        public int SelectedCellId { get; set; }

        public OrderCellItem SelectedCell
        {
            get
            {
                OrderCellItem selectedCell = null;
                // TryGetValue leaves selectedCell null when no cell has SelectedCellId, so callers
                // get null instead of an exception.
                Rows.TryGetValue(SelectedCellId, out selectedCell);
                return selectedCell;
            }
        }

        #endregion

        public OrderCellItems(List<OrderTreeCellItem_Proto> orderItems)
        {
            Rows = new Dictionary<int, OrderCellItem>();
            if (orderItems != null)
            {
                for (int i = 0; i < orderItems.Count; i++)
                {
                    // Dictionary.Add throws on a repeated cell Id, so the proto list must hold
                    // unique Ids.
                    Rows.Add(orderItems[i].Id, new OrderCellItem(orderItems[i]));
                }
            }
        }

        #region Methods

        public void CalculateItemsData()
        {
            for (int i = 0; i < Rows.Count; i++)
            {
                Rows.ElementAt(i).Value.CalculateDynamicData();
            }
        }

        public OrderCellItem FindByOrderId(int orderId)
        {
            // Scans all cells and returns the first one with a matching OrderId, or null if none
            // matches.
            OrderCellItem cell = Rows.Values.ToList().Find(e => e.OrderId == orderId);
            return cell;
        }

        public void AddNewCellsServerAnswer(List<OrderTreeCellItem_Proto> newOrderCells, List<OrderItem_Proto> newOrders)
        {
            if(newOrderCells != null && newOrders != null)
            {
                for (int i = 0; i < newOrderCells.Count; i++)
                {
                    OrderTreeCellItem_Proto currentNewCell = newOrderCells[i];
                    // Adds to the collection held by Toolbox.Instance.DynamicData, and a cell Id
                    // that is already present makes Add throw.
                    Toolbox.Instance.DynamicData.OrderCellItems.Rows.Add(currentNewCell.Id, new OrderCellItem(currentNewCell));
                    // A cell with no matching order in newOrders is still added, but no order
                    // entry is created for it.
                    OrderItem_Proto itemProto = newOrders.Find(x => x.Id == currentNewCell.Order);
                    if (itemProto != null)
                    {
                        Toolbox.Instance.DynamicData.OrderItems.Add(new OrderItem(itemProto));
                    }
                }
            }
        }

        public void MakeSelect(int cellId)
        {
            // The event fires even when the Id matches no cell.
            Toolbox.Instance.DynamicData.OrderCellItems.SelectedCellId = cellId;
            if (Select != null)
            {
                Select(cellId);
            }
        }

        #endregion
    }
}
