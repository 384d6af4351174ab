/*
 * Idle behaviour for a character. When the character is free, it re-enables push events and plays
 * a standing pose; a traveler instead plays the animation linked to the traveler goal area it
 * currently stands in. Afterwards most characters are handed straight to the Walking behaviour, so
 * idling lasts only as long as this call.
 */
using System;
using System.Linq;

using Assets.Arch.Interop;
using Assets.Common;
using Assets.Entities;

namespace Assets.Entities
{
	public class CharacterDefaultBehaviour : ICharacterBehaviour
	{
		private CharacterItem _characterItem;
		
		
		public void Execute (Object data)
		{
			_characterItem = (CharacterItem) data;
			
			if (_characterItem.Avaliability == CharacterState.FREE)
			{
				ChangePushAvaliability();
				
				if (_characterItem.CharacterType.Role != CharacterRole.TRAVELER)
				{
					_characterItem.PlayAnimation(CharacterCommonAnimationType.Stand);
				}
				else
				{
					var goalsAndPosition = CharacterType.GoalPlacesForTraveler;
					
					bool foundPlaceForAnimation = false;
					var animationForTraverler = CharacterCommonAnimationType.Stand;
					
					// Stops at the first goal whose places include the current position; later
					// goals that also contain it are ignored.
					for (var i = 0; i < goalsAndPosition.Count && !foundPlaceForAnimation; i++)
					{
						var goalKeyValue = goalsAndPosition.ElementAt(i);
						var goals = goalKeyValue.Value.Invoke();

						if (goals.Contains(_characterItem.Position))
						{
							foundPlaceForAnimation = true;
							bool hasAnimation = CharacterType.AnimationAndTravelerGoalLinks.
								TryGetValue(goalKeyValue.Key, out animationForTraverler);
							if (!hasAnimation)
							{
								// TryGetValue sets the out value to its default on a miss, so
								// Stand is restored explicitly.
								animationForTraverler = CharacterCommonAnimationType.Stand;
							}
						}
					}
					
					_characterItem.PlayAnimation(animationForTraverler);
				}
				
				
			}

			
			// This check runs whatever the availability, so a busy character is also switched to
			// Walking unless it is a tree-goal traveler or a ceremony character.
			if (!((_characterItem.CharacterType.Role == CharacterRole.GOAL_TRAVELER_FOR_TREES)
				|| (_characterItem.IsCeremonyCharacter)))
			{
				_characterItem.ChangeCharacterBehaviour(CharacterBehaviour.Walking);
			}
		}
		
		public void Break ()
		{
		}

		public void ChangePushAvaliability ()
		{
			_characterItem.ChangeEventPermissions(CharacterEventPermission.Push, true);
		}
	}
}
