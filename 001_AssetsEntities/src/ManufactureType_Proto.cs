/*
 * Declares one protobuf-net contract, with no logic of its own, describing a kind of item. It
 * holds an id and name, a shape given as a list of vectors, build and restore times each with a
 * reward list, and two optional per-cell cost increases. It also holds starting and maximum cell
 * counts, the producibles it offers, and string references to prefabs, a tooltip and two sounds.
 * The serializer fills and writes it through the properties by tag number, and the extension
 * object keeps any unknown tag for a later write.
 */
using System.ComponentModel;
using Assets.Common;
using ProtoBuf;


namespace Assets.Entities
{
	
	/// <summary>
	/// Tags 1, 2 and 10 to 13 are required and always written, even at zero; the rest are omitted
	/// when they equal their defaults or, for lists, when empty.
	/// </summary>
	[global::System.SerializableAttribute]
	[ProtoContract(Name = @"ManufactureType_Proto")]
	public class ManufactureType_Proto : global::ProtoBuf.IExtensible
	{
		
		private int _Id;
		[ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
  
		private string _Name;
		[ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		/// <summary>
		/// Each point is a nested Vector3_Proto written under tag 3 in list order, so the order of
		/// the shape survives serialization; an empty shape writes nothing and reads back as an
		/// empty list.
		/// </summary>
		private global::System.Collections.Generic.List<Vector3_Proto> _Shape = new global::System.Collections.Generic.List<Vector3_Proto>();
		[ProtoMember(3, Name=@"Shape", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Vector3_Proto> Shape
		{
			get { return _Shape; }
            set { this._Shape = value; }
		}

		/// <summary>
		/// 0 is both initializer and DefaultValue, so a build time of 0 is left off the wire and
		/// restored as 0 on read; TimeForRestore at tag 6 follows the same rule.
		/// </summary>
		private int _TimeForBuild = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"TimeForBuild", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
		public int TimeForBuild
		{
			get { return _TimeForBuild; }
			set { _TimeForBuild = value; }
		}
		
		/// <summary>
		/// protobuf-net adds decoded entries to the list the getter returns, so deserializing into
		/// an instance that already holds rewards appends to them instead of replacing them; the
		/// same holds for every list here.
		/// </summary>
		private global::System.Collections.Generic.List<Requirement_Proto> _RewardForBuild = new global::System.Collections.Generic.List<Requirement_Proto>();
		[global::ProtoBuf.ProtoMember(5, Name=@"RewardForBuild", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Requirement_Proto> RewardForBuild
		{
			get { return _RewardForBuild; }
            set { this._RewardForBuild = value; }
		}


		private int _TimeForRestore = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"TimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
		public int TimeForRestore
		{
			get { return _TimeForRestore; }
			set { _TimeForRestore = value; }
		}

		private global::System.Collections.Generic.List<Requirement_Proto> _RewardForRestore = new global::System.Collections.Generic.List<Requirement_Proto>();
		[global::ProtoBuf.ProtoMember(7, Name=@"RewardForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Requirement_Proto> RewardForRestore
		{
			get { return _RewardForRestore; }
            set { this._RewardForRestore = value; }
		}

		/// <summary>
		/// Null by default and omitted when null, so this and IncreaseCostOfReadyCell read back as
		/// null whenever the sender left them unset; callers must check before use.
		/// </summary>
		private Requirement_Proto _IncreaseCostOfCell = null;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"IncreaseCostOfCell", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public Requirement_Proto IncreaseCostOfCell
		{
			get { return _IncreaseCostOfCell; }
			set { _IncreaseCostOfCell = value; }
		}

		private Requirement_Proto _IncreaseCostOfReadyCell = null;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"IncreaseCostOfReadyCell", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public Requirement_Proto IncreaseCostOfReadyCell
		{
			get { return _IncreaseCostOfReadyCell; }
			set { _IncreaseCostOfReadyCell = value; }
		}
  
		private int _StartCountOfCells;
		/// <summary>
		/// Required, so a start count of 0 is still written and a reader always gets the sender's
		/// value rather than a default; the three other count fields behave the same.
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"StartCountOfCells", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int StartCountOfCells
		{
			get { return _StartCountOfCells; }
			set { _StartCountOfCells = value; }
		}
  
		private int _StartCountOfReadyCells;
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"StartCountOfReadyCells", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int StartCountOfReadyCells
		{
			get { return _StartCountOfReadyCells; }
			set { _StartCountOfReadyCells = value; }
		}
  
		private int _MaxCountOfCells;
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"MaxCountOfCells", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int MaxCountOfCells
		{
			get { return _MaxCountOfCells; }
			set { _MaxCountOfCells = value; }
		}
  
		private int _MaxCountOfReadyCells;
		[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"MaxCountOfReadyCells", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int MaxCountOfReadyCells
		{
			get { return _MaxCountOfReadyCells; }
			set { _MaxCountOfReadyCells = value; }
		}
		
		/// <summary>
		/// Each producible is a nested message under tag 14, kept in list order.
		/// </summary>
		private global::System.Collections.Generic.List<Producible_Proto> _AvailableProducibles = new global::System.Collections.Generic.List<Producible_Proto>();
		[global::ProtoBuf.ProtoMember(14, Name=@"AvailableProducibles", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Producible_Proto> AvailableProducibles
		{
			get { return _AvailableProducibles; }
			set { this._AvailableProducibles = value; }
		}

		/// <summary>
		/// Initializer and DefaultValue are the same string, so an unchanged value is not written
		/// and a reader missing the tag keeps that non-null string; the string fields at tags 16 to
		/// 22 follow the same rule.
		/// </summary>
		private string _Description = "";
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"Description", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Description
		{
			get { return _Description; }
			set { _Description = value; }
		}

		private string _PrefabForScene = "";
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string PrefabForScene
		{
			get { return _PrefabForScene; }
			set { _PrefabForScene = value; }
		}

		private string _PrefabForUI = "";
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"PrefabForUI", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string PrefabForUI
		{
			get { return _PrefabForUI; }
			set { _PrefabForUI = value; }
		}

		private string _PrefabForDialogEntourage = "";
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"PrefabForDialogEntourage", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string PrefabForDialogEntourage
		{
			get { return _PrefabForDialogEntourage; }
			set { _PrefabForDialogEntourage = value; }
		}

		private string _PrefabForDialogDesk = "";
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"PrefabForDialogDesk", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string PrefabForDialogDesk
		{
			get { return _PrefabForDialogDesk; }
			set { _PrefabForDialogDesk = value; }
		}
		
		private string _ResourceTooltip = "";
		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"ResourceTooltip", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string ResourceTooltip
		{
			get { return _ResourceTooltip; }
			set { _ResourceTooltip = value; }
		}

		private string _MusicBumpBusySound = "";
		[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"MusicBumpBusySound", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string MusicBumpBusySound
		{
			get { return _MusicBumpBusySound; }
			set { _MusicBumpBusySound = value; }
		}

		private string _MusicBumpFreeSound = "";
		[global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"MusicBumpFreeSound", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string MusicBumpFreeSound
		{
			get { return _MusicBumpFreeSound; }
			set { _MusicBumpFreeSound = value; }
		}
		/// <summary>
		/// Holds fields with tags this contract does not declare, so they are written back out if
		/// the instance is serialized again; created lazily only when createIfMissing is true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
