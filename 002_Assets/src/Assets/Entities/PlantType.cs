/*
 * Converts a plant type's protocol record into a domain type holding its shape, a gatherable per
 * life stage, and the restore rewards, cut cost and cut rewards as Requirement lists. It also
 * reports level availability through the shop and creates fresh PlantItem instances of this type.
 */
using System;
using System.Collections.Generic;
using Assets.Common;
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    /// <summary>
    /// Тип дерева или куста: стадии жизни с плодами, награда за восстановление, цена и награда за вырубку
    /// </summary>
    public class PlantType : Arch.Mvc.Type
    {
        public int Id { get; set; }

        public PlantSubtype ActualType { get; set; }

        public List<Vector3> Shape { get; set; }

        public string PrefabForSceneName { get; set; }

        // что растет на дереве в каждой из его стадий жизни
        public List<GatherableType> GatherableTypesPerFruit { get; set; }

        public List<Requirement> RewardsForRestoring { get; set; }

        public List<Requirement> ResourcesNeededForCutting { get; set; }

        public List<Requirement> RewardsForCutting { get; set; }

        /// <summary>
        /// Every list in the proto must be non-null, because each loop reads Count directly; each
        /// element is wrapped in a new domain object.
        /// </summary>
        public PlantType(PlantType_Proto plantType)
        {
            Id = plantType.Id;
            // Name and PrefabForUIName are inherited from Arch.Mvc.Type; the constructor sets them
            // here along with its own fields.
            Name = plantType.Name;
            ActualType = plantType.Subtype;
            PrefabForSceneName = plantType.PrefabForScene;
            PrefabForUIName = plantType.PrefabForUI;

            Shape = new List<Vector3>();
            for (int i = 0; i < plantType.Shape.Count; i++)
                Shape.Add(new Vector3(plantType.Shape[i]));

            GatherableTypesPerFruit = new List<GatherableType>();
            for (int i = 0; i < plantType.GatherableAtStates.Count; i++)
                GatherableTypesPerFruit.Add(new GatherableType(plantType.GatherableAtStates[i]));

            RewardsForRestoring = new List<Requirement>();
            for (int i = 0; i < plantType.RewardsForRestore.Count; i++)
                RewardsForRestoring.Add(new Requirement(plantType.RewardsForRestore[i]));

            ResourcesNeededForCutting = new List<Requirement>();
            for (int i = 0; i < plantType.TollForCut.Count; i++)
                ResourcesNeededForCutting.Add(new Requirement(plantType.TollForCut[i]));

            RewardsForCutting = new List<Requirement>();
            for (int i = 0; i < plantType.RewardsForCut.Count; i++)
                RewardsForCutting.Add(new Requirement(plantType.RewardsForCut[i]));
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
        /// Returns the shop's per-level counts for this type. When the shop has no entry for it,
        /// returns a single pair with key Int32.MaxValue and value 0.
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
        /// Builds a default proto of this type and wraps it in a new PlantItem: id 0, default
        /// position, not rotated, state 0, growth start -1, empty helper.
        /// </summary>
        public PlantItem Create()
        {
            PlantItem_Proto targetPlantType = new PlantItem_Proto
            {
                Id = 0,
                Type = this.Id,
                Position = new Vector3_Proto(),
                Rotated = false,
                State = 0,
                StartTimeForGrowth = -1,
                AvailableForRestore = false,
                Helper = ""
            };

            return new PlantItem(targetPlantType);
        }
    }
}
