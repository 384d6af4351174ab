/*
 * Execute casts its argument to Data, which pairs a character with a completed order; Break does
 * nothing.
 */
using System;

using Assets.Arch.Interop;
using Assets.Common;

namespace Assets.Entities
{
	public class CharacterExecutingOrderBehaviour : ICharacterBehaviour
	{
		public class Data
		{
			public CharacterItem Item;
			public OrderItem CompletedOrder;
		}
		
		public void Execute (Object data)
		{
			Data castedData = (Data) data;
		}

		public void Break ()
		{
		}
	}
}
