/*
 * Describes one kind of game resource built from its proto record and answers questions about it
 * against global game state reached through Toolbox.Instance: whether the player's level unlocks
 * it, where it is stored, which building or plant produces it, and what it is worth. Worth is not
 * cached; each read of BasicWorth walks the admin recipe tables, finds the first recipe that
 * outputs this resource and adds the boost cost of its time to the worth of its resource inputs,
 * recursing into those inputs. ConvertTo turns that worth into a count of another resource, and
 * the two Play methods fire the resource's sounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Mvc;

namespace Assets.Entities
{
	public class ResourceType: Assets.Arch.Mvc.Type
	{
		/// <summary>
		/// Copies the proto's values; the two roadside shop costs are wrapped in new Requirement
		/// objects, and the proto's BasicWorth is kept as the raw value that CalculateBasicWorth
		/// uses directly or falls back to.
		/// </summary>
		public ResourceType(ResourceType_Proto resourceType)
		{
			Id = resourceType.Id;
			PrefabForUIName = resourceType.PrefabForUI;
			PrefabForSceneName = resourceType.PrefabForScene;

			MusicGetResource = resourceType.MusicGetResource;
			MusicSpendResource = resourceType.MusicSpendResource;

			TooltipDescription = resourceType.TooltipDescription;
			LevelAvaliable = resourceType.LevelForAvailable;
			MaxCostInRoadsideShop = new Requirement(resourceType.MaxCostInRoadsideShop);
			WeightInStock = resourceType.WeightInStorage;
			Name = resourceType.Name;
			GenesisType = resourceType.Subtype;
			MaxCountInRoadsideShop = resourceType.MaxCountInRoadsideShop;
			MiddleCostInRoadsideShop = new Requirement(resourceType.MiddleCostInRoadsideShop);
			_rawBasicWorth = resourceType.BasicWorth;
		}

		/// <summary>
		/// Leaves every property at its default, so the Requirement properties stay null and the
		/// raw worth stays zero.
		/// </summary>
		public ResourceType()
		{
			
		}

		public int Id { get; set; }
		public string TooltipDescription { get; set; }
		public int LevelAvaliable { get; set; }
		public Requirement MaxCostInRoadsideShop { get; set; }

		public int WeightInStock { get; set; }

		public ResourceSubtypes GenesisType { get; set; }

		public int MaxCountInRoadsideShop { get; set; }
		public Requirement MiddleCostInRoadsideShop { get; set; }

        public string PrefabForSceneName { get; set; }

        public string MusicGetResource { get; set; }
        public string MusicSpendResource { get; set; }

        /// <summary>
        /// Raw worth from the proto; it is used as is for currency-like subtypes and as the
        /// fallback when no recipe produces this resource.
        /// </summary>
        public double _rawBasicWorth = 0d;
		/// <summary>
		/// Recomputed on every read by scanning the admin tables, so a caller reading it in a loop
		/// pays for the full search each time.
		/// </summary>
		public double BasicWorth { get { return CalculateBasicWorth(); } }

		/// <summary>
		/// Identity is the Id alone, so two instances built from the same proto compare equal;
		/// GetHashCode returns that same Id to stay consistent with it, which dictionary and set
		/// lookups depend on.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj is ResourceType && Id == ((ResourceType)obj).Id;
		}

		public override int GetHashCode()
		{
			return Id;
		}

		/// <summary>
		/// Open once the player's level reaches the unlock level: with LevelAvaliable 5, player
		/// levels 5 and above return true.
		/// </summary>
		public override bool IsOpened()
		{
			return LevelAvaliable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level;
		}

		/// <summary>
		/// True at exactly the unlock level: LevelAvaliable 5 gives true at player level 5 but
		/// false at 6.
		/// </summary>
		public override bool IsCurrentLevelOpened()
		{
			return LevelAvaliable == Toolbox.Instance.PlayerObserverData.PlayerData.Level;
		}

		/// <summary>
		/// Returns a single entry whose key is the unlock level and whose value is -1.
		/// </summary>
		public override Dictionary<int, int> AvaliableOnLevels()
		{
			var res = new Dictionary<int, int>();
			res.Add(LevelAvaliable, -1);
			return res;
		}

		/// <summary>
		/// The water source subtype and the five element subtypes count as elements; any other
		/// subtype returns false.
		/// </summary>
		public bool IsElementType()
		{
			switch (GenesisType)
			{
				case ResourceSubtypes.WATER_SOURCE_RESOURCE:
				case ResourceSubtypes.ELEMENT_OF_FIRE_RESOURCE:
				case ResourceSubtypes.ELEMENT_OF_WATER_RESOURCE:
				case ResourceSubtypes.ELEMENT_OF_PLANT_RESOURCE:
				case ResourceSubtypes.ELEMENT_OF_AIR_RESOURCE:
				case ResourceSubtypes.ELEMENT_OF_EARTH_RESOURCE:
					return true;
			}
			return false;
		}

		public bool IsKitchenDishSalad()
		{
			// Needs both the kitchen dish subtype and a match with the salad resource id
			// configured on the kitchen type.
			return GenesisType == ResourceSubtypes.KITCHEN_DISH && Toolbox.Instance.AdminData.KitchenType.SaladResourceTypeId == Id;
		}

		/// <summary>
		/// Walks the player's storage rows in the dictionary's enumeration order and returns the
		/// storage type of the first one whose kept subtypes include this resource's subtype, or
		/// null when none does.
		/// </summary>
		public ResourceStorageType FindStorageType()
		{
			for (var storageTypeIndex = 0; storageTypeIndex < Toolbox.Instance.PlayerObserverData.ResourceStorageItems.Rows.Count; ++storageTypeIndex)
			{
				var storageItem = Toolbox.Instance.PlayerObserverData.ResourceStorageItems.Rows.ElementAt(storageTypeIndex);
				if (storageItem.Value.ResourceStorageType.TypesToKeep.Contains(GenesisType))
				{
					return storageItem.Value.ResourceStorageType;
				}
			}
			return null;
		}

		/// <summary>
		/// Searches producers in a fixed order (plants, plantations, manufactories, tea houses,
		/// beds) and returns the first type that lists this resource among its RESOURCE outputs, or
		/// null if nothing produces it; unlike CalculateBasicWorth it checks every bed subtype and
		/// matches on the requirement's ResourceType rather than its Element id.
		/// </summary>
		public Assets.Arch.Mvc.Type FindPlaceToProduceThis()
		{
			var adminData = Toolbox.Instance.AdminData;

			for (var plantTypeIndex = 0; plantTypeIndex < adminData.PlantTypes.Rows.Count; ++plantTypeIndex )
			{
				var plantType = adminData.PlantTypes.Rows.ElementAt(plantTypeIndex).Value;
				for (var i = 0; i < plantType.GatherableTypesPerFruit.Count; ++i)
				{
					var currentGatherbale = plantType.GatherableTypesPerFruit[i];
					for (var k = 0; k < currentGatherbale.ProducingResources.Count; ++k)
					{
						var requirement = currentGatherbale.ProducingResources[k];
						if (requirement.Type == RequirementType.RESOURCE && requirement.ResourceType == this)
						{
							return plantType;
						}
					}
				}
			}

            for (var plantationTypeIndex = 0; plantationTypeIndex < adminData.PlantationTypes.Rows.Count; ++plantationTypeIndex)
            {
                var plantationType = adminData.PlantationTypes.Rows.ElementAt(plantationTypeIndex).Value;
                {
                    var currentGatherbale = plantationType.ProducingGatherable;
                    for (var k = 0; k < currentGatherbale.ProducingResources.Count; ++k)
                    {
                        var requirement = currentGatherbale.ProducingResources[k];
                        if (requirement.Type == RequirementType.RESOURCE && requirement.ResourceType == this)
                        {
                            return plantationType;
                        }
                    }
                }
            }

            for (var manufactoryTypeIndex = 0; manufactoryTypeIndex < adminData.ManufactureTypes.Rows.Count; ++manufactoryTypeIndex)
            {
                var manufactory = adminData.ManufactureTypes.Rows.ElementAt(manufactoryTypeIndex).Value;
                for (var j = 0; j < manufactory.ProducibleTypes.Count; ++j)
                {
					var currentProducible = manufactory.ProducibleTypes[j];
                    for (var i = 0; i < currentProducible.ProducingResources.Count; ++i)
                    {
                        var requirement = currentProducible.ProducingResources[i];
                        if (requirement.Type == RequirementType.RESOURCE && requirement.ResourceType == this)
                        {
                            return manufactory;
                        }
                    }
                }
            }

            for (var teaHouseTypeIndex = 0; teaHouseTypeIndex < adminData.TeaHouseTypes.Rows.Count; ++teaHouseTypeIndex)
            {
                var teaHouseType = adminData.TeaHouseTypes.Rows.ElementAt(teaHouseTypeIndex).Value;
                for (var id = 0; id < teaHouseType.TeaTypeIds.Count; ++id)
                {
                    // Tea houses hold tea type ids, so each id is resolved through the admin tea
                    // table before that tea's outputs are checked.
                    var teaType = adminData.TeaTypes.Rows[teaHouseType.TeaTypeIds[id]];
                    for (var i = 0; i < teaType.ProducingTea.ProducingResources.Count; ++i)
                    {
                        var requirement = teaType.ProducingTea.ProducingResources[i];
                        if (requirement.Type == RequirementType.RESOURCE && requirement.ResourceType == this)
                        {
                            return teaHouseType;
                        }
                    }
                }
            }

            for (var bedTypeIndex = 0; bedTypeIndex < adminData.BedTypes.Rows.Count; ++bedTypeIndex)
            {
                var bedType = adminData.BedTypes.Rows.ElementAt(bedTypeIndex).Value;

                for (int j = 0; j < bedType.PlanterableTypes.Count; j++)
                {
					var producingResource = bedType.PlanterableTypes[j].ProducingResources;
                    for (int i = 0; i < producingResource.Count; ++i)
                    {
						var requirement = producingResource[i];
                        if (requirement.Type == RequirementType.RESOURCE && requirement.ResourceType == this)
                        {
                            return bedType;
                        }
                    }
                }
            }
            return null;
		}

		/// <summary>
		/// Converts by worth and rounds up: BasicWorth 10, count 3 and multiplier 1 give 30;
		/// against a currency worth 4 that is 7.5, returned as 8.
		/// </summary>
		public int ConvertTo(ResourceType resourceAsCurrency, int countOfResources = 1, double basicWorthMultiplier = 1)
		{
			var basicWorthOfThis = BasicWorth * basicWorthMultiplier * countOfResources;
            var countOfCurrency = basicWorthOfThis / resourceAsCurrency.BasicWorth;
            return (int)Math.Ceiling(countOfCurrency);
        }

		/// <summary>
		/// Currency-like subtypes use the raw worth as is. Others take their worth from the first
		/// matching recipe found in this order: manufactories, tea types, kitchen recipes, planter
		/// and nursery beds, plantations, totems. Every loop condition tests
		/// resourceHasProducibleRecipe, so once one recipe matches, all remaining loops stop and
		/// only that recipe's cost is added.
		/// </summary>
		private double CalculateBasicWorth()
		{
			double basicWorth = 0;
			if (   GenesisType == ResourceSubtypes.MONEY_RESOURCE
			    || GenesisType == ResourceSubtypes.EXPERIENCE_RESOURCE
			    || GenesisType == ResourceSubtypes.CRYSTAL_RESOURCE
			    || GenesisType == ResourceSubtypes.MERCHANT_SCORE
			    || GenesisType == ResourceSubtypes.ENERGY_RESOURCE)
			{
				basicWorth = _rawBasicWorth;
			}
			else
			{
				var resourceHasProducibleRecipe = false;

                for (int j = 0; !resourceHasProducibleRecipe && j < Toolbox.Instance.AdminData.ManufactureTypes.Rows.Count; ++j)
                {
                    var manufactoryType = Toolbox.Instance.AdminData.ManufactureTypes.Rows.ElementAt(j).Value;
                    for (int id = 0; !resourceHasProducibleRecipe && id < manufactoryType.ProducibleTypes.Count; ++id)
                    {
                        var producibleType = manufactoryType.ProducibleTypes[id];
                        for (int r = 0; !resourceHasProducibleRecipe && r < producibleType.ProducingResources.Count; ++r)
                        {
                            var producingResource = producibleType.ProducingResources[r];
                            if (producingResource.Type == RequirementType.RESOURCE && producingResource.Element == Id)
                            {
                                resourceHasProducibleRecipe = true;
                                basicWorth += CalculateCostUsingCompenents(producibleType.ProducingTime, producibleType.RequieringResources);
                            }
                        }
                    }
                }

                for (int j = 0; !resourceHasProducibleRecipe && j < Toolbox.Instance.AdminData.TeaTypes.Rows.Count; ++j)
                {
                    var recipe = Toolbox.Instance.AdminData.TeaTypes.Rows.ElementAt(j).Value;
                    for (int r = 0; !resourceHasProducibleRecipe && r < recipe.ProducingTea.ProducingResources.Count; ++r)
                    {
                        var producingResource = recipe.ProducingTea.ProducingResources[r];
                        if (producingResource.Type == RequirementType.RESOURCE && producingResource.Element == Id)
                        {
                            resourceHasProducibleRecipe = true;
                            basicWorth += CalculateCostUsingCompenents(recipe.ProducingTea.ProducingTime, recipe.ProducingTea.RequieringResources);
                        }
                    }
                }

                for (int j = 0; !resourceHasProducibleRecipe && j < Toolbox.Instance.AdminData.KitchenRecipeTypes.Rows.Count; ++j)
                {
                    var recipe = Toolbox.Instance.AdminData.KitchenRecipeTypes.Rows.ElementAt(j).Value;
                    for (int r = 0; !resourceHasProducibleRecipe && r < recipe.Reward.Count; ++r)
                    {
                        var reward = recipe.Reward[r];
                        if (reward.Type == RequirementType.RESOURCE && reward.Element == Id)
                        {
                            resourceHasProducibleRecipe = true;
                            // Kitchen recipes take their inputs from each cell's toll rather than
                            // from a requirement list.
                            var cellTypes = recipe.CellTypes.Select(x => x.Toll).ToList();

                            // Recipes with a positive stage id are priced on their ingredients
                            // alone, with a time of zero passed for the boost cost.
                            if (recipe.StageId > 0)
                            {
                                basicWorth += CalculateCostUsingCompenents(0, cellTypes);
                            }
                            else
                            {
                                basicWorth += CalculateCostUsingCompenents(recipe.TimeForMaking, cellTypes);
                            }
                        }
                    }
                }

                for (int j = 0; !resourceHasProducibleRecipe && j < Toolbox.Instance.AdminData.BedTypes.Rows.Count; ++j)
                {
                    var bedType = Toolbox.Instance.AdminData.BedTypes.Rows.ElementAt(j).Value;
                    // Only planter and nursery beds are priced here; other bed subtypes are
                    // skipped even if they list this resource.
                    if (bedType.Subtype == BedSubtype.PLANTER_BED || bedType.Subtype == BedSubtype.NURSERY_BED)
                    {
                        for (int r = 0; !resourceHasProducibleRecipe && r < bedType.PlanterableTypes.Count; ++r)
                        {
                            var recipe = bedType.PlanterableTypes[r];
                            for (int i = 0; !resourceHasProducibleRecipe && i < recipe.ProducingResources.Count; ++i)
                            {
                                var producingResource = recipe.ProducingResources[i];
                                if (producingResource.Type == RequirementType.RESOURCE && producingResource.Element == Id)
                                {
                                    resourceHasProducibleRecipe = true;
                                    basicWorth += CalculateCostUsingCompenents(recipe.ProducingTime, recipe.RequiredResources);
                                }
                            }
                        }
                    }
                }

                for (int i = 0; !resourceHasProducibleRecipe && i < Toolbox.Instance.AdminData.PlantationTypes.Rows.Count; ++i)
                {
                    var plantationType = Toolbox.Instance.AdminData.PlantationTypes.Rows.ElementAt(i).Value;
                    var gatherable = plantationType.ProducingGatherable;
                    for (int j = 0; !resourceHasProducibleRecipe && j < gatherable.ProducingResources.Count; ++j)
                    {
                        var producingResource = gatherable.ProducingResources[j];
                        if (producingResource.Type == RequirementType.RESOURCE && producingResource.Element == Id)
                        {
                            resourceHasProducibleRecipe = true;
							// Plantations are priced on the gatherable's producing time plus the
							// resources needed for planting.
							basicWorth += CalculateCostUsingCompenents(gatherable.ProducingTime, plantationType.ResourcesForPlanting);
                        }
                    }
                }

                for (int j = 0; !resourceHasProducibleRecipe && j < Toolbox.Instance.AdminData.TotemTypes.Rows.Count; ++j)
                {
                    var totemType = Toolbox.Instance.AdminData.TotemTypes.Rows.ElementAt(j).Value;
                    if (totemType.ElementToProduce.Type == RequirementType.RESOURCE && totemType.ElementToProduce.Element == Id)
                    {
                        resourceHasProducibleRecipe = true;
                        // Totems have no input list, so only the boost cost of their producing
                        // time counts.
                        basicWorth += CalculateCostUsingCompenents(totemType.ProducingTime, null);
                    }
                }

                // With no producing recipe found, the raw proto worth is used.
                if (!resourceHasProducibleRecipe)
                {
                    basicWorth += _rawBasicWorth;
                }
			}
			return basicWorth;
		}

		/// <summary>
		/// Adds the boost cost the game constants give for the recipe's time to, for each RESOURCE
		/// component, its count times that component's own worth, which recurses through
		/// CalculateBasicWorth. Example: boost cost 5 plus two of a component worth 3 gives 11. A
		/// null list adds nothing beyond the time cost, and non-resource requirements are ignored.
		/// </summary>
		private double CalculateCostUsingCompenents(int producingTimeOfRecipe, List<Requirement> compenentsOfRecipe)
		{
			double cost = 0;
			cost += Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(producingTimeOfRecipe);

			if (compenentsOfRecipe != null)
			{
                for (int i = 0; i < compenentsOfRecipe.Count; ++i)
                {
					var requirement = compenentsOfRecipe[i];
					if (requirement.Type == RequirementType.RESOURCE)
                    {
                        cost += compenentsOfRecipe[i].ResourceType.CalculateBasicWorth() * requirement.Count;
                    }
                }
			}

			return cost;
		}



        /// <summary>
        /// Plays the spend sound name as stored, without the empty check that PlayGetResource
        /// makes.
        /// </summary>
        public void PlaySpendResource()
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound(MusicSpendResource);
        }

        public void PlayGetResource()
        {
            // Falls back to a fixed sound name when no get sound is configured.
            if (!string.IsNullOrEmpty(MusicGetResource))
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound(MusicGetResource);
            }
            else
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Updating_Barn");
            }
        }
    }
}
