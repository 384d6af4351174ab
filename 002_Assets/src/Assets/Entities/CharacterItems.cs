/*
 * Keeps every character item keyed by its Id and keeps a shared list of grid cells that travelling
 * characters may move to. CalculateItemsData rebuilds that list and then recalculates each
 * character's dynamic data. The list starts as all cells of the scene's characters grid. Outside
 * farm mode, cells owned by zones and cells around traveler goals that are not yet available are
 * removed. Cells covered by building shapes are always removed. When a zone opens,
 * AddZoneCellsToAvailablePlacesForTraveling adds cells back, and AddCharacterToOpenZone frees the
 * character tied to that zone.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Interop;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
	public class CharacterItems : IItemsCalculate
	{
		public event System.Action<CharacterItem> OnCharacterOpened;

		/// <summary>
		/// A null list leaves Rows empty; a duplicate Id makes Dictionary.Add throw
		/// ArgumentException.
		/// </summary>
		public CharacterItems(List<CharacterItem_Proto> characterItems)
		{
			this.Rows = new Dictionary<int, CharacterItem>();
			if (characterItems != null)
				for (int i = 0; i < characterItems.Count; i++)
					this.Rows.Add(characterItems[i].Id, new CharacterItem(characterItems[i]));
		}

		public Dictionary<int, CharacterItem> Rows { get; private set; }


		public void CalculateItemsData()
		{
			// The travel cells are rebuilt before the per-character loop, so each character's
			// recalculation runs after the list is fresh.
			CalculateFreeFromObjectsAvailablePlacesForTraveling();

			for (int i = 0; i < Rows.Count; i++)
			{
				CharacterItem controller = this.Rows.ElementAt(i).Value;
				controller.CalculateDynamicData();
			}
		}

		public CharacterItem FindCharacter(CharacterType type)
		{
			// Returns the first match in dictionary enumeration order. When nothing matches, the
			// placeholder pair yields null; its -1 key is never read.
			return (from x in this.Rows where x.Value.CharacterType.Equals(type) select x)
				.DefaultIfEmpty(new KeyValuePair<int, CharacterItem>(-1, null))
				.First().Value;
		}

		public CharacterItem FindCharacter(int typeId)
		{
			// An id missing from the admin character types returns null instead of throwing.
			return Toolbox.Instance.AdminData.CharacterTypes.Rows.ContainsKey(typeId)
				? FindCharacter(Toolbox.Instance.AdminData.CharacterTypes.Rows[typeId])
				: null;
		}

		public List<Vector3> AvailablePlacesForTraveling { get; set; }

		/// <summary>
		/// Writes AvailablePlacesForTraveling. Its only caller removes building cells from the
		/// result right after.
		/// </summary>
		private void CalculateBasicAvailablePlacesForTraveling()
		{
			if (!Toolbox.Instance.isTlenFarmModeActive)
			{
				List<Vector3> engagedByZonesPositions = Toolbox.Instance.DynamicData.ZoneItems.GetAllZonesCells();
				List<Vector3> engagedByUnavailableGoalsPositions = new List<Vector3>();

				// Fire has no entry in IdOfZoneForTravelerGoal, so its cells are never excluded
				// here, even while no garbage is burning.
				foreach (CharacterTravelerGoals goal in CharacterType.IdOfZoneForTravelerGoal.Keys.ToArray())
				{
					System.Func<bool> goalPlacesAvaliabilityDelegate;
					System.Func<List<Vector3>> goalPlacesDelegate;

					// A goal's cells are excluded only when both delegates exist and availability
					// returns false; for example, an unrestored Library removes the cells around
					// it.
					if (
						CharacterType.GoalPlacesForTravelerAvaliability.TryGetValue(goal, out goalPlacesAvaliabilityDelegate)
						&& CharacterType.GoalPlacesForTraveler.TryGetValue(goal, out goalPlacesDelegate)
						&& !goalPlacesAvaliabilityDelegate()
					)
					{
						List<Vector3> positions = goalPlacesDelegate();

						for (int i = 0; i < positions.Count; i++)
						{
							Vector3 currentPos = positions[i];

							// Keeps each blocked cell once, even when two goals share cells.
							if (!engagedByUnavailableGoalsPositions.Contains(currentPos))
								engagedByUnavailableGoalsPositions.Add(currentPos);
						}
					}
				}

				// A grid cell survives only if no zone and no unavailable goal uses it; Except is
				// set-based, so duplicate grid cells also collapse to one.
				this.AvailablePlacesForTraveling =
					Toolbox.Instance.StaticData.SceneType.CharactersGrid.CellCoordinates
					.Except(engagedByZonesPositions)
					.Except(engagedByUnavailableGoalsPositions)
					.ToList();
			}
			else
			{
				// The grid's own list is assigned here without a copy, but the caller replaces it
				// at once with a new list built by Except, so later Add calls do not touch the
				// grid.
				this.AvailablePlacesForTraveling = Toolbox.Instance.StaticData.SceneType.CharactersGrid.CellCoordinates;
			}
		}

		/// <summary>
		/// Collects every cell under a placeable building's shape, laid out at the building's
		/// position. Flag decorations and items with no position, type or shape add nothing.
		/// </summary>
		private List<Vector3> FindAllEngagedByBuildingsPositions()
		{
			List<Controller> buildings = new List<Controller>();
			List<Vector3> engagedByItemsPositions = new List<Vector3>();
			SceneController.GetBuildingsControllers(Toolbox.Instance.SceneController, ref buildings, new List<System.Type> { typeof(PlaceableController) }, false);

			for (int i = 0; i < buildings.Count; i++)
			{
				Item currentBuilding = buildings[i].Item;

				//некоторым зданиям не нужно показывать флаговый шток
				DecorationItem decorationBuilding = currentBuilding as DecorationItem;
				if (decorationBuilding != null && decorationBuilding.DecorationType.BehaviourType == DecorationBehaviourType.DECOR_BEHAVIOUR_FLAG)
					continue;

				Vector3 currentPosition = currentBuilding.TryGetPosition();
				Assets.Arch.Mvc.Type currentItemType = Assets.Arch.Mvc.Item.GetTypeOfItem(currentBuilding);

				if (currentItemType != null)
				{
					List<Vector3> currentShape = currentItemType.TryGetShape();

					if (currentPosition != null && !currentPosition.IsNull() &&
						currentShape != null && currentShape.Count > 0)
					{
						List<Vector3> currentWholeShape = GridUtils.CalculatePositionWithShape(currentShape, currentPosition);
						engagedByItemsPositions.AddRange(currentWholeShape);
					}
				}
			}

			return engagedByItemsPositions;
		}

		public void CalculateFreeFromObjectsAvailablePlacesForTraveling()
		{
			// Building cells are gathered first and then subtracted from the basic set, so a cell
			// a building covers stays excluded in every mode.
			List<Vector3> engagedByItemsPositions = FindAllEngagedByBuildingsPositions();

			CalculateBasicAvailablePlacesForTraveling();

			this.AvailablePlacesForTraveling = this.AvailablePlacesForTraveling.Except(engagedByItemsPositions).ToList();
		}

		/// <summary>
		/// Expects AvailablePlacesForTraveling to be built already. Only cells inside the
		/// characters grid and not yet in the list are added.
		/// </summary>
		public void AddZoneCellsToAvailablePlacesForTraveling(int idZone)
		{
			var goalsAndZoneIds = new Dictionary<CharacterTravelerGoals, int>();

			// Get all goals and zone ids
			for (int i = 0; i < CharacterType.IdOfZoneForTravelerGoal.Count; i++)
			{
				var kv = CharacterType.IdOfZoneForTravelerGoal.ElementAt(i);
				// Zone ids come from delegates, so they are read from the current admin data on
				// each call.
				goalsAndZoneIds.Add(kv.Key, kv.Value());
			}

			// Check if there is a goal whose ids corresponds with zone
			if (goalsAndZoneIds.ContainsValue(idZone))
			{
				// If several goals share this zone, the first in enumeration order is used. Its
				// cells are added only while the goal is available, so an unrestored Library adds
				// nothing.
				var currentGoalAndZoneIds = goalsAndZoneIds.First(x => x.Value == idZone).Key;
				System.Func<bool> goalPlacesAvaliabilityDelegate;
				System.Func<List<Vector3>> goalPlacesDelegate;

				if (
					CharacterType.GoalPlacesForTravelerAvaliability.TryGetValue(currentGoalAndZoneIds, out goalPlacesAvaliabilityDelegate)
					&& CharacterType.GoalPlacesForTraveler.TryGetValue(currentGoalAndZoneIds, out goalPlacesDelegate)
					&& goalPlacesAvaliabilityDelegate()
				)
				{
					List<Vector3> positions = goalPlacesDelegate();

					for(int i = 0; i < positions.Count; i++)
					{
						Vector3 currentPos = positions[i];

						if (
							Toolbox.Instance.StaticData.SceneType.CharactersGrid.CellCoordinates.Contains(currentPos) &&
							!AvailablePlacesForTraveling.Contains(currentPos)
						)
						{
							AvailablePlacesForTraveling.Add(currentPos);
						}
					}
				}
			}
			else
			{
				// Zones not tied to a goal add all cells of their zone type; idZone must be a key
				// of ZoneItems.Rows, or the indexer throws KeyNotFoundException.
				List<Vector3> cellCoordinates = Toolbox.Instance.DynamicData.ZoneItems.Rows[idZone].ZoneType.Cells;

				for (int i = 0; i < cellCoordinates.Count; i++)
				{
					Vector3 currentPos = cellCoordinates[i];

					if (
						Toolbox.Instance.StaticData.SceneType.CharactersGrid.CellCoordinates.Contains(currentPos) &&
						!AvailablePlacesForTraveling.Contains(currentPos)
					)
					{
						AvailablePlacesForTraveling.Add(currentPos);
					}
				}
			}
		}

		/// <summary>
		/// Does nothing in friend mode.
		/// </summary>
		public void AddCharacterToOpenZone(int zoneId)
		{
			CharacterItem currCharacter = null;

			if (!Toolbox.Instance.isFriendModeActive)
			{
				for (int i = 0; i < Rows.Count; i++)
				{
					// The loop does not stop at a match, so the last character whose ZoneAvaliable
					// equals zoneId is the one used.
					CharacterItem x = Rows.ElementAt(i).Value;

					if (x.CharacterType.ZoneAvaliable == zoneId)
					{
						currCharacter = x;
					}
				}

				// Only a character still in NEW_YEAR_EVENT state with the AVAILABLE_FOR_ZONE_OPEN
				// role is freed, so a second call for the same zone does nothing.
				if (currCharacter != null && 
					currCharacter.Avaliability == CharacterState.NEW_YEAR_EVENT && 
					currCharacter.CharacterType.Role == CharacterRole.AVAILABLE_FOR_ZONE_OPEN)
				{
					currCharacter.Avaliability = CharacterState.FREE;
					// Subscribers run after the state becomes FREE but before Position is moved to
					// the zone's spot.
					OnCharacterOpened?.Invoke(currCharacter);
					currCharacter.Position = Toolbox.Instance.AdminData.ZoneTypes.Rows[zoneId].PositionForCharacter;
					CharacterFieldController controller = currCharacter.CalculateDynamicData(false);

					// Открываем диалоги при открытии персонажа (если они есть)
					if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow)
					{
						List<TalkItem> openCharacterDialogs = currCharacter.CharacterType.OpenCharacterDialogs;

						if (openCharacterDialogs.Count > 0)
						{
							TalkController talkController = TalkController.CreateDialog(new TalkDialogItem(openCharacterDialogs));
							talkController.Instantiate();
						}
					}
				}
			}
		}
	}
}
