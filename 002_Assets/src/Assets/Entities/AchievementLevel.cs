/*
 * Turns one level's proto into the number of activities it needs, its name and description, and
 * its rewards as Requirement objects; a null proto becomes an empty one.
 */
namespace Assets.Entities
{
    public class AchievementLevel : Arch.Mvc.Type
    {
        public AchievementLevel(AchievementLevel_Proto achievementLevelType)
        {
            if (achievementLevelType == null)
            {
                achievementLevelType = new AchievementLevel_Proto();
            }

            CountOfActivities = achievementLevelType.CountOfActivities;
            Description = achievementLevelType.Description;
            Name = achievementLevelType.Name;
            RewardResources = new System.Collections.Generic.List<Requirement>();

            // Each reward proto becomes its own Requirement, kept in the same order.
            for (int i = 0; i < achievementLevelType.RewardForPerformance.Count; i++)
            {
                RewardResources.Add(new Requirement(achievementLevelType.RewardForPerformance[i]));
            }
        }

        public System.Collections.Generic.List<Requirement> RewardResources { get; private set; }

        public int CountOfActivities { get; private set; }

        public string Description { get; private set; }
    }
}
