/*
 * Static definition of one manufacture building kind, copied field by field from a proto. It
 * covers prefabs, sounds, cell limits and upgrade costs, build and restore times, producibles,
 * grid shape and rewards. Level gating comes from the shop entry found for this type, and with no
 * entry the type stays locked at every reachable level. Create makes a fresh item from the type's
 * start values, stamped with the current time and the BOUGHT state. IsOpened, IsCurrentLevelOpened
 * and AmountOfAwaliableOnThisLevel compare the player's current level with the keys of that level
 * map.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Common;
using Assets.Arch.Mvc;
using Newtonsoft.Json;
using Assets.Arch.Interop.Timers;

namespace Assets.Entities
{
    public class ManufactureType : Type
    {
        /// <summary>
        /// Every proto list (AvailableProducibles, Shape, RewardForBuild, RewardForRestore) is read
        /// without a null check, so each must be present, even if empty. Each entry is wrapped in
        /// its runtime type.
        /// </summary>
        public ManufactureType(ManufactureType_Proto manufactureType)
        {
            Id = manufactureType.Id;
            Name = manufactureType.Name;
            PrefabForSceneName = manufactureType.PrefabForScene;
            PrefabForUIName = manufactureType.PrefabForUI;
            PrefabForDialogEntourage = manufactureType.PrefabForDialogEntourage;
            PrefabForDialogDesk = manufactureType.PrefabForDialogDesk;
            MusicBumpBusySound = manufactureType.MusicBumpBusySound;
            MusicBumpFreeSound = manufactureType.MusicBumpFreeSound;

            Description = manufactureType.Description;
            IncreaseCostOfCell = new Requirement(manufactureType.IncreaseCostOfCell);
            MaxProducingCellsCount = manufactureType.MaxCountOfCells;
            StartCountOfCells = manufactureType.StartCountOfCells;
            IncreaseCostOfReadyCell = new Requirement(manufactureType.IncreaseCostOfReadyCell);
            MaxReadyCellsCount = manufactureType.MaxCountOfReadyCells;
            StartCountOfReadyCells = manufactureType.StartCountOfReadyCells;
            BuildTime = manufactureType.TimeForBuild;
            TimeForRestore = manufactureType.TimeForRestore;

            ProducibleTypes = new List<ProducibleType>();
            for (int i = 0; i < manufactureType.AvailableProducibles.Count; i++)
            {
                ProducibleTypes.Add(new ProducibleType(manufactureType.AvailableProducibles[i]));
            }

            Shape = new List<Vector3>();

            // Shape cells are converted from proto vectors. TryGetShape returns this same list, so
            // a caller that changes it changes the type.
            for (int i = 0; i < manufactureType.Shape.Count; i++)
            {
                Shape.Add(new Vector3(manufactureType.Shape[i]));
            }

            RewardForBuild = new List<Requirement>();
            for (int i = 0; i < manufactureType.RewardForBuild.Count; i++)
            {
                RewardForBuild.Add(new Requirement(manufactureType.RewardForBuild[i]));
            }

            RestoringReward = new List<Requirement>();
            for (int i = 0; i < manufactureType.RewardForRestore.Count; i++)
            {
                RestoringReward.Add(new Requirement(manufactureType.RewardForRestore[i]));
            }
        }

        public List<ProducibleType> ProducibleTypes { get; set; }
        public List<Vector3> Shape { get; set; }
        public int BuildTime { get; set; }
        public int TimeForRestore { get; set; }
        public int Id { get; set; }
        public int MaxProducingCellsCount { get; set; }
        public int MaxReadyCellsCount { get; set; }
        public Requirement IncreaseCostOfCell { get; set; }
        public Requirement IncreaseCostOfReadyCell { get; set; }
        public string Description { get; set; }

        public List<Requirement> RestoringReward { get; set; }

        public List<Requirement> RewardForBuild { get; set; }

        public int StartCountOfCells { get; set; }

        public int StartCountOfReadyCells { get; set; }

        public override List<Vector3> TryGetShape()
        {
            return Shape;
        }

        public override int TryGetIntId()
        {
            return Id;
        }

        public string PrefabForSceneName { get; set; }

        public string MusicBumpBusySound { get; set; }
        public string MusicBumpFreeSound { get; set; }

        /// <summary>
        /// Keys are unlock levels and values are the counts that become available at that level.
        /// With no shop entry the map is {int.MaxValue: 0}, a level no player reaches. IsOpened is
        /// then false and AmountOfAwaliableOnThisLevel is 0.
        /// </summary>
        public override Dictionary<int, int> AvaliableOnLevels()
        {
            ShopType shop = ShopController.GetShopTypeByArchType(this);
            if (shop == null)
            {
                Dictionary<int, int> levelsAndCountsForOpenLocation = new Dictionary<int, int>();
                levelsAndCountsForOpenLocation.Add(int.MaxValue, 0);
                return levelsAndCountsForOpenLocation;
            }
            else
            {
                return shop.AvailableCountForLevels;
            }
        }

        public const string PrefabToolbarName = "ManufactureToolbar";
        public const string PrefabTooltipName = "ManufactureTooltip";
        public const string PrefabProducibleItemName = "ManufactureProductionGridItem";
        public const string PrefabTooltipItemName = "ManufactureTooltipItemView";

        public const string PrefabTentBoostFreeToolbarName = "TlenRestoreRippeningBoostToolbar";

        public ManufactureItem Create()
        {
            // The item starts at the origin with the type's starting cell counts. Its build timer
            // starts now in the BOUGHT state, so build time is measured from this call.
            ManufactureItem_Proto proto = new ManufactureItem_Proto
            {
                Type = Id,
                ProducingItems = new List<ProducibleItem_Proto>(),
                CountOfCells = StartCountOfCells,
                CountOfReadyCells = StartCountOfReadyCells,
                Position = new Vector3_Proto
                {
                    X = 0,
                    Y = 0,
                    Z = 0,
                },
                StartTimeForBuild = TimeUtils.CalculateNowTime(),
                State = StructureState.BOUGHT
            };

            ManufactureItem item = new ManufactureItem(proto);

            return item;
        }

        public string PrefabForDialogEntourage;
        public string PrefabForDialogDesk;

        public bool IsOpened
        {
            get
            {
                bool result = false;

                // Each iteration calls AvaliableOnLevels again, which repeats the shop lookup. The
                // loop stops at the first key at or below the player's level: keys 3 and 10 at
                // player level 5 give true through key 3.
                for (int i = 0; i < AvaliableOnLevels().Count && !result; i++)
                {
                    result |= AvaliableOnLevels().ElementAt(i).Key <= Toolbox.Instance.PlayerObserverData.PlayerData.Level;
                }

                return result;
            }
        }

        public bool IsCurrentLevelOpened
        {
            get
            {
                bool result = false;

                for (int i = 0; i < AvaliableOnLevels().Count && !result; i++)
                {
                    // Same scan as IsOpened, but it needs an exact match. Keys 3 and 10 give false
                    // at level 5 and true at level 10.
                    result |= AvaliableOnLevels().ElementAt(i).Key == Toolbox.Instance.PlayerObserverData.PlayerData.Level;
                }

                return result;
            }
        }

        public int AmountOfAwaliableOnThisLevel
        {
            get
            {
                int result = 0;
                // Sums the counts of every level already reached. {3: 1, 10: 2} gives 1 at level 5
                // and 3 at level 10.
                for (int i = 0; i < AvaliableOnLevels().Count; i++)
                {
                    if (AvaliableOnLevels().ElementAt(i).Key <= Toolbox.Instance.PlayerObserverData.PlayerData.Level)
                    {
                        result += AvaliableOnLevels().ElementAt(i).Value;
                    }
                }

                return result;
            }
        }
    }
}
