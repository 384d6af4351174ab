/*
 * Indexes every manufacture type by its id, built from the loaded proto list. A null list leaves
 * it empty, and a repeated id makes Dictionary.Add throw.
 */
using System.Collections.Generic;
using Assets.Common;
using Assets.Entities;
using Assets.Arch.Mvc;
using Assets.Arch.Events;
using Newtonsoft.Json;

namespace Assets.Entities
{
    public class ManufactureTypes
    {
        public Dictionary<int, ManufactureType> Rows { get; private set; }

        public ManufactureTypes(List<ManufactureType_Proto> manufactureTypes)
        {
            Rows = new Dictionary<int, ManufactureType>();

            if (manufactureTypes != null)
            {
                for (var i = 0; i < manufactureTypes.Count; i++)
                {
                    Rows.Add(manufactureTypes[i].Id, new ManufactureType(manufactureTypes[i]));
                }
            }
        }
    }
}
