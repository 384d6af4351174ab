/*
 * Holds every ZoneItem keyed by its item Id and answers map queries over them. It finds which
 * zones cover given cells, checks whether cells lie on opened zones, and lists the cells of opened
 * or closed zones. CalculateDynamicData links each zone to its cloud object in the scene and
 * builds its ZoneController. It then recalculates the positions of the special rooms present and
 * fires OnUpdateZones. ZoneItem calls MakeOnUpdateZones and MakeOnOpenedZone after a zone opens.
 */
namespace Assets.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using Assets.Common;
    using Vector3 = Assets.Common.Vector3;

    public class ZoneItems 
    {
        public enum UpdateZoneSettings
        {
            None,
            UpdateSelectedZone,
            UpdateColliders,
        }

        /// <summary>
        /// A null list yields an empty collection; a repeated item Id makes Dictionary.Add throw.
        /// </summary>
        public ZoneItems(List<ZoneItem_Proto> zoneItems)
        {
            Rows = new Dictionary<int, ZoneItem>();
            if (zoneItems != null)
            {
                for (var i = 0; i < zoneItems.Count; i++)
                {
                    Rows.Add(zoneItems[i].Id, new ZoneItem(zoneItems[i]));
                }
            }
        }

        public event Action OnUpdateZones;
        public event Action<ZoneItem> OnOpenedZone;

        public Dictionary<int, ZoneItem> Rows { get; private set; }

        public void CalculateDynamicData()
        {
            // The scene object named by ZoneTypes.CloudsParentName must exist; only its direct
            // children are searched.
            var cloudParent = GameObject.Find(Toolbox.Instance.AdminData.ZoneTypes.CloudsParentName);
            var childrenObjects = cloudParent.GetChildren();
            for (var i = 0; i < Rows.Count; i++)
            {
                var row = Rows.ElementAt(i);
                GameObject cloudObject = null;
                // The first child whose name equals the zone's CloudsParentName wins. With no
                // match, the controller is linked with null.
                for (var j = 0; j < childrenObjects.Count && cloudObject == null; j++)
                {
                    var child = childrenObjects[j];
                    if (child.name == row.Value.ZoneType.CloudsParentName)
                    {
                        cloudObject = child;
                    }
                }
                var zoneController = new ZoneController(row.Value, Toolbox.Instance.SceneController);
                zoneController.LinkWithSceneObjects(cloudObject);
                zoneController.Instantiate();
            }

            // Room positions are recalculated only after every zone controller exists, and the
            // update event fires last.
            if (Toolbox.Instance.DynamicData.AchievementRoomItem != null)
                Toolbox.Instance.DynamicData.AchievementRoomItem.CalculatePositionAround();

            if (Toolbox.Instance.DynamicData.LibraryItem != null)
                Toolbox.Instance.DynamicData.LibraryItem.CalculatePositionAround();

            if (Toolbox.Instance.DynamicData.AirTempleItem != null)
                Toolbox.Instance.DynamicData.AirTempleItem.CalculatePositionAround();

            if (Toolbox.Instance.DynamicData.LightTempleItem != null)
                Toolbox.Instance.DynamicData.LightTempleItem.CalculatePositionAround();
            MakeOnUpdateZones();
        }


        /// <summary>
        /// Returns each zone that contains at least one of the coordinates, once each, in the order
        /// first hit.
        /// </summary>
        public List<ZoneItem> ZonesThatControllerItersect(List<Vector3> shapeWorldCoords)
        {
            var zoneIntersect = new List<ZoneItem>();
            for (var i = 0; i < shapeWorldCoords.Count; i++)
            {
                var interactivePos = shapeWorldCoords[i];
                for (var j = 0; j < Rows.Count; j++)
                {
                    var row = Rows.ElementAt(j);
                    var value = row.Value;
                    if (value.Contains(interactivePos) && !zoneIntersect.Contains(value))
                        zoneIntersect.Add(value);
                }
            }
            return zoneIntersect;
        }

        public bool IsOnOpenedZone(List<Vector3> positions)
        {
            var result = true;
            // An empty list gives true; the loop stops at the first position that lies on a closed
            // zone.
            for (var i = 0; result && i < positions.Count; result &= IsOnOpenedZone(positions[i]), i++) ;
            return result;
        }
        /// <summary>
        /// A position covered by no zone counts as opened; only a covering closed zone makes it
        /// false.
        /// </summary>
        public bool IsOnOpenedZone(Vector3 position)
        {
            var result = true;
            for (var i = 0; i < Rows.Count && result; i++)
            {
                var row = Rows.ElementAt(i);
                if (row.Value.Contains(position))
                {
                    result &= row.Value.IsOpened;
                }
            }
            return result;
        }

        public List<Vector3> GetAllZonesCells(bool isFromOpenedZones = false)
        {
            var list = new List<Vector3>();
            for (var i = 0; i < Rows.Count; i++)
            {
                var row = Rows.ElementAt(i);
                // The flag picks opened zones when true and closed ones when false; cells are not
                // deduplicated.
                if ((row.Value.IsOpened && isFromOpenedZones) || (!row.Value.IsOpened && !isFromOpenedZones))
                {
                    list.AddRange(row.Value.ZoneType.Cells);
                }
            }
            return list;
        }


        public ZoneItem Find(ZoneType zoneType)
        {
            return zoneType != null ? Find(zoneType.Id) : null;
        }

        /// <summary>
        /// Matches by zone type id, not by the Rows key, and returns the first such item or null.
        /// </summary>
        public ZoneItem Find(int zoneTypeId)
        {
            ZoneItem zoneItem = null;
            for (var i = 0; i < Rows.Count && zoneItem == null; i++)
            {
                var row = Rows.ElementAt(i);
                if (row.Value.ZoneType.Id == zoneTypeId)
                {
                    zoneItem = row.Value;
                }
            }
            return zoneItem;
        }

        public void MakeOnUpdateZones()
        {
            if (OnUpdateZones != null)
                OnUpdateZones();
        }

        public void MakeOnOpenedZone(ZoneItem item)
        {
            if (OnOpenedZone != null)
                OnOpenedZone(item);
        }
    }
}
