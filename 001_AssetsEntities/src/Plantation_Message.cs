/*
 * Defines protobuf-net wire contracts for plants and plantations in three kinds. Type definitions
 * (PlantType_Proto, PlantationType_Proto, Planterable_Proto) carry names, shapes as Vector3_Proto
 * lists, Requirement_Proto lists and prefab or sprite strings. Item records (PlantItem_Proto,
 * PlantationItem_Proto) name their definition through an int Type and hold a position, a state,
 * timers and uncollected fruit ids. Messages (PlantMessage_Proto, PlantationMessage_Proto) need
 * only a Function selector. Their other fields are optional with defaults, so the wire carries
 * only the values that differ from those defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using Assets.Common;

namespace Assets.Entities
{
	/// <summary>
	/// The field numbers below, not the declaration order, define the wire layout. Renumbering a
	/// member breaks compatibility, but moving its declaration does not.
	/// </summary>
	[ProtoContract(Name = "PlantType_Proto"), System.Serializable]
	public class PlantType_Proto : IExtensible
	{
		public PlantType_Proto()
		{
		}
		
		private int _Id;
		[ProtoMember(1, IsRequired = true, Name = "Id", DataFormat = DataFormat.TwosComplement)]
		public int Id
		{
			get { return this._Id; }
			set { this._Id = value; }
		}
		
		private string _Name;
		[ProtoMember(2, IsRequired = true, Name = "Name", DataFormat = DataFormat.Default)]
		public string Name
		{
			get { return this._Name; }
			set { this._Name = value; }
		}
		
		private List<Vector3_Proto> _Shape = new List<Vector3_Proto>();
		/// <summary>
		/// Shape uses tag 4 and is declared before Subtype, which uses tag 3. protobuf-net orders
		/// members by tag, so this order has no effect on the encoding.
		/// </summary>
		[ProtoMember(4, Name = "Shape", DataFormat = DataFormat.Default)]
		public List<Vector3_Proto> Shape
		{
			get { return this._Shape; }
			set { this._Shape = value; }
		}

		private PlantSubtype _Subtype;
		/// <summary>
		/// An enum with TwosComplement is written as a varint of its underlying integer value.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name = "Subtype", DataFormat = DataFormat.TwosComplement)]
		public PlantSubtype Subtype
		{
			get { return this._Subtype; }
			set { this._Subtype = value; }
		}

		private List<Gatherable_Proto> _GatherableAtStates = new List<Gatherable_Proto>();
		[ProtoMember(5, Name = "GatherableAtStates", DataFormat = DataFormat.Default)]
		public List<Gatherable_Proto> GatherableAtStates
		{
			get { return this._GatherableAtStates; }
			set { this._GatherableAtStates = value; }
		}

		private List<Requirement_Proto> _RewardsForRestore = new List<Requirement_Proto>();
		/// <summary>
		/// RewardsForRestore, TollForCut and RewardsForCut are three separate repeated
		/// Requirement_Proto fields. Each starts as an empty list, so an absent field reads back as
		/// empty, never null.
		/// </summary>
		[ProtoMember(6, Name = "RewardsForRestore", DataFormat = DataFormat.Default)]
		public List<Requirement_Proto> RewardsForRestore
		{
			get { return this._RewardsForRestore; }
			set { this._RewardsForRestore = value; }
		}

		private List<Requirement_Proto> _TollForCut = new List<Requirement_Proto>();
		[ProtoMember(7, Name = "TollForCut", DataFormat = DataFormat.Default)]
		public List<Requirement_Proto> TollForCut
		{
			get { return this._TollForCut; }
			set { this._TollForCut = value; }
		}

		private List<Requirement_Proto> _RewardsForCut= new List<Requirement_Proto>();
		[ProtoMember(8, Name = "RewardsForCut", DataFormat = DataFormat.Default)]
		public List<Requirement_Proto> RewardsForCut
		{
			get { return this._RewardsForCut; }
			set { this._RewardsForCut = value; }
		}

		/// <summary>
		/// The empty string matches DefaultValue, so an empty prefab name is not written and a
		/// missing field reads back as "".
		/// </summary>
		private string _PrefabForUI = "";
		[ProtoMember(9, IsRequired = false, Name = "PrefabForUI", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string PrefabForUI
		{
			get { return this._PrefabForUI; }
			set { this._PrefabForUI = value; }
		}

		private string _PrefabForScene = "";
		[DefaultValue("")]
		[ProtoMember(10, IsRequired = false, Name = "PrefabForScene", DataFormat = DataFormat.Default)]
		public string PrefabForScene
		{
			get { return this._PrefabForScene; }
			set { this._PrefabForScene = value; }
		}
		
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Describes one placed plant. Type holds an int rather than a nested PlantType_Proto.
	/// </summary>
	[ProtoContract(Name = "PlantItem_Proto"), System.Serializable]
	public class PlantItem_Proto : IExtensible
	{
		public PlantItem_Proto()
		{
		}
		
		private int _Id;
		[ProtoMember(1, IsRequired = true, Name = "Id", DataFormat = DataFormat.TwosComplement)]
		public int Id
		{
			get { return this._Id; }
			set { this._Id = value; }
		}
		
		private int _Type;
		[ProtoMember(2, IsRequired = true, Name = "Type", DataFormat = DataFormat.TwosComplement)]
		public int Type
		{
			get { return this._Type; }
			set { this._Type = value; }
		}
		
		/// <summary>
		/// Position is a required nested message with no initializer, so it stays null on a new
		/// instance until assigned.
		/// </summary>
		private Vector3_Proto _Position;
		[ProtoMember(3, IsRequired = true, Name = "Position", DataFormat = DataFormat.Default)]
		public Vector3_Proto Position
		{
			get { return this._Position; }
			set { this._Position = value; }
		}
		
		private bool _Rotated;
		[ProtoMember(4, IsRequired = true, Name = "Rotated", DataFormat = DataFormat.Default)]
		public bool Rotated
		{
			get { return this._Rotated; }
			set { this._Rotated = value; }
		}
		
		/// <summary>
		/// State is a plain int here, while PlantationItem_Proto uses the StructureState enum for
		/// its state.
		/// </summary>
		private int _State;
		[ProtoMember(5, IsRequired = true, Name = "State", DataFormat = DataFormat.TwosComplement)]
		public int State
		{
			get { return this._State; }
			set { this._State = value; }
		}
		
		/// <summary>
		/// -1 is both the initializer and the DefaultValue, so -1 is never written and a missing
		/// field reads back as -1. Any other value is written. For example, 0 costs a tag byte and
		/// one value byte. Under TwosComplement, a negative value other than -1 takes ten varint
		/// bytes.
		/// </summary>
		private int _StartTimeForGrowth = -1;
		[DefaultValue(-1)]
		[ProtoMember(6, IsRequired = false, Name = "StartTimeForGrowth", DataFormat = DataFormat.TwosComplement)]
		public int StartTimeForGrowth
		{
			get { return this._StartTimeForGrowth; }
			set { this._StartTimeForGrowth = value; }
		}
		
		/// <summary>
		/// IsPacked is not set, so protobuf-net writes each fruit id with its own tag. An absent
		/// field leaves the list empty.
		/// </summary>
		private List<int> _NotCollectedFruits = new List<int>();
		[ProtoMember(7, Name = "NotCollectedFruits", DataFormat = DataFormat.TwosComplement)]
		public List<int> NotCollectedFruits
		{
			get { return this._NotCollectedFruits; }
			set { this._NotCollectedFruits = value; }
		}
		
		private bool _AvailableForRestore;
		[ProtoMember(8, IsRequired = true, Name = "AvailableForRestore", DataFormat = DataFormat.Default)]
		public bool AvailableForRestore
		{
			get { return this._AvailableForRestore; }
			set { this._AvailableForRestore = value; }
		}
		
		/// <summary>
		/// An empty Helper is not sent, and a missing field reads back as "".
		/// </summary>
		private string _Helper = "";
		[DefaultValue("")]
		[ProtoMember(9, IsRequired = false, Name = "Helper", DataFormat = DataFormat.Default)]
		public string Helper
		{
			get { return this._Helper; }
			set { this._Helper = value; }
		}
		
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Only Function is required. Each other member has an initializer equal to its DefaultValue,
	/// so only values that differ from those defaults are written.
	/// </summary>
	[ProtoContract(Name = "PlantMessage_Proto"), System.Serializable]
	public class PlantMessage_Proto : IExtensible
	{
		public PlantMessage_Proto()
		{
		}
		
		private PlantFunction _Function;
		[ProtoMember(1, IsRequired = true, Name = "Function", DataFormat = DataFormat.TwosComplement)]
		public PlantFunction Function
		{
			get { return this._Function; }
			set { this._Function = value; }
		}
		
		/// <summary>
		/// (int)0f evaluates to 0, the same default as Type, Fruit and TempId below.
		/// </summary>
		private int _Id = (int)0f;
		[DefaultValue((int)0f)]
		[ProtoMember(2, IsRequired = false, Name = "Id", DataFormat = DataFormat.TwosComplement)]
		public int Id
		{
			get { return this._Id; }
			set { this._Id = value; }
		}
		
		private int _Type = (int)0f;
		[global::System.ComponentModel.DefaultValue((int)0f)]
		[ProtoMember(3, IsRequired = false, Name = "Type", DataFormat = DataFormat.TwosComplement)]
		public int Type
		{
			get { return this._Type; }
			set { this._Type = value; }
		}
		
		/// <summary>
		/// A null Position is not written, and a missing field leaves it null, so readers must
		/// handle the case where no position was sent.
		/// </summary>
		private Vector3_Proto _Position = null;
		[ProtoMember(4, IsRequired = false, Name = "Position", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public Vector3_Proto Position
		{
			get { return this._Position; }
			set { this._Position = value; }
		}
		
		/// <summary>
		/// Rotated false is not written. A receiver cannot tell an explicit false from an absent
		/// field.
		/// </summary>
		private bool _Rotated = false;
		[ProtoMember(5, IsRequired = false, Name = "Rotated", DataFormat = DataFormat.Default)]
		[DefaultValue(false)]
		public bool Rotated
		{
			get { return this._Rotated; }
			set { this._Rotated = value; }
		}
		
		private int _Fruit = (int)0f;
		[global::System.ComponentModel.DefaultValue((int)0f)]
		[ProtoMember(6, IsRequired = false, Name = "Fruit", DataFormat = DataFormat.TwosComplement)]
		public int Fruit
		{
			get { return this._Fruit; }
			set { this._Fruit = value; }
		}
		
		/// <summary>
		/// Friend uses "" as its default, so an empty name is not sent and reads back as "".
		/// </summary>
		private string _Friend = "";
		[DefaultValue("")]
		[ProtoMember(7, IsRequired = false, Name = "Friend", DataFormat = DataFormat.Default)]
		public string Friend
		{
			get { return this._Friend; }
			set { this._Friend = value; }
		}
		
		private int _TempId = (int)0f;
		[ProtoMember(8, IsRequired = false, Name = "TempId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue((int)0f)]
		public int TempId
		{
			get { return this._TempId; }
			set { this._TempId = value; }
		}

		/// <summary>
		/// PLANT_MISSING_DATA is the default. If a sender never assigns Error, nothing is sent and
		/// the receiver reads PLANT_MISSING_DATA. Setting it explicitly to that value also sends
		/// nothing.
		/// </summary>
		private PlantError _Error = PlantError.PLANT_MISSING_DATA;
		[DefaultValue(PlantError.PLANT_MISSING_DATA)]
		[ProtoMember(9, IsRequired = false, Name = "Error", DataFormat = DataFormat.TwosComplement)]
		public PlantError Error
		{
			get { return this._Error; }
			set { this._Error = value; }
		}

		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// A plantation definition. The required fields Id, Name, TimeForRestore, Gatherable,
	/// LevelAvaliable and ComingSoonSprite are always written, and the optional strings are sent
	/// only when not empty.
	/// </summary>
	[ProtoContract(Name = "PlantationType_Proto"), System.Serializable]
	public class PlantationType_Proto : IExtensible
	{
		public PlantationType_Proto()
		{
		}
		
		private int _Id;
		[ProtoMember(1, IsRequired = true, Name = "Id", DataFormat = DataFormat.TwosComplement)]
		public int Id
		{
			get { return this._Id; }
			set { this._Id = value; }
		}
		
		private string _Name;
		[ProtoMember(2, IsRequired = true, Name = "Name", DataFormat = DataFormat.Default)]
		public string Name
		{
			get { return this._Name; }
			set { this._Name = value; }
		}
		
		private List<Vector3_Proto> _Shape = new List<Vector3_Proto>();
		[ProtoMember(3, Name = "Shape", DataFormat = DataFormat.Default)]
		public List<Vector3_Proto> Shape
		{
			get { return this._Shape; }
			set { this._Shape = value; }
		}
		
		private List<Requirement_Proto> _TollForRestore = new List<Requirement_Proto>();
		[ProtoMember(4, Name = "TollForRestore", DataFormat = DataFormat.Default)]
		public List<Requirement_Proto> TollForRestore
		{
			get { return this._TollForRestore; }
			set { this._TollForRestore = value; }
		}
		
		/// <summary>
		/// TimeForRestore is required, so a value of 0 is still written.
		/// </summary>
		private int _TimeForRestore;
		[ProtoMember(5, IsRequired = true, Name = "TimeForRestore", DataFormat = DataFormat.TwosComplement)]
		public int TimeForRestore
		{
			get { return this._TimeForRestore; }
			set { this._TimeForRestore = value; }
		}
		
		private List<Requirement_Proto> _RewardForRestore = new List<Requirement_Proto>();
		[ProtoMember(6, Name = "RewardForRestore", DataFormat = DataFormat.Default)]
		public List<Requirement_Proto> RewardForRestore
		{
			get { return this._RewardForRestore; }
			set { this._RewardForRestore = value; }
		}
		
		private List<Requirement_Proto> _TollForPlant = new List<Requirement_Proto>();
		[ProtoMember(7, Name = "TollForPlant", DataFormat = DataFormat.Default)]
		public List<Requirement_Proto> TollForPlant
		{
			get { return this._TollForPlant; }
			set { this._TollForPlant = value; }
		}
		
		/// <summary>
		/// A single required nested message with no initializer, so it is null on a new instance
		/// until set.
		/// </summary>
		private Gatherable_Proto _Gatherable;
		[ProtoMember(8, IsRequired = true, Name = "Gatherable", DataFormat = DataFormat.Default)]
		public Gatherable_Proto Gatherable
		{
			get { return this._Gatherable; }
			set { this._Gatherable = value; }
		}
		
		private int _LevelAvaliable;
		[ProtoMember(9, IsRequired = true, Name = "LevelAvaliable", DataFormat = DataFormat.TwosComplement)]
		public int LevelAvaliable
		{
			get { return this._LevelAvaliable; }
			set { this._LevelAvaliable = value; }
		}
		
		private string _PrefabForScene = "";
		[ProtoMember(10, IsRequired = false, Name = "PrefabForScene", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string PrefabForScene
		{
			get { return this._PrefabForScene; }
			set { this._PrefabForScene = value; }
		}
		
		private string _PrefabForNVT = "";
		[ProtoMember(11, IsRequired = false, Name = "PrefabForNVT", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string PrefabForNVT
		{
			get { return this._PrefabForNVT; }
			set { this._PrefabForNVT = value; }
		}
		
		private string _SpriteForWorldMap = "";
		[DefaultValue("")]
		[ProtoMember(12, IsRequired = false, Name = "SpriteForWorldMap", DataFormat = DataFormat.Default)]
		public string SpriteForWorldMap
		{
			get { return this._SpriteForWorldMap; }
			set { this._SpriteForWorldMap = value; }
		}
		
		private string _ComingSoonLocalization = "";
		[DefaultValue("")]
		[ProtoMember(13, IsRequired = false, Name = "ComingSoonLocalization", DataFormat = DataFormat.Default)]
		public string ComingSoonLocalization
		{
			get { return this._ComingSoonLocalization; }
			set { this._ComingSoonLocalization = value; }
		}
		
		/// <summary>
		/// Unlike the optional strings around it, ComingSoonSprite is required and has no ""
		/// initializer, so it starts as null rather than empty.
		/// </summary>
		private string _ComingSoonSprite;
		[ProtoMember(14, IsRequired = true, Name = "ComingSoonSprite", DataFormat = DataFormat.Default)]
		public string ComingSoonSprite
		{
			get { return this._ComingSoonSprite; }
			set { this._ComingSoonSprite = value; }
		}
		
		/// <summary>
		/// ZoneToPlace defaults to 0, and a 0 is not sent.
		/// </summary>
		private int _ZoneToPlace = (int)0f;
		[ProtoMember(15, IsRequired = false, Name = "ZoneToPlace", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue((int)0f)]
		public int ZoneToPlace
		{
			get { return this._ZoneToPlace; }
			set { this._ZoneToPlace = value; }
		}
		

		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// A placed plantation. Its timers and fruit list follow the same encoding as PlantItem_Proto.
	/// </summary>
	[ProtoContract(Name = "PlantationItem_Proto"), System.Serializable]
	public class PlantationItem_Proto : IExtensible
	{
		public PlantationItem_Proto()
		{
		}
		
		private int _Id;
		[ProtoMember(1, IsRequired = true, Name = "Id", DataFormat = DataFormat.TwosComplement)]
		public int Id
		{
			get { return this._Id; }
			set { this._Id = value; }
		}
		
		private int _Type;
		[ProtoMember(2, IsRequired = true, Name = "Type", DataFormat = DataFormat.TwosComplement)]
		public int Type
		{
			get { return this._Type; }
			set { this._Type = value; }
		}
		
		/// <summary>
		/// StructureState is an enum encoded as a varint.
		/// </summary>
		private StructureState _State;
		[ProtoMember(3, IsRequired = true, Name = "State", DataFormat = DataFormat.TwosComplement)]
		public StructureState State
		{
			get { return this._State; }
			set { this._State = value; }
		}
		
		private Vector3_Proto _Position;
		[ProtoMember(4, IsRequired = true, Name = "Position", DataFormat = DataFormat.Default)]
		public Vector3_Proto Position
		{
			get { return this._Position; }
			set { this._Position = value; }
		}
		
		/// <summary>
		/// -1 as both initializer and DefaultValue means -1 is never written and a missing field
		/// reads back as -1.
		/// </summary>
		private int _StartTimeForRestore = -1;
		[DefaultValue(-1)]
		[ProtoMember(5, IsRequired = false, Name = "StartTimeForRestore", DataFormat = DataFormat.TwosComplement)]
		public int StartTimeForRestore
		{
			get { return this._StartTimeForRestore; }
			set { this._StartTimeForRestore = value; }
		}
		
		private int _StartTimeForGrowth = -1;
		[DefaultValue(-1)]
		[ProtoMember(6, IsRequired = false, Name = "StartTimeForGrowth", DataFormat = DataFormat.TwosComplement)]
		public int StartTimeForGrowth
		{
			get { return this._StartTimeForGrowth; }
			set { this._StartTimeForGrowth = value; }
		}
		
		private List<int> _NotCollectedFruits = new List<int>();
		[ProtoMember(7, Name = "NotCollectedFruits", DataFormat = DataFormat.TwosComplement)]
		public List<int> NotCollectedFruits
		{
			get { return this._NotCollectedFruits; }
			set { this._NotCollectedFruits = value; }
		}
		
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Like PlantMessage_Proto, only Function is always written. Id and Fruit are sent only when
	/// not 0.
	/// </summary>
	[ProtoContract(Name = "PlantationMessage_Proto"), System.Serializable]
	public class PlantationMessage_Proto : IExtensible
	{
		public PlantationMessage_Proto()
		{
		}
		
		private PlantationFunction _Function;
		[ProtoMember(1, IsRequired = true, Name = "Function", DataFormat = DataFormat.TwosComplement)]
		public PlantationFunction Function
		{
			get { return this._Function; }
			set { this._Function = value; }
		}
		
		private int _Id = (int)0f;
		[DefaultValue((int)0f)]
		[ProtoMember(2, IsRequired = false, Name = "Id", DataFormat = DataFormat.TwosComplement)]
		public int Id
		{
			get { return this._Id; }
			set { this._Id = value; }
		}
		
		private int _Fruit = (int)0f;
		[ProtoMember(3, IsRequired = false, Name = "Fruit", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue((int)0f)]
		public int Fruit
		{
			get { return this._Fruit; }
			set { this._Fruit = value; }
		}

		/// <summary>
		/// PLANTATION_MISSING_DATA is both the initial value and the DefaultValue. It is therefore
		/// never written, and it is what a receiver sees when the field is absent.
		/// </summary>
		private PlantationError _Error = PlantationError.PLANTATION_MISSING_DATA;
		[DefaultValue(PlantationError.PLANTATION_MISSING_DATA)]
		[ProtoMember(4, IsRequired = false, Name = "Error", DataFormat = DataFormat.TwosComplement)]
		public PlantationError Error
		{
			get { return this._Error; }
			set { this._Error = value; }
		}

		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Planterable_Proto pairs a Plant requirement list and a Collection requirement list with a
	/// required growth time.
	/// </summary>
	[ProtoContract(Name = "Planterable_Proto"), System.Serializable]
	public class Planterable_Proto : IExtensible
	{
		public Planterable_Proto()
		{
		}
		
		private int _Id;
		[ProtoMember(1, IsRequired = true, Name = "Id", DataFormat = DataFormat.TwosComplement)]
		public int Id
		{
			get { return this._Id; }
			set { this._Id = value; }
		}
		
		private string _Name;
		[ProtoMember(2, IsRequired = true, Name = "Name", DataFormat = DataFormat.Default)]
		public string Name
		{
			get { return this._Name; }
			set { this._Name = value; }
		}
		
		private List<Requirement_Proto> _Plant = new List<Requirement_Proto>();
		[ProtoMember(3, Name = "Plant", DataFormat = DataFormat.Default)]
		public List<Requirement_Proto> Plant
		{
			get { return this._Plant; }
			set { this._Plant = value; }
		}

		/// <summary>
		/// TimeForGrowth is tag 5 but is declared before Collection, tag 4. The wire order follows
		/// the tag numbers, so only renumbering, not reordering, changes the format.
		/// </summary>
		private int _TimeForGrowth;
		[ProtoMember(5, IsRequired = true, Name = "TimeForGrowth", DataFormat = DataFormat.TwosComplement)]
		public int TimeForGrowth
		{
			get { return this._TimeForGrowth; }
			set { this._TimeForGrowth = value; }
		}

		private List<Requirement_Proto> _Collection = new List<Requirement_Proto>();
		[ProtoMember(4, Name = "Collection", DataFormat = DataFormat.Default)]
		public List<Requirement_Proto> Collection
		{
			get { return this._Collection; }
			set { this._Collection = value; }
		}
		
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
