/*
 * Builds the player's tea recipe table keyed by proto Id. A null list yields an empty table, and a
 * repeated Id makes Dictionary.Add throw.
 */
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
	public class TeaItems
	{
		public Dictionary<Int32, TeaItem> Rows
		{
			get;
			private set;
		}

		public TeaItems (List<TeaItem_Proto> teaChipItems)
		{
			Rows = new Dictionary<Int32, TeaItem>(); 
			if(teaChipItems != null)
			{
                for (Int32 i = 0; i < teaChipItems.Count; i++)
                {
					Rows.Add(teaChipItems[i].Id, new TeaItem(teaChipItems[i]));
				}
		    }
		}
	
	}
}
