/*
 * Holds the client state of one placed leaderboard: where it stands, whether it is turned, and the
 * rows fetched from the server for each sort order. Server answers either store rows under a sort
 * type or lift the block. MakeBlock keeps IsBlocked and the Block event in step, so views can lock
 * input while a request is pending.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
    public class LeaderboardItem : Item
    {
        public event Action<bool> Block;

        public LeaderboardItem(LeaderboardItem_Proto proto)
        {
            Position = new Vector3(proto.Position);
            Rotated = proto.Rotated;
            // Starts empty; a sort type has rows only after FetchPlanksServerAnswer has stored
            // them.
            Planks = new Dictionary<LeaderboardSortType, List<LeaderboardPlayerPlank>>();
        }

        public Vector3 Position { get; set; }
        public bool Rotated { get; set; }
        public bool IsBlocked { get; private set; }
        public Dictionary<LeaderboardSortType, List<LeaderboardPlayerPlank>> Planks { get; private set; }

        public LeaderboardType LeaderboardType
        {
            get { return Toolbox.Instance.AdminData.LeaderboardType; }
        }

        public void FetchPlanksServerAnswer(List<LeaderboardPlayerPlank> planks, LeaderboardSortType sortType)
        {
            // Indexer assignment adds or replaces, so a repeat fetch for the same sort type
            // overwrites the earlier list.
            Planks[sortType] = planks;
        }

        public void FinishMovingServerAnswer()
        {
            MakeBlock(false);
        }

        public void MakeBlock(bool shouldBeBlocked)
        {
            IsBlocked = shouldBeBlocked;
            if (Block != null)
            {
                Block(shouldBeBlocked);
            }
        }
    }
}
