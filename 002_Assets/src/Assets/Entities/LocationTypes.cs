/*
 * Builds a dictionary of location types keyed by prototype id. A null list leaves it empty, and a
 * repeated id makes Add throw an exception.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    public class LocationTypes
    {
        public Dictionary<int, LocationType> Rows { get; private set; }

        public LocationTypes(List<LocationType_Proto> locationTypes)
        {
            Rows = new Dictionary<int, LocationType>();
            if (locationTypes != null)
            {
                for (int i = 0; i < locationTypes.Count; i++)
                {
                    Rows.Add(locationTypes[i].Id, new LocationType(locationTypes[i]));
                }
            }
        }
    }
}
