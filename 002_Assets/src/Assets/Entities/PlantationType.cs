/*
 * Converts a plantation proto into its runtime type: scalar fields, the names of the scene, UI and
 * NVT prefabs, the gatherable it produces, its shape as Vector3 points, and three requirement
 * lists for restoring, the restore reward and planting. The base type's shape and integer-id
 * lookups are answered from these fields.
 */
using System.Collections.Generic;
using Assets.Common;

namespace Assets.Entities
{
    /// <summary>
    /// Тип чайной плантации: восстановление, посадка и урожай (ProducingGatherable, по плоду с каждой группы кустов)
    /// </summary>
    public class PlantationType : Arch.Mvc.Type
    {
        public int Id { get; set; }

        public List<Vector3> Shape { get; set; }

        public List<Requirement> TollForRestore { get; set; }

        public int RecoveryTime { get; set; }

        public List<Requirement> RewardForRestore { get; set; }

        public List<Requirement> ResourcesForPlanting { get; set; }

        public GatherableType ProducingGatherable { get; set; }

        public int LevelAvaliable { get; set; }

        public string PrefabForSceneName { get; set; }

        public string NVTElementType { get; set; }

        public PlantationType(PlantationType_Proto plantationType)
        {
            Id = plantationType.Id;
            // Name and PrefabForUIName are not declared here and are set on the base type; the UI
            // name comes from the proto's world-map sprite.
            Name = plantationType.Name;
            PrefabForSceneName = plantationType.PrefabForScene;
            PrefabForUIName = plantationType.SpriteForWorldMap;
            NVTElementType = plantationType.PrefabForNVT;
            RecoveryTime = plantationType.TimeForRestore;
            LevelAvaliable = plantationType.LevelAvaliable;
            ProducingGatherable = new GatherableType(plantationType.Gatherable);

            Shape = new List<Vector3>();
            // Each proto list is converted element by element, so the order matches the proto.
            for (int i = 0; i < plantationType.Shape.Count; i++)
                Shape.Add(new Vector3(plantationType.Shape[i]));

            TollForRestore = new List<Requirement>();
            for (int i = 0; i < plantationType.TollForRestore.Count; i++)
                TollForRestore.Add(new Requirement(plantationType.TollForRestore[i]));

            RewardForRestore = new List<Requirement>();
            for (int i = 0; i < plantationType.RewardForRestore.Count; i++)
                RewardForRestore.Add(new Requirement(plantationType.RewardForRestore[i]));

            ResourcesForPlanting = new List<Requirement>();
            // Planting costs are read from the proto's TollForPlant list.
            for (int i = 0; i < plantationType.TollForPlant.Count; i++)
                ResourcesForPlanting.Add(new Requirement(plantationType.TollForPlant[i]));
        }

        public override List<Vector3> TryGetShape()
        {
            // Returns the list itself, so changes made by a caller change this type's shape.
            return Shape;
        }

        public override int TryGetIntId()
        {
            return Id;
        }
    }
}
