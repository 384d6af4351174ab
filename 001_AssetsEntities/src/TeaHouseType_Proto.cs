/*
 * Static definition of a tea house type: its Id and Name, a Shape of Vector3_Proto points, asset
 * and localization names for the scene and world map, the level and zone it is tied to, start and
 * maximum cell counts with a cost to add a cell, a list of ints named Teas, and restore time, toll
 * and reward lists. Id and Name are required and always written; optional scalars and strings are
 * left off when equal to their DefaultValue and fall back to the initializer on read; the four
 * lists start empty and are written element by element.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeaHouseType_Proto")]
    public class TeaHouseType_Proto : global::ProtoBuf.IExtensible
    {
        public TeaHouseType_Proto() {}

        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// Name has no initializer and stays null on a new instance until set.
        /// </summary>
        private string _Name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Shape starts empty, and protobuf-net appends decoded points to whatever the list already
        /// holds, so reusing one instance for another read accumulates points.
        /// </summary>
        private global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> _Shape = new global::System.Collections.Generic.List<Assets.Common.Vector3_Proto>();
        [global::ProtoBuf.ProtoMember(3, Name=@"Shape", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> Shape
        {
            get { return _Shape; }
            set { _Shape = value; }
        }

        /// <summary>
        /// The four asset and localization strings default to "", which is also their DefaultValue,
        /// so empty ones are not sent and missing ones read back as "" instead of null.
        /// </summary>
        private string _PrefabForScene = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string PrefabForScene
        {
            get { return _PrefabForScene; }
            set { _PrefabForScene = value; }
        }

        private string _SpriteForWorldMap = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"SpriteForWorldMap", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string SpriteForWorldMap
        {
            get { return _SpriteForWorldMap; }
            set { _SpriteForWorldMap = value; }
        }

        private string _ComingSoonSprite = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"ComingSoonSprite", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string ComingSoonSprite
        {
            get { return _ComingSoonSprite; }
            set { _ComingSoonSprite = value; }
        }

        private string _ComingSoonLocalization = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"ComingSoonLocalization", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string ComingSoonLocalization
        {
            get { return _ComingSoonLocalization; }
            set { _ComingSoonLocalization = value; }
        }

        /// <summary>
        /// LevelForAvailable and ZoneToPlace are omitted at 0, so an unset value and an explicit 0
        /// cannot be told apart after a round trip.
        /// </summary>
        private int _LevelForAvailable = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"LevelForAvailable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int LevelForAvailable
        {
            get { return _LevelForAvailable; }
            set { _LevelForAvailable = value; }
        }

        private int _ZoneToPlace = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"ZoneToPlace", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int ZoneToPlace
        {
            get { return _ZoneToPlace; }
            set { _ZoneToPlace = value; }
        }

        /// <summary>
        /// StartCountOfCells and MaxCountOfCells are independent optional ints, both 0 when absent;
        /// nothing here keeps the start count at or below the maximum.
        /// </summary>
        private int _StartCountOfCells = default(int);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"StartCountOfCells", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int StartCountOfCells
        {
            get { return _StartCountOfCells; }
            set { _StartCountOfCells = value; }
        }

        private int _MaxCountOfCells = default(int);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"MaxCountOfCells", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int MaxCountOfCells
        {
            get { return _MaxCountOfCells; }
            set { _MaxCountOfCells = value; }
        }

        /// <summary>
        /// IncreaseCostOfCell defaults to null and a null is not written, so a type sent without it
        /// reads back with null here and code reading the cost has to handle that case.
        /// </summary>
        private Assets.Entities.Requirement_Proto _IncreaseCostOfCell = null;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"IncreaseCostOfCell", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public Assets.Entities.Requirement_Proto IncreaseCostOfCell
        {
            get { return _IncreaseCostOfCell; }
            set { _IncreaseCostOfCell = value; }
        }

        /// <summary>
        /// Teas is a non-packed repeated int field: each entry gets its own tag, duplicates are
        /// kept, and entries keep the order of the list.
        /// </summary>
        private global::System.Collections.Generic.List<int> _Teas = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(13, Name=@"Teas", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> Teas
        {
            get { return _Teas; }
            set { _Teas = value; }
        }

        /// <summary>
        /// TimeForRestore is 0 and not sent when absent, the same as an explicit 0.
        /// </summary>
        private int _TimeForRestore = default(int);
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"TimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int TimeForRestore
        {
            get { return _TimeForRestore; }
            set { _TimeForRestore = value; }
        }

        /// <summary>
        /// TollForRestore and RewardForRestore are separate lists of Requirement_Proto under tags
        /// 15 and 16; both start empty, and an empty list writes nothing.
        /// </summary>
        private global::System.Collections.Generic.List<Assets.Entities.Requirement_Proto> _TollForRestore = new global::System.Collections.Generic.List<Assets.Entities.Requirement_Proto>();
        [global::ProtoBuf.ProtoMember(15, Name=@"TollForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Assets.Entities.Requirement_Proto> TollForRestore
        {
            get { return _TollForRestore; }
            set { _TollForRestore = value; }
        }

        private global::System.Collections.Generic.List<Assets.Entities.Requirement_Proto> _RewardForRestore = new global::System.Collections.Generic.List<Assets.Entities.Requirement_Proto>();
        [global::ProtoBuf.ProtoMember(16, Name=@"RewardForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Assets.Entities.Requirement_Proto> RewardForRestore
        {
            get { return _RewardForRestore; }
            set { _RewardForRestore = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
