/*
 * Defines the protobuf-net contract describing one zone: its id and number, the level at which it
 * becomes available, two requirement lists and an optional adjacent zone. It also holds chest and
 * garbage ids with position lists, an optional character position, dialogs for opening, cell
 * positions and a clouds parent name. Required scalars and the string are always written.
 * AdjacentZone and PositionForCharacter are written only when they differ from their defaults of 0
 * and null. Tags, not declaration order, identify members on the wire.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using ProtoBuf;
using Assets.Common;

namespace Assets.Entities
{
    [Serializable, ProtoContract(Name = @"ZoneType_Proto")]
    public class ZoneType_Proto : IExtensible
    {
        private int _Id;
        private int _LevelForAvailable;
        private bool _IsUnavaliableToUse;
        private string _CloudsParentName;
        private int _ZoneNumber;
        private IExtension extensionObject;
        /// <summary>
        /// TollForAvailable (tag 3) and TollForOpen (tag 4) are separate repeated fields, so items
        /// read for one never land in the other.
        /// </summary>
        private List<Requirement_Proto> _TollForAvailable = new List<Requirement_Proto>();
        private List<Requirement_Proto> _TollForOpen = new List<Requirement_Proto>();
        /// <summary>
        /// Kept equal to DefaultValue(0) so an omitted tag 5 reads back as 0, which cannot be told
        /// apart from an explicit adjacent zone of 0.
        /// </summary>
        private int _AdjacentZone = (int)0;
        /// <summary>
        /// Chests and PositionsForChest, like Garbadges and PositionsForGarbage, are independent
        /// lists; nothing in this class keeps their counts equal or links an id to a position.
        /// </summary>
        private List<int> _Chests = new List<int>();
        private List<Vector3_Proto> _PositionsForChest = new List<Vector3_Proto>();
        private List<int> _Garbadges = new List<int>();
        private List<Vector3_Proto> _PositionsForGarbage = new List<Vector3_Proto>();
        /// <summary>
        /// Null by default and declared DefaultValue(null), so tag 11 is written only when a
        /// position is set, and a reader that does not find it keeps null.
        /// </summary>
        private Vector3_Proto _PositionForCharacter = null;
        private List<TalkItem_Proto> _OnOpenDialogs = new List<TalkItem_Proto>();
        /// <summary>
        /// Every collection field starts as an empty list, so a freshly built or deserialized zone
        /// returns empty, not null, lists for tags that carried no data.
        /// </summary>
        private List<Vector3_Proto> _Cells = new List<Vector3_Proto>();

        public ZoneType_Proto() { }


        [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.ZigZag)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"LevelForAvailable", DataFormat = DataFormat.ZigZag)]
        public int LevelForAvailable
        {
            get { return _LevelForAvailable; }
            set { _LevelForAvailable = value; }
        }

        [ProtoMember(3, Name = @"TollForAvailable", DataFormat = DataFormat.Default)]
        public List<Requirement_Proto> TollForAvailable
        {
            get { return _TollForAvailable; }
            set { _TollForAvailable = value; }
        }

        [ProtoMember(4, Name = @"TollForOpen", DataFormat = DataFormat.Default)]
        public List<Requirement_Proto> TollForOpen
        {
            get { return _TollForOpen; }
            set { _TollForOpen = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"AdjacentZone", DataFormat = DataFormat.ZigZag), DefaultValue(0)]
        public int AdjacentZone
        {
            get { return _AdjacentZone; }
            set { _AdjacentZone = value; }
        }

        [ProtoMember(6, IsRequired = true, Name = @"IsUnavaliableToUse", DataFormat = DataFormat.Default)]
        public bool IsUnavaliableToUse
        {
            get { return _IsUnavaliableToUse; }
            set { _IsUnavaliableToUse = value; }
        }

        /// <summary>
        /// ZigZag on a repeated int field applies to each element, so ids -1, 0 and 2 are written
        /// as 1, 0 and 4.
        /// </summary>
        [ProtoMember(7, Name = @"Chests", DataFormat = DataFormat.ZigZag)]
        public List<int> Chests
        {
            get { return _Chests; }
            set { _Chests = value; }
        }

        [ProtoMember(8, Name = @"PositionsForChest", DataFormat = DataFormat.Default)]
        public List<Vector3_Proto> PositionsForChest
        {
            get { return _PositionsForChest; }
            set { _PositionsForChest = value; }
        }

        [ProtoMember(9, Name = @"Garbadges", DataFormat = DataFormat.ZigZag)]
        public List<int> Garbadges
        {
            get { return _Garbadges; }
            set { _Garbadges = value; }
        }

        [ProtoMember(10, Name = @"PositionsForGarbage", DataFormat = DataFormat.Default)]
        public List<Vector3_Proto> PositionsForGarbage
        {
            get { return _PositionsForGarbage; }
            set { _PositionsForGarbage = value; }
        }

        [ProtoMember(11, IsRequired = false, Name = @"PositionForCharacter", DataFormat = DataFormat.Default), DefaultValue(null)]
        public Vector3_Proto PositionForCharacter
        {
            get { return _PositionForCharacter; }
            set { _PositionForCharacter = value; }
        }

        /// <summary>
        /// CloudsParentName (12) and ZoneNumber (13) are declared among the first fields, but their
        /// tags place them after PositionForCharacter (11). Changing these tag numbers would break
        /// reading of existing data.
        /// </summary>
        [ProtoMember(12, IsRequired = true, Name = @"CloudsParentName", DataFormat = DataFormat.Default)]
        public string CloudsParentName
        {
            get { return _CloudsParentName; }
            set { _CloudsParentName = value; }
        }

        [ProtoMember(13, IsRequired = true, Name = @"ZoneNumber", DataFormat = DataFormat.ZigZag)]
        public int ZoneNumber
        {
            get { return _ZoneNumber; }
            set { _ZoneNumber = value; }
        }

        [ProtoMember(14, Name = @"OnOpenDialogs", DataFormat = DataFormat.Default)]
        public List<TalkItem_Proto> OnOpenDialogs
        {
            get { return _OnOpenDialogs; }
            set { _OnOpenDialogs = value; }
        }

        [ProtoMember(15, Name = @"Cells", DataFormat = DataFormat.Default)]
        public List<Vector3_Proto> Cells
        {
            get { return _Cells; }
            set { _Cells = value; }
        }

        /// <summary>
        /// Gives protobuf-net the store for tags this contract does not declare, creating it on
        /// demand, so such tags survive a read followed by a rewrite.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }
}
