/*
 * Carries one roadside-shop request or reply as a protobuf-net message: a required function code,
 * optional resource and cost requirements, a cell number, a friend id and an error code. Each
 * optional member starts at the value its DefaultValue names. A value equal to that default is
 * left off the wire, and the reader still ends up with it.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
using Assets.Common;

namespace Assets.Entities {
    [global::System.Serializable, ProtoContract(Name=@"RoadSideShopMessage_Proto")]
    public partial class RoadSideShopMessage_Proto : global::ProtoBuf.IExtensible {

		[ProtoMember(1, IsRequired = true, Name = @"Function", DataFormat = DataFormat.ZigZag)]
		public RoadSideShopFunction Function { get; set; }
		
		[DefaultValue(null)]
		[ProtoMember(2, IsRequired = false, Name = @"ResourceToSell", DataFormat = DataFormat.Default)]
		public Requirement_Proto ResourceToSell { get; set; } = null;
		
		[DefaultValue(null)]
		[ProtoMember(3, IsRequired = false, Name = @"Cost", DataFormat = DataFormat.Default)]
		public Requirement_Proto Cost { get; set; } = null;
		
        
		[DefaultValue(0)]
		[ProtoMember(4, IsRequired = false, Name = @"CellId", DataFormat = DataFormat.ZigZag)]
		public int CellId { get; set; } = 0;
		
		[DefaultValue("")]
		[ProtoMember(5, IsRequired = false, Name = @"FriendId", DataFormat = DataFormat.Default)]
		public string FriendId { get; set; } = "";
		
		/// <summary>
		/// An absent Error field reads back as ROADSIDE_SHOP_MISSING_DATA, so after a round trip
		/// that value and an unset error look the same.
		/// </summary>
		[DefaultValue(RoadSideShopError.ROADSIDE_SHOP_MISSING_DATA)]
		[ProtoMember(6, IsRequired = false, Name = @"Error", DataFormat = DataFormat.ZigZag)]
		public RoadSideShopError Error { get; set; } = RoadSideShopError.ROADSIDE_SHOP_MISSING_DATA;
		
      private global::ProtoBuf.IExtension extensionObject;
	  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
