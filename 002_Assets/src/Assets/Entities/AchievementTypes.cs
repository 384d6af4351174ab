/*
 * Holds all achievement types keyed by id, built from protos; a null list gives an empty table and
 * a repeated id makes Dictionary.Add throw.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Entities
{
    /// <summary>
    /// Storage for AchievementTypes.
    /// </summary>
    public class AchievementTypes
    {
        public AchievementTypes(List<AchievementType_Proto> achievementTypes)
        {
            Rows = new Dictionary<int, AchievementType>();

            if (achievementTypes != null)
            {
                for (int i = 0; i < achievementTypes.Count; i++)
                {
                    Rows.Add(achievementTypes[i].Id, new AchievementType(achievementTypes[i]));
                }
            }
        }

        public Dictionary<int, AchievementType> Rows { get; private set; }

        /// <summary>
        /// Counts levels, not types: three types with 3, 3 and 1 levels give 7.
        /// </summary>
        public int CountAllAchievements()
        {
            int count = 0;

            for (int i = 0; i < Rows.Count; i++)
            {
                AchievementType achievement = Rows.ElementAt(i).Value;
                count += achievement.Levels.Count;
            }

            return count;
        }
    }
}
