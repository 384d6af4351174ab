/*
 * Holds player configuration built from a server proto: help-call limits and refresh times, friend
 * and helper caps, login rewards converted to Requirement objects, avatar strings and per-level
 * data. A null proto is replaced by an empty one so every property still gets a value. Level data
 * is looked up by 1-based level number, and levels past the end of the table are clamped to its
 * last entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Entities
{
    public class PlayerDataType : Arch.Mvc.Type
    {
		/// <summary>
		/// Per-level entries indexed by level minus one, so index 0 holds level 1.
		/// </summary>
		List<PlayerDataLevelInformation_Proto> _levelsData;

        public PlayerDataType(PlayerDataType_Proto proto)
        {
            if (proto == null)
            {
                proto = new PlayerDataType_Proto();
            }

            TimeToRefreshCallHelpForTree = proto.TimeForRefreshCallHelpForPlant;
            _levelsData = proto.LevelsData;
            Id = proto.Id;
			CountOfCallHelpForRestoringTree = proto.MaxCountOfCallHelpForRestorePlant;
            InnerGameMaxFriendsCount = proto.InnerGameMaxFriendsCount;
            RecentHelpersMaxCount = proto.RecentHelpersMaxCount;
            TimeForRefreshSujestingFriends = proto.TimeForRefreshSujestingFriends;
            RewardForAutorisingInFacebook = new List<Requirement>();
            for (int i = 0; i < proto.RewardForAutorisingInFacebook.Count; i++)
            {
                RewardForAutorisingInFacebook.Add(new Requirement(proto.RewardForAutorisingInFacebook[i]));
            }
            RewardForAutorisingInKongregate = new List<Requirement>();
            for (int i = 0; i < proto.RewardForAutorisingInKongregate.Count; i++)
            {
                RewardForAutorisingInKongregate.Add(new Requirement(proto.RewardForAutorisingInKongregate[i]));
            }
            Avatars = proto.Avatars;
        }

        public int Id { get; private set; }

		public int TimeToRefreshCallHelpForTree { get; private set; }

		public int CountOfCallHelpForRestoringTree { get; private set; }
        public int InnerGameMaxFriendsCount { get; private set; }
        public int RecentHelpersMaxCount { get; private set; }

        public int TimeForRefreshSujestingFriends { get; private set; }
        public List<Requirement> RewardForAutorisingInFacebook { get; private set; }
        public List<Requirement> RewardForAutorisingInKongregate { get; private set; }

        public List<string> Avatars { get; private set; }

        public int GetExpirienceForLevel(int level)
        {
            return GetLevelData(level).Experience;
        }

        public PlayerDataLevelInformation_Proto GetLevelData(int level)
        {
            // Levels are 1-based. With three entries, level 1 maps to index 0, level 5 is clamped
            // to index 2, and level 0 gives index -1, which is logged and yields null.
            int levelInd = level - 1;
            if (levelInd < 0)
            {
                SystemInformationController.Debug("Asked for unexisted level data. There is no " + levelInd + " index: level " + level, false);
            }
            else if (levelInd >= _levelsData.Count)
            {
                levelInd = _levelsData.Count - 1;
            }
            // Also returns null when the table is empty, because the clamp then produces index -1.
            return levelInd < 0 || levelInd >= _levelsData.Count ? null : _levelsData[levelInd];
        }
    }
}
