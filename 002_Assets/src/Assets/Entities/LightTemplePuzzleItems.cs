/*
 * Holds the player's puzzle items keyed by item Id, built from the proto list. FindItemByType
 * scans them in order and returns the first item whose TypeID matches the given type, or null.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Entities
{
    public class LightTemplePuzzleItems
    {
        public LightTemplePuzzleItems(List<LightTemplePuzzleItem_Proto> itemsProto)
        {
            Rows = new Dictionary<int, LightTemplePuzzleItem>();
            if (itemsProto != null)
            {
                for (int i = 0; i < itemsProto.Count; i++)
                {
                    // Dictionary.Add throws on a duplicate Id; a null list leaves the table empty.
                    Rows.Add(itemsProto[i].Id, new LightTemplePuzzleItem(itemsProto[i]));
                }
            }

        }

        public Dictionary<int, LightTemplePuzzleItem> Rows { get; private set; }

        public LightTemplePuzzleItem FindItemByType(LightTemplePuzzleType type)
        {
            for (int i = 0; Rows != null && i < Rows.Count; i++)
            {
                var row = Rows.ElementAt(i);
                if (row.Value.TypeID == type.Id)
                {
                    return row.Value;
                }
            }
            return null;
        }
    }
}
