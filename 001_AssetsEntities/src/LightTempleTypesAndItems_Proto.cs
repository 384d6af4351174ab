/*
 * Protobuf-net contracts for light temples, made of static type descriptions and saved progress
 * items. LightTempleType_Proto describes a temple type with its shape, unlock level, restore cost,
 * restore time, restore reward and asset names. LightTemplePuzzleType_Proto lists the ids of its
 * pieces with their rewards and panel points, and LightTemplePuzzlePieceType_Proto gives one
 * piece's text, UI asset and collider outline. The item classes record saved state as int Type
 * values: a placed temple, a puzzle with its Completed flag, and a piece with its Pasted flag.
 * Optional members are left off the wire when they equal their DefaultValue and are rebuilt from
 * the field initializers.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Assets.Entities
{
    /// <summary>
    /// Same tag layout as LibraryType_Proto, tags 1 to 12. Here Name is required and has no
    /// initializer, so it is null until it is assigned.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LightTempleType_Proto")]
    public class LightTempleType_Proto : global::ProtoBuf.IExtensible
    {
        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        /// <summary>
        /// Required string sent under tag 2; it has no initializer.
        /// </summary>
        private string _Name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// Repeated tag 3: each point is its own entry, and decoding appends the points in the
        /// order they were written.
        /// </summary>
        private List<Assets.Common.Vector3_Proto> _Shape = new List<Assets.Common.Vector3_Proto>();
        [global::ProtoBuf.ProtoMember(3, Name = @"Shape", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Assets.Common.Vector3_Proto> Shape
        {
            get { return _Shape; }
            set { _Shape = value; }
        }


        /// <summary>
        /// Required, so it is written even when it is zero.
        /// </summary>
        private int _LevelForAvaliable;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"LevelForAvaliable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int LevelForAvaliable
        {
            get { return _LevelForAvaliable; }
            set { _LevelForAvaliable = value; }
        }

        /// <summary>
        /// Empty on construction; each decoded tag-5 entry is appended, and an empty list writes
        /// nothing.
        /// </summary>
        private List<Requirement_Proto> _TollForRestore = new List<Requirement_Proto>();
        [global::ProtoBuf.ProtoMember(5, Name = @"TollForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Requirement_Proto> TollForRestore
        {
            get { return _TollForRestore; }
            set { _TollForRestore = value; }
        }

        /// <summary>
        /// Required int under tag 6, written even when it is zero.
        /// </summary>
        private int _TimeForRestore;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"TimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TimeForRestore
        {
            get { return _TimeForRestore; }
            set { _TimeForRestore = value; }
        }

        /// <summary>
        /// Kept apart from TollForRestore only by its tag, 7; both lists hold Requirement_Proto
        /// entries.
        /// </summary>
        private List<Requirement_Proto> _RewardForRestore = new List<Requirement_Proto>();
        [global::ProtoBuf.ProtoMember(7, Name = @"RewardForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Requirement_Proto> RewardForRestore
        {
            get { return _RewardForRestore; }
            set { _RewardForRestore = value; }
        }

        /// <summary>
        /// This string and the next two are omitted while they hold "", and the receiver takes ""
        /// back from the initializers.
        /// </summary>
        private string _PrefabForScene = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string PrefabForScene
        {
            get { return _PrefabForScene; }
            set { _PrefabForScene = value; }
        }

        private string _PrefabForUI = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"PrefabForUI", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string PrefabForUI
        {
            get { return _PrefabForUI; }
            set { _PrefabForUI = value; }
        }

        private string _SpriteForWorldMap = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"SpriteForWorldMap", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string SpriteForWorldMap
        {
            get { return _SpriteForWorldMap; }
            set { _SpriteForWorldMap = value; }
        }

        /// <summary>
        /// Zero is both the initializer and the DefaultValue, so the default zone adds no bytes.
        /// </summary>
        private int _Zone = 0;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"Zone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int Zone
        {
            get { return _Zone; }
            set { _Zone = value; }
        }
        /// <summary>
        /// Required and without an initializer, so the value stays null until it is set.
        /// </summary>
        private string _ComingSoonLocalization;
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"ComingSoonLocalization", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ComingSoonLocalization
        {
            get { return _ComingSoonLocalization; }
            set { _ComingSoonLocalization = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }


    /// <summary>
    /// Puzzle definition: PiecesIDs holds piece ids as plain ints, and this contract does not check
    /// them against any piece types.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LightTemplePuzzleType_Proto")]
    public class LightTemplePuzzleType_Proto : global::ProtoBuf.IExtensible
    {
        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// No IsPacked, so each id is written as its own tag-2 varint; for example, ids 4, 7 and 9
        /// produce three separate tag-2 entries, which are appended in that order on decode.
        /// </summary>
        private List<int> _PiecesIDs = new List<int>();
        [global::ProtoBuf.ProtoMember(2, Name = @"PiecesIDs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> PiecesIDs
        {
            get { return _PiecesIDs; }
            set { _PiecesIDs = value; }
        }

        /// <summary>
        /// Reward list under tag 3; an empty list writes nothing.
        /// </summary>
        private List<Requirement_Proto> _RewardForComplete = new List<Requirement_Proto>();
        [global::ProtoBuf.ProtoMember(3, Name = @"RewardForComplete", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Requirement_Proto> RewardForComplete
        {
            get { return _RewardForComplete; }
            set { _RewardForComplete = value; }
        }

        /// <summary>
        /// Required, so it is sent even when it is zero.
        /// </summary>
        private int _LevelForAvailable;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"LevelForAvailable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int LevelForAvailable
        {
            get { return _LevelForAvailable; }
            set { _LevelForAvailable = value; }
        }

        /// <summary>
        /// Title and StoryFull both default to "" and are omitted while they are empty.
        /// </summary>
        private string _Title = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"Title", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private string _StoryFull = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"StoryFull", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string StoryFull
        {
            get { return _StoryFull; }
            set { _StoryFull = value; }
        }

        /// <summary>
        /// Two-dimensional points under tag 7, in list order; an empty list writes nothing and
        /// decodes as the empty list from the initializer.
        /// </summary>
        private List<Assets.Common.Vector2_Proto> _PivotPointsOnPanel = new List<Assets.Common.Vector2_Proto>();
        [global::ProtoBuf.ProtoMember(7, Name = @"PivotPointsOnPanel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Assets.Common.Vector2_Proto> PivotPointsOnPanel
        {
            get { return _PivotPointsOnPanel; }
            set { _PivotPointsOnPanel = value; }
        }

        /// <summary>
        /// Left off the wire while it is empty.
        /// </summary>
        private string _PrefabForUI = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"PrefabForUI", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string PrefabForUI
        {
            get { return _PrefabForUI; }
            set { _PrefabForUI = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Text, UI asset and outline for a single puzzle piece; only Id is required.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LightTemplePuzzlePieceType_Proto")]
    public class LightTemplePuzzlePieceType_Proto : global::ProtoBuf.IExtensible
    {
        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private string _Title = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Title", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private string _Story = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Story", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string Story
        {
            get { return _Story; }
            set { _Story = value; }
        }

        private string _PrefabForUI = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"PrefabForUI", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string PrefabForUI
        {
            get { return _PrefabForUI; }
            set { _PrefabForUI = value; }
        }

        /// <summary>
        /// Outline points kept in their written order, because decoding appends each tag-5 entry in
        /// sequence.
        /// </summary>
        private List<Assets.Common.Vector2_Proto> _Collider2DPoints = new List<Assets.Common.Vector2_Proto>();
        [global::ProtoBuf.ProtoMember(5, Name = @"Collider2DPoints", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Assets.Common.Vector2_Proto> Collider2DPoints
        {
            get { return _Collider2DPoints; }
            set { _Collider2DPoints = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }



    /// <summary>
    /// Same tag layout as LibraryItem_Proto, with StartTimeForRestore on tag 5 and State on tag 4.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LightTempleItem_Proto")]
    public class LightTempleItem_Proto : global::ProtoBuf.IExtensible
    {
        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private int _Type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        private Assets.Common.Vector3_Proto _Position;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Assets.Common.Vector3_Proto Position
        {
            get { return _Position; }
            set { _Position = value; }
        }
        /// <summary>
        /// The value -1 equals the DefaultValue and is not written; any other negative value would
        /// take ten bytes as a varint.
        /// </summary>
        private int _StartTimeForRestore = -1;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"StartTimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(-1)]
        public int StartTimeForRestore
        {
            get { return _StartTimeForRestore; }
            set { _StartTimeForRestore = value; }
        }
        /// <summary>
        /// Enum sent as a varint under tag 4; required, so even its zero value is written.
        /// </summary>
        private Assets.Common.StructureState _State;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Assets.Common.StructureState State
        {
            get { return _State; }
            set { _State = value; }
        }
        /// <summary>
        /// Required int, sent even when it is zero.
        /// </summary>
        private int _Totem;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"Totem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Totem
        {
            get { return _Totem; }
            set { _Totem = value; }
        }


        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Saved state of one puzzle; Type is a bare int.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LightTemplePuzzleItem_Proto")]
    public class LightTemplePuzzleItem_Proto : global::ProtoBuf.IExtensible
    {
        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private int _Type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        /// <summary>
        /// Required, so false is written explicitly instead of being inferred from a missing tag.
        /// </summary>
        private bool _Completed;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Completed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Completed
        {
            get { return _Completed; }
            set { _Completed = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Saved state of one piece; Pasted is required, so a false value is still sent.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LightTemplePuzzlePieceItem_Proto")]
    public class LightTemplePuzzlePieceItem_Proto : global::ProtoBuf.IExtensible
    {
        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }


        private int _Type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        /// <summary>
        /// The property comes before its backing field here; member order does not affect the tag-3
        /// encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Pasted", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Pasted
        {
            get { return _Pasted; }
            set { _Pasted = value; }
        }

        /// <summary>
        /// Backing store for Pasted; it starts as false.
        /// </summary>
        private bool _Pasted;



        /// <summary>
        /// Keeps fields with unknown tags from a decode, so they are written back out on re-encode.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
