/*
 * Builds a leaderboard type from its server description, copying the prefab names and turning each
 * shape point into a Vector3.
 */
using System.Collections.Generic;
using Assets.Common;

namespace Assets.Entities
{
    public class LeaderboardType : Assets.Arch.Mvc.Type
    {
        public LeaderboardType(LeaderboardType_Proto leaderboardType)
        {
            // A null description is swapped for a default one, so the type is still built from
            // default values.
            if (leaderboardType == null)
            {
                leaderboardType = new LeaderboardType_Proto();
            }
            Name = leaderboardType.Name;
            PrefabForSceneName = leaderboardType.PrefabForScene;
            PrefabForUIName = leaderboardType.PrefabForUIName;

            Shape = new List<Vector3>();
            for (int i = 0; i < leaderboardType.Shape.Count; i++)
            {
                Shape.Add(new Vector3(leaderboardType.Shape[i]));
            }
        }

        public List<Vector3> Shape { get; private set; }
        public string PrefabForSceneName { get; private set; }
    }
}
