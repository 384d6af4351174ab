/*
 * Holds the owned manufacture items, keyed by id and built from saved protos. Callers can
 * recalculate every item's data, add an item bought in the shop, and get the next free id. A null
 * list gives an empty collection, and a repeated id makes Dictionary.Add throw.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Interop;

namespace Assets.Entities
{
    public class ManufactureItems : IItemsCalculate
    {
        public Dictionary<int, ManufactureItem> Rows { get; private set; }

        public ManufactureItems(List<ManufactureItem_Proto> manufactureItems)
        {
            Rows = new Dictionary<int, ManufactureItem>();

            if (manufactureItems != null)
            {
                for (var i = 0; i < manufactureItems.Count; i++)
                {
                    Rows.Add(manufactureItems[i].Id, new ManufactureItem(manufactureItems[i]));
                }
            }
        }

        public void CalculateItemsData()
        {
            foreach (var kvp in Rows)
            {
                kvp.Value.CalculateData();
            }
        }

        public void AddBoughtInShopItem(ManufactureItem item)
        {
            Rows.Add(item.Id, item);
        }

        public int MaxId()
        {
            // An empty collection gives 1. With keys 3 and 7 the result is 8, so ids are never
            // reused but gaps are not filled.
            return Rows.Count == 0 ? 1 : Rows.Keys.Max() + 1;
        }
    }
}
