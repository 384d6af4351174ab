/*
 * Represents the player's copy of one light temple puzzle, linked by TypeID to its admin
 * LightTemplePuzzleType. Completion is computed rather than stored: IsAllPiecesPasted asks the
 * player's piece collection which pieces of this puzzle are owned and whether each is pasted.
 * TryToCollectReward turns that into a one-time reward. It flips FullyCompleted, which notifies
 * OnRewardCollected once, then runs a coroutine on the Toolbox that drops currency rewards 0.3
 * seconds apart. GetUncollectedPieces and TryGetLocalPivotPointOf serve the puzzle UI by piece
 * type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Events;
using Assets.Arch.Mvc;
using UnityEngine;
using Item = Assets.Arch.Mvc.Item;

namespace Assets.Entities
{
    public class LightTemplePuzzleItem : Item
    {
        public event Action<LightTemplePuzzleItem> OnRewardCollected;   //обрабатывается контроллером
        /// <summary>
        /// Loaded from the proto's Completed flag; later set true only by TryToCollectReward. True
        /// means the reward was already collected.
        /// </summary>
        private bool _fullyCompleted;


        public LightTemplePuzzleItem(LightTemplePuzzleItem_Proto lightTemplePuzzleItemProto)
        {
            if (lightTemplePuzzleItemProto == null)
            {
                lightTemplePuzzleItemProto = new LightTemplePuzzleItem_Proto();
            }
            Id = lightTemplePuzzleItemProto.Id;
            TypeID = lightTemplePuzzleItemProto.Type;
            _fullyCompleted = lightTemplePuzzleItemProto.Completed;
        }
        public int Id { get; set; }

        public int TypeID { get; set; }

        public bool FullyCompleted
        {
            get { return _fullyCompleted; }
            // Fires OnRewardCollected only on a change to true, then clears all subscribers, so
            // each handler runs at most once. The constructor writes the field directly and never
            // fires the event.
            private set
            {
                if (value != _fullyCompleted)
                {
                    _fullyCompleted = value;
                    if (value && OnRewardCollected != null)
                    {
                        OnRewardCollected(this);
                        OnRewardCollected = null;
                    }
                }


            }
        }

        /// <summary>
        /// True only if the player owns at least as many pieces of this puzzle as it lists and
        /// every owned piece is pasted. Example: a 4-piece puzzle with 3 owned pieces, all pasted,
        /// gives false. With no owned pieces, FindPiecesOfPuzzle returns null, which also gives
        /// false.
        /// </summary>
        public bool IsAllPiecesPasted
        {
            get
            {
                List<LightTemplePuzzlePieceItem> result = Toolbox.Instance.PlayerObserverData.LightTemplePuzzlePieceItems.FindPiecesOfPuzzle(LightTemplePuzzleType);
                if (result != null)
                {
                    if (result.Count < LightTemplePuzzleType.PiecesConsistsOfIDs.Count)
                        return false;
                    foreach (LightTemplePuzzlePieceItem litPuzzlePieceItem in result)
                    {
                        if (!litPuzzlePieceItem.Pasted)
                            return false;
                    }
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Two items are equal when both Id and TypeID match; GetHashCode uses the same two fields.
        /// </summary>
        public override bool Equals(object obj)
        {
            LightTemplePuzzleItem equal = obj as LightTemplePuzzleItem;
            if (equal != null)
            {
                return Id == equal.Id && TypeID == equal.TypeID;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // XOR of the two fields; for example, Id 3 and TypeID 5 give 6. Equal items always
            // hash alike.
            return Id ^ TypeID;
        }

        public LightTemplePuzzleType LightTemplePuzzleType
        {
            get
            {
                // TryGetValue leaves type null when TypeID has no admin row, so callers get null.
                LightTemplePuzzleType type = null;
                bool isSuccessful = Toolbox.Instance.AdminData.LightTemplePuzzleTypes.Rows.TryGetValue(TypeID, out type);
                return type;
            }
        }


        /// <summary>
        /// Piece ids and pivot points are matched by position. Example: with PiecesConsistsOfIDs
        /// [7, 9, 12], a piece of type 9 gives index 1 and so PiecesPivotPoints[1]. A piece not in
        /// this puzzle yields Vector2.zero and false.
        /// </summary>
        public bool TryGetLocalPivotPointOf(LightTemplePuzzlePieceItem item, out Vector2 res)
        {

            int pieceTypeTypeId = item.LightTemplePuzzlePieceType.Id;
            List<int> pieceTypeIds = LightTemplePuzzleType.PiecesConsistsOfIDs;
            int index = pieceTypeIds.FindIndex(pieceTypeId => pieceTypeId == pieceTypeTypeId);
            if (index > -1)
            {
                res = LightTemplePuzzleType.PiecesPivotPoints[index];
                return true;
            }
            res = Vector2.zero;
            return false;
        }

        public void TryToCollectReward(Vector3 spawnPos)
        {
            // FullyCompleted is set before the coroutine starts, so a second call fails this check
            // and cannot drop the rewards twice.
            if (IsAllPiecesPasted && !FullyCompleted)
            {
                FullyCompleted = true;
                Toolbox.Instance.StartCoroutine(CollectRewardCoroutine(spawnPos));
            }
            else
            {
                SystemInformationController.Debug("Cannot collect reward on uncompleted puzzle/Or reward already collected");
            }
        }

        /// <summary>
        /// Only experience, coin and crystal rewards are dropped at spawnPos; other reward types
        /// are skipped without a wait. Example: coins, another type and experience give: drop
        /// coins, wait 0.3 s, drop experience, wait 0.3 s.
        /// </summary>
        private IEnumerator CollectRewardCoroutine(Vector3 spawnPos)
        {
            WaitForSeconds delay = new WaitForSeconds(0.3f);
            List<Requirement> rewards = LightTemplePuzzleType.RewardForComplete;
            if (rewards != null)
            {
                foreach (Requirement reward in rewards)
                {
                    if ((reward.ResourceType == Toolbox.Instance.AdminData.ResourceTypes.ExpirienceType)
                    || (reward.ResourceType == Toolbox.Instance.AdminData.ResourceTypes.CoinsType)
                    || (reward.ResourceType == Toolbox.Instance.AdminData.ResourceTypes.CrystallsType))
                    {
                        Toolbox.Instance.RequirementsManager.DropAndCollect(reward, spawnPos, false);
                        yield return delay;
                    }
                }
            }

        }

        /// <summary>
        /// Returns the piece types of this puzzle that the player owns no item for, in puzzle
        /// order. Returns null, not an empty list, when nothing is missing or the puzzle lists no
        /// pieces. Ids missing from the admin table are skipped.
        /// </summary>
        public List<LightTemplePuzzlePieceType> GetUncollectedPieces()
        {
            List<LightTemplePuzzlePieceType> resultList = null;
            List<int> pieceTypesIds = LightTemplePuzzleType.PiecesConsistsOfIDs;
            if (pieceTypesIds != null && pieceTypesIds.Count > 0)
            {
                LightTemplePuzzlePieceType pieceType;
                foreach(int pieceTypeId in pieceTypesIds)
                {
                    if (Toolbox.Instance.AdminData.LightTemplePuzzlePieceTypes.Rows.TryGetValue(pieceTypeId, out pieceType))
                    {
                        LightTemplePuzzlePieceItem pieceItem = Toolbox.Instance.PlayerObserverData.LightTemplePuzzlePieceItems.Find(pieceType);
                        if (pieceItem == null)
                        {
                            if (resultList == null)
                            {
                                resultList = new List<LightTemplePuzzlePieceType>(1);
                            }
                            resultList.Add(pieceType);
                        }                        
                    }
                }
            }
            return resultList;
        }
    }
}
