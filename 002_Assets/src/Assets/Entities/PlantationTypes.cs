/*
 * Holds every plantation type built from its proto, keyed by proto Id; a null list gives no rows,
 * and a repeated Id makes Dictionary.Add throw.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    public class PlantationTypes
    {
        public Dictionary<int, PlantationType> Rows { get; private set; }

        public PlantationTypes(List<PlantationType_Proto> plantationTypes)
        {
            Rows = new Dictionary<int, PlantationType>();
            if (plantationTypes != null)
                for (int i = 0; i < plantationTypes.Count; i++)
                {
                    Rows.Add(plantationTypes[i].Id, new PlantationType(plantationTypes[i]));
                }
        }
    }
}
