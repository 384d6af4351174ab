/*
 * Holds a farm's totems keyed by id, built from the server's list. A null list gives an empty set,
 * and a repeated id throws from Dictionary.Add. CalculateItemsData arms each totem's timer.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    public class TotemItems : Assets.Arch.Interop.IItemsCalculate
    {
        public Dictionary<int, TotemItem> Rows { get; private set; }

        public TotemItems(List<TotemItem_Proto> totemItems)
        {
            Rows = new Dictionary<int, TotemItem>();
            if (totemItems != null)
                for (int i = 0; i < totemItems.Count; i++)
                {
                    Rows.Add(totemItems[i].Id, new TotemItem(totemItems[i]));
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
