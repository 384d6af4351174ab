/*
 * Builds a lookup of tea houses keyed by proto Id; a null list gives an empty dictionary, and a
 * repeated Id makes Add throw.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;

namespace Assets.Entities
{
	public class TeaHouseItems
	{
		public TeaHouseItems(List<TeaHouseItem_Proto> teaHouseItems)
		{
			this.Rows = new Dictionary<int, TeaHouseItem>();

			if (teaHouseItems != null)
			{
				for (int i = 0; i < teaHouseItems.Count; i++)
				{
					Rows.Add(teaHouseItems[i].Id, new TeaHouseItem(teaHouseItems[i]));
				}
			}
		}
		
		public Dictionary<int, TeaHouseItem> Rows
		{ 
			get; 
			private set; 
		}
	}
}
