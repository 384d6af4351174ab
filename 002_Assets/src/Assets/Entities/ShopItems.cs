/*
 * Builds a table of shop items keyed by proto Id. A null list gives an empty table, and a repeated
 * Id makes Dictionary.Add throw.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    public class ShopItems
    {
        public Dictionary<int, ShopItem> Rows { get; private set; }

        public ShopItems(List<ShopElementItem_Proto> proto)
        {
            Rows = new Dictionary<int, ShopItem>();
            if (proto != null)
                for (var i = 0; i < proto.Count; i++)
                {
                    Rows.Add(proto[i].Id, new ShopItem(proto[i]));
                }
        }
    }
}
