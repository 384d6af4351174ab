/*
 * Runtime planting recipe built from a proto: it holds the resources spent on planting, the growth
 * time and the resources collected. Its UI prefab name and unlock level come from the main
 * resource, which is the first collected requirement of RESOURCE type. The unlock level is
 * compared with the player's current level.
 */
using System.Collections.Generic;
using Assets.Common;

namespace Assets.Entities
{
    /// <summary>
    /// Рецепт посадки в грядку: что тратится при посадке, сколько растет и что собирается
    /// </summary>
    public class PlanterableType
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int ProducingTime { get; set; }

        public List<Requirement> RequiredResources { get; set; }

        public List<Requirement> ProducingResources { get; set; }

        public string PrefabForSceneName
        {
            // The scene prefab is looked up under the recipe's name.
            get { return Name; }
        }

        public string PrefabForUIName
        {
            get
            {
                Requirement mainResource = FindMainResource();
                // Without a main resource or its resource type, the recipe's own name serves as
                // the sprite name.
                return (mainResource != null && mainResource.ResourceType != null) ? mainResource.ResourceType.PrefabForUIName : Name;
            }
        }

        public int MainResourceLevelAvaliable
        {
            get
            {
                Requirement mainResource = FindMainResource();
                // Level 0 when there is no main resource, so such a recipe is open at any level
                // from 0 up.
                return (mainResource != null && mainResource.ResourceType != null) ? mainResource.ResourceType.LevelAvaliable : 0;
            }
        }

        public bool IsOpened
        {
            // Example: a main resource unlocked at level 7 is closed for a level 6 player and open
            // from level 7.
            get { return MainResourceLevelAvaliable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level; }
        }

        public PlanterableType(Planterable_Proto planterable)
        {
            Id = planterable.Id;
            Name = planterable.Name;
            ProducingTime = planterable.TimeForGrowth;

            RequiredResources = new List<Requirement>();
            for (int i = 0; i < planterable.Plant.Count; i++)
                RequiredResources.Add(new Requirement(planterable.Plant[i]));

            ProducingResources = new List<Requirement>();
            for (int i = 0; i < planterable.Collection.Count; i++)
                ProducingResources.Add(new Requirement(planterable.Collection[i]));
        }

        /// <summary>
        /// Главный ресурс рецепта - первый выращиваемый ресурс
        /// </summary>
        public Requirement FindMainResource()
        {
            for (int i = 0; i < ProducingResources.Count; i++)
            {
                if (ProducingResources[i].Type == RequirementType.RESOURCE)
                {
                    return ProducingResources[i];
                }
            }

            return null;
        }

        public bool HaveInRequiredResources(ResourceItem resourceItem)
        {
            // A null resource matches nothing; otherwise returns true at the first required entry
            // whose resource type equals the item's by ==.
            if (resourceItem == null) return false;

            for (int i = 0; i < RequiredResources.Count; i++)
            {
                if (RequiredResources[i].ResourceType != null && RequiredResources[i].ResourceType == resourceItem.ResourceType)
                {
                    return true;
                }
            }

            return false;
        }

        public PlanterableItem Create()
        {
            return new PlanterableItem(this);
        }
    }
}
