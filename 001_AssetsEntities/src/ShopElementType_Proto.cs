/*
 * Defines a shop element type for protobuf-net: a required id, subtype enum, element number and
 * description, plus repeated cost requirements and counts available at levels. The subtype enum is
 * written with ZigZag encoding, like the int fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
using Assets.Common;

namespace Assets.Entities {
    [global::System.Serializable, ProtoContract(Name = @"ShopElementType_Proto")]
    public partial class ShopElementType_Proto : global::ProtoBuf.IExtensible {

		[ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.ZigZag)]
		public int Id { get; set; }
		
		[ProtoMember(2, IsRequired = true, Name = @"Subtype", DataFormat = DataFormat.ZigZag)]
		public ShopElementSubtype Subtype { get; set; }
		
		[ProtoMember(3, IsRequired = true, Name = @"Element", DataFormat = DataFormat.ZigZag)]
		public int Element { get; set; }
		
		/// <summary>
		/// Cost and AvailableCountAtLevels are repeated fields. Each item is written as its own
		/// nested message in list order and read back by appending to the prebuilt list, so the
		/// order survives a round trip.
		/// </summary>
		[ProtoMember(4, Name = @"Cost", DataFormat = DataFormat.Default)]
 		public List<Requirement_Proto> Cost { get; set; } = new List<Requirement_Proto>();

		[ProtoMember(5, Name = @"AvailableCountAtLevels", DataFormat = DataFormat.Default)]
 		public List<CountAtLevel_Proto> AvailableCountAtLevels { get; set; } = new List<CountAtLevel_Proto>();

		[ProtoMember(6, IsRequired = true, Name = @"Description", DataFormat = DataFormat.Default)]
        public string Description { get; set; }

      private global::ProtoBuf.IExtension extensionObject;
	  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
