/*
 * Builds a dictionary of plantation items keyed by proto Id from the loaded protos, and
 * recalculates every item's data on request through the interop interface.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    public class PlantationItems : Assets.Arch.Interop.IItemsCalculate
    {
        public Dictionary<int, PlantationItem> Rows { get; private set; }

        public PlantationItems(List<PlantationItem_Proto> plantationItems)
        {
            Rows = new Dictionary<int, PlantationItem>();
            // A null proto list leaves Rows empty; a repeated Id makes Dictionary.Add throw.
            if (plantationItems != null)
                for (int i = 0; i < plantationItems.Count; i++)
                {
                    Rows.Add(plantationItems[i].Id, new PlantationItem(plantationItems[i]));
                }
        }

        public void CalculateItemsData()
        {
            foreach (var item in Rows)
            {
                item.Value.CalculateData();
            }
        }
    }
}
