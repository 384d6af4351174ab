/*
 * Indexes all storage types by Id for lookup by items; a null list yields an empty table, and a
 * repeated Id makes Dictionary.Add throw.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;

namespace Assets.Entities
{
	public class ResourceStorageTypes
	{
		public Dictionary<int, ResourceStorageType> Rows { get; private set; }

		public ResourceStorageTypes(List<ResourceStorageType_Proto> barnStockTypes)
		{
			Rows = new Dictionary<int, ResourceStorageType>();
			if (barnStockTypes == null)
			{
				barnStockTypes = new List<ResourceStorageType_Proto>();
			}

			for (int i = 0; i < barnStockTypes.Count; i++)
			{
				Rows.Add(barnStockTypes[i].Id, new ResourceStorageType(barnStockTypes[i]));
			}
		}
	}
}
