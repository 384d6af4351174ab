/*
 * Holds the static definition of a roadside shop type as a protobuf-net contract: id and name, a
 * footprint shape, cell pricing, cell-count limits, the unlock level, scene and map assets,
 * coming-soon texts, a placement zone and ad timing. Fields marked IsRequired are written even
 * when they hold 0. The optional strings and ZoneToPlace are skipped when they equal their
 * defaults and come back as those defaults. Member numbers, not property names, identify each
 * value on the wire, so renumbering breaks stored data.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
using Assets.Common;

namespace Assets.Entities {
    [global::System.Serializable, ProtoContract(Name = @"RoadsideShopType_Proto")]
    public partial class RoadsideShopType_Proto : global::ProtoBuf.IExtensible {

		[ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.ZigZag)]
		public int Id { get; set; }

		[ProtoMember(2, IsRequired = true, Name = @"Name", DataFormat = DataFormat.Default)]
		public string Name { get; set; }

		[ProtoMember(3, Name = @"Shape", DataFormat = DataFormat.Default)]
 		public List<Vector3_Proto> Shape { get; set; } = new List<Vector3_Proto>();


		[ProtoMember(4, IsRequired = true, Name = @"IncreaseCostOfCell", DataFormat = DataFormat.Default)]
		public Requirement_Proto IncreaseCostOfCell { get; set; }

		[ProtoMember(5, IsRequired = true, Name = @"CostOfReturnItem", DataFormat = DataFormat.Default)]
		public Requirement_Proto CostOfReturnItem { get; set; }

		/// <summary>
		/// The required flag puts both cell counts on the wire even when they are 0; nothing in
		/// this class relates StartCountOfCells to MaxCountOfCells.
		/// </summary>
		[ProtoMember(6, IsRequired = true, Name = @"StartCountOfCells", DataFormat = DataFormat.ZigZag)]
		public int StartCountOfCells { get; set; }

		[ProtoMember(7, IsRequired = true, Name = @"MaxCountOfCells", DataFormat = DataFormat.ZigZag)]
		public int MaxCountOfCells { get; set; }

		[ProtoMember(8, IsRequired = true, Name = @"LevelAvaliable", DataFormat = DataFormat.ZigZag)]
		public int LevelAvaliable { get; set; }
		
		[ProtoMember(9, IsRequired = false, Name = @"PrefabForScene", DataFormat = DataFormat.Default), DefaultValue("")]
		public string PrefabForScene { get; set; } = "";
		
		[DefaultValue("")]
		[ProtoMember(10, IsRequired = false, Name = @"SpriteForWorldMap", DataFormat = DataFormat.Default)]
		public string SpriteForWorldMap { get; set; } = "";
		
		[DefaultValue("")]
		[ProtoMember(11, IsRequired = false, Name = @"ComingSoonLocalizationKey", DataFormat = DataFormat.Default)]
		public string ComingSoonLocalizationKey { get; set; } = "";
		
		[DefaultValue("")]
		[ProtoMember(12, IsRequired = false, Name = @"PrefabForComingSoonDialog", DataFormat = DataFormat.Default)]
		public string PrefabForComingSoonDialog { get; set; } = "";
		
		/// <summary>
		/// Zone 0 is the default: it is not written, and an absent field reads back as 0.
		/// </summary>
		[ProtoMember(13, IsRequired = false, Name = @"ZoneToPlace", DataFormat = DataFormat.ZigZag)]
		[DefaultValue(0)]
		public int ZoneToPlace { get; set; } = 0;

		/// <summary>
		/// Both ad timings are required ZigZag ints, so they are written even when 0.
		/// </summary>
		[ProtoMember(14, IsRequired = true, Name = @"TimeToAdvertise", DataFormat = DataFormat.ZigZag)]
        public int TimeToAdvertise { get; set; }

		[ProtoMember(15, IsRequired = true, Name = @"TimeBetweenAds", DataFormat = DataFormat.ZigZag)]
		public int TimeBetweenAds { get; set; }

      private global::ProtoBuf.IExtension extensionObject;
	  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
