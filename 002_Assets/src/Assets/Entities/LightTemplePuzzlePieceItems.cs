/*
 * Keeps the player's owned puzzle pieces keyed by item Id and answers lookups by piece type and by
 * puzzle. Searches compare the Id of each item's resolved LightTemplePuzzlePieceType and scan Rows
 * in dictionary order. Clone rebuilds the collection from fresh protos. Add creates unpasted items
 * for piece types not yet owned and gives each the lowest free Id from FindFirstEmptyId.
 */
using System.Collections.Generic;
using Assets.Common;
using Message;
using System.Linq;

namespace Assets.Entities
{
    public class LightTemplePuzzlePieceItems
    {
        public LightTemplePuzzlePieceItems()
        {
            Rows = new Dictionary<int, LightTemplePuzzlePieceItem>();
        }

        /// <summary>
        /// items must not be null, and a duplicate Id throws from Dictionary.Add.
        /// </summary>
        public LightTemplePuzzlePieceItems(List<LightTemplePuzzlePieceItem_Proto> items) : this()
        {
            foreach (LightTemplePuzzlePieceItem_Proto proto in items)
            {
                LightTemplePuzzlePieceItem item = new LightTemplePuzzlePieceItem(proto);
                Rows.Add(proto.Id, item);
            }
        }

        public Dictionary<int, LightTemplePuzzlePieceItem> Rows { get; set; }

        /// <summary>
        /// The copy holds new item objects built from each item's Id, type Id and Pasted flag, so
        /// OnPasted subscribers are not carried over.
        /// </summary>
        public LightTemplePuzzlePieceItems Clone()
        {
            List<LightTemplePuzzlePieceItem_Proto> addedFragments = new List<LightTemplePuzzlePieceItem_Proto>();
            for (int i = 0; i < Rows.Count; i++)
            {
                LightTemplePuzzlePieceItem toClone = Rows.ElementAt(i).Value;
                addedFragments.Add(new LightTemplePuzzlePieceItem_Proto()
                    {
                        Id = toClone.Id, 
                        Type = toClone.LightTemplePuzzlePieceType.Id,
                        Pasted = toClone.Pasted
                    });
            }
            return new LightTemplePuzzlePieceItems(addedFragments);
        }

        /// <summary>
        /// Returns the first owned item of the given piece type, or null for a null type or no
        /// match.
        /// </summary>
        public LightTemplePuzzlePieceItem Find(LightTemplePuzzlePieceType type)
        {
            if (type == null) return null;
            for (int i = 0; Rows != null && i < Rows.Count; i++)
            {
                var row = Rows.ElementAt(i);
                if (row.Value.LightTemplePuzzlePieceType.Id == type.Id)
                {
                    return row.Value;
                }
            }

            return null;
        }

        [System.Obsolete("Use RequirementManager.Add() instead of this")]
        public void Add(List<Requirement> requirements)
        {
            for (int i = 0; i < requirements.Count; i++)
            {
                Requirement requirement = requirements[i];
                LightTemplePuzzlePieceItem pieceItem = Find(requirement.PuzzlePieceType);
                if (pieceItem == null)
                {
                    pieceItem = new LightTemplePuzzlePieceItem(
                        new LightTemplePuzzlePieceItem_Proto()
                        {
                            Id = FindFirstEmptyId(),
                            Pasted = false,
                            Type = requirement.PuzzlePieceType.Id
                        }
                        );
                    Rows.Add(pieceItem.Id, pieceItem);
                }
            }
        }

        /// <summary>
        /// Returns every owned item whose piece type is in the puzzle. Returns null when none
        /// match, the puzzle lists no pieces, or Rows is empty.
        /// </summary>
        public List<LightTemplePuzzlePieceItem> FindPiecesOfPuzzle(LightTemplePuzzleType puzzle)
        {
            List<int> piecesConsisting = puzzle.PiecesConsistsOfIDs;
            if (piecesConsisting == null || piecesConsisting.Count == 0 || Rows == null || Rows.Count == 0)
                return null;


            List<LightTemplePuzzlePieceItem> resultPieces = null;
            foreach (KeyValuePair<int, LightTemplePuzzlePieceItem> rowPair in Rows)
            {
                int itemId = rowPair.Value.LightTemplePuzzlePieceType.Id;
                if (piecesConsisting.Contains(itemId))
                {
                    if (resultPieces == null)
                        resultPieces = new List<LightTemplePuzzlePieceItem>(1);
                    resultPieces.Add(rowPair.Value);
                }
            }
            return resultPieces;

        }

        /// <summary>
        /// Returns the smallest unused positive Id below the current maximum, or else the maximum
        /// plus one. Examples: keys {1, 2, 4} give 3; keys {1, 2, 3} give 4; no keys give 1.
        /// </summary>
        private int FindFirstEmptyId()
        {
            Dictionary<int, LightTemplePuzzlePieceItem>.KeyCollection keys = Rows.Keys;

            int maxId = keys.Count > 0 ? keys.Max() : 0;

            int result = maxId + 1;
            bool found = false;
            // Stops below maxId because that key is known to exist.
            for (int i = 1; i < maxId && !found; i++)
            {
                if (!keys.Contains(i))
                {
                    result = i;
                    found = true;
                }
            }

            return result;
        }
    }
}
