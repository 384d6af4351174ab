/*
 * Turns a list of behaviour enum values into new behaviour objects. Each value is looked up in a
 * static map from enum value to concrete type, and the map is filled on first use. Values missing
 * from the map are logged and skipped, so the returned list can be shorter than the input.
 */
using System;
using System.Collections.Generic;

using Assets.Arch.Interop;

namespace Assets.Entities
{
	public class CharacterBehavioursFactory
	{
		/// <summary>
		/// Stays null until the first InitializeBehaviours call builds it.
		/// </summary>
		private static Dictionary<CharacterBehaviour, Type> _allBehaviours = null;

		public static List<ICharacterBehaviour> InitializeBehaviours (List<CharacterBehaviour> behaviours)
		{
			List<ICharacterBehaviour> result = new List<ICharacterBehaviour>();
			
			if (_allBehaviours == null)
			{
				InitBehaviours();
			}

			for (int i = 0; i < behaviours.Count; i++)
			{
				Type behaviourType = null;
				bool isAssosiativeBehaviour = _allBehaviours.TryGetValue(behaviours[i], out behaviourType);
				
				if (isAssosiativeBehaviour)
				{
					// Activator.CreateInstance needs a public parameterless constructor. A value
					// listed twice in the input yields two separate instances.
					result.Add((ICharacterBehaviour) Activator.CreateInstance(behaviourType));
				}
				else
				{
					SystemInformationController.Debug("Unable to create instance for " + behaviours[i]);
				}
			}
			
			return result;
		}
		
		private static void InitBehaviours ()
		{
			_allBehaviours = new Dictionary<CharacterBehaviour, Type>();
			_allBehaviours.Add(CharacterBehaviour.Default, typeof(CharacterDefaultBehaviour));
			_allBehaviours.Add(CharacterBehaviour.ExecutingOrder, typeof(CharacterExecutingOrderBehaviour));
			_allBehaviours.Add(CharacterBehaviour.Walking, typeof(CharacterWalkingBehaviour));
			_allBehaviours.Add(CharacterBehaviour.Greetings, typeof(CharacterGreetingsBehaviour));
		}
	}
}
