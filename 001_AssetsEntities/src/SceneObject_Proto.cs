/*
 * Describes one object drawn in a scene for protobuf-net: a required transform and object name,
 * plus an optional sorting layer, order in that layer, sprite name and path, and a multi-sprite
 * flag. Optional members are left off the wire when they equal their defaults (empty string, 0,
 * false) and read back as those defaults.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
using Assets.Common;

namespace Assets.Entities {
    [global::System.Serializable, ProtoContract(Name = @"SceneObject_Proto")]
    public partial class SceneObject_Proto : global::ProtoBuf.IExtensible {
        
        [ProtoMember(1, IsRequired = true, Name = @"Transform", DataFormat = DataFormat.Default)]
		public ObjectTransform_Proto Transform { get; set; }

		[DefaultValue("")]
		[ProtoMember(2, IsRequired = false, Name = @"SortingLayer", DataFormat = DataFormat.Default)]
		public string SortingLayer { get; set; } = "";

		/// <summary>
		/// ZigZag keeps negative sorting orders short; for example, -1 goes on the wire as 1 and 1
		/// as 2.
		/// </summary>
		[DefaultValue(0)]
		[ProtoMember(3, IsRequired = false, Name = @"SortingOrderInLayer", DataFormat = DataFormat.ZigZag)]
		public int SortingOrderInLayer { get; set; } = 0;

		[DefaultValue("")]
		[ProtoMember(4, IsRequired = false, Name = @"SpriteName", DataFormat = DataFormat.Default)]
		public string SpriteName { get; set; } = "";

		[DefaultValue("")]
		[ProtoMember(5, IsRequired = false, Name = @"SpritePath", DataFormat = DataFormat.Default)]
		public string SpritePath { get; set; } = "";		
		
		[DefaultValue(false)]
		[ProtoMember(6, IsRequired = false, Name = @"IsSpriteMultiple", DataFormat = DataFormat.Default)]
		public bool IsSpriteMultiple { get; set; } = false;

		/// <summary>
		/// Unlike the optional strings, ObjectName has no initializer, so a newly created object
		/// holds null here until it is set.
		/// </summary>
		[ProtoMember(7, IsRequired = true, Name = @"ObjectName", DataFormat = DataFormat.Default)]
		public string ObjectName { get; set; }
		
      private global::ProtoBuf.IExtension extensionObject;
	  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
