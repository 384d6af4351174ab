/*
 * Holds one ceremony table type read from its proto: its Id, the requirements copied into
 * TollForOpen (empty when the proto has none) and the level at which it becomes available.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
	public class CeremonyTableType : Assets.Arch.Mvc.Type
	{
		public CeremonyTableType(CeremonyTableType_Proto proto)
		{
			Id = proto.Id;
			TollForOpen = new List<Requirement>();
			if (proto.TollForOpen != null)
			{
				foreach (Requirement_Proto reqProto in proto.TollForOpen)
					TollForOpen.Add(new Requirement(reqProto));
			}
			LevelForAvailable = proto.LevelForAvailable;
		}

		public int Id { get; private set; }

		public List<Requirement> TollForOpen { get; private set; }

		public int LevelForAvailable { get; private set; }
	}
}
