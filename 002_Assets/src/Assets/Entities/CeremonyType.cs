/*
 * Holds the ceremony's admin configuration read from a proto: its footprint shape, its restore
 * cost, time and reward, character seats for up to three tables, table positions, table types,
 * scene and zone data, the cost of changing guests and the percentage used for friend rewards.
 * Optional proto lists become empty lists, while Shape is read without a null check. The overrides
 * expose Id, Shape and the available level through the base type's accessors.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
	public class CeremonyType : Assets.Arch.Mvc.Type
	{
		/// <summary>
		/// Matches the three per-table seat lists below, indexes 0 to 2.
		/// </summary>
		public static readonly int MaxTablesCount = 3;


		public CeremonyType(CeremonyType_Proto proto)
		{
			Id = proto.Id;
			Shape = new List<Vector3>();
			for (int i = 0; i < proto.Shape.Count; i++)
				Shape.Add(new Vector3(proto.Shape[i]));
			LevelForAvailable = proto.LevelForAvailable;
			RestoreTime = proto.TimeForRestore;
			TollForRestore = new List<Requirement>();
			if (proto.TollForRestore != null)
			{
				foreach (Requirement_Proto reqProto in proto.TollForRestore)
					TollForRestore.Add(new Requirement(reqProto));
			}
			RewardForRestore = new List<Requirement>();
			if (proto.RewardForRestore != null)
			{
				foreach (Requirement_Proto reqProto in proto.RewardForRestore)
					RewardForRestore.Add(new Requirement(reqProto));
			}
			// Seat positions for the characters at each table, one list per table index.
			PositionsForCharsTable0 = new List<Vector3>();
			if (proto.PositionsForCharsTable0 != null)
			{
				foreach (Vector3_Proto vProto in proto.PositionsForCharsTable0)
					PositionsForCharsTable0.Add(new Vector3(vProto));
			}
			PositionsForCharsTable1 = new List<Vector3>();
			if (proto.PositionsForCharsTable1 != null)
			{
				foreach (Vector3_Proto vProto in proto.PositionsForCharsTable1)
					PositionsForCharsTable1.Add(new Vector3(vProto));
			}
			PositionsForCharsTable2 = new List<Vector3>();
			if (proto.PositionsForCharsTable2 != null)
			{
				foreach (Vector3_Proto vProto in proto.PositionsForCharsTable2)
					PositionsForCharsTable2.Add(new Vector3(vProto));
			}
			TablesPositions = new List<Vector3>();
			if (proto.TablesPositions != null)
			{
				foreach (Vector3_Proto vProto in proto.TablesPositions)
					TablesPositions.Add(new Vector3(vProto));
			}
			CeremonyTableTypes = new List<CeremonyTableType>();
			if (proto.CeremonyTableTypes != null)
			{
				foreach (CeremonyTableType_Proto ttProto in proto.CeremonyTableTypes)
					CeremonyTableTypes.Add(new CeremonyTableType(ttProto));
			}

			PrefabForScene = proto.PrefabForScene;
			ZoneTypeId = proto.ZoneToPlace;
			ComingSoonSprite = proto.ComingSoonSprite;
			ComingSoonLocalizationKey = proto.ComingSoonLocalizationKey;
			Name = proto.Name;

			TollForChangeGuestsOnTable = new List<Requirement>();
			if (proto.TollForChangeGuestsOnTable != null)
			{
				foreach (Requirement_Proto reqProto in proto.TollForChangeGuestsOnTable)
					TollForChangeGuestsOnTable.Add(new Requirement(reqProto));
			}	
			// A whole-number percentage; table slots halve it and divide by 100 to get the friend
			// reward factor.
			PercentsFromBaseWorth = proto.PercentsOfBasicWorthForFriendReward;
		}

		public int Id { get; private set; }

		public List<Vector3> Shape { get; private set; }

		public int LevelForAvailable { get; private set; }

		public List<Requirement> TollForRestore { get; private set; }

		public List<Requirement> RewardForRestore { get; private set; }

		public int RestoreTime { get; private set; }

		public List<Vector3> PositionsForCharsTable0 { get; private set; }

		public List<Vector3> PositionsForCharsTable1 { get; private set; }

		public List<Vector3> PositionsForCharsTable2 { get; private set; }

		public List<Vector3> TablesPositions { get; private set; }

		public List<CeremonyTableType> CeremonyTableTypes { get; private set; }

		public string PrefabForScene { get; private set; }

		public int ZoneTypeId { get; private set; }

		public string ComingSoonSprite { get; private set; }

		public string ComingSoonLocalizationKey { get; private set; }

		public List<Requirement> TollForChangeGuestsOnTable { get; private set; }

		public int PercentsFromBaseWorth { get; private set; }


		/// <summary>
		/// These TryGet overrides return the stored values directly, with no lookup or fallback.
		/// </summary>
		public override int TryGetIntId()
		{
			return Id;
		}

		public override List<Vector3> TryGetShape()
		{
			return Shape;
		}

		public override int TryGetLevelForAvailable()
		{
			return LevelForAvailable;
		}
	}
}
