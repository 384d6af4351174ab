/*
 * Turns game events such as collected resources, bed harvests, restored plantations, tea houses
 * and locations, and assembled tea recipes into progress on fixed achievement ids. Each event
 * method picks at most one id and passes it to ChangeAchievementProgress. That method looks up the
 * admin achievement type, adds the delta to the player's achievement item held by the Toolbox
 * singleton and, when a level becomes observable, marks it, queries the server and refreshes the
 * achievement room door. ChangeProgressDependentOnAchievements then adds one point to an aggregate
 * achievement once every achievement in its group is completed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Entities
{	
	public class AchievementManager
	{			
		/// <summary>
		/// Pairs an admin achievement type id with an optional iOS Game Center id. Equality and
		/// hashing look only at AdminTypeId, so the type can serve as a dictionary key no matter
		/// what the Game Center string holds.
		/// </summary>
		public class AchievementId
		{
			public int AdminTypeId;
			public string IOSGameCenterId;

			/// <summary>
			/// The Game Center id defaults to an empty string, and every field declared below
			/// relies on that default.
			/// </summary>
			public AchievementId(int adminTypeId, string iosGameCenterId = "")
			{
				AdminTypeId = adminTypeId;
				IOSGameCenterId = iosGameCenterId;
			}

			/// <summary>
			/// Returns false for null or for any other type; otherwise two ids with the same
			/// AdminTypeId compare equal even when their Game Center strings differ.
			/// </summary>
			public override bool Equals(object obj)
			{
				if(obj == null)
					return false;
				if(!(obj is AchievementId))
					return false;

				return (obj as AchievementId).AdminTypeId == AdminTypeId;
			}

			/// <summary>
			/// Hashes the same single field Equals compares, so equal ids land in the same
			/// dictionary bucket.
			/// </summary>
			public override int GetHashCode()
			{
				return AdminTypeId.GetHashCode();
			}
		}

		/// <summary>
		/// Each number is the admin type id used as a key into AdminData.AchievementTypes and into
		/// PlayerObserverData.AchievementItems rows. The ids run from 1 to 75 with no gaps.
		/// </summary>
		public readonly AchievementId AchievementId_CollectEarthBed = new AchievementId(1);
		public readonly AchievementId AchievementId_CollectPlant = new AchievementId(2);
		public readonly AchievementId AchievementId_CollectMilkBed = new AchievementId(3);
		public readonly AchievementId AchievementId_CollectEggsBed = new AchievementId(4);
		public readonly AchievementId AchievementId_BuyManufacture = new AchievementId(5);
		public readonly AchievementId AchievementId_BuyDecoration = new AchievementId(6);
		public readonly AchievementId AchievementId_ProduceInManufacture = new AchievementId(7);
		public readonly AchievementId AchievementId_SellInRoadsideshop = new AchievementId(8);
		public readonly AchievementId AchievementId_BuyInRoadsideshop = new AchievementId(9);
		public readonly AchievementId AchievementId_CompleteOrderFirstOrderBoard = new AchievementId(10);
		public readonly AchievementId AchievementId_RestoreSecondOrderBoard = new AchievementId(11);
		public readonly AchievementId AchievementId_CompleteOrderSecondOrderBoard = new AchievementId(12);
		public readonly AchievementId AchievementId_RestoreThirdOrderBoard = new AchievementId(13);
		public readonly AchievementId AchievementId_SendAircraftThirdOrderBoard = new AchievementId(14);

		public readonly AchievementId AchievementId_CollectCoins = new AchievementId(15);

		public readonly AchievementId AchievementId_CollectElementsOfEarth = new AchievementId(16);
		public readonly AchievementId AchievementId_CollectElementsOfFire = new AchievementId(17);
		public readonly AchievementId AchievementId_CollectElementsOfLight = new AchievementId(18);
		public readonly AchievementId AchievementId_CollectElementsOfAir = new AchievementId(19);
		public readonly AchievementId AchievementId_CollectElementsOfWater = new AchievementId(20);
		public readonly AchievementId AchievementId_CollectElementsOfDark = new AchievementId(21);
		/// <summary>
		/// Aggregate achievement that TryToCompleteDependentAchievement advances once all six
		/// element collection achievements are completed.
		/// </summary>
		public readonly AchievementId AchievementId_CollectAllElementsAchievements = new AchievementId(22);

		public readonly AchievementId AchievementId_RestoreLocations_Earth = new AchievementId(23);
		public readonly AchievementId AchievementId_RestoreLocations_Fire = new AchievementId(24);
		public readonly AchievementId AchievementId_RestoreLocations_Light = new AchievementId(25);
		public readonly AchievementId AchievementId_RestoreLocations_Air = new AchievementId(26);
		public readonly AchievementId AchievementId_RestoreLocations_Water = new AchievementId(27);
		public readonly AchievementId AchievementId_RestoreLocations_Dark = new AchievementId(28);		
		/// <summary>
		/// Aggregate achievement for the six location restoration achievements, driven by the same
		/// dependent check.
		/// </summary>
		public readonly AchievementId AchievementId_CollectAllLocationsRestoreAchievements = new AchievementId(29);
		public readonly AchievementId AchievementId_ResearchLocation = new AchievementId(30);
		public readonly AchievementId AchievementId_GetLocationLoot = new AchievementId(31);

		public readonly AchievementId AchievementId_RestoreKitchen = new AchievementId(32);
		public readonly AchievementId AchievementId_CookRecipeOfADay = new AchievementId(33);
		public readonly AchievementId AchievementId_ResearchExperimentalRecipes = new AchievementId(34);

		public readonly AchievementId AchievementId_RestoreAltar = new AchievementId(35);
		public readonly AchievementId AchievementId_SpendAltarMinigameEnergy = new AchievementId(36);
		public readonly AchievementId AchievementId_OpenAltarMinigameFloor = new AchievementId(37);
		public readonly AchievementId AchievementId_DestroyAltarMinigameObstacles = new AchievementId(38);

		public readonly AchievementId AchievementId_OpenFieldChest = new AchievementId(39);

		public readonly AchievementId AchievementId_RestoreLibrary = new AchievementId(40);
		public readonly AchievementId AchievementId_AssembleTeaRecipe_Earth = new AchievementId(41);
		public readonly AchievementId AchievementId_AssembleTeaRecipe_Fire = new AchievementId(42);
		public readonly AchievementId AchievementId_AssembleTeaRecipe_Light = new AchievementId(43);
		public readonly AchievementId AchievementId_AssembleTeaRecipe_Air = new AchievementId(44);
		public readonly AchievementId AchievementId_AssembleTeaRecipe_Water = new AchievementId(45);
		public readonly AchievementId AchievementId_AssembleTeaRecipe_Dark = new AchievementId(46);
		
		public readonly AchievementId AchievementId_RestoreTeaHouse_Earth = new AchievementId(47);
		public readonly AchievementId AchievementId_RestoreTeaHouse_Fire = new AchievementId(48);
		public readonly AchievementId AchievementId_RestoreTeaHouse_Light = new AchievementId(49);
		public readonly AchievementId AchievementId_RestoreTeaHouse_Air = new AchievementId(50);
		public readonly AchievementId AchievementId_RestoreTeaHouse_Water = new AchievementId(51);
		public readonly AchievementId AchievementId_RestoreTeaHouse_Dark = new AchievementId(52);
		
		public readonly AchievementId AchievementId_RestorePlantation_Earth = new AchievementId(53);
		public readonly AchievementId AchievementId_RestorePlantation_Fire = new AchievementId(54);
		public readonly AchievementId AchievementId_RestorePlantation_Light = new AchievementId(55);
		public readonly AchievementId AchievementId_RestorePlantation_Air = new AchievementId(56);
		public readonly AchievementId AchievementId_RestorePlantation_Water = new AchievementId(57);
		public readonly AchievementId AchievementId_RestorePlantation_Dark = new AchievementId(58);

		/// <summary>
		/// Aggregate achievement over the eighteen tea recipe, tea house and plantation
		/// achievements listed in ChangeProgressDependentOnAchievements.
		/// </summary>
		public readonly AchievementId AchievementId_CollectAllTeaAchievements = new AchievementId(59);

		public readonly AchievementId AchievementId_RestoreWardrobe = new AchievementId(60);
		public readonly AchievementId AchievementId_CollectCustomizeFullSet = new AchievementId(61);
		public readonly AchievementId AchievementId_CollectCustomizeItem = new AchievementId(62);
		public readonly AchievementId AchievementId_CollectCraftItem = new AchievementId(63);
		public readonly AchievementId AchievementId_CreateCraftItem = new AchievementId(64);

		public readonly AchievementId AchievementId_ParticipateEvent = new AchievementId(65);

		public readonly AchievementId AchievementId_BecomeLeagueMember_Green = new AchievementId(66);
		public readonly AchievementId AchievementId_BecomeLeagueMember_Red = new AchievementId(67);
		public readonly AchievementId AchievementId_BecomeLeagueMember_Yellow = new AchievementId(68);
		public readonly AchievementId AchievementId_BecomeLeagueMember_White = new AchievementId(69);
		public readonly AchievementId AchievementId_BecomeLeagueMember_Oolong = new AchievementId(70);
		public readonly AchievementId AchievementId_BecomeLeagueMember_Black = new AchievementId(71);
		public readonly AchievementId AchievementId_BecomeLeagueMember_AllTeas = new AchievementId(72);

		public readonly AchievementId AchievementId_HelpUsingCommunityInbox = new AchievementId(73);
		public readonly AchievementId AchievementId_HelpOnFriendField = new AchievementId(74);
		public readonly AchievementId AchievementId_RestoreCommunityHouse = new AchievementId(75);
				
		/// <summary>
		/// Chooses an achievement from the requirement type and adds requirement.Count as the
		/// delta. For example, a RESOURCE requirement of 50 money adds 50 to CollectCoins.
		/// Requirement types other than the three handled leave the target null, and nothing
		/// changes.
		/// </summary>
		public void AddRequirement(Requirement requirement)
		{
			AchievementId achievementToProgress = null;
			
			switch(requirement.Type)
			{
				case RequirementType.RESOURCE:
					// Only money and the six element resource subtypes map to an achievement; any
					// other resource subtype falls through with the target still null.
					switch(requirement.ResourceType.GenesisType)
					{
						case ResourceSubtypes.MONEY_RESOURCE:
							achievementToProgress = AchievementId_CollectCoins;
							break;
						case ResourceSubtypes.ELEMENT_OF_EARTH_RESOURCE:
							achievementToProgress = AchievementId_CollectElementsOfEarth;
							break;
						case ResourceSubtypes.ELEMENT_OF_FIRE_RESOURCE:
							achievementToProgress = AchievementId_CollectElementsOfFire;
							break;
						case ResourceSubtypes.ELEMENT_OF_LIGHT_RESOURCE:
							achievementToProgress = AchievementId_CollectElementsOfLight;
							break;
						case ResourceSubtypes.ELEMENT_OF_AIR_RESOURCE:
							achievementToProgress = AchievementId_CollectElementsOfAir;
							break;
						case ResourceSubtypes.ELEMENT_OF_WATER_RESOURCE:
							achievementToProgress = AchievementId_CollectElementsOfWater;
							break;
						case ResourceSubtypes.ELEMENT_OF_DARK_RESOURCE:
							achievementToProgress = AchievementId_CollectElementsOfDark;
							break;
					}
					break;
				case RequirementType.CRAFT:
					achievementToProgress = AchievementId_CollectCraftItem;
					break;
				case RequirementType.CUSTOMIZE_SET_ELEMENT:
					achievementToProgress = AchievementId_CollectCustomizeItem;
					break;
			}

			if(achievementToProgress!=null)
				ChangeAchievementProgress(achievementToProgress,requirement.Count);
		}

		/// <summary>
		/// Maps plantation type 1 through 6 to Earth, Fire, Light, Air, Water and Dark in that
		/// order and adds 1. Any other value, including 0 or a negative number, is ignored.
		/// </summary>
		public void RestorePlantation(int type)
		{
			AchievementId achievementToProgress = null;
			switch (type)
			{
				case 1:
					achievementToProgress = AchievementId_RestorePlantation_Earth;
					break;
				case 2:
					achievementToProgress = AchievementId_RestorePlantation_Fire;
					break;
				case 3:
					achievementToProgress = AchievementId_RestorePlantation_Light;
					break;
				case 4:
					achievementToProgress = AchievementId_RestorePlantation_Air;
					break;
				case 5:
					achievementToProgress = AchievementId_RestorePlantation_Water;
					break;
				case 6:
					achievementToProgress = AchievementId_RestorePlantation_Dark;
					break;
				default:
					break;
			}
			if (achievementToProgress != null)
				ChangeAchievementProgress(achievementToProgress, 1);
		}

		/// <summary>
		/// Uses the same 1 to 6 element order as RestorePlantation and adds 1 to the matching tea
		/// house achievement; out of range types are ignored.
		/// </summary>
		public void RestoreTeaHouse(int type)
		{
			AchievementId achievementToProgress = null;
			switch (type)
			{
				case 1:
					achievementToProgress = AchievementId_RestoreTeaHouse_Earth;
					break;
				case 2:
					achievementToProgress = AchievementId_RestoreTeaHouse_Fire;
					break;
				case 3:
					achievementToProgress = AchievementId_RestoreTeaHouse_Light;
					break;
				case 4:
					achievementToProgress = AchievementId_RestoreTeaHouse_Air;
					break;
				case 5:
					achievementToProgress = AchievementId_RestoreTeaHouse_Water;
					break;
				case 6:
					achievementToProgress = AchievementId_RestoreTeaHouse_Dark;
					break;
				default:
					break;
			}
			if (achievementToProgress != null)
				ChangeAchievementProgress(achievementToProgress, 1);
		}

		/// <summary>
		/// Restoration points are grouped in threes per element, so point 14 falls in {13,14,15}
		/// and advances the Water achievement by 1. The dictionary is rebuilt on every call.
		/// </summary>
		public void RestoreLocation(int pointId)
		{			
			Dictionary<AchievementId, int[]> achievementsToPointsDictionary = new Dictionary<AchievementId, int[]>()
			{
				{ AchievementId_RestoreLocations_Earth,     new int[] {1,2,3} },
				{ AchievementId_RestoreLocations_Fire,      new int[] {4,5,6} },
				{ AchievementId_RestoreLocations_Light,     new int[] {7,8,9} },
				{ AchievementId_RestoreLocations_Air,       new int[] {10,11,12} },
				{ AchievementId_RestoreLocations_Water,     new int[] {13,14,15} },
				{ AchievementId_RestoreLocations_Dark,      new int[] {16,17,18} }
			};

			// Each point appears in only one array, so at most one pair matches. DefaultIfEmpty
			// supplies a pair with a null key and null value so that First does not throw for an
			// unknown point such as 19, and the null Value check below then skips the update.
			KeyValuePair<AchievementId, int[]> fromDicWithInputPoint = achievementsToPointsDictionary.Where(x => x.Value.Contains(pointId)).DefaultIfEmpty(new KeyValuePair<AchievementId,int[]>(null,null)).First();

			if (fromDicWithInputPoint.Value != null)
				ChangeAchievementProgress(fromDicWithInputPoint.Key, 1);
		}

		/// <summary>
		/// Maps each tea subtype to an element-named achievement: green to Earth, red to Fire,
		/// yellow to Light, white to Air, oolong to Water and black to Dark. Any other subtype is
		/// ignored.
		/// </summary>
		public void AssemblyTeaResipe(TeaSubtype sort)
		{
			AchievementId achievementToProgress = null;

			switch(sort)
			{
				case TeaSubtype.GREEN_TEA:
					achievementToProgress = AchievementId_AssembleTeaRecipe_Earth;
					break;
				case TeaSubtype.RED_TEA:
					achievementToProgress = AchievementId_AssembleTeaRecipe_Fire;
					break;
				case TeaSubtype.YELLOW_TEA:
					achievementToProgress = AchievementId_AssembleTeaRecipe_Light;
					break;
				case TeaSubtype.WHITE_TEA:
					achievementToProgress = AchievementId_AssembleTeaRecipe_Air;
					break;
				case TeaSubtype.OOLONG_TEA:
					achievementToProgress = AchievementId_AssembleTeaRecipe_Water;
					break;
				case TeaSubtype.BLACK_TEA:
					achievementToProgress = AchievementId_AssembleTeaRecipe_Dark;
					break;
			}

			if(achievementToProgress != null)
				ChangeAchievementProgress(achievementToProgress,1);
		}

		/// <summary>
		/// Only earthen, milk tree and egg tree beds count. The delta is the sum of Count over
		/// RESOURCE requirements whose genesis type is planterable or gatherable. For example, 3
		/// planterable plus 2 gatherable plus some coins adds 5.
		/// </summary>
		public void CollectFromBed(BedSubtype subtype, List<Requirement> resourcesToCollect)
		{
			AchievementId achievementToProgress = null;
			switch(subtype)
			{
				case BedSubtype.EARTHEN_BED:
					achievementToProgress = AchievementId_CollectEarthBed;
					break;
				case BedSubtype.MILK_TREE_ACT_LIKE_BED:
					achievementToProgress = AchievementId_CollectMilkBed;
					break;
				case BedSubtype.EGG_TREE_ACT_LIKE_BED:
					achievementToProgress = AchievementId_CollectEggsBed;
					break;
			}

			if(achievementToProgress!=null)
			{
				// If no requirement qualifies, count stays 0 and ChangeAchievementProgress still
				// runs with a zero delta, which still performs the observable level check.
				int count = 0;
				for(int i=0; i<resourcesToCollect.Count; i++)
				{
					Requirement r = resourcesToCollect[i];
					if(r.Type == RequirementType.RESOURCE)
					{
						if(r.ResourceType.GenesisType == ResourceSubtypes.PLANTERABLE_RESOURCE || r.ResourceType.GenesisType == ResourceSubtypes.GATHERABLE_RESOURCE)
							count += r.Count;
					}
				}
				ChangeAchievementProgress(achievementToProgress, count);
			}
		}

		/// <summary>
		/// Takes the admin type id of an achievement and runs all three group checks against it.
		/// Only a group whose members include that id can advance its aggregate, which is 22 for
		/// elements, 29 for locations and 59 for tea.
		/// </summary>
		public void ChangeProgressDependentOnAchievements(int idAchievement)
		{
			TryToCompleteDependentAchievement(idAchievement, new List<AchievementId>() 
			{ AchievementId_CollectElementsOfEarth, AchievementId_CollectElementsOfFire, 
				AchievementId_CollectElementsOfLight, AchievementId_CollectElementsOfAir, 
				AchievementId_CollectElementsOfWater, AchievementId_CollectElementsOfDark }
			, AchievementId_CollectAllElementsAchievements);

			TryToCompleteDependentAchievement(idAchievement, new List<AchievementId>() 
				{ AchievementId_RestoreLocations_Earth, AchievementId_RestoreLocations_Fire, 
					AchievementId_RestoreLocations_Light, AchievementId_RestoreLocations_Air, 
					AchievementId_RestoreLocations_Water, AchievementId_RestoreLocations_Dark }
				, AchievementId_CollectAllLocationsRestoreAchievements);

			TryToCompleteDependentAchievement(idAchievement, new List<AchievementId>() 
				{ AchievementId_AssembleTeaRecipe_Earth, AchievementId_AssembleTeaRecipe_Fire, 
					AchievementId_AssembleTeaRecipe_Light, AchievementId_AssembleTeaRecipe_Air, 
					AchievementId_AssembleTeaRecipe_Water, AchievementId_AssembleTeaRecipe_Dark,
					AchievementId_RestoreTeaHouse_Earth, AchievementId_RestoreTeaHouse_Fire,
					AchievementId_RestoreTeaHouse_Light, AchievementId_RestoreTeaHouse_Air,
					AchievementId_RestoreTeaHouse_Water, AchievementId_RestoreTeaHouse_Dark,
					AchievementId_RestorePlantation_Earth, AchievementId_RestorePlantation_Fire, 
					AchievementId_RestorePlantation_Light, AchievementId_RestorePlantation_Air, 
					AchievementId_RestorePlantation_Water, AchievementId_RestorePlantation_Dark }
				, AchievementId_CollectAllTeaAchievements);
		}

		/// <summary>
		/// Adds 1 to the aggregate only when the input id belongs to the group, every member row is
		/// Completed, and the aggregate row exists and is not yet completed. Because the aggregate
		/// must not already be completed, repeated calls do not keep adding once it finishes. Rows
		/// are indexed directly by AdminTypeId.
		/// </summary>
		private void TryToCompleteDependentAchievement(int inputId, List<AchievementId> achievementsToCheck, AchievementId achievementToProgress)
		{
			bool hasInput = false;
			bool inputConditionsCompleted = true;
			AchievementItem progressedItem = MonoSingleton<Toolbox>.Instance.PlayerObserverData.AchievementItems.Rows[achievementToProgress.AdminTypeId];

			for (int i = 0; i < achievementsToCheck.Count; i++)
			{
				// The |= and &= operators keep scanning every member without exiting early, so the
				// completion flag covers the whole group.
				hasInput |= achievementsToCheck[i].AdminTypeId == inputId;
				inputConditionsCompleted &= MonoSingleton<Toolbox>.Instance.PlayerObserverData.AchievementItems.Rows[achievementsToCheck[i].AdminTypeId].Completed;
			}

			if (hasInput && inputConditionsCompleted && progressedItem != null && !progressedItem.Completed)
				MonoSingleton<Toolbox>.Instance.AchievementManager.ChangeAchievementProgress(achievementToProgress, 1);
		}

		/// <summary>
		/// Does nothing when the admin data has no type for the id or the player's achievement
		/// items are null. Otherwise the delta is added unchanged, whether it is 0 or a large
		/// count.
		/// </summary>
		public void ChangeAchievementProgress(AchievementId idAchievement, int deltaProgress = 1)
		{
			AchievementType achievementType = MonoSingleton<Toolbox>.Instance.AdminData.AchievementTypes.Rows.ContainsKey(idAchievement.AdminTypeId) ? MonoSingleton<Toolbox>.Instance.AdminData.AchievementTypes.Rows[idAchievement.AdminTypeId] : null;
			if (achievementType != null && MonoSingleton<Toolbox>.Instance.PlayerObserverData.AchievementItems != null)
			{
				AchievementItem achievementItem = MonoSingleton<Toolbox>.Instance.PlayerObserverData.AchievementItems.FindItemForType(achievementType);
				achievementItem.Progress += deltaProgress;

				// LevelBasedOnProgress is 1-based while ObservedLevels is indexed from 0, so
				// reaching level 2 sets ObservedLevels[1]. The level is marked before the server
				// query is sent with the item's Id, and the achievement room door state is updated
				// last.
				if (achievementItem.HasLevelThatCanBeObserved)
				{
					achievementItem.ObservedLevels[achievementItem.LevelBasedOnProgress - 1] = true;
					MonoSingleton<Toolbox>.Instance.PlayerObserverData.AchievementItems.CompleteAchievementQueryToServer(achievementItem.Id);
					MonoSingleton<Toolbox>.Instance.DynamicData.AchievementRoomItem.UpdateDoorState();
				}
			}
		}
	}
}
