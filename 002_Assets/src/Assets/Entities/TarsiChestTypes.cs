/*
 * Maps every chest type by id from the prototype list; a null list gives an empty map, a repeated
 * id throws.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    public class TarsiChestTypes
    {
        public TarsiChestTypes(List<TarsiChestType_Proto> protos)
        {
            Rows = new Dictionary<int, TarsiChestType>();
            if (protos != null)
            {
                for (int i = 0; i < protos.Count; i++)
                {
                    Rows.Add(protos[i].Id, new TarsiChestType(protos[i]));
                }
            }
        }

        public Dictionary<int, TarsiChestType> Rows { get; private set; }
    }
}
