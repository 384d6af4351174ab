/*
 * Builds a table of shop types keyed by proto Id. A null list gives an empty table, and a repeated
 * Id makes Dictionary.Add throw.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    public class ShopTypes
    {
        public Dictionary<int, ShopType> Rows { get; private set; }

        public ShopTypes(List<ShopElementType_Proto> proto)
        {
            Rows = new Dictionary<int, ShopType>();
            if (proto != null)
                for (var i = 0; i < proto.Count; i++)
                {
                    Rows.Add(proto[i].Id, new ShopType(proto[i]));
                }
        }
    }
}
