/*
 * Builds the house's static configuration from its proto: name, scene prefab, unlock level,
 * coming-soon text key and prefab, and a footprint Shape converted point by point into Vector3
 * values.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
    public class TarsiHouseType : Type
    {
        #region Enumerations

        /// <summary>
        /// Values are set explicitly from 1, so each number keeps its member even if the members
        /// are reordered.
        /// </summary>
        public enum ChestSubtype
        {
            Wooden = 1,
            Silver = 2,
            Golden = 3
        }

        #endregion Enumerations


        #region Constructors

        public TarsiHouseType(TarsiHouseType_Proto tarsiHouseType)
        {
            Name = tarsiHouseType.Name;
            PrefabForSceneName = tarsiHouseType.PrefabForScene;
            LevelForAvailable = tarsiHouseType.LevelForAvaliable;

            ComingSoonLocalizationKey = tarsiHouseType.ComingSoonLocalizationKey;
            PrefabForComingSoonDialog = tarsiHouseType.PrefabForComingSoonDialog;

            // A fresh list is built on every construction, so an empty proto shape gives an empty
            // list, not null.
            Shape = new List<Vector3>();
            for (int i = 0; i < tarsiHouseType.Shape.Count; i++)
            {
                Shape.Add(new Vector3(tarsiHouseType.Shape[i]));
            }
        }

        #endregion Constructors


        #region Properties

        public string Name { get; private set; }
        public List<Vector3> Shape { get; private set; }
        public string PrefabForSceneName { get; private set; }
        public int LevelForAvailable { get; private set; }
        public string ComingSoonLocalizationKey { get; private set; }
        public string PrefabForComingSoonDialog { get; private set; }

        #endregion Properties
    }
}
