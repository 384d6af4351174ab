/*
 * Keeps the player's orders keyed by order Id and raises OrdersDataChanged after each successful
 * Add or Remove. Duplicate adds and removes of unknown Ids are only logged. Removing an order
 * first unlinks it from its cell, so the cell no longer reports that order.
 */
using Assets.Arch.Interop;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Entities
{
    public class OrderItems : IItemsCalculate
    {
        #region Events

        public event Action OrdersDataChanged;

        #endregion

        #region Properties

        public OrderItem[] Rows
        {
            get
            {
                // Builds a fresh array on each call, so changing the returned array doesn't change
                // the collection.
                return _rows.Values.ToList().ToArray();
            }
        }

        #endregion

        #region Fields

        private Dictionary<int, OrderItem> _rows;

        #endregion

        public OrderItems(List<OrderItem_Proto> orderItems)
        {
            _rows = new Dictionary<int, OrderItem>();
            if (orderItems != null)
            {
                for (int i = 0; i < orderItems.Count; i++)
                {
                    _rows.Add(orderItems[i].Id, new OrderItem(orderItems[i]));
                }
            }
        }

        #region Methods

        public void CalculateItemsData()
        {
            for (int i = 0; i < _rows.Count; i++)
            {
                _rows.ElementAt(i).Value.CalculateDynamicData();
            }
        }

        public void Add(OrderItem order)
        {
            // A duplicate Id is logged and ignored rather than thrown, and no change event fires
            // for it.
            if (!_rows.ContainsKey(order.Id))
            {
                _rows.Add(order.Id, order);
                MakeOrdersDataChanged();
            }
            else
            {
                SystemInformationController.Debug("Additing order with Id=" + order.Id + " failed. Order already exist!", false);
            }
        }

        public OrderItem Find(int id)
        {
            OrderItem order = null;
            // Returns null for an unknown Id.
            _rows.TryGetValue(id, out order);
            return order;
        }

        public OrderItem FindByOwner(int idTypeGuest)
        {
            OrderItem result = null;
            // Stops at the first order whose owner has the given Id, in dictionary enumeration
            // order, and gives null when none matches.
            for (int i = 0; i < _rows.Count && result == null; i++)
            {
                if(_rows.ElementAt(i).Value.Owner.Id == idTypeGuest)
                {
                    result = _rows.ElementAt(i).Value;
                }
            }
            return result;
        }

        public void Remove(int id)
        {
            if (_rows.ContainsKey(id))
            {
                // The cell must be read while the order is still in the dictionary, because Cell
                // searches by this order's Id. Setting OrderId to -1 stops FindByOrderId from
                // returning that cell for this order.
                OrderCellItem cell = _rows[id].Cell;
                if (cell != null)
                    cell.OrderId = -1;
                _rows.Remove(id);
                MakeOrdersDataChanged();
            }
            else
            {
                SystemInformationController.Debug("Removing order with Id=" + id + " failed. Order don't exist!", false);
            }
        }

        private void MakeOrdersDataChanged()
        {
            // Listeners learn only that the orders changed, not which order changed.
            if (OrdersDataChanged != null)
            {
                OrdersDataChanged();
            }
        }

        #endregion
    }
}
