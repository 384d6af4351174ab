/*
 * Holds the achievement room's settings from a proto: display name, prefab names for the interface
 * and the scene, zone id, world map sprite and its shape as a list of cells. A null proto becomes
 * an empty one, and each shape entry is turned into its own Vector3.
 */
using Assets.Arch.Mvc;
using Assets.Common;
using System.Collections.Generic;

namespace Assets.Entities
{
    public class AchievementRoomType : Type
    {
        public AchievementRoomType(AchievementRoomType_Proto achievementRoomType)
        {
            if (achievementRoomType == null)
            {
                achievementRoomType = new AchievementRoomType_Proto();
            }

            Name = achievementRoomType.Name;
            PrefabForUIName = achievementRoomType.PrefabForUI;
            PrefabForScene = achievementRoomType.PrefabForScene;
            Zone = achievementRoomType.Zone;
            SpriteForWorldMap = achievementRoomType.SpriteForWorldMap;

            Shape = new List<Vector3>();
            for (int i = 0; i < achievementRoomType.Shape.Count; i++)
            {
                Shape.Add(new Vector3(achievementRoomType.Shape[i]));
            }

        }

        public List<Vector3> Shape { get; private set; }

        public string PrefabForScene { get; private set; }

        public int Zone { get; private set; }

        public string SpriteForWorldMap{ get; private set; }
    }
}
