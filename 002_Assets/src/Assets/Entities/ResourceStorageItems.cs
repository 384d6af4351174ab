/*
 * Holds the player's storage buildings keyed by Id, built from server protos, with lookups for the
 * barn and the silo. Clone copies each item back into a proto and builds a new collection, so the
 * copies share no item objects or event subscribers with the original.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Entities
{
	public class ResourceStorageItems
	{
		public Dictionary<int, ResourceStorageItem> Rows { get; private set; }

		public ResourceStorageItem Barn
		{
			get
			{
				// With no match, FirstOrDefault yields a default pair whose Value is null, which
				// the check below turns into an exception.
				var barnType = Rows.FirstOrDefault(elem => elem.Value.ResourceStorageType.StorageType == ResourceStorageSubtype.Barn);
				if (barnType.Value == null)
				{
					throw new Exception("Barn not found!");
				}

				return barnType.Value;
			}
		}

		public ResourceStorageItem Silo
		{
			get
			{
				var siloType = Rows.FirstOrDefault(elem => elem.Value.ResourceStorageType.StorageType == ResourceStorageSubtype.Silo);
				if (siloType.Value == null)
				{
					throw new Exception("Silo not found!");
				}

				return siloType.Value;
				
			}
		}

		public ResourceStorageItems(List<ResourceStorageItem_Proto> barnStockItems)
		{
			Rows = new Dictionary<int, ResourceStorageItem>();
			if (barnStockItems != null)
			{
				for (int i = 0; i < barnStockItems.Count; i++)
				{
					// A repeated Id makes Dictionary.Add throw.
					Rows.Add(barnStockItems[i].Id, new ResourceStorageItem(barnStockItems[i]));
				}
			}
		}

		public ResourceStorageItems Clone()
		{
			var clone = new List<ResourceStorageItem_Proto>();
			for (int i = 0; i < Rows.Count; i++)
			{
				var elementBarnStockItem = Rows.ElementAt(i).Value;
				clone.Add(new ResourceStorageItem_Proto()
					{
						Id = elementBarnStockItem.Id,
						Level = elementBarnStockItem.Level,
						Position =  elementBarnStockItem.Position.ToProto(),
						Rotated = elementBarnStockItem.Rotated,
						Type = elementBarnStockItem.ResourceStorageType.Id
					});
			}
			return new ResourceStorageItems(clone);
		}
	}
}
