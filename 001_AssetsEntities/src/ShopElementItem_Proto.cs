/*
 * Records one shop element entry for protobuf-net: a required id and type as ZigZag ints and an
 * optional Reviewed flag.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
using Assets.Common;

namespace Assets.Entities {
    [global::System.Serializable, ProtoContract(Name = @"ShopElementItem_Proto")]
    public partial class ShopElementItem_Proto : global::ProtoBuf.IExtensible {

		[ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.ZigZag)]
		public int Id { get; set; }

		[ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = DataFormat.ZigZag)]
        public int Type { get; set; }
		
		/// <summary>
		/// False is the default and is left off the wire, so only true values take space; a missing
		/// field reads as false.
		/// </summary>
		[DefaultValue(false)]
		[ProtoMember(3, IsRequired = false, Name = @"Reviewed", DataFormat = DataFormat.Default)]
        public bool Reviewed { get; set; } = false;

      private global::ProtoBuf.IExtension extensionObject;
	  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
