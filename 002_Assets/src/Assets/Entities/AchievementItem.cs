/*
 * Holds one player achievement: its type, its progress, how many levels are claimed and which
 * levels were observed. Levels reached come from comparing Progress with each level's threshold,
 * while ClaimedLevel indexes the next unclaimed level. A level can be rewarded once it is reached
 * and observed, and the achievement is completed once all its levels are claimed.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
    /// <summary>
    /// Item (table in db) with info about achievement functional.
    /// </summary>
    public class AchievementItem : Item
    {
        /// <summary>
        /// A null proto is replaced by an empty one; the type is looked up in admin data by id, and
        /// the dictionary indexer throws when that id is missing.
        /// </summary>
        public AchievementItem(AchievementItem_Proto achievementItem)
        {
            if (achievementItem == null)
            {
                achievementItem = new AchievementItem_Proto();
            }

            Id = achievementItem.Id;
            ClaimedLevel = achievementItem.Level;
            Progress = achievementItem.Progress;
            AchievementType = MonoSingleton<Toolbox>.Instance.AdminData.AchievementTypes.Rows[achievementItem.Type];
            ObservedLevels = achievementItem.ObservedLevels;
        }

        public int Id { get; set; }

        public List<bool> ObservedLevels { get; set; }

        public int Progress { get; set; }

        public AchievementType AchievementType { get; private set; }

        public int ClaimedLevel { get; set; }

        /// <summary>
        /// Counts levels reached in order and stops at the first unmet threshold: thresholds 5, 20,
        /// 50 with Progress 25 give 2, and Progress 3 gives 0.
        /// </summary>
        public int LevelBasedOnProgress
        {
            get
            {
                int levelNum = 0;
                bool found = true;

                for (int i = 0; i < AchievementType.Levels.Count && found; i++)
                {
                    found = Progress >= AchievementType.Levels[i].CountOfActivities;
                    if (found)
                    {
                        levelNum = i + 1;
                    }
                }
                return levelNum;
            }
        }

        /// <summary>
        /// True when the highest reached level has not been observed yet; with level 2 reached and
        /// ObservedLevels [true, false, false] it is true. ObservedLevels needs an entry for each
        /// reached level.
        /// </summary>
        public bool HasLevelThatCanBeObserved 
        {
            get { return LevelBasedOnProgress > 0 && Progress >= AchievementType.Levels[LevelBasedOnProgress - 1].CountOfActivities && !ObservedLevels[LevelBasedOnProgress - 1]; }
        }

        /// <summary>
        /// With thresholds 5, 20, 50, ClaimedLevel 1, Progress 25 and ObservedLevels [true, true,
        /// false] this is true; once all levels are claimed, the first check keeps the index inside
        /// the list.
        /// </summary>
        public bool CurrentLevelCanBeRewarded
        {
            get { return ClaimedLevel < AchievementType.Levels.Count && Progress >= AchievementType.Levels[ClaimedLevel].CountOfActivities && ObservedLevels[ClaimedLevel]; }
        }

        public bool Completed
        {
            get { return ClaimedLevel >= AchievementType.Levels.Count; }
        }

        /// <summary>
        /// Changes only this object; nothing here sends anything to the server.
        /// </summary>
        public void Claim()
        {
            ClaimedLevel++;
        }
    }
}
