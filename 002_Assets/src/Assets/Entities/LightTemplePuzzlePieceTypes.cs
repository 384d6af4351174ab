/*
 * Builds the admin table of puzzle piece types keyed by Id from the proto list; the list must not
 * be null, and a duplicate Id throws from Dictionary.Add.
 */
using System.Collections.Generic;
using Message;

namespace Assets.Entities
{
    public class LightTemplePuzzlePieceTypes
    {
        public LightTemplePuzzlePieceTypes(List<LightTemplePuzzlePieceType_Proto> proto)
        {
            Rows = new Dictionary<int, LightTemplePuzzlePieceType>();
            foreach (LightTemplePuzzlePieceType_Proto typeProto in proto)
            {
                Rows.Add(typeProto.Id, new LightTemplePuzzlePieceType(typeProto));
            }
        }

        public Dictionary<int, LightTemplePuzzlePieceType> Rows { get; set; }

    }
}
