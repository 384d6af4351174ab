/*
 * Moves a character to a randomly chosen destination. Execute picks a goal and runs a path search
 * as a Unity coroutine through Toolbox; on success it waits out the rest of the default-behaviour
 * timeout before walking. If no full path exists, it searches again toward the closest reachable
 * point and, after that walk, records the original goal as the position. Break undoes an
 * unfinished walk by restoring the real position, removing the pause timer and stopping the search
 * coroutine.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Assets.Arch.Interop;
using Assets.Arch.Interop.Timers;
using Assets.Common;

using UnityEngine;

using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
	public class CharacterWalkingBehaviour : ICharacterBehaviour
	{
		private CharacterItem _characterItem;
		/// <summary>
		/// Kept so that a repeated Execute or a Break can stop a search that is still running.
		/// </summary>
		private Coroutine _searchingPathCoroutine;
		/// <summary>
		/// Replaced for each search; the completion callbacks read LastFoundPath from whichever
		/// finder is current.
		/// </summary>
		private PathFinder _pathFinder;
		private TimerListener _pauseBeforeWalkingTimer;

		public void Execute (object data)
		{
			_characterItem = (CharacterItem) data;
			
			Vector3 generatedRandomGoalPoint = GeneratePlaceToGoForFullMap();

			if (_searchingPathCoroutine != null)
			{
				Toolbox.Instance.StopCoroutine(_searchingPathCoroutine);
			}
			
			ChangePushAvaliability(_characterItem.Position);
			
			// Time is captured before searching so that search time counts toward the pause before
			// walking.
			float timeBeforeGeneratingPath = Time.time;
			_pathFinder = new PathFinder();
			_searchingPathCoroutine = Toolbox.Instance.StartCoroutine(_pathFinder.FindPathCoroutine(_characterItem.Position,
				generatedRandomGoalPoint, _characterItem.AvailablePlaces, () =>
			{
				if (_pathFinder.LastFoundPath != null)
				{
					ChangePushAvaliability(generatedRandomGoalPoint);
					MakeCharacterWalkingImmidiatelyOrAfterPause(timeBeforeGeneratingPath,
						_characterItem.CharacterWentToGoal);
				}
				else
				{
					// The first search found no full path, so a second search aims at the point
					// nearest the goal that the first search reached.
					Vector3 closestToGoalPoint = _pathFinder.ClosestToGoalPoint;
					
					_pathFinder = new PathFinder();
					_searchingPathCoroutine = Toolbox.Instance.StartCoroutine(_pathFinder.FindPathCoroutine(_characterItem.Position,
						closestToGoalPoint, _characterItem.AvailablePlaces, () =>
					{
						if (_pathFinder.LastFoundPath != null)
						{
							ChangePushAvaliability(generatedRandomGoalPoint);
							MakeCharacterWalkingImmidiatelyOrAfterPause(timeBeforeGeneratingPath, () =>
							{
								// After walking to the nearest point, the position is set to the
								// original goal before arrival is reported.
								_characterItem.Position = generatedRandomGoalPoint;
								_characterItem.CharacterWentToGoal();
							});
						}
						else
						{
							// Neither search succeeded, so the character returns to Default, which
							// may in turn switch it back to Walking with a new random goal.
							_characterItem.ChangeCharacterBehaviour(CharacterBehaviour.Default);
							
							SystemInformationController.Debug("Path not found! Id = " +
							_characterItem.CharacterType.Id + ", Goal = " + generatedRandomGoalPoint);
						}
					}));
				}
			}));
		}
		
		public void Break ()
		{
			_characterItem.PlaceCharacterToRealPosition();
			
			TimerDispatcher.Instance.RemoveListener(_pauseBeforeWalkingTimer);

			if (_searchingPathCoroutine != null)
			{
				Toolbox.Instance.StopCoroutine(_searchingPathCoroutine);
			}
		}

		
		/// <summary>
		/// A traveler picks one goal at random among those whose availability predicate returns
		/// true, then a random place of that goal. A tree-goal traveler gets no places, and other
		/// roles pick from AvailablePlaces. With no places, the current position is returned.
		/// </summary>
		private Vector3 GeneratePlaceToGoForFullMap ()
		{
			Vector3 result = _characterItem.Position;
			
				List<Vector3> goalPlaces = null;

				if (_characterItem.CharacterType.Role == CharacterRole.TRAVELER)
				{
					List<CharacterTravelerGoals> linkedAvaliableTravelerGoals = new List<CharacterTravelerGoals>();
					for (var i = 0; i < CharacterType.GoalPlacesForTravelerAvaliability.Count; i++)
					{
						var goalKeyValue = CharacterType.GoalPlacesForTravelerAvaliability.ElementAt(i);
						if (goalKeyValue.Value.Invoke())
						{
							linkedAvaliableTravelerGoals.Add(goalKeyValue.Key);
						}
					}
					
					if (linkedAvaliableTravelerGoals.Count > 0)
					{
						// Random.Range with int arguments excludes the upper bound, so with 3
						// goals it returns 0, 1 or 2.
						int randomGoal = UnityEngine.Random.Range(0, linkedAvaliableTravelerGoals.Count);
						if (randomGoal < linkedAvaliableTravelerGoals.Count)
						{
							CharacterTravelerGoals travelerGoal = linkedAvaliableTravelerGoals[randomGoal];
							var goalPlacesForTraveler = new List<Vector3>();
							var goalsAndPosition = CharacterType.GoalPlacesForTraveler;
							if (goalsAndPosition.ContainsKey(travelerGoal))
							{
								goalPlaces = goalsAndPosition[travelerGoal].Invoke();
							}
						}
					}
				}
				else if (_characterItem.CharacterType.Role != CharacterRole.GOAL_TRAVELER_FOR_TREES)
				{
					goalPlaces = _characterItem.AvailablePlaces;
				}

				if ((goalPlaces != null) && (goalPlaces.Count > 0))
				{
					result = goalPlaces[UnityEngine.Random.Range(0, goalPlaces.Count)];
				}
			
			return result;
		}
		
		private Vector3 GeneratePlaceToGoForOrderTree ()
		{
			List<Vector3> orderTreeGuestsGrid =
				Toolbox.Instance.StaticData.SceneType.OrderTreeGuestsGrid.CellCoordinates;
			return orderTreeGuestsGrid[UnityEngine.Random.Range(0, orderTreeGuestsGrid.Count)];
		}

		public void ChangePushAvaliability (Vector3 goalPoint = null)
		{
			_characterItem.ChangeEventPermissions(CharacterEventPermission.Push, true);
		}

		/// <summary>
		/// The pause is the default timeout minus the time already spent searching. With a timeout
		/// of 3 and a 1-second search, the walk starts after 2 seconds via TimerDispatcher; if the
		/// search took 4 seconds, it starts at once.
		/// </summary>
		private void MakeCharacterWalkingImmidiatelyOrAfterPause(float timeBeforePathGeneration,
			Action callbackAfterWalkingWillBeFinished)
		{
			float behaviourTimeout = _characterItem.CharacterType.GetTimeAfterBehaviour(CharacterBehaviour.Default);
			float timePassedSincePathGenerated = Time.time - timeBeforePathGeneration;
				float pauseTime = behaviourTimeout - timePassedSincePathGenerated;
				Action actionAfterPause = () =>
				{
					// Reads _pathFinder when the action runs, which is the finder whose search
					// just completed.
					_characterItem.MakeCharacterWalk(_pathFinder.LastFoundPath, callbackAfterWalkingWillBeFinished);
				};
				
				if (pauseTime > 0f)
				{
					_pauseBeforeWalkingTimer = TimerDispatcher.Instance.AddListner(pauseTime, actionAfterPause);
				}
				else
				{
					actionAfterPause();
				}
		}
	}
}
