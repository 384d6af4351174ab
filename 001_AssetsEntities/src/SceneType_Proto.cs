/*
 * Lays out a scene type for protobuf-net: three required logic grids for buildings, characters and
 * order-tree guests, lists of independent scene objects and zones, and an optional background
 * sprite size and guest start position. The grid, object and vector messages are serialized nested
 * inside this one, so their own contracts shape its wire form.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
using Assets.Common;

namespace Assets.Entities {
    [global::System.Serializable, ProtoContract(Name = @"SceneType_Proto")]
    public partial class SceneType_Proto : global::ProtoBuf.IExtensible {

		[ProtoMember(1, IsRequired = true, Name = @"BuildingsGrid", DataFormat = DataFormat.Default)]
		public LogicGrid_Proto BuildingsGrid { get; set; }
		
		[ProtoMember(2, IsRequired = true, Name = @"CharactersGrid", DataFormat = DataFormat.Default)]
		public LogicGrid_Proto CharactersGrid { get; set; }
		
		[ProtoMember(3, IsRequired = true, Name = @"OrderTreeGuestsGrid", DataFormat = DataFormat.Default)]
		public LogicGrid_Proto OrderTreeGuestsGrid { get; set; }
		
		/// <summary>
		/// Both lists start empty and receive items on read; an empty list adds nothing to the
		/// output.
		/// </summary>
		[ProtoMember(4, Name = @"IndependentSceneObjects", DataFormat = DataFormat.Default)]
 		public List<SceneObject_Proto> IndependentSceneObjects { get; set; } = new List<SceneObject_Proto>();

		/// <summary>
		/// Both vectors default to null: a null vector is not written, and a missing one reads back
		/// as null.
		/// </summary>
		[DefaultValue(null)]
		[ProtoMember(5, IsRequired = false, Name = @"SizeOfBackgroundSprites", DataFormat = DataFormat.Default)]
		public Vector3_Proto SizeOfBackgroundSprites { get; set; } = null;

		[DefaultValue(null)]
		[ProtoMember(6, IsRequired = false, Name = @"StartMovingGuestPosition", DataFormat = DataFormat.Default)]
		public Vector3_Proto StartMovingGuestPosition { get; set; } = null;

		[ProtoMember(7, Name = @"Zones", DataFormat = DataFormat.Default)]
 		public List<LogicGrid_Proto> Zones { get; set; } = new List<LogicGrid_Proto>();
		
      private global::ProtoBuf.IExtension extensionObject;
	  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
