/*
 * Builds a lookup of tea house types keyed by Id from protobuf rows. A null list gives an empty
 * dictionary, and a repeated Id makes Dictionary.Add throw.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Assets.Entities
{
    public class TeaHouseTypes
    {
        #region Properties

        public Dictionary<int, TeaHouseType> Rows { get; private set; }

        #endregion

        public TeaHouseTypes(List<TeaHouseType_Proto> teaHouseTypes)
        {
            Rows = new Dictionary<int, TeaHouseType>();

            if (teaHouseTypes != null)
            {
                for (int i = 0; i < teaHouseTypes.Count; i++)
                {
                    Rows.Add(teaHouseTypes[i].Id, new TeaHouseType(teaHouseTypes[i]));
                }
            }
        }
    }
}
