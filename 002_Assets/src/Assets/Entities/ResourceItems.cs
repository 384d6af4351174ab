/*
 * The player's resources (coins, crystals, experience, crops, elements ...): how many of each the
 * player holds, what adding or spending them does (storage limits, the not-enough-resources
 * dialog) and events for those who follow the counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Common;

namespace Assets.Entities
{
    /// <summary>
    /// Holds the player's resource counts and applies adds and spends to them. Each changed
    /// requirement raises OnSomeResourceAdded or OnSomeResourceSpent, updates the main panel and
    /// the storage that keeps the resource. OnResourcesDataChanged is raised once per call.
    /// </summary>
    public class ResourceItems
    {
        /// <summary>
        /// Keyed by item Id, not by resource type; Find searches by type.
        /// </summary>
        public Dictionary<int, ResourceItem> Rows { get; private set; }

        /// <summary>
        /// Id of the last element resource that was collected, or -1 once the elements panel showed it.
        /// </summary>
        public int LastOfElementsCollectedId { get; set; }

        public event Action<Requirement> OnSomeResourceAdded;
        public event Action<Requirement> OnSomeResourceSpent;
        public event Action OnResourcesDataChanged;

        /// <summary>
        /// GenesisType values whose adding sets LastOfElementsCollectedId.
        /// </summary>
        private static readonly List<ResourceSubtypes> _elementTypes = new List<ResourceSubtypes>
        {
            ResourceSubtypes.ELEMENT_OF_EARTH_RESOURCE,
            ResourceSubtypes.ELEMENT_OF_FIRE_RESOURCE,
            ResourceSubtypes.ELEMENT_OF_WATER_RESOURCE,
            ResourceSubtypes.ELEMENT_OF_AIR_RESOURCE,
            ResourceSubtypes.ELEMENT_OF_DARK_RESOURCE,
            ResourceSubtypes.ELEMENT_OF_LIGHT_RESOURCE,
            ResourceSubtypes.ELEMENT_OF_PLANT_RESOURCE
        };

        /// <summary>
        /// A null list gives no rows; duplicate Ids make Dictionary.Add throw.
        /// </summary>
        public ResourceItems(List<ResourceItem_Proto> resourceItems)
        {
            Rows = new Dictionary<int, ResourceItem>();
            LastOfElementsCollectedId = -1;

            if (resourceItems != null)
            {
                for (int i = 0; i < resourceItems.Count; i++)
                {
                    Rows.Add(resourceItems[i].Id, new ResourceItem(resourceItems[i]));
                }
            }
        }

        public ResourceItems Clone()
        {
            // Rebuilds the rows from protos with the Id, the type Id and the count. The copy
            // starts with LastOfElementsCollectedId -1 and with no event subscribers.
            var rows = new List<ResourceItem_Proto>();
            foreach (var item in Rows.Values)
            {
                rows.Add(new ResourceItem_Proto
                {
                    Id = item.Id,
                    Type = item.ResourceType.Id,
                    Count = item.Count
                });
            }
            return new ResourceItems(rows);
        }

        /// <summary>
        /// The player's item of the type; a type the player never had gets an empty item.
        /// </summary>
        public ResourceItem Find(ResourceType type)
        {
            // An unknown type is added with count 0 under the largest key plus 1 (keys 3 and 7
            // give 8, no rows give 1). Find can therefore change Rows, and later finds return that
            // same item.
            var matched = Rows.Values.FirstOrDefault(x => x.ResourceType.Equals(type));
            if (matched == null)
            {
                matched = new ResourceItem { Id = Rows.Count > 0 ? Rows.Keys.Max() + 1 : 1, Count = 0, ResourceType = type };
                Rows.Add(matched.Id, matched);
            }
            return matched;
        }

        public List<ResourceItem> GetAllResourcesOfTypes(List<ResourceSubtypes> types, bool isEmptyIncluded = true, bool isClosedIncluded = true)
        {
            var result = new List<ResourceItem>();
            foreach (var item in Rows.Values)
            {
                // E.g. isEmptyIncluded false drops items with count 0, and isClosedIncluded false
                // drops types whose IsOpened is false.
                if (types.Contains(item.ResourceType.GenesisType) &&
                    (isEmptyIncluded || item.Count > 0) &&
                    (isClosedIncluded || item.ResourceType.IsOpened()))
                {
                    result.Add(item.Clone());
                }
            }
            return result;
        }

        public bool Has(Requirement requirement)
        {
            // Through Find, asking about a type the player never had adds an empty row and answers
            // false unless the required count is 0 or less.
            return Find(requirement.ResourceType).Count >= requirement.Count;
        }

        #region Storage

        public int CalculateOccupancy(List<ResourceItem> resources, bool isWeightCounted)
        {
            // Sums the counts, each times its type's WeightInStock when isWeightCounted and times
            // 1 otherwise. E.g. 3 of weight 2 and 4 of weight 1 give 10 weighted or 7 plain.
            var occupancy = 0;
            for (int i = 0; i < resources.Count; i++)
            {
                occupancy += resources[i].Count * (isWeightCounted ? resources[i].ResourceType.WeightInStock : 1);
            }
            return occupancy;
        }

        public ResourceStorageItem GetResourceHoldingStorageItem(ResourceType type)
        {
            // First storage whose type keeps the resource's GenesisType, or null when there is no
            // storage data or no storage keeps it.
            var storages = MonoSingleton<Toolbox>.Instance.PlayerObserverData.ResourceStorageItems;
            return storages == null ? null : storages.Rows.Values.FirstOrDefault(x => x.ResourceStorageType.TypesToKeep.Contains(type.GenesisType));
        }

        /// <summary>
        /// True when the storages that keep the resources have room for them; a resource that no
        /// storage keeps always fits. A full storage shows its dialog.
        /// </summary>
        public bool CheckIsRequirementFitsInStorage(List<Requirement> requirements, bool allowOverflow)
        {
            // Weights are summed per storage first, so several additions to one storage are
            // checked together. E.g. with occupancy 90 and capacity 100, additions of 6 and 5 at
            // weight 1 total 11 and overflow, though each alone would fit.
            var addedByStorage = new Dictionary<ResourceStorageItem, int>();
            for (int i = 0; i < requirements.Count; i++)
            {
                var storage = GetResourceHoldingStorageItem(requirements[i].ResourceType);
                if (storage != null)
                {
                    int added;
                    addedByStorage.TryGetValue(storage, out added);
                    addedByStorage[storage] = added + requirements[i].Count * requirements[i].ResourceType.WeightInStock;
                }
            }

            foreach (var pair in addedByStorage)
            {
                // With allowOverflow the check always returns true. Without it, the first
                // overflowing storage shows its dialog and ends the check with false.
                var isFitting = pair.Key.CurrentOccupancy + pair.Value <= pair.Key.CurrentLevelCapasity;
                if (!isFitting && !allowOverflow)
                {
                    MonoSingleton<Toolbox>.Instance.RequirementsManager.ShowDialogResourceStorageIsFull(pair.Key);
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region Adding and spending

        /// <summary>
        /// The main panel's counter (or the panel that shows the resource) follows the new count.
        /// </summary>
        private static void UpdateMainPanel(ResourceType resourceType)
        {
            var mainPanel = MonoSingleton<Toolbox>.Instance.OverlayMainPanel;
            // Skipped while the panel, its view or its update data is missing.
            if (mainPanel != null && mainPanel.View != null && mainPanel.PanelsForUpdatesData != null)
            {
                mainPanel.UpdateResourcePanel(resourceType);
            }
        }

        /// <summary>
        /// The storage that keeps the resource shows how full it is now.
        /// </summary>
        private void UpdateStorageView(ResourceType resourceType)
        {
            var storage = GetResourceHoldingStorageItem(resourceType);
            if (storage != null)
            {
                storage.ChangeSubstate();
            }
        }

        public void Add(List<Requirement> requirements)
        {
            // No storage check is made here; CheckIsRequirementFitsInStorage is a separate call.
            for (int i = 0; i < requirements.Count; i++)
            {
                var requirement = requirements[i];
                var item = Find(requirement.ResourceType);
                item.Count += requirement.Count;

                if (_elementTypes.Contains(requirement.ResourceType.GenesisType))
                {
                    // Takes the resource type's Id, not the item's Id.
                    LastOfElementsCollectedId = item.ResourceType.Id;
                }

                if (OnSomeResourceAdded != null)
                {
                    OnSomeResourceAdded(requirement);
                }
                UpdateMainPanel(requirement.ResourceType);
                UpdateStorageView(requirement.ResourceType);
            }

            if (OnResourcesDataChanged != null)
            {
                OnResourcesDataChanged();
            }
        }

        /// <summary>
        /// Spends the resources when the player has all of them; otherwise offers to buy what is
        /// missing, and after the purchase calls actionAfterBuyingMissedResources (the caller spends again).
        /// </summary>
        public void Spend(List<Requirement> requirements, Action actionIfSuccess, Action actionAfterBuyingMissedResources,
            NotEnoughResourcesDialogItem.NERDialogMode dialogMode)
        {
            // The shortfall of each requirement is the need minus the count held; e.g. a need of
            // 10 with 4 held gives a missing 6. If anything is short, nothing is spent and
            // actionIfSuccess is not called.
            var missing = new List<Requirement>();
            for (int i = 0; i < requirements.Count; i++)
            {
                var item = Find(requirements[i].ResourceType);
                if (item.Count < requirements[i].Count)
                {
                    missing.Add(new Requirement(requirements[i].ResourceType, requirements[i].Count - item.Count));
                }
            }

            if (missing.Count > 0)
            {
                MonoSingleton<Toolbox>.Instance.RequirementsManager.ShowDialogNotEnoughResources(missing, actionAfterBuyingMissedResources, dialogMode);
                return;
            }

            // Reached only when no requirement was short, so all counts change together or none
            // do.
            for (int i = 0; i < requirements.Count; i++)
            {
                Find(requirements[i].ResourceType).Count -= requirements[i].Count;
                if (OnSomeResourceSpent != null)
                {
                    OnSomeResourceSpent(requirements[i]);
                }
                UpdateMainPanel(requirements[i].ResourceType);
                UpdateStorageView(requirements[i].ResourceType);
            }

            if (OnResourcesDataChanged != null)
            {
                OnResourcesDataChanged();
            }

            // Runs after the counts, the events and the views are updated.
            if (actionIfSuccess != null)
            {
                actionIfSuccess();
            }
        }

        /// <summary>
        /// Reports that the player paid the cost to get the missing resources.
        /// </summary>
        public void BuyAdditionalResources(List<Requirement> resources, Requirement cost, AnalyticEventSubtype subtype)
        {
            // The cost enters the delta as negative and each bought resource as positive, keyed by
            // name; AnalyticManager derives the hard and soft currency changes from it. Only an
            // analytics event is sent, and no counts change here.
            var delta = new List<KeyValuePair<string, int>> { new KeyValuePair<string, int>(cost.GetName(), -cost.Count) };
            for (int i = 0; i < resources.Count; i++)
            {
                delta.Add(new KeyValuePair<string, int>(resources[i].GetName(), resources[i].Count));
            }

            int hardCurrencyContains;
            int softCurrencyContains;
            var deltaResources = AnalyticManager.GetDeltaResources(delta, out hardCurrencyContains, out softCurrencyContains);
            AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions,
                new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(), AnalyticEventType.BuyAdditionalResources.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(), subtype.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), hardCurrencyContains),
                new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), softCurrencyContains),
                new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), deltaResources));
        }

        #endregion
    }
}
