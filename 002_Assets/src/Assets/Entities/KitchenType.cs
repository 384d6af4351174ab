/*
 * Holds the kitchen building's configuration, copied from its proto: footprint, prefabs, zone,
 * level gates, timers, the card removal cost and a salad resource id.
 * KitchenRecipeType.TimeForMaking reads the three TimeForMaking values for easy, middle and hard
 * recipes. TryGetShape hands out the Shape list built here.
 */
using Assets.Arch.Mvc;
using Assets.Common;
using System.Collections.Generic;

namespace Assets.Entities
{
    public class KitchenType : Type
    {
        public KitchenType(KitchenType_Proto kitchenProto)
        {
            Id = kitchenProto.Id;
            Name = kitchenProto.Name;

            Shape = new List<Common.Vector3>();
            // Each proto point is converted into a Common.Vector3, keeping the proto's order.
            for (int i = 0; i < kitchenProto.Shape.Count; i++)
            {
                Shape.Add(new Common.Vector3(kitchenProto.Shape[i]));
            }

            PrefabForScene = kitchenProto.PrefabForScene;
            PrefabForUIName = kitchenProto.PrefabForUI;
            ZoneTypeId = kitchenProto.Zone;
            TwoStarRecipeLevelAvailable     = kitchenProto.TwoStarRecipeLevelAvailable;
            ThreeStarRecipeLevelAvailable   = kitchenProto.ThreeStarRecipeLevelAvailable;
            // The proto's delay time is stored under the cook-time name.
            ExperimentRecipeCookTime = kitchenProto.ExperimentRecipeDelayTime;
            TimeForRefresh = kitchenProto.TimeForRefresh;
            // The removal cost is wrapped into a Requirement once, here at construction.
            RemovingCardCost = new Requirement(kitchenProto.RecipeOfDayCardRemovalCost);

            TimeForMakingOneStar = kitchenProto.TimeForMakingOneStar;
            TimeForMakingTwoStar = kitchenProto.TimeForMakingTwoStar;
            TimeForMakingThreeStar = kitchenProto.TimeForMakingThreeStar;

            LevelForAvaliable = kitchenProto.LevelForAvaliable;
            ComingSoonLocalizationKey       = kitchenProto.ComingSoonLocalizationKey;
            PrefabForComingSoonDialog       = kitchenProto.PrefabForComingSoonDialog;

            RewardTimeWathingAdsExperimental = kitchenProto.RewardTimeWathingAdsExperimental;

            // Only the id is stored, not a resource type object.
            SaladResourceTypeId = kitchenProto.SaladResourceType;
        }

        public int Id { get; private set; }
        public List<Common.Vector3> Shape { get; private set; }
        public string PrefabForScene { get; private set; }
        public int ZoneTypeId { get; private set; }
        public int TwoStarRecipeLevelAvailable { get; private set; }
        public int ThreeStarRecipeLevelAvailable { get; private set; }
        public int ExperimentRecipeCookTime { get; private set; }
        public int TimeForRefresh { get; private set; }
        public int RewardTimeWathingAdsExperimental { get; private set; }
        public Requirement RemovingCardCost { get; private set; }
        public int LevelForAvaliable { get; private set; }
        public string ComingSoonLocalizationKey { get; private set; }
        public string PrefabForComingSoonDialog { get; private set; }
        public int SaladResourceTypeId { get; private set; }

        public int TimeForMakingOneStar { get; private set; }
        public int TimeForMakingTwoStar { get; private set; }
        public int TimeForMakingThreeStar { get; private set; }

        public override List<Common.Vector3> TryGetShape()
        {
            // Returns the stored list itself, so any change a caller makes shows up in Shape.
            return Shape;
        }
    }
}
