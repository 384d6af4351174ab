/*
 * Declares data classes that protobuf-net reads from and writes to the protocol buffer wire
 * format. They cover an air temple message, altar capacity per level, an altar friend help record,
 * and the settings, pointers, obstacles, cells and extra energy offers of an altar minigame. The
 * classes hold no logic beyond field accessors, so their attributes alone decide field numbers,
 * encodings and which values are left off the wire. Nested messages and lists link them; for
 * example, AltarMinigameGenerationData owns a list of AltarMinigameGenerationDataPointer entries.
 * Each class keeps incoming fields it does not declare in a private extension object, so those
 * fields survive a read followed by a write.
 */
using Assets.Entities;
namespace Assets.Entities
{

	/// <summary>
	/// The ProtoMember numbers identify fields on the wire, not the property names or their order.
	/// Changing a number, or reusing one for a member of another type, makes data written earlier
	/// read wrongly.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AirTempleMessage_Proto")]
	public class AirTempleMessage_Proto : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// protobuf-net calls this parameterless constructor when it reads a message, so the field
		/// initializers run first. That is how omitted optional fields end up with their defaults.
		/// </summary>
		public AirTempleMessage_Proto() {}
		
		/// <summary>
		/// Function is required, so protobuf-net writes it even when it holds the enum's zero
		/// value. A new instance starts with that zero value because the field has no initializer.
		/// </summary>
		private AirTempleFunction _Function;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public AirTempleFunction Function
		{
			get { return _Function; }
			set { _Function = value; }
		}
		/// <summary>
		/// The initializer and the DefaultValue must name the same member. An Error equal to
		/// AIR_TEMPLE_MISSING_DATA is not written, and a message without field 2 reads back as
		/// AIR_TEMPLE_MISSING_DATA because the initialized value is kept. If only one of the two
		/// were changed, an omitted Error would come back different from what was sent.
		/// </summary>
		private AirTempleError _Error = AirTempleError.AIR_TEMPLE_MISSING_DATA;
		[global::System.ComponentModel.DefaultValue(AirTempleError.AIR_TEMPLE_MISSING_DATA)]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public AirTempleError Error
		{
			get { return _Error; }
			set { _Error = value; }
		}
		/// <summary>
		/// The list starts non-null, and deserialization adds incoming entries to whatever it
		/// already holds. Reading into a reused instance therefore appends rather than replaces. An
		/// empty list writes nothing, and reading a message with no entries leaves the empty list
		/// in place.
		/// </summary>
		private global::System.Collections.Generic.List<CommunityItem_Proto> _CommunityList = new global::System.Collections.Generic.List<CommunityItem_Proto>();
		[global::ProtoBuf.ProtoMember(3, Name=@"CommunityList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CommunityItem_Proto> CommunityList
		{
			get { return _CommunityList; }
			set { _CommunityList = value; }
		}
		
		/// <summary>
		/// Cost is handled the same way as CommunityList: entries are written in list order, each
		/// as its own field 4 item.
		/// </summary>
		private global::System.Collections.Generic.List<Requirement_Proto> _Cost = new global::System.Collections.Generic.List<Requirement_Proto>();
		[global::ProtoBuf.ProtoMember(4, Name=@"Cost", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Requirement_Proto> Cost
		{
			get { return _Cost; }
			set { _Cost = value; }
		}
		
		/// <summary>
		/// The empty string is the default, so an empty Friend is not written, and a message
		/// without field 5 reads back as "" rather than null.
		/// </summary>
		private string _Friend = "";
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Friend", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Friend
		{
			get { return _Friend; }
			set { _Friend = value; }
		}
		/// <summary>
		/// A zero id is not sent. TwosComplement writes a plain varint, so small positive ids stay
		/// short while a negative id always takes ten bytes.
		/// </summary>
		private long _CommunityId = default(long);
		[global::System.ComponentModel.DefaultValue(default(long))]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"CommunityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long CommunityId
		{
			get { return _CommunityId; }
			set { _CommunityId = value; }
		}
		/// <summary>
		/// Each entry is a nested message, written as a separate length-prefixed field 7 item and
		/// appended on read.
		/// </summary>
		private global::System.Collections.Generic.List<CommunityMessageItem_Proto> _CommunityMessages = new global::System.Collections.Generic.List<CommunityMessageItem_Proto>();
		[global::ProtoBuf.ProtoMember(7, Name=@"CommunityMessages", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CommunityMessageItem_Proto> CommunityMessages
		{
			get { return _CommunityMessages; }
			set { _CommunityMessages = value; }
		}
		
		/// <summary>
		/// The member is not marked packed, so each role is written as its own field 8 varint
		/// carrying the enum's numeric value.
		/// </summary>
		private global::System.Collections.Generic.List<CommunityRole> _Roles = new global::System.Collections.Generic.List<CommunityRole>();
		[global::ProtoBuf.ProtoMember(8, Name=@"Roles", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<CommunityRole> Roles
		{
			get { return _Roles; }
			set { _Roles = value; }
		}
		
		/// <summary>
		/// A zero MessageId is omitted like CommunityId, so after a round trip zero cannot be told
		/// apart from never set.
		/// </summary>
		private long _MessageId = default(long);
		[global::System.ComponentModel.DefaultValue(default(long))]
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"MessageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long MessageId
		{
			get { return _MessageId; }
			set { _MessageId = value; }
		}
		/// <summary>
		/// Stores fields whose numbers this class does not declare, captured during
		/// deserialization, so they are written back out instead of being dropped.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// protobuf-net uses this explicit IExtensible implementation. With createIfMissing false
		/// it returns null when no unknown fields were seen; with true it creates the store on
		/// first use.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Both members are required, so a pair with Level 0 or Capacity 0 is still present on the
	/// wire.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AltarCapacityAtLevel_Proto")]
	public class AltarCapacityAtLevel_Proto : global::ProtoBuf.IExtensible
	{
		public AltarCapacityAtLevel_Proto() {}

		private int _Level;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Level
		{
			get { return _Level; }
			set { _Level = value; }
		}
		private double _Capacity;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Capacity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public double Capacity
		{
			get { return _Capacity; }
			set { _Capacity = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Every member is optional and has a default that matches its initializer. An instance left at
	/// all defaults therefore serializes to an empty payload.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AltarFriendHelp_Proto")]
	public class AltarFriendHelp_Proto : global::ProtoBuf.IExtensible
	{
		public AltarFriendHelp_Proto() {}
		
		private int _Id = default(int);
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
		/// <summary>
		/// GiverId and ReceiverId default to the empty string. An empty id is not written and reads
		/// back as empty, never null.
		/// </summary>
		private string _GiverId = "";
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"GiverId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string GiverId
		{
			get { return _GiverId; }
			set { _GiverId = value; }
		}
		private string _ReceiverId = "";
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ReceiverId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string ReceiverId
		{
			get { return _ReceiverId; }
			set { _ReceiverId = value; }
		}
		/// <summary>
		/// A Percentes of 0 is omitted, so 0 and unset look the same to a reader.
		/// </summary>
		private double _Percentes = default(double);
		[global::System.ComponentModel.DefaultValue(default(double))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Percentes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public double Percentes
		{
			get { return _Percentes; }
			set { _Percentes = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Both ints default to 0 and are omitted when 0. In this file the type is used only as an
	/// entry of AltarMinigameGenerationData.PointersData.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AltarMinigameGenerationDataPointer")]
	public class AltarMinigameGenerationDataPointer : global::ProtoBuf.IExtensible
	{
		public AltarMinigameGenerationDataPointer() {}
		
		private int _DistanceToChest = default(int);
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"DistanceToChest", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int DistanceToChest
		{
			get { return _DistanceToChest; }
			set { _DistanceToChest = value; }
		}
		private int _SkipCellsBetween = default(int);
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"SkipCellsBetween", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int SkipCellsBetween
		{
			get { return _SkipCellsBetween; }
			set { _SkipCellsBetween = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// All thirteen members are optional, so only nonzero numbers and a non-empty PointersData are
	/// written. A freshly constructed instance serializes to nothing.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AltarMinigameGenerationData")]
	public class AltarMinigameGenerationData : global::ProtoBuf.IExtensible
	{
		public AltarMinigameGenerationData() {}
		#region defaults and special cases
		
		/// <summary>
		/// Width and Height are stored as given; this class checks no range, so a 0 or a negative
		/// size passes through unchanged.
		/// </summary>
		private int _Width = default(int);
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Width", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Width
		{
			get { return _Width; }
			set { _Width = value; }
		}
		private int _Height = default(int);
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Height", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Height
		{
			get { return _Height; }
			set { _Height = value; }
		}
		/// <summary>
		/// The chances are doubles defaulting to 0.0, and this class enforces no range on them. A
		/// chance of exactly 0 is left off the wire.
		/// </summary>
		private double _RewardChance = default(double);
		[global::System.ComponentModel.DefaultValue(default(double))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"RewardChance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public double RewardChance
		{
			get { return _RewardChance; }
			set { _RewardChance = value; }
		}
		private double _ObstacleChance = default(double);
		[global::System.ComponentModel.DefaultValue(default(double))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ObstacleChance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public double ObstacleChance
		{
			get { return _ObstacleChance; }
			set { _ObstacleChance = value; }
		}
		private int _HallSafeWidth = default(int);
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"HallSafeWidth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int HallSafeWidth
		{
			get { return _HallSafeWidth; }
			set { _HallSafeWidth = value; }
		}
		private int _HallSafeHeight = default(int);
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"HallSafeHeight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int HallSafeHeight
		{
			get { return _HallSafeHeight; }
			set { _HallSafeHeight = value; }
		}
		/// <summary>
		/// The four hall percent members are independent doubles, and nothing here relates a
		/// minimum to its maximum. Any consistency between them has to be kept by the code that
		/// fills this object.
		/// </summary>
		private double _HallMinWidthPercent = default(double);
		[global::System.ComponentModel.DefaultValue(default(double))]
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"HallMinWidthPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public double HallMinWidthPercent
		{
			get { return _HallMinWidthPercent; }
			set { _HallMinWidthPercent = value; }
		}
		private double _HallMinHeightPercent = default(double);
		[global::System.ComponentModel.DefaultValue(default(double))]
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"HallMinHeightPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public double HallMinHeightPercent
		{
			get { return _HallMinHeightPercent; }
			set { _HallMinHeightPercent = value; }
		}
		private double _HallMaxWidthPercent = default(double);
		[global::System.ComponentModel.DefaultValue(default(double))]
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"HallMaxWidthPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public double HallMaxWidthPercent
		{
			get { return _HallMaxWidthPercent; }
			set { _HallMaxWidthPercent = value; }
		}
		private double _HallMaxHeightPercent = default(double);
		[global::System.ComponentModel.DefaultValue(default(double))]
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"HallMaxHeightPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public double HallMaxHeightPercent
		{
			get { return _HallMaxHeightPercent; }
			set { _HallMaxHeightPercent = value; }
		}
		/// <summary>
		/// The distances are plain ints; 0 is their default and is not sent.
		/// </summary>
		private int _DistanceBetweenHalls = default(int);
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"DistanceBetweenHalls", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int DistanceBetweenHalls
		{
			get { return _DistanceBetweenHalls; }
			set { _DistanceBetweenHalls = value; }
		}
		private int _DistanceToHallsFromEndMap = default(int);
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"DistanceToHallsFromEndMap", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int DistanceToHallsFromEndMap
		{
			get { return _DistanceToHallsFromEndMap; }
			set { _DistanceToHallsFromEndMap = value; }
		}
		/// <summary>
		/// Each entry is a nested AltarMinigameGenerationDataPointer message. Reading appends to
		/// the existing list, as with the other lists in this file.
		/// </summary>
		private global::System.Collections.Generic.List<AltarMinigameGenerationDataPointer> _PointersData = new global::System.Collections.Generic.List<AltarMinigameGenerationDataPointer>();
		[global::ProtoBuf.ProtoMember(13, Name=@"PointersData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<AltarMinigameGenerationDataPointer> PointersData
		{
			get { return _PointersData; }
			set { _PointersData = value; }
		}
		#endregion
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Id is required and always written, while Text and Orientation are sent only when they differ
	/// from their defaults.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AltarMinigamePointer_Proto")]
	public class AltarMinigamePointer_Proto : global::ProtoBuf.IExtensible
	{
		public AltarMinigamePointer_Proto() {}
		
		private int _Id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
		private string _Text = "";
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Text", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Text
		{
			get { return _Text; }
			set { _Text = value; }
		}
		/// <summary>
		/// The default is AltarMinigame_Top in both the initializer and DefaultValue. A pointer
		/// with that orientation sends no field 3, and one without field 3 reads back as
		/// AltarMinigame_Top, whatever the enum's zero member is.
		/// </summary>
		private AltarMinigamePointerOrientation _Orientation = AltarMinigamePointerOrientation.AltarMinigame_Top;
		[global::System.ComponentModel.DefaultValue(AltarMinigamePointerOrientation.AltarMinigame_Top)]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Orientation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public AltarMinigamePointerOrientation Orientation
		{
			get { return _Orientation; }
			set { _Orientation = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AltarMinigameObstacle_Proto")]
	public class AltarMinigameObstacle_Proto : global::ProtoBuf.IExtensible
	{
		public AltarMinigameObstacle_Proto() {}
		
		private int _Id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
		/// <summary>
		/// Nested messages default to null, and a null one is not written. Readers must expect
		/// RequirementDrop and RewardDrop to be null whenever the field was absent.
		/// </summary>
		private Drop_Proto _RequirementDrop = null;
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"RequirementDrop", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Drop_Proto RequirementDrop
		{
			get { return _RequirementDrop; }
			set { _RequirementDrop = value; }
		}
		private Drop_Proto _RewardDrop = null;
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"RewardDrop", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Drop_Proto RewardDrop
		{
			get { return _RewardDrop; }
			set { _RewardDrop = value; }
		}
		/// <summary>
		/// The default is 1, not 0. A radius of 1 is omitted and restored as 1 on read, while 0 is
		/// written explicitly as a field 4 varint. Changing this default on only one side would
		/// make omitted radii read differently.
		/// </summary>
		private int _BlockingRadious = 1;
		[global::System.ComponentModel.DefaultValue(1)]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"BlockingRadious", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int BlockingRadious
		{
			get { return _BlockingRadious; }
			set { _BlockingRadious = value; }
		}
		/// <summary>
		/// PrefabLive and PrefabCleaned default to the empty string; an empty value is not sent and
		/// reads back as empty.
		/// </summary>
		private string _PrefabLive = "";
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"PrefabLive", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string PrefabLive
		{
			get { return _PrefabLive; }
			set { _PrefabLive = value; }
		}
		private string _PrefabCleaned = "";
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"PrefabCleaned", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string PrefabCleaned
		{
			get { return _PrefabCleaned; }
			set { _PrefabCleaned = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AltarMinigameCell_Proto")]
	public class AltarMinigameCell_Proto : global::ProtoBuf.IExtensible
	{
		public AltarMinigameCell_Proto() {}
		
		/// <summary>
		/// Id is required but has no initializer, so it is null on a new instance, unlike the
		/// optional strings in this file, which start empty.
		/// </summary>
		private string _Id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
		/// <summary>
		/// Reward and ObstacleRequirement stay null unless the incoming message carries them.
		/// </summary>
		private Requirement_Proto _Reward = null;
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Requirement_Proto Reward
		{
			get { return _Reward; }
			set { _Reward = value; }
		}
		private Requirement_Proto _ObstacleRequirement = null;
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ObstacleRequirement", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Requirement_Proto ObstacleRequirement
		{
			get { return _ObstacleRequirement; }
			set { _ObstacleRequirement = value; }
		}
		/// <summary>
		/// PointerId and ObstacleId default to 0 and are omitted at 0, so a reader cannot tell 0
		/// from unset.
		/// </summary>
		private int _PointerId = default(int);
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"PointerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int PointerId
		{
			get { return _PointerId; }
			set { _PointerId = value; }
		}
		private int _ObstacleId = default(int);
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ObstacleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ObstacleId
		{
			get { return _ObstacleId; }
			set { _ObstacleId = value; }
		}
		/// <summary>
		/// The three flags default to false and only true is written. A cell with every flag false
		/// and no nested messages costs just its field 1 Id on the wire.
		/// </summary>
		private bool _IsOpenable = false;
		[global::System.ComponentModel.DefaultValue(false)]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"IsOpenable", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool IsOpenable
		{
			get { return _IsOpenable; }
			set { _IsOpenable = value; }
		}
		private bool _HasBeenAlreadyOpened = false;
		[global::System.ComponentModel.DefaultValue(false)]
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"HasBeenAlreadyOpened", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool HasBeenAlreadyOpened
		{
			get { return _HasBeenAlreadyOpened; }
			set { _HasBeenAlreadyOpened = value; }
		}
		private bool _IsObstacleCleared = false;
		[global::System.ComponentModel.DefaultValue(false)]
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"IsObstacleCleared", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool IsObstacleCleared
		{
			get { return _IsObstacleCleared; }
			set { _IsObstacleCleared = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AltarMinigameAdditionalEnergy_Proto")]
	public class AltarMinigameAdditionalEnergy_Proto : global::ProtoBuf.IExtensible
	{
		public AltarMinigameAdditionalEnergy_Proto() {}
		
		/// <summary>
		/// EnergyCount is required, so a count of 0 is still written.
		/// </summary>
		private double _EnergyCount;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"EnergyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public double EnergyCount
		{
			get { return _EnergyCount; }
			set { _EnergyCount = value; }
		}
		/// <summary>
		/// Cost entries are nested Requirement_Proto messages. They are kept in order, and on read
		/// they are appended to the initialized list.
		/// </summary>
		private global::System.Collections.Generic.List<Requirement_Proto> _Cost = new global::System.Collections.Generic.List<Requirement_Proto>();
		[global::ProtoBuf.ProtoMember(2, Name=@"Cost", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Requirement_Proto> Cost
		{
			get { return _Cost; }
			set { _Cost = value; }
		}
		
		/// <summary>
		/// This is the same unknown-field store as in the other classes, so undeclared fields
		/// round-trip through this message as well.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
