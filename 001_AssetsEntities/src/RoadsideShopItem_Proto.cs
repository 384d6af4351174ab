/*
 * Describes one placed roadside shop for protobuf-net: a required id, type and position, its list
 * of cells and a starting ad interval. Id, Type and StartTimeBetweenAds use ZigZag varints, which
 * keep small negative values short on the wire.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
using Assets.Common;

namespace Assets.Entities {
    [global::System.Serializable, ProtoContract(Name = @"RoadsideShopItem_Proto")]
    public partial class RoadsideShopItem_Proto : global::ProtoBuf.IExtensible {

		[ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.ZigZag)]
		public int Id { get; set; }

		[ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = DataFormat.ZigZag)]
		public int Type { get; set; }

		[ProtoMember(3, IsRequired = true, Name = @"Position", DataFormat = DataFormat.Default)]
		public Vector3_Proto Position { get; set; }

		/// <summary>
		/// The list is created up front so that reading appends into it. An empty list writes
		/// nothing and reads back as an empty list.
		/// </summary>
		[ProtoMember(4, Name = @"Cells", DataFormat = DataFormat.Default)]
 		public List<RoadsideShopCell_Proto> Cells { get; set; } = new List<RoadsideShopCell_Proto>();

		[ProtoMember(5, IsRequired = false, Name = @"StartTimeBetweenAds", DataFormat = DataFormat.ZigZag), DefaultValue(0)]
		public int StartTimeBetweenAds { get; set; } = 0;
		
      private global::ProtoBuf.IExtension extensionObject;
	  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
