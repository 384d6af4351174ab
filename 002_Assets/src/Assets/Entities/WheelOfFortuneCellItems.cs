/*
 * Indexes wheel cell items by their proto id. Dictionary.Add throws on a duplicate id, so every id
 * in the list must be unique.
 */
using System.Collections.Generic;
using Assets.Common;

namespace Assets.Entities
{
    public class WheelOfFortuneCellItems
    {
        public Dictionary<int, WheelOfFortuneCellItem> Rows;

        public WheelOfFortuneCellItems( List<WheelOfFortuneCellItem_Proto> cellItems)
        {
            Rows = new Dictionary<int, WheelOfFortuneCellItem>();
            for (int i = 0; i < cellItems.Count; i++)
            {
                Rows.Add(cellItems[i].Id, new WheelOfFortuneCellItem(cellItems[i]));
            }
        }
    }
}
