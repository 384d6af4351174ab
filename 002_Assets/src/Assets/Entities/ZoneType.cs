/*
 * Static definition of a zone built from admin proto data. It holds spawn positions, level and
 * resource tolls, opening dialogs and the id of the zone it borders. Cells and AdjacentZone are
 * resolved from scene and admin data on every read. The three cost properties are computed from
 * the player's current level and stock, so their values change as the player progresses. Equality
 * and hashing use Id only.
 */
using Assets.Arch.Mvc;
using System.Collections.Generic;
using Assets.Common;

namespace Assets.Entities
{
    public class ZoneType : Type 
    {
        public const string ComingSoonNotAvaliableYetDescription = "Text_more_zone_coming_soon";
        public const string ComingSoonNotAvaliableYetTitle = "Title_txt_more_zone_coming_soon";
            
        public ZoneType(ZoneType_Proto proto)
        {
            // A null proto is replaced by an empty one, so the list loops below read the empty
            // proto's lists instead of a null proto.
            if (proto == null)
                proto = new ZoneType_Proto();

            PositionForCharacter = new Vector3(proto.PositionForCharacter);
            PositionsForChest = new List<Vector3>();
            for (var i = 0; i < proto.PositionsForChest.Count; i++)
            {
                PositionsForChest.Add(new Vector3(proto.PositionsForChest[i]));
            }
            PositionsForGarbage = new List<Vector3>();
            for (var i = 0; i < proto.PositionsForGarbage.Count; i++)
            {
                PositionsForGarbage.Add(new Vector3(proto.PositionsForGarbage[i]));
            }
            CloudsParentName = proto.CloudsParentName;
            Id = proto.Id;
            LevelForAvailable = proto.LevelForAvailable;
            TollForAvailable = new List<Requirement>();
            for (var i = 0; i < proto.TollForAvailable.Count; i++)
            {
                TollForAvailable.Add(new Requirement(proto.TollForAvailable[i]));
            }
            TollForOpen = new List<Requirement>();
            for (var i = 0; i < proto.TollForOpen.Count; i++)
            {
                TollForOpen.Add(new Requirement(proto.TollForOpen[i]));
            }
            ZoneNumber = proto.ZoneNumber;
            OnOpenZoneDialogs = new List<TalkItem>();
            for (var i = 0; i < proto.OnOpenDialogs.Count; i++)
            {
                OnOpenZoneDialogs.Add(new TalkItem(proto.OnOpenDialogs[i]));
            }
            IsUnavaliableToUse = proto.IsUnavaliableToUse;
            // Only the id is kept; AdjacentZone looks the type up on demand.
            _adjacementZoneId = proto.AdjacentZone;
        }

        private int _adjacementZoneId;

        public Vector3 PositionForCharacter { get; private set;}

        public List<Vector3> PositionsForChest { get; private set; }

        public List<Vector3> PositionsForGarbage { get; private set; }

        public int Id { get; private set; }

        public int LevelForAvailable { get; private set; }

        public int ZoneNumber { get; private set; }

        public string CloudsParentName { get; private set; }


        public List<Requirement> TollForOpen { get; private set;}

        public List<Requirement> TollForAvailable { get; private set; }

        public List<TalkItem> OnOpenZoneDialogs { get; private set; }

        public bool IsUnavaliableToUse { get; private set; }

        public ZoneType AdjacentZone
        {
            get
            {
                // An id of zero or below means no neighbour.
                return _adjacementZoneId > 0 ? Toolbox.Instance.AdminData.ZoneTypes.Rows[_adjacementZoneId] : null;
            }
        }

        public List<Vector3> Cells
        {
            // ZoneNumber, not Id, indexes the scene's zone cell table.
            get { return Toolbox.Instance.StaticData.SceneType.Zones[ZoneNumber].CellCoordinates; }
        }

        public Requirement NotEnoughtOfLevelCost
        {
            get
            {
                // Only the first availability toll is used, priced per missing level. Example: 10
                // per level, needed level 8 and player at 5 gives 10 × 3 = 30.
                return new Requirement(TollForAvailable[0].ResourceType, TollForAvailable[0].Count * (LevelForAvailable - Toolbox.Instance.PlayerObserverData.PlayerData.Level));
            }
        }

        public Requirement NotEnoughOfRequrementCost
        {
            get
            {
                // The shortfall of the first opening toll is converted into a crystal amount.
                var convertValue = TollForOpen[0].ResourceType.ConvertTo(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, NotEnoughRequirementCount, 1);
                var cost = new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, convertValue);
                return cost;
            }
        }

        public int NotEnoughRequirementCount
        {
            get
            {
                // Required minus owned for the first opening toll, e.g. 100 needed and 70 owned
                // gives 30.
                return TollForOpen[0].Count - Toolbox.Instance.RequirementsManager.CalculateOwnedCount(TollForOpen[0], true);
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            ZoneType item = obj as ZoneType;
            if (item == null)
                return false;

            // Types with the same Id are equal, matching GetHashCode, so they act as one key in
            // dictionaries and sets.
            return item.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }
    }
}
