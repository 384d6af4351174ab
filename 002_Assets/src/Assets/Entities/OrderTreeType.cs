/*
 * Holds the order tree's settings from proto data: name, shape points, level needed, scene prefab
 * and world-map sprite names, placement zone and the phrase templates that OrderItem formats with
 * a resource name.
 */
using Assets.Arch.Mvc;
using Assets.Common;
using System.Collections.Generic;

namespace Assets.Entities
{
    public class OrderTreeType : Type
    {
        public OrderTreeType(OrderTreeType_Proto orderTreeType)
        {
            Id = orderTreeType.Id;
            Name = orderTreeType.Name;
            Shape = new List<Vector3>();
            // Each shape point becomes a new Vector3, kept in proto order.
            for (int i = 0; i < orderTreeType.Shape.Count; i++)
            {
                Shape.Add(new Vector3(orderTreeType.Shape[i]));
            }
            LevelForAvailable = orderTreeType.LevelForAvailable;
            OrderPhrases = orderTreeType.OrderPhrases;
            PrefabForSceneName = orderTreeType.PrefabForScene;
            SpriteForWorldMap = orderTreeType.SpriteForWorldMap;
            ZoneToPlaceId = orderTreeType.ZoneToPlace;
        }

        #region Properties

        public int Id { get; private set; }

        public string Name { get; private set; }

        public List<Vector3> Shape { get; private set; }

        public int LevelForAvailable { get; private set; }

        public string PrefabForSceneName { get; private set; }

        public string SpriteForWorldMap { get; private set; }

        public int ZoneToPlaceId { get; private set; }

        public List<string> OrderPhrases { get; private set; }

        public bool IsCurrentLevelOpened
        {
            get
            {
                // The tree opens at the required level itself. Player level 5 with
                // LevelForAvailable 5 gives true, and level 4 gives false.
                return Toolbox.Instance.PlayerObserverData.PlayerData.Level >= LevelForAvailable;
            }
        }

        #endregion
    }
}
