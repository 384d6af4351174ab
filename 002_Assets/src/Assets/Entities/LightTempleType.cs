/*
 * Turns a LightTempleType_Proto record into a runtime type. Each proto shape point becomes a
 * Vector3, and each toll and reward entry becomes a Requirement. Ids, zone, level, prefab names,
 * restore time, world map sprite and coming-soon key are copied across as they are. A null proto
 * is replaced by a freshly constructed default proto, and construction then continues from its
 * values.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
	public class LightTempleType : Type
	{
		public int Id { get; set; }
		public List<Vector3> Shape { get; set; }
		public List<Requirement> TollForRestore { get; set; }
		public List<Requirement> RewardForRestore { get; set; }
		public int Zone { get; set; }
		public int LevelAvaliable { get; set; }
		public string PrefabForSceneName { get; set; }
		public int RecoveryTime { get; set; }
		public string ComingSoonLocalizationKey { get; private set; }
		public string SpriteForWorldMap { get; private set; }

		public LightTempleType(LightTempleType_Proto lightTempleType)
		{
			if (lightTempleType == null)
				lightTempleType = new LightTempleType_Proto();
			Shape = new List<Vector3>();
			for (int i = 0; i < lightTempleType.Shape.Count; i++)
				Shape.Add(new Vector3(lightTempleType.Shape[i]));
			Id = lightTempleType.Id;
			LevelAvaliable = lightTempleType.LevelForAvaliable;
			// Name and PrefabForUIName are not declared in this class, so they are inherited from
			// the Type base.
			Name = lightTempleType.Name;
			PrefabForSceneName = lightTempleType.PrefabForScene;
			PrefabForUIName = lightTempleType.PrefabForUI;
			TollForRestore = new List<Requirement>();
			SpriteForWorldMap = lightTempleType.SpriteForWorldMap;
			for (int i = 0; i < lightTempleType.TollForRestore.Count; i++)
				TollForRestore.Add(new Requirement(lightTempleType.TollForRestore[i]));
			RecoveryTime = lightTempleType.TimeForRestore;
			RewardForRestore = new List<Requirement>();
			for (int i = 0; i < lightTempleType.RewardForRestore.Count; i++)
				RewardForRestore.Add(new Requirement(lightTempleType.RewardForRestore[i]));
			Zone = lightTempleType.Zone;
			ComingSoonLocalizationKey = lightTempleType.ComingSoonLocalization;
		}
	}
}
