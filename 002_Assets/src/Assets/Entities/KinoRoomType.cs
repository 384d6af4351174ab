/*
 * Builds a KinoRoom type from its proto, copying the shape points and the watch rewards into new
 * lists, and reports whether it is unlocked by comparing its level requirement with the current
 * player level.
 */
using System;
using System.Collections.Generic;
using Assets.Common;
using Assets.Entities;
using Newtonsoft.Json;

namespace Assets.Entities
{
	public class KinoRoomType : Assets.Arch.Mvc.Type
	{

        public int Id { get; private set; }

        public List<Vector3> Shape { get; private set; }

        public string PrefabForSceneName { get; private set; }

        public int LevelForAvailable { get; private set; }

        public int PauseBetweenAdsTime { get; private set; }

        public List<Requirement> RewardForWatching { get; private set; }

        public bool IsOpened
        {
            get
            {
                // Evaluated on each read: with LevelForAvailable 5, player level 4 gives false and
                // player level 5 gives true.
                return LevelForAvailable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level;
            }
        }

		public KinoRoomType(KinoRoomType_Proto kinoRoomType)
		{
			// A null proto falls back to a default one, so the fields take default values.
			if (kinoRoomType == null)
				kinoRoomType = new KinoRoomType_Proto();

			Shape = new List<Vector3>();

			for (int i = 0; i < kinoRoomType.Shape.Count; i++)
				Shape.Add(new Vector3(kinoRoomType.Shape[i]));

            PauseBetweenAdsTime =
                kinoRoomType.PauseBetweenAdsTime;

			Id = kinoRoomType.Id;
			LevelForAvailable = kinoRoomType.LevelForAvailable;
            PrefabForSceneName = kinoRoomType.PrefabForScene;

            RewardForWatching = new List<Requirement>();


            for (int i = 0; i < kinoRoomType.RewardForWatching.Count; i++)
                RewardForWatching.Add(new Requirement(kinoRoomType.RewardForWatching[i]));
			
		}
	}
}
