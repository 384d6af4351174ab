/*
 * Holds all zone types from admin data keyed by type Id, plus the name of the scene object holding
 * zone clouds. It also tells whether the zone item using a given type is opened.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    public class ZoneTypes 
    {
        public string CloudsParentName = "ZonesParent";
        public ZoneTypes(List<ZoneType_Proto> zoneTypes)
        {
            Rows = new Dictionary<int, ZoneType>();
            if (zoneTypes != null)
            {
                for (var i = 0; i < zoneTypes.Count; i++)
                {
                    Rows.Add(zoneTypes[i].Id, new ZoneType(zoneTypes[i]));
                }
            }
        }

        public Dictionary<int, ZoneType> Rows { get; private set; }

        /// <summary>
        /// Returns false when the id is unknown or no zone item uses that type.
        /// </summary>
        public bool IsZoneOpened(int zoneTypeId)
        {
            ZoneType zoneType = null;
            if (Rows.TryGetValue(zoneTypeId, out zoneType))
            {
                var zone = Toolbox.Instance.DynamicData.ZoneItems.Find(zoneType);
                if (zone != null)
                    return zone.IsOpened;
            }
            return false;
        }

    }
}
