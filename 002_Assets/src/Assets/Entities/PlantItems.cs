/*
 * Keeps the player's plant instances in a table keyed by id, built from protocol records and
 * extended by shop purchases, and passes recalculation and collection preparation on to every
 * stored item.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Entities
{
    public class PlantItems : Assets.Arch.Interop.IItemsCalculate
    {
        public Dictionary<int, PlantItem> Rows { get; private set; }

        public PlantItems(List<PlantItem_Proto> plantItems)
        {
            // A null list leaves the table empty; a duplicate id makes Dictionary.Add throw.
            Rows = new Dictionary<int, PlantItem>();
            if (plantItems != null)
                for (int i = 0; i < plantItems.Count; i++)
                {
                    Rows.Add(plantItems[i].Id, new PlantItem(plantItems[i]));
                }
        }

        public void CalculateItemsData()
        {
            foreach (var item in Rows)
            {
                item.Value.CalculateData();
            }
        }

        public void AddBoughtInShopItem(PlantItem item)
        {
            // Throws if an item with the same id is already stored.
            Rows.Add(item.Id, item);
        }

        public void PrepareTreeBushesToCollect(bool needsToSetTrue = true)
        {
            // Iterates over a snapshot of the values, so the dictionary can change during the loop
            // without breaking enumeration.
            foreach (var item in Rows.Values.ToList())
            {
                if (item.IsReadyForCollecting)
                    item.PrepareToCollecting(needsToSetTrue);
            }
        }
    }
}
