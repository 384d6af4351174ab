/*
 * Indexes craft types by proto Id for CraftItem's lookup; a null list leaves Rows empty, and a
 * repeated Id makes Dictionary.Add throw.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    public class CraftTypes 
    {
        public Dictionary<int, CraftType> Rows { get; private set; }

        public CraftTypes(List<CraftType_Proto> craftTypes)
        {

            Rows = new Dictionary<int, CraftType>();

            if (craftTypes != null)
            {
                for (int i = 0; i < craftTypes.Count; i++)
                {
                    Rows.Add(craftTypes[i].Id, new CraftType(craftTypes[i]));
                }
            }
        }
    }
}
