/*
 * Builds the admin table of puzzle types keyed by Id and finds the puzzle that lists a given piece
 * type.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Entities
{
    public class LightTemplePuzzleTypes
    {
        public LightTemplePuzzleTypes(List<LightTemplePuzzleType_Proto> lightTemplePuzzleTypeProto)
        {
            Rows = new Dictionary<int, LightTemplePuzzleType>();
            if (lightTemplePuzzleTypeProto != null)
            {
                for (int i = 0; i < lightTemplePuzzleTypeProto.Count; i++)
                {
                    Rows.Add(lightTemplePuzzleTypeProto[i].Id, new LightTemplePuzzleType(lightTemplePuzzleTypeProto[i]));
                }
            }
        }



        public Dictionary<int, LightTemplePuzzleType> Rows { get; private set; }

        /// <summary>
        /// Returns the first puzzle, in dictionary order, whose piece list contains the id, or null
        /// if none does. If two puzzles listed the same piece type, only one would be returned.
        /// </summary>
        public LightTemplePuzzleType FindPuzzleByContainingPiece(int pieceTypeId)
        {
            foreach (KeyValuePair<int, LightTemplePuzzleType> pair in Rows)
            {
                LightTemplePuzzleType puzzleType = pair.Value;
                if (puzzleType.PiecesConsistsOfIDs.Contains(pieceTypeId))
                    return puzzleType;
            }

            return null;
        }
    }
}
