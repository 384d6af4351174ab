/*
 * Indexes plant types by id from protocol records; a null list gives an empty table, and a
 * duplicate id makes Dictionary.Add throw.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    public class PlantTypes
    {
        public Dictionary<int, PlantType> Rows { get; private set; }

        public PlantTypes(List<PlantType_Proto> plantTypes)
        {
            Rows = new Dictionary<int, PlantType>();
            if (plantTypes != null)
                for (int i = 0; i < plantTypes.Count; i++)
                {
                    Rows.Add(plantTypes[i].Id, new PlantType(plantTypes[i]));
                }
        }
    }
}
