/*
 * Describes one kind of bed, built from a BedType_Proto: its id, subtype, prefab names, footprint
 * shape and the planterable types it may grow. It reports on which levels it is available from the
 * shop configuration and creates new empty BedItems of its kind.
 */
using System.Collections.Generic;
using Assets.Common;
using Assets.Arch.Mvc;
using System;

namespace Assets.Entities
{
    public class BedType : Arch.Mvc.Type
    {
        public const string PrefabForCollectingToolbarName = "CollectHarvestToolbar";

        public int Id { get; set; }

        public List<Vector3> Shape { get; set; }

        public BedSubtype Subtype { get; set; }

        public string Description { get; set; }

        public string PrefabForSceneName { get; set; }

        /// <summary>
        /// The allowed list that BedItem.CalculateData and PlantRecipe check ids and recipes
        /// against.
        /// </summary>
        public List<PlanterableType> PlanterableTypes;

        public BedType(BedType_Proto growingBedType)
        {
            Description = growingBedType.Description;
            Id = growingBedType.Id;
            Name = growingBedType.Name;
            PrefabForSceneName = growingBedType.PrefabForScene;
            PrefabForUIName = growingBedType.SpriteForUI;
            Subtype = growingBedType.Subtype;

            PlanterableTypes = new List<PlanterableType>();
            for (int i = 0; i < growingBedType.AvailablePlanterables.Count; i++)
            {
                PlanterableTypes.Add(new PlanterableType(growingBedType.AvailablePlanterables[i]));
            }

            Shape = new List<Vector3>();
            for(int j = 0; j < growingBedType.Shape.Count; j++)
                Shape.Add(new Vector3(growingBedType.Shape[j]));
        }

        public override List<Vector3> TryGetShape()
        {
            return Shape;
        }

        public override int TryGetIntId()
        {
            return Id;
        }

        /// <summary>
        /// With no matching shop type, it returns a single entry keyed Int32.MaxValue with count 0.
        /// </summary>
        public override Dictionary<int, int> AvaliableOnLevels()
        {
            var shopType = ShopController.GetShopTypeByArchType(this);
            if (shopType == null)
            {
                Dictionary<int, int> levelInfo = new Dictionary<int, int>();
                levelInfo.Add(Int32.MaxValue, 0);
                return levelInfo;
            }
            return shopType.AvailableCountForLevels;
        }

        /// <summary>
        /// Builds an empty bed with id 0, planterable -1 and start time -1; the BedItem constructor
        /// looks the type up by this Id in AdminData.BedTypes, so this type must be registered
        /// there.
        /// </summary>
        public BedItem Create()
        {
            BedItem_Proto targetBedType = new BedItem_Proto{
                Id = 0,
                Type = this.Id,
                Planterable = -1,
                Position = new Vector3_Proto(),
                Rotated = false,
                StartTimeForGrowth = -1
            };

            return new BedItem(targetBedType);
        }
    }
}
