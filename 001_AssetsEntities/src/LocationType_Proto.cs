/*
 * Describes a location type for protobuf-net. It carries an Id, a Shape given as a list of
 * Vector3_Proto points, scene-prefab and world-map sprite names, two coming-soon strings and a
 * zone number. Id and the two coming-soon strings are required and are always written. The prefab,
 * sprite and zone members are optional and are left off the wire while they equal their
 * empty-string or zero defaults, which their initializers restore on read.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LocationType_Proto")]
    public class LocationType_Proto : global::ProtoBuf.IExtensible
    {
        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        /// <summary>
        /// Each point is a separate tag 2 sub-message and point order is kept. An empty Shape sends
        /// nothing and reads back as the empty list created here.
        /// </summary>
        private global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> _Shape = new global::System.Collections.Generic.List<Assets.Common.Vector3_Proto>();
        [global::ProtoBuf.ProtoMember(2, Name = @"Shape", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> Shape
        {
            get { return _Shape; }
            set { _Shape = value; }
        }

        /// <summary>
        /// An empty PrefabForScene writes no tag 3.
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
        /// An empty SpriteForWorldMap is likewise omitted and reads back as "".
        /// </summary>
        private string _SpriteForWorldMap = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"SpriteForWorldMap", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string SpriteForWorldMap
        {
            get { return _SpriteForWorldMap; }
            set { _SpriteForWorldMap = value; }
        }
        /// <summary>
        /// This member and ComingSoonSprite are required and have no initializer, so both stay null
        /// until they are assigned or read from data.
        /// </summary>
        private string _ComingSoonLocalization;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"ComingSoonLocalization", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ComingSoonLocalization
        {
            get { return _ComingSoonLocalization; }
            set { _ComingSoonLocalization = value; }
        }
        private string _ComingSoonSprite;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"ComingSoonSprite", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ComingSoonSprite
        {
            get { return _ComingSoonSprite; }
            set { _ComingSoonSprite = value; }
        }
        /// <summary>
        /// A ZoneToPlace of 0 is omitted on write and restored as 0 by the initializer on read.
        /// </summary>
        private int _ZoneToPlace = (int)0;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"ZoneToPlace", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)0)]
        public int ZoneToPlace
        {
            get { return _ZoneToPlace; }
            set { _ZoneToPlace = value; }
        }

        /// <summary>
        /// Keeps unrecognised tags so that they are written back unchanged.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
