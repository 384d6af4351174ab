/*
 * Plays the character's happy emotion and, when the animation's completion callback fires, hands
 * the character back to the Default behaviour.
 */
using System;

using Assets.Arch.Interop;
using Assets.Common;

namespace Assets.Entities
{
	public class CharacterGreetingsBehaviour : ICharacterBehaviour
	{
		private CharacterItem _characterItem;
		
		public void Execute (Object data)
		{
			_characterItem = (CharacterItem) data;
			_characterItem.PlayAnimation(CharacterEmotion.Happy, () => 
			{
				_characterItem.ChangeCharacterBehaviour(CharacterBehaviour.Default);
			});
		}

		public void Break ()
		{
		}
	}
}
