/*
 * Description of a location kind copied from its proto: id, scene prefab, world map and
 * coming-soon sprites, coming-soon localization key, placement zone id, and a shape. The shape is
 * a list of Vector3 points built from the proto's shape entries in order. Every property has a
 * private setter, so the values are fixed after construction.
 */
using System.Collections.Generic;
using Assets.Common;
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    public class LocationType : Type
    {
        public LocationType(LocationType_Proto locationType)
        {
            Shape = new List<Vector3>();

            for (int i = 0; i < locationType.Shape.Count; i++)
            {
                Shape.Add(new Vector3(locationType.Shape[i]));
            }

            Id = locationType.Id;
            ComingSoonLocalizationKey = locationType.ComingSoonLocalization;
            PrefabForSceneName = locationType.PrefabForScene;
            SpriteForWorldMap = locationType.SpriteForWorldMap;
            ComingSoonSprite = locationType.ComingSoonSprite;
            ZoneToPlaceId = locationType.ZoneToPlace;

        }

        public string ComingSoonLocalizationKey { get; private set; }
        public int Id { get; private set; }
        public List<Vector3> Shape { get; private set; }
        public string PrefabForSceneName { get; private set; }
        public string SpriteForWorldMap { get; private set; }
        public string ComingSoonSprite { get; private set; }
        public int ZoneToPlaceId { get; private set; }
    }
}
