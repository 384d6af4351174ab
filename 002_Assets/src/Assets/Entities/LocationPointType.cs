/*
 * Definition of one location point kind, built from its proto: restore cost and reward, research
 * cost and base time, drop table, character limit and the level at which it becomes available.
 * Each proto requirement and drop is converted into a Requirement or Drop object. At runtime the
 * type finds its LocationType by locating the player's point of this type and then the location
 * that holds that point.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
    public class LocationPointType : Type
    {
        public const int MaxCountOfRewards = 8;

        public LocationPointType(LocationPointType_Proto proto)
        {
            this.Id = proto.Id;
            this.Name = proto.Name;
            this.AvailabilityLevel = proto.AvailabilityLevel;
            this.MaxCountOfCharacters = proto.MaxCountOfCharacters;
            this.TimeForRestore = proto.TimeForRestore;
            this.PrefabForSceneName = proto.PrefabForScene;

            //Reseach
            this.BaseResearchTime = proto.TimeForResearch;
            this.ResearchRequirements = new List<Requirement>();
            for (int i = 0; i < proto.TollForResearch.Count; i++)
            {
                this.ResearchRequirements.Add(new Requirement(proto.TollForResearch[i]));
            }

            //Restore
            this.TollForRestore = new List<Requirement>();
            for (int i = 0; i < proto.TollForRestore.Count; i++)
            {
                this.TollForRestore.Add(new Requirement(proto.TollForRestore[i]));
            }

            this.RewardForRestore = new List<Requirement>();
            for (int i = 0; i < proto.RewardForRestore.Count; i++)
            {
                this.RewardForRestore.Add(new Requirement(proto.RewardForRestore[i]));
            }

            // Going over MaxCountOfRewards only logs a debug message; every drop is still loaded
            // below.
            if (MaxCountOfRewards < proto.Drop.Count)
            {
                SystemInformationController.Debug("Limit of rewards in location ID = " + this.Id + " exceeded! There can fit only " + MaxCountOfRewards + " rewards.", false);
            }
            
            AwaliableDrop = new List<Drop>();
            for (int i = 0; i < proto.Drop.Count; i++)
            {
                this.AwaliableDrop.Add(new Drop(proto.Drop[i]));
            }
        }

        public int Id { get; private set; }
        public int AvailabilityLevel { get; private set; }
        public List<Requirement> ResearchRequirements { get; private set; }
        public List<Requirement> TollForRestore { get; private set; }
        public List<Requirement> RewardForRestore { get; private set; }
        public int TimeForRestore { get; private set; }
        public string PrefabForSceneName { get; private set; }
        public int MaxCountOfCharacters { get; set; }
        public int BaseResearchTime { get; private set; }
        public List<Drop> AwaliableDrop { get; private set; }
        /// <summary>
        /// Returns null when the player has no point of this type, there are no locations, or no
        /// location lists that point.
        /// </summary>
        public LocationType LocationType
        {
            get
            {
                LocationPointItem point = Toolbox.Instance.DynamicData.LocationPointItems.FindItemByType(this);
                if (point != null)
                {
                    LocationItems items = Toolbox.Instance.DynamicData.LocationItems;
                    if (items != null && items.Rows.Count > 0)
                    {
                        LocationItem locitem = items.Rows.Values.FirstOrDefault(x => x.LocationPoints.Contains(point));
                        if (locitem != null)
                        {
                            return locitem.LocationType;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Reports a single entry: the availability level mapped to 1.
        /// </summary>
        public override Dictionary<int, int> AvaliableOnLevels()
        {
            Dictionary<int, int> result = new Dictionary<int, int>();
            result.Add(AvailabilityLevel, 1);

            return result;
        }
        /// <summary>
        /// Colour stops ordered by Border from 0 to 0.8. Each colour is written with 0–255 channels
        /// and divided by 255 into the 0–1 range that UnityEngine.Color uses.
        /// </summary>
        public static ColorPair[] ChanceCircleColors = new ColorPair[]{
        new ColorPair()
        {
            Border = 0.0f,
            Color = new Color(214, 60, 19, 255) / 255
        },
        new ColorPair()
        {
            Border = 0.4f,
            Color = new Color(255, 195, 0, 255) / 255
        },
        new ColorPair()
        {
            Border = 0.8f,
            Color = new Color(113, 162, 8, 255) / 255
        }
        };


        public class LocationPointTooltipDescription
        {
            public string TooltipDescriptionText;
            public string TooltipTitleText;

            /// <summary>
            /// The constructor takes the title first and the description second, which is the
            /// reverse of the field order.
            /// </summary>
            public LocationPointTooltipDescription(string title, string description)
            {
                TooltipTitleText = title;
                TooltipDescriptionText = description;
            }
        }

        public class ColorPair
        {
            public float Border;
            public Color Color;
        }
    }
}
