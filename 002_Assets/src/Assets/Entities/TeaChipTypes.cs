/*
 * Builds the admin table of tea chip types keyed by proto Id. A null list gives an empty table,
 * and a repeated Id makes Dictionary.Add throw.
 */
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
    public class TeaChipTypes
    {
        public Dictionary<Int32, TeaChipType> Rows
        {
            get;
            private set;
        }

        public TeaChipTypes(List<TeaChipType_Proto> teaChipTypes)
        {
            Rows = new Dictionary<Int32, TeaChipType>();
            if (teaChipTypes != null)
            {
                for (Int32 i = 0; i < teaChipTypes.Count; i++)
                {
                    Rows.Add(teaChipTypes[i].Id, new TeaChipType(teaChipTypes[i]));
                }
            }
        }
    }
}
