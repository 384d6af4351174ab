/*
 * Builds a laboratory's static configuration from its server proto: restore toll and reward,
 * unlock level, recovery time, prefab names, footprint shape, zone, coming-soon localization key
 * and world-map sprite. Shape points and the toll and reward entries are converted once, at
 * construction, into Vector3 and Requirement objects held in fresh lists.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
	public class LaboratoryType : Type
	{
		public int Id { get; set; }
		public int RecoveryTime { get; set; }
		public int RestoreCostId { get; set; }
		public List<Requirement> TollForRestore { get; private set; }
        public List<Requirement> RewardForRestore { get; private set; }
		public int LevelAvaliable { get; set; }
		public string PrefabForSceneName { get; set; }
		public List<Vector3> Shape { get; private set; }
		public int Zone { get; set; }
		public string ComingSoonLocalizationKey { get; private set; }
		public string SpriteForWorldMap { get; private set; }

		public LaboratoryType(LaboratoryType_Proto laboratoryType)
		{
			// A null proto is replaced by a new default one, so the reads below work on its
			// default values.
			if (laboratoryType == null)
				laboratoryType = new LaboratoryType_Proto();

			Shape = new List<Vector3>();

			for (int iOneShape = 0; iOneShape < laboratoryType.Shape.Count; iOneShape++)
			{
				Shape.Add(new Vector3(laboratoryType.Shape[iOneShape]));
			}
			Id = laboratoryType.Id;
			LevelAvaliable = laboratoryType.LevelForAvaliable;
			RecoveryTime = laboratoryType.TimeForRestore;
			Name = laboratoryType.Name;
			PrefabForSceneName = laboratoryType.PrefabForScene;
			// Name and PrefabForUIName are members of the Type base class.
			PrefabForUIName = laboratoryType.PrefabForUI;

			RewardForRestore = new List<Requirement>();
			for (int iOneReward = 0; iOneReward < laboratoryType.RewardForRestore.Count; iOneReward++)
			{
				RewardForRestore.Add(new Requirement(laboratoryType.RewardForRestore[iOneReward]));
			}

			TollForRestore = new List<Requirement>();
			for (int iOneRequirement = 0; iOneRequirement < laboratoryType.TollForRestore.Count; iOneRequirement++)
			{
				TollForRestore.Add(new Requirement(laboratoryType.TollForRestore[iOneRequirement]));
			}
			Zone = laboratoryType.Zone;
			ComingSoonLocalizationKey = laboratoryType.ComingSoonLocalization;
			SpriteForWorldMap = laboratoryType.SpriteForWorldMap;
		}
	}
}
