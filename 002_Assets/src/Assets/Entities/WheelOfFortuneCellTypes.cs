/*
 * Builds the admin table of cell types keyed by proto id; WheelOfFortuneCellItem resolves its
 * CellType from this table. A duplicate id throws on Add.
 */
using System.Collections.Generic;
using Assets.Common;

namespace Assets.Entities
{
    public class WheelOfFortuneCellTypes
    {
        public Dictionary<int, WheelOfFortuneCellType> Rows;

        public WheelOfFortuneCellTypes(List<WheelOfFortuneCellType_Proto> cellTypes)
        {
            Rows = new Dictionary<int, WheelOfFortuneCellType>();
            for (int i = 0; i < cellTypes.Count; i++)
            {
                Rows.Add(cellTypes[i].Id, new WheelOfFortuneCellType(cellTypes[i]));
            }
        }
    }
}
