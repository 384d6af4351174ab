/*
 * Admin table of totem types keyed by id, used by TotemItem's constructor; a null list gives an
 * empty table, and a repeated id throws.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    public class TotemTypes
    {
        public Dictionary<int, TotemType> Rows { get; private set; }

        public TotemTypes(List<TotemType_Proto> totemTypes)
        {
            Rows = new Dictionary<int, TotemType>();
            if (totemTypes != null)
                for (int i = 0; i < totemTypes.Count; i++)
                {
                    Rows.Add(totemTypes[i].Id, new TotemType(totemTypes[i]));
                }
        }
    }
}
