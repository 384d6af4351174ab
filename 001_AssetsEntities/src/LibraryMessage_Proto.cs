/*
 * Protobuf-net contracts for library structures: a static type description, a placed instance, and
 * the message envelope that names an action on them. LibraryType_Proto holds per-type data, such
 * as shape points, unlock level, restore cost, restore time, restore reward and asset names.
 * LibraryItem_Proto records one placed instance with its numeric type, position, state and restore
 * start time. LibraryMessage_Proto pairs a required Function with optional ids and an Error.
 * Optional members are omitted when they equal their DefaultValue and are restored from the
 * initializers on read, so each initializer must match its attribute.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;


namespace Assets.Entities
{
    /// <summary>
    /// Lists and strings are initialized so that a fresh or decoded instance returns empty
    /// collections and empty strings rather than null for those members. The exception is
    /// ComingSoonLocalization, which has no initializer.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LibraryType_Proto")]
    public class LibraryType_Proto : global::ProtoBuf.IExtensible
    {
        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// An empty Name is not written; the receiver keeps the "" from the initializer, so readers
        /// never see null here unless a caller assigns it.
        /// </summary>
        private string _Name = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Repeated tag 3: each point is written as its own entry in list order, and on decode it
        /// is appended to this list, so point order is preserved.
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
        /// Cost list made of Requirement_Proto entries; an empty list writes nothing, and decoding
        /// appends entries to the list built by the initializer.
        /// </summary>
        private List<Requirement_Proto> _TollForRestore = new List<Requirement_Proto>();
        [global::ProtoBuf.ProtoMember(5, Name = @"TollForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Requirement_Proto> TollForRestore
        {
            get { return _TollForRestore; }
            set { _TollForRestore = value; }
        }

        /// <summary>
        /// Required int with no initializer, so an instance that is never set sends zero
        /// explicitly.
        /// </summary>
        private int _TimeForRestore;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"TimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TimeForRestore
        {
            get { return _TimeForRestore; }
            set { _TimeForRestore = value; }
        }

        /// <summary>
        /// Same list handling as TollForRestore, but on tag 7; the two lists never mix because the
        /// tag decides which list an entry joins.
        /// </summary>
        private List<Requirement_Proto> _RewardForRestore = new List<Requirement_Proto>();
        [global::ProtoBuf.ProtoMember(7, Name = @"RewardForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Requirement_Proto> RewardForRestore
        {
            get { return _RewardForRestore; }
            set { _RewardForRestore = value; }
        }

        /// <summary>
        /// This string and the next two default to "" and are omitted while empty, so unset asset
        /// names cost nothing on the wire.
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
        /// Zero is the default and is not written; any other zone id is sent as a varint.
        /// </summary>
        private int _Zone = 0;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"Zone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int Zone
        {
            get { return _Zone; }
            set { _Zone = value; }
        }
        /// <summary>
        /// No initializer, so the value is null until assigned, unlike the other strings in this
        /// type.
        /// </summary>
        private string _ComingSoonLocalization;
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"ComingSoonLocalization", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ComingSoonLocalization
        {
            get { return _ComingSoonLocalization; }
            set { _ComingSoonLocalization = value; }
        }
        /// <summary>
        /// Holds fields with unknown tags read during decoding, so they are written back out on
        /// re-encode; created lazily when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }




    /// <summary>
    /// A placed instance: Type is a bare int, and this contract does not link it to any type
    /// object.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LibraryItem_Proto")]
    public class LibraryItem_Proto : global::ProtoBuf.IExtensible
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
        /// Required nested message holding the instance position; it is null on a freshly
        /// constructed instance until it is assigned.
        /// </summary>
        private Assets.Common.Vector3_Proto _Position;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Assets.Common.Vector3_Proto Position
        {
            get { return _Position; }
            set { _Position = value; }
        }
        /// <summary>
        /// Declared before tag 4, but the tag numbers decide the wire order, not the declaration
        /// order. The value -1 matches the DefaultValue and is omitted; any other negative value
        /// would take ten bytes.
        /// </summary>
        private int _StartTimeForRestore = -1;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"StartTimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(-1)]
        public int StartTimeForRestore
        {
            get { return _StartTimeForRestore; }
            set { _StartTimeForRestore = value; }
        }
        /// <summary>
        /// StructureState enum sent as a varint under tag 4; required, so even the enum's zero
        /// value is written.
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
    /// Function is the only required member; every other member is optional and falls back to its
    /// initializer when absent.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LibraryMessage_Proto")]
    public class LibraryMessage_Proto : global::ProtoBuf.IExtensible
    {
        private LibraryFunction _Function;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public LibraryFunction Function
        {
            get { return _Function; }
            set { _Function = value; }
        }

        /// <summary>
        /// Id, ChipId and TeaId all default to 0, which is not written; a receiver cannot tell an
        /// explicit zero from an absent value.
        /// </summary>
        private int _Id = 0;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }


        private int _ChipId = 0;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"ChipId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int ChipId
        {
            get { return _ChipId; }
            set { _ChipId = value; }
        }


        private int _TeaId = 0;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"TeaId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int TeaId
        {
            get { return _TeaId; }
            set { _TeaId = value; }
        }

        /// <summary>
        /// Left at the missing-data value, Error is not written, and the receiver reads the same
        /// value back from this initializer.
        /// </summary>
        private LibraryError _Error = LibraryError.LIBRARY_MISSING_DATA;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(LibraryError.LIBRARY_MISSING_DATA)]
        public LibraryError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
