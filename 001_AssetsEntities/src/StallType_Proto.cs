/*
 * Defines a stall type for protobuf-net: id, position and footprint shape, the unlock level,
 * restore tolls, rewards and time, scene and coming-soon assets, merchant timing and tolls, a
 * percentage of base worth, a reward drop and a list of toll orders. Only Id, Position and
 * LevelForAvailable are required. When missing, the other ints fall back to 0, the strings to
 * empty and the single nested messages to null. The four lists start empty, so code reading a
 * freshly deserialized stall can enumerate them without null checks.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
using Assets.Common;

namespace Assets.Entities {
    [global::System.Serializable, ProtoContract(Name = @"StallType_Proto")]
    public partial class StallType_Proto : global::ProtoBuf.IExtensible {

		[ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.ZigZag)]
		public int Id { get; set; }
		
		[DefaultValue("")]
		[ProtoMember(2, IsRequired = false, Name = @"Name", DataFormat = DataFormat.Default)]
		public string Name { get; set; } = "";

		[ProtoMember(3, IsRequired = true, Name = @"Position", DataFormat = DataFormat.Default)]
		public Vector3_Proto Position { get; set; }

		[ProtoMember(4, Name = @"Shape", DataFormat = DataFormat.Default)]
 		public List<Vector3_Proto> Shape { get; set; } = new List<Vector3_Proto>();

		[ProtoMember(5, IsRequired = true, Name = @"LevelForAvailable", DataFormat = DataFormat.ZigZag)]
		public int LevelForAvailable { get; set; }

		/// <summary>
		/// TollForRestore and RewardForRestore are repeated, so one restore can cost or grant
		/// several requirements, kept in list order.
		/// </summary>
		[ProtoMember(6, Name = @"TollForRestore", DataFormat = DataFormat.Default)]
 		public List<Requirement_Proto> TollForRestore { get; set; } = new List<Requirement_Proto>();

		[ProtoMember(7, Name = @"RewardForRestore", DataFormat = DataFormat.Default)]
 		public List<Requirement_Proto> RewardForRestore { get; set; } = new List<Requirement_Proto>();

		[DefaultValue("")]
		[ProtoMember(8, IsRequired = false, Name = @"PrefabForScene", DataFormat = DataFormat.Default)]
		public string PrefabForScene { get; set; } = "";
		
		[DefaultValue(0)]
		[ProtoMember(9, IsRequired = false, Name = @"ZoneToPlace", DataFormat = DataFormat.ZigZag)]
		public int ZoneToPlace { get; set; } = 0;

		[DefaultValue(0)]
		[ProtoMember(10, IsRequired = false, Name = @"TimeForRestore", DataFormat = DataFormat.ZigZag)]
		public int TimeForRestore { get; set; } = 0;

		[DefaultValue("")]
		[ProtoMember(11, IsRequired = false, Name = @"ComingSoonSprite", DataFormat = DataFormat.Default)]
		public string ComingSoonSprite { get; set; } = "";

		[DefaultValue("")]
		[ProtoMember(12, IsRequired = false, Name = @"ComingSoonLocalizationKey", DataFormat = DataFormat.Default)]
		public string ComingSoonLocalizationKey { get; set; } = "";
        
        /// <summary>
        /// The merchant timing fields are ZigZag ints that default to 0. A 0 is not written, and an
        /// absent value reads back as 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(13, IsRequired = false, Name = @"DelayForMerhantToReturn", DataFormat = DataFormat.ZigZag)]
		public int DelayForMerhantToReturn { get; set; } = 0;

		[DefaultValue(0)]
		[ProtoMember(14, IsRequired = false, Name = @"SecondsToDelayMerchantDeparture", DataFormat = DataFormat.ZigZag)]        
		public int SecondsToDelayMerchantDeparture { get; set; } = 0;

		/// <summary>
		/// Both merchant tolls default to null, so a stall without them sends no bytes for these
		/// fields, and readers must expect null.
		/// </summary>
		[DefaultValue(null)]
		[ProtoMember(15, IsRequired = false, Name = @"TollForIncreaseMerchantStay", DataFormat = DataFormat.Default)]
		public Requirement_Proto TollForIncreaseMerchantStay { get; set; } = null;

		[DefaultValue(null)]
		[ProtoMember(16, IsRequired = false, Name = @"TollForMerchantToComeInstantly", DataFormat = DataFormat.Default)]
		public Requirement_Proto TollForMerchantToComeInstantly { get; set; } = null;

		[DefaultValue(0)]
		[ProtoMember(17, IsRequired = false, Name = @"DefaultMerchantStayTime", DataFormat = DataFormat.ZigZag)]
        public int DefaultMerchantStayTime { get; set; } = 0;

		/// <summary>
		/// The value is a whole ZigZag int, so it cannot express a fraction of a percent.
		/// </summary>
		[DefaultValue(0)]
		[ProtoMember(18, IsRequired = false, Name = @"PercentsFromBaseWorth", DataFormat = DataFormat.ZigZag)]
        public int PercentsFromBaseWorth { get; set; } = 0;

		[DefaultValue(null)]
		[ProtoMember(19, IsRequired = false, Name = @"RewardDrop", DataFormat = DataFormat.Default)]
        public StallTypeReward_Proto RewardDrop { get; set; } = null;

		/// <summary>
		/// TollDrop holds whole OrderType_Proto messages, each nested inside the stall's bytes.
		/// </summary>
		[ProtoMember(20, Name = @"TollDrop", DataFormat = DataFormat.Default)]
 		public List<OrderType_Proto> TollDrop { get; set; } = new List<OrderType_Proto>();
		
      private global::ProtoBuf.IExtension extensionObject;
	  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
