/*
 * Copies a MarketType_Proto into a market type description: shape points, prefab names for scene,
 * UI and coming-soon dialog, unlock level, update interval, world-map sprite and zone id. A null
 * proto is replaced by a default proto, so every field takes that proto's defaults.
 */
using Assets.Arch.Mvc;
using Assets.Common;
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
    public class MarketType : Arch.Mvc.Type
    {
        public MarketType(MarketType_Proto marketType )
        {
            if (marketType == null)
            {
                marketType = new MarketType_Proto();
            }

            Shape = new List<Vector3>();
            // Each proto point becomes a new Vector3, so Shape keeps the proto's order and count,
            // and an empty proto shape gives an empty list.
            for (int i = 0; i < marketType.Shape.Count; i++)
            {
                Shape.Add(new Vector3(marketType.Shape[i]));
            }
            ComingSoonLocalizationKey = marketType.ComingSoonLocalizationKey;
            Id = marketType.Id;

            // Some fields are renamed on copy: LevelForAvaliable becomes LevelAvaliable,
            // PrefabForScene becomes PrefabForSceneName and ZoneToPlace becomes ZoneToPlaceId.
            LevelAvaliable = marketType.LevelForAvaliable;

            Name = marketType.Name;
            PrefabForComingSoonDialog = marketType.PrefabForComingSoonDialog;
            PrefabForSceneName = marketType.PrefabForScene;
            PrefabForUIName = marketType.PrefabForUIName;
            TimeBetweenUpdate = marketType.TimeBetweenUpdate;

            SpriteForWorldMap = marketType.SpriteForWorldMap;
            ZoneToPlaceId = marketType.ZoneToPlace;
        }

        public int Id { get; private set; }
        public string ComingSoonLocalizationKey { get; private set; }

        public List<Vector3> Shape { get; set; }
        public string PrefabForSceneName { get; set; }
        public string PrefabForUIName { get; set; }
        public string PrefabForComingSoonDialog { get; set; }
        public int LevelAvaliable { get; set; }
        public int TimeBetweenUpdate {get;set;}
        public string SpriteForWorldMap { get; private set; }
        public int ZoneToPlaceId { get; private set; }
    }
}
