/*
 * Converts a storage type proto from admin data into the client form: prefab and sprite names,
 * subtype, placement zone, shape cells, stored resource subtypes, restore reward and upgrade cost.
 * Each repeated proto field is copied element by element into a new list or dictionary.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
	public class ResourceStorageType : Type
	{
		/// <summary>
		/// Resource names for the storage dialog and the upgrade effect.
		/// </summary>
		public const string BarnStockDialogName = "BarnStock_Dialog";

		public const string UpgradeEffectPrefabName = "BarnStockUpgradeEffect";

		public int Id { get; set; }

		public List<Vector3> Shape { get; set; }

		public List<ResourceSubtypes> TypesToKeep { get; set; }
		public List<Requirement> ResourcesForUpgrade { get; set; }
		public List<Requirement> RewardForRestore { get; set; }

		public ResourceStorageSubtype StorageType { get; set; }
		public string RoofSpriteName { get; set; }
		public string PrefabForSceneName { get; set; }
		public Dictionary<int, int> CapasitytAtLevels { get; set; }
		public string SpriteForWorldMap { get; private set; }
		public int ZoneToPlaceId { get; private set; }

		public ResourceStorageType(ResourceStorageType_Proto barnStockType)
		{
			Id = barnStockType.Id;
			Name = barnStockType.Name;
			PrefabForSceneName = barnStockType.PrefabForScene;
			PrefabForUIName = barnStockType.PrefabForUI;
			SpriteForWorldMap = barnStockType.SpriteForWorldMap;
			RoofSpriteName = barnStockType.SpriteForRoof;
			StorageType = barnStockType.Subtype;
			ZoneToPlaceId = barnStockType.ZoneToPlace;

				Shape = new List<Vector3>();
				for (int i = 0; i < barnStockType.Shape.Count; i++)
				{
					Shape.Add(new Vector3(barnStockType.Shape[i]));
				}
				// Keyed by level with the capacity added per level as value; a repeated level
				// makes Add throw. ResourceStorageItem's capacity calculation walks these entries
				// in order and treats each following key as the next level boundary.
				CapasitytAtLevels = new Dictionary<int, int>();
				for (int i = 0; i < barnStockType.CapasitytAtLevels.Count; i++)
				{
					CapasitytAtLevels.Add(barnStockType.CapasitytAtLevels[i].Level, barnStockType.CapasitytAtLevels[i].Count);
				}
				TypesToKeep = new List<ResourceSubtypes>();
				for (int i = 0; i < barnStockType.ResourceSubtypeForStore.Count; i++)
				{
					TypesToKeep.Add(barnStockType.ResourceSubtypeForStore[i]);
				}
				RewardForRestore = new List<Requirement>();
				for (int i = 0; i < barnStockType.RewardForRestore.Count; i++)
				{
					RewardForRestore.Add(new Requirement(barnStockType.RewardForRestore[i]));
				}
				ResourcesForUpgrade = new List<Requirement>();
				for (int i = 0; i < barnStockType.TollForUpgrade.Count; i++)
				{
					ResourcesForUpgrade.Add(new Requirement(barnStockType.TollForUpgrade[i]));
				}
			
		}
	}
}
