/*
 * Builds the runtime description of an altar from its proto data. The constructor copies scalar
 * settings and rebuilds each list so the type holds its own collections. Shape points,
 * requirements and pointers are wrapped in runtime classes, while obstacle protos are kept as they
 * are. GetCurrentCapacity then picks a capacity from the level table by the player's current
 * level.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
    public class AltarType : Type
    {
        /// <summary>
        /// Full energy level; energy is handled as a fraction with this as full, and the gift
        /// submenu multiplies it by 100 for display.
        /// </summary>
        public const float MaxEnergyValue = 1;
        public const int MinigameReachableRadious = 1;

        public AltarType(AltarType_Proto altarType)
        {
            Name = altarType.Name;
            LevelForAvaliable = altarType.LevelForAvaliable;

            PrefabForScene = altarType.PrefabForScene;
            PrefabForUI = altarType.PrefabForUI;
            PrefabForComingSoonDialog = altarType.PrefabForComingSoonDialog;
            ZoneToPlace = altarType.ZoneToPlace;
            MinigameCellOpenCost = altarType.MinigameCellOpenCost;
            MinigameWidth = altarType.MinigameGenerationData.Width;
            MinigameHeight = altarType.MinigameGenerationData.Height;
            MinigameAdditionalEnergyCost = altarType.MinigameAdditionalEnergyCost;
            AdvertisimentEnergyReward = altarType.AdvertisimentEnergyReward;

            Shape = new List<Vector3>();
            for (int i = 0; i < altarType.Shape.Count; i++)
            {
                Shape.Add(new Vector3(altarType.Shape[i])); 
            }

            TollForRestore = new List<Requirement>();
            for (int i = 0; i < altarType.TollForRestore.Count; i++)
            {
                TollForRestore.Add(new Requirement(altarType.TollForRestore[i]));
            }

            RewardForRestore = new List<Requirement>();
            for (int i = 0; i < altarType.RewardForRestore.Count; i++)
            {
                RewardForRestore.Add(new Requirement(altarType.RewardForRestore[i]));
            }

            // Levels become dictionary keys, so a duplicate level in the proto makes Add throw an
            // ArgumentException.
            CapasitiesAtLevels = new Dictionary<int, double>();
            for (int i = 0; i < altarType.CapacitiesAtLevels.Count; i++)
            {
                AltarCapacityAtLevel_Proto item = altarType.CapacitiesAtLevels[i];
                CapasitiesAtLevels.Add(item.Level, item.Capacity);
            }

            Pointers = new List<AltarMinigamePointer>();
            for (int i = 0; i < altarType.PointersTypes.Count; i++)
            {
                AltarMinigamePointer_Proto altarMinigamePointer_Proto = altarType.PointersTypes[i];
                Pointers.Add(new AltarMinigamePointer(altarMinigamePointer_Proto));
            }

            // Obstacles are stored as proto objects, unlike pointers, which are wrapped in
            // AltarMinigamePointer.
            Obstacles = new List<AltarMinigameObstacle_Proto>();
            for (int i = 0; i < altarType.ObstaclesTypes.Count; i++)
            {
                AltarMinigameObstacle_Proto altarMinigameObstacle_Proto = altarType.ObstaclesTypes[i];
                Obstacles.Add(altarMinigameObstacle_Proto);
            }
        }

        public string Name { get; private set; }
        public List<Vector3> Shape { get; private set; }
        public int LevelForAvaliable { get; private set; }
        public List<Requirement> TollForRestore { get; private set; }
        public List<Requirement> RewardForRestore { get; private set; }
        public Dictionary<int, double> CapasitiesAtLevels { get; private set; }
        public string PrefabForScene { get; private set; }
        public string PrefabForUI { get; private set; }
        public string PrefabForComingSoonDialog { get; private set; }
        public int ZoneToPlace { get; private set; }
        public double MinigameCellOpenCost { get; private set; }
        public double MinigameAdvertisimentBorder { get; private set; }
        public double MinigameWatchAdvertisimentReward { get; private set; }
        public int MinigameWidth { get; private set; }
        public int MinigameHeight { get; private set; }
        public List<AltarMinigameAdditionalEnergy_Proto> MinigameAdditionalEnergyCost { get; private set; }
        public double AdvertisimentEnergyReward { get; private set; }
        public List<AltarMinigamePointer> Pointers { get; private set; }
        public List<AltarMinigameObstacle_Proto> Obstacles { get; private set; }

        /// <summary>
        /// Walks the table in enumeration order and keeps the last capacity whose level is at most
        /// the player's level; with {1: 10, 5: 20, 10: 30} and level 7 it returns 20. That is the
        /// highest qualifying level only when entries enumerate in ascending level order; if no
        /// level qualifies it returns 0.
        /// </summary>
        public double GetCurrentCapacity()
        {
            double result = 0;
            for (int i = 0; i < CapasitiesAtLevels.Count; i++)
            {
                KeyValuePair<int, double> keyValuePair = CapasitiesAtLevels.ElementAt(i);
                var playerLevel = Toolbox.Instance.PlayerObserverData.PlayerData.Level;
                if (keyValuePair.Key <= playerLevel)
                {
                    result = keyValuePair.Value;
                }
            }

            return result;
        }
    }
}
