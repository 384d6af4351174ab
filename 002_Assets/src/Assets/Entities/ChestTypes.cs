/*
 * Indexes chest types by proto Id; a null list leaves Rows empty, and a repeated Id makes
 * Dictionary.Add throw ArgumentException.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    public class ChestTypes 
    {
        public Dictionary<int, ChestType> Rows { get; private set; }

        public ChestTypes(List<ChestType_Proto> chestTypes)
        {

            Rows = new Dictionary<int, ChestType>();

            if (chestTypes != null)
            {
                for (int i = 0; i < chestTypes.Count; i++)
                {
                    Rows.Add(chestTypes[i].Id, new ChestType(chestTypes[i]));
                }
            }
        }
    }
}
