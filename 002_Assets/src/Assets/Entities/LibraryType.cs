/*
 * Builds the static description of a library type from its proto: footprint shape, unlock level,
 * prefab names, restore cost, duration, reward and zone. A null proto is replaced with a new
 * default proto, so the fields are read from that instead.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
    /// <summary>
    /// Типизтрующие данные для храмов.
    /// </summary>
    public class LibraryType : Type
    {
        private int _totem;

        public LibraryType(LibraryType_Proto libraryRoomType)
        {
            if (libraryRoomType == null)
            {
                libraryRoomType = new LibraryType_Proto();
            }

            // Shape, toll and reward lists are rebuilt element by element, each proto entry
            // wrapped in a new Vector3 or Requirement.
            Shape = new List<Vector3>();
            for (int i = 0; i < libraryRoomType.Shape.Count; i++)
            {
                Shape.Add(new Vector3(libraryRoomType.Shape[i]));
            }

            Id = libraryRoomType.Id;
            LevelAvaliable = libraryRoomType.LevelForAvaliable;
            Name = libraryRoomType.Name;
            PrefabForSceneName = libraryRoomType.PrefabForScene;
            PrefabForUIName = libraryRoomType.PrefabForUI;
            TollForRestore = new List<Requirement>();
            for (int i = 0; i < libraryRoomType.TollForRestore.Count; i++)
            {
                TollForRestore.Add(new Requirement(libraryRoomType.TollForRestore[i]));
            }
            // Used by LibraryItem as the restore duration and by the timer NVT as the divisor for
            // its progress bar.
            TimeForRestore = libraryRoomType.TimeForRestore;
            RewardForRestore = new List<Requirement>();
            for (int i = 0; i < libraryRoomType.RewardForRestore.Count; i++)
            {
                RewardForRestore.Add(new Requirement(libraryRoomType.RewardForRestore[i]));
            }
            // Row key into AdminData.ZoneTypes; the same zone's cells open for character travel
            // after restoration.
            Zone = libraryRoomType.Zone;
            ComingSoonLocalizationKey = libraryRoomType.ComingSoonLocalization;
            SpriteForWorldMap = libraryRoomType.SpriteForWorldMap;
        }

        public int Id
        {
            get;
            set;
        }

        public List<Vector3> Shape
        {
            get;
            set;
        }

        public List<Requirement> TollForRestore
        {
            get;
            set;
        }

        public List<Requirement> RewardForRestore
        {
            get;
            set;
        }

        public int Zone
        {
            get;
            set;
        }

        /// <summary>
        /// Compared with the player's level by the NVT controllers to choose the locked sprite.
        /// </summary>
        public int LevelAvaliable
        {
            get;
            set;
        }

        public string PrefabForSceneName
        {
            get;
            set;
        }


        public int TimeForRestore
        {
            get;
            set;
        }

        public string ComingSoonLocalizationKey
        {
            get; private set;
        }

        public string SpriteForWorldMap
        {
            get; private set;
        }
    }
}
