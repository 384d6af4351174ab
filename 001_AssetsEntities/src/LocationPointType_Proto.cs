/*
 * Defines a point type as configuration data for protobuf-net. It carries a name, an availability
 * level, separate toll, time and reward data for restoring and for researching, a drop list, a
 * character cap and a scene prefab name. Id, Name, AvailabilityLevel, the two times and
 * MaxCountOfCharacters are required and are written on every save. The four lists are repeated
 * fields that write nothing while empty and receive decoded items into their preset instances.
 * PrefabForScene is the only optional scalar, and it is omitted while it holds the empty string.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LocationPointType_Proto")]
    public class LocationPointType_Proto : global::ProtoBuf.IExtensible
    {
        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        /// <summary>
        /// Required, with no initializer, so Name stays null until it is assigned or filled from
        /// data.
        /// </summary>
        private string _Name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// Required and written as a plain varint even when it is 0.
        /// </summary>
        private int _AvailabilityLevel;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"AvailabilityLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AvailabilityLevel
        {
            get { return _AvailabilityLevel; }
            set { _AvailabilityLevel = value; }
        }
        /// <summary>
        /// Each toll entry is a nested Requirement_Proto message under tag 4, kept in list order.
        /// </summary>
        private global::System.Collections.Generic.List<Requirement_Proto> _TollForRestore = new global::System.Collections.Generic.List<Requirement_Proto>();
        [global::ProtoBuf.ProtoMember(4, Name = @"TollForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Requirement_Proto> TollForRestore
        {
            get { return _TollForRestore; }
            set { _TollForRestore = value; }
        }

        /// <summary>
        /// Required, so a TimeForRestore of 0 is still written. No unit is defined by this class.
        /// </summary>
        private int _TimeForRestore;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"TimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TimeForRestore
        {
            get { return _TimeForRestore; }
            set { _TimeForRestore = value; }
        }
        /// <summary>
        /// Uses the same repeated-message layout as TollForRestore, under tag 6.
        /// </summary>
        private global::System.Collections.Generic.List<Requirement_Proto> _RewardForRestore = new global::System.Collections.Generic.List<Requirement_Proto>();
        [global::ProtoBuf.ProtoMember(6, Name = @"RewardForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Requirement_Proto> RewardForRestore
        {
            get { return _RewardForRestore; }
            set { _RewardForRestore = value; }
        }

        /// <summary>
        /// Uses the same repeated-message layout, under tag 7.
        /// </summary>
        private global::System.Collections.Generic.List<Requirement_Proto> _TollForResearch = new global::System.Collections.Generic.List<Requirement_Proto>();
        [global::ProtoBuf.ProtoMember(7, Name = @"TollForResearch", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Requirement_Proto> TollForResearch
        {
            get { return _TollForResearch; }
            set { _TollForResearch = value; }
        }

        /// <summary>
        /// Required, so a TimeForResearch of 0 is still written, as with TimeForRestore.
        /// </summary>
        private int _TimeForResearch;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"TimeForResearch", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TimeForResearch
        {
            get { return _TimeForResearch; }
            set { _TimeForResearch = value; }
        }
        /// <summary>
        /// Each Drop_Proto entry is its own tag 9 message. The list starts empty so that decoding
        /// can append to it.
        /// </summary>
        private global::System.Collections.Generic.List<Drop_Proto> _Drop = new global::System.Collections.Generic.List<Drop_Proto>();
        [global::ProtoBuf.ProtoMember(9, Name = @"Drop", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Drop_Proto> Drop
        {
            get { return _Drop; }
            set { _Drop = value; }
        }

        /// <summary>
        /// Required, so a cap of 0 is still sent rather than omitted.
        /// </summary>
        private int _MaxCountOfCharacters;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"MaxCountOfCharacters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int MaxCountOfCharacters
        {
            get { return _MaxCountOfCharacters; }
            set { _MaxCountOfCharacters = value; }
        }

        /// <summary>
        /// An empty PrefabForScene writes no tag 11 and reads back as "" from the initializer.
        /// </summary>
        private string _PrefabForScene = "";

        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string PrefabForScene
        {
            get { return _PrefabForScene; }
            set { _PrefabForScene = value; }
        }

        /// <summary>
        /// Keeps undeclared tags so they survive a read and a rewrite of the type data.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
