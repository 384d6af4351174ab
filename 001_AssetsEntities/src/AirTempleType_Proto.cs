/*
 * Describes one restorable temple as a protobuf-net message: an id and name, a placement shape, an
 * unlock level, the restore cost, time and reward, display asset names, a zone and a coming-soon
 * localization string. AdminData_Proto nests one instance of it under its tag 3, and protobuf-net
 * fills these members by tag number on read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf; using System.ComponentModel;

/// <summary>
/// PROTO
/// </summary>
namespace Assets.Entities
{
    [System.Serializable()]
    [global::ProtoBuf.ProtoContract(Name=@"AirTempleType_Proto")]
    public class AirTempleType_Proto : global::ProtoBuf.IExtensible
    {
        public AirTempleType_Proto() {}
        
        private int _Id;
        /// <summary>
        /// TwosComplement writes the int as a plain varint, so a negative value costs ten bytes.
        /// Because the member is required, Id is written even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private string _Name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Shape points are stored as repeated nested Vector3_Proto messages and read back in the
        /// order written.
        /// </summary>
        private System.Collections.Generic.List<Assets.Common.Vector3_Proto> _Shape = new System.Collections.Generic.List<Assets.Common.Vector3_Proto>();
        [global::ProtoBuf.ProtoMember(3, Name=@"Shape", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<Assets.Common.Vector3_Proto> Shape
        {
            get { return _Shape; }
            set { _Shape = value; }
        }

        private int _LevelForAvaliable;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"LevelForAvaliable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int LevelForAvaliable
        {
            get { return _LevelForAvaliable; }
            set { _LevelForAvaliable = value; }
        }

        /// <summary>
        /// Cost and reward share the Requirement_Proto element type but sit under separate tags, 5
        /// and 7, so each list decodes independently.
        /// </summary>
        private System.Collections.Generic.List<Requirement_Proto> _TollForRestore = new System.Collections.Generic.List<Requirement_Proto>();
        [global::ProtoBuf.ProtoMember(5, Name=@"TollForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<Requirement_Proto> TollForRestore
        {
            get { return _TollForRestore; }
            set { _TollForRestore = value; }
        }

        private int _TimeForRestore;
        /// <summary>
        /// This is a required int, so a time of 0 is still written explicitly rather than left out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"TimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TimeForRestore
        {
            get { return _TimeForRestore; }
            set { _TimeForRestore = value; }
        }

        private System.Collections.Generic.List<Requirement_Proto> _RewardForRestore = new System.Collections.Generic.List<Requirement_Proto>();
        [global::ProtoBuf.ProtoMember(7, Name=@"RewardForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<Requirement_Proto> RewardForRestore
        {
            get { return _RewardForRestore; }
            set { _RewardForRestore = value; }
        }

        /// <summary>
        /// The initializer and DefaultValue must agree. The serializer skips writing a value equal
        /// to DefaultValue, and an absent tag leaves the initializer's value, so if the two
        /// differed, a value equal to DefaultValue would come back as the initializer.
        /// </summary>
        private string _PrefabForScene = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string PrefabForScene
        {
            get { return _PrefabForScene; }
            set { _PrefabForScene = value; }
        }

        private string _PrefabForUI = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"PrefabForUI", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string PrefabForUI
        {
            get { return _PrefabForUI; }
            set { _PrefabForUI = value; }
        }

        private string _SpriteForWorldMap = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"SpriteForWorldMap", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string SpriteForWorldMap
        {
            get { return _SpriteForWorldMap; }
            set { _SpriteForWorldMap = value; }
        }

        /// <summary>
        /// Zone is optional with a default of 0, so a zone of 0 is never written, and a missing tag
        /// reads back as 0.
        /// </summary>
        private int _Zone = 0;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"Zone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int Zone
        {
            get { return _Zone; }
            set { _Zone = value; }
        }

        /// <summary>
        /// This required string has no initializer, so it stays null on a fresh instance until it
        /// is assigned or read from data.
        /// </summary>
        private string _ComingSoonLocalization;
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"ComingSoonLocalization", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ComingSoonLocalization
        {
            get { return _ComingSoonLocalization; }
            set { _ComingSoonLocalization = value; }
        }
        /// <summary>
        /// This keeps unknown fields from incoming data so they survive being written out again.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
