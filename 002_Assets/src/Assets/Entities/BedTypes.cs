/*
 * Lookup table of bed types keyed by proto id; BedItem's constructor indexes it by the proto's
 * Type, and a null list gives an empty table.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    public class BedTypes
    {
        public Dictionary<int, BedType> Rows { get; private set; }

        public BedTypes(List<BedType_Proto> growingBedTypes)
        {
            Rows = new Dictionary<int, BedType>();
            if (growingBedTypes != null)
                for (int i = 0; i < growingBedTypes.Count; i++)
                {
                    Rows.Add(growingBedTypes[i].Id, new BedType(growingBedTypes[i]));
                }
        }
    }
}
