/*
 * Describes a mailbox type for protobuf-net, made of a Name, a Shape given as a list of
 * Vector3_Proto points, and prefab names for the scene and for the UI. Every scalar here is
 * optional with an empty-string default. A type with no name or prefabs therefore writes only its
 * Shape entries and any kept unknown fields.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MailboxType_Proto")]
    public class MailboxType_Proto : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// An empty Name writes no tag 1 and reads back as "" from the initializer.
        /// </summary>
        private string _Name = "";

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// Each point is a separate tag 2 sub-message, in list order. An empty Shape sends nothing.
        /// </summary>
        private global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> _Shape = new global::System.Collections.Generic.List<Assets.Common.Vector3_Proto>();
        [global::ProtoBuf.ProtoMember(2, Name = @"Shape", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> Shape
        {
            get { return _Shape; }
            set { _Shape = value; }
        }

        /// <summary>
        /// An empty PrefabForScene is omitted and restored as "" on read.
        /// </summary>
        private string _PrefabForScene = "";

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string PrefabForScene
        {
            get { return _PrefabForScene; }
            set { _PrefabForScene = value; }
        }
        /// <summary>
        /// PrefabForUIName follows the same empty-string rule, using tag 4.
        /// </summary>
        private string _PrefabForUIName = "";

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"PrefabForUIName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string PrefabForUIName
        {
            get { return _PrefabForUIName; }
            set { _PrefabForUIName = value; }
        }

        /// <summary>
        /// Stores unrecognised tags so they survive when the type data is read and written again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#endregion
