/*
 * Holds the configured sky-temple type built from its proto: the cost and reward for restoring,
 * the zone it opens, its prefabs, world-map sprite and unlock level. AirTempleItem reads it
 * through AdminData for its restore cost and zone.
 */
using System.Collections.Generic;
using Assets.Common;
using Assets.Arch.Mvc;

namespace Assets.Entities
{
	public class AirTempleType : Type
	{
		public int Id { get; set; }

		public List<Vector3> Shape { get; set; }

		public List<Requirement> RestoreCost { get; set; }

		public int Zone { get; set; }

		public int LevelAvaliable { get; set; }

		public string PrefabForSceneName { get; set; }

		public string PrefabForUIName { get; set; }

		public int RecoveryTime { get; set; }

		public List<Requirement> RecoveryReward { get; set; }

		public string ComingSoonLocalizationKey { get; private set; }

		public string SpriteForWorldMap { get; private set; }

		public AirTempleType(AirTempleType_Proto typeProto)
		{
			if (typeProto == null)
			{
				// A null proto is swapped for an empty one, so every field takes the proto's
				// defaults and the lists below stay empty.
				typeProto = new AirTempleType_Proto();
			}

			Id = typeProto.Id;
			LevelAvaliable = typeProto.LevelForAvaliable;
			Name = typeProto.Name;
			PrefabForSceneName = typeProto.PrefabForScene;
			PrefabForUIName = typeProto.PrefabForUI;
			SpriteForWorldMap = typeProto.SpriteForWorldMap;
			// RecoveryTime comes from TimeForRestore, and LevelAvaliable above comes from
			// LevelForAvaliable.
			RecoveryTime = typeProto.TimeForRestore;

			// Each proto list is copied element by element into new local objects.
			Shape = new List<Vector3>();
			for (int i = 0; i < typeProto.Shape.Count; i++)
			{
				Shape.Add(new Vector3(typeProto.Shape[i]));
			}

			RestoreCost = new List<Requirement>();
			for (int i = 0; i < typeProto.TollForRestore.Count; i++)
			{
				RestoreCost.Add(new Requirement(typeProto.TollForRestore[i]));
			}

			RecoveryReward = new List<Requirement>();
			for (int i = 0; i < typeProto.RewardForRestore.Count; i++)
			{
				RecoveryReward.Add(new Requirement(typeProto.RewardForRestore[i]));
			}

			Zone = typeProto.Zone;
			ComingSoonLocalizationKey = typeProto.ComingSoonLocalization;
		}
	}
}
