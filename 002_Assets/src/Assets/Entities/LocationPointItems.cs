/*
 * Holds the player's location points keyed by point id, built from their protos, and passes
 * recalculation and controller refresh calls to every point. A null proto list gives an empty
 * table, while a repeated id throws from Dictionary.Add.
 */
using Assets.Arch.Interop;
using Assets.Common;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Entities
{
    public class LocationPointItems : IItemsCalculate
    {
        public LocationPointItems(List<LocationPointItem_Proto> locationPointItems)
        {
            Rows = new Dictionary<int, LocationPointItem>();

            if (locationPointItems != null)
            {
                for (int i = 0; i < locationPointItems.Count; i++)
                {
                    Rows.Add(locationPointItems[i].Id, new LocationPointItem(locationPointItems[i]));
                }
            }
        }

        public Dictionary<int, LocationPointItem> Rows { get; private set; }

        public void CalculateItemsData()
        {
            foreach (KeyValuePair<int, LocationPointItem> point in this.Rows)
            {
                point.Value.CalculateData();
            }
        }

        public void Update()
        {
            for (int i = 0; i < Rows.Count; i++)
            {
                LocationPointItem locationPointItem = Rows.ElementAt(i).Value;

                locationPointItem.TriggerOnUpdateControllerEvent();
            }
        }

        /// <summary>
        /// Scans the points in turn and returns the first one whose type has the same id. It
        /// returns null for a null type or when nothing matches.
        /// </summary>
        public LocationPointItem FindItemByType(LocationPointType type)
        {
            if (type == null)
            {
                return null;
            }

            for (int i = 0; Rows != null && i < Rows.Count; i++)
            {
                KeyValuePair<int, LocationPointItem> item = Rows.ElementAt(i);
                if (item.Value.LocationPointType.Id == type.Id)
                {
                    return item.Value;
                }
            }

            return null;
        }
	}
}
