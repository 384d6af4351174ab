/*
 * Declares two protobuf-net contracts with no logic of their own. ManufactureItem_Proto holds the
 * state of one placed item: id, type, state, position, rotation, two start times, a list of
 * producing entries and two cell counters. ManufactureMessage_Proto pairs a required function code
 * with optional arguments and an error code. The serializer reads and writes both through their
 * properties, keyed by the tag number in each ProtoMember attribute. Each instance keeps its own
 * extension object, so unknown tags survive a read-then-write round trip.
 */
using Assets.Common;
using ProtoBuf;
using System.ComponentModel;

namespace Assets.Entities
{
	
	/// <summary>
	/// Tag numbers, not property names, identify fields on the wire, so renumbering a member makes
	/// earlier data decode into the wrong property.
	/// </summary>
	[global::System.SerializableAttribute]
	[global::ProtoBuf.ProtoContract(Name=@"ManufactureItem_Proto")]
	public class ManufactureItem_Proto : global::ProtoBuf.IExtensible
	{
		
		private int _Id;
		/// <summary>
		/// IsRequired = true makes the serializer write the value even when it is 0, unlike the
		/// optional fields further down.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
  
		private int _Type;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
  
		private StructureState _State;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public StructureState State
		{
			get { return _State; }
			set { _State = value; }
		}
  
		private Vector3_Proto _Position;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Vector3_Proto Position
		{
			get { return _Position; }
			set { _Position = value; }
		}
  
		private bool _Rotated;
		/// <summary>
		/// Because it is required, false is still written as a tag and a one-byte varint rather
		/// than left out.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Rotated", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool Rotated
		{
			get { return _Rotated; }
			set { _Rotated = value; }
		}
		
		/// <summary>
		/// The -1 initializer matching DefaultValue(-1) is what lets an unset time round-trip: a
		/// value equal to the default is not written, and a reader that finds no tag 6 keeps the
		/// initializer's -1. Leaving it out also avoids the ten bytes TwosComplement spends on any
		/// negative varint. StartTimeForRestore repeats this pairing under tag 7.
		/// </summary>
		private int _StartTimeForBuild = (int)-1;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"StartTimeForBuild", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((int)-1)]
		public int StartTimeForBuild
		{
			get { return _StartTimeForBuild; }
			set { _StartTimeForBuild = value; }
		}


		private int _StartTimeForRestore = (int)-1;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"StartTimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((int)-1)]
		public int StartTimeForRestore
		{
			get { return _StartTimeForRestore; }
			set { _StartTimeForRestore = value; }
		}
		
		/// <summary>
		/// Starts empty rather than null, so callers can Add without a check and a message with no
		/// tag 8 entries reads back as an empty list; protobuf-net appends decoded items to the
		/// list the getter returns.
		/// </summary>
		private global::System.Collections.Generic.List<ProducibleItem_Proto> _ProducingItems = new global::System.Collections.Generic.List<ProducibleItem_Proto>();
		[global::ProtoBuf.ProtoMember(8, Name=@"ProducingItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ProducibleItem_Proto> ProducingItems
		{
			get { return _ProducingItems; }
            set { this._ProducingItems = value; }
		}


		private int _CountOfCells;
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"CountOfCells", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CountOfCells
		{
			get { return _CountOfCells; }
			set { _CountOfCells = value; }
		}
  
		private int _CountOfReadyCells;
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"CountOfReadyCells", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CountOfReadyCells
		{
			get { return _CountOfReadyCells; }
			set { _CountOfReadyCells = value; }
		}
		/// <summary>
		/// Stores fields with unrecognised tags found while deserializing; GetExtensionObject
		/// creates it only when createIfMissing is true, so it stays null if nothing unknown was
		/// read.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
  /// <summary>
  /// Only Function is required; every other member is written only when it differs from its
  /// default, so a receiver cannot tell an argument set to its default, such as Id = 0, from one
  /// never sent.
  /// </summary>
  [global::System.SerializableAttribute]
  [global::ProtoBuf.ProtoContract(Name=@"ManufactureMessage_Proto")]
  public class ManufactureMessage_Proto : global::ProtoBuf.IExtensible
  {
    
    private ManufactureFunction _Function;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ManufactureFunction Function
    {
      get { return _Function;  }
      set { _Function = value; }
    }
    
    private int _Id = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Id
    {
      get { return _Id;  }
      set { _Id = value; }
    }
    
    private int _Type = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Type
    {
      get { return _Type;  }
      set { _Type = value; }
    }

    /// <summary>
    /// A null Position is left off the wire and comes back null, so readers must check it before
    /// use.
    /// </summary>
    private Vector3_Proto _Position = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Vector3_Proto Position
    {
      get { return _Position;  }
      set { _Position = value; }
    }
    
    private bool _Rotated = default(bool);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Rotated", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool Rotated
    {
      get { return _Rotated;  }
      set { _Rotated = value; }
    }
    
    private int _Producible = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"Producible", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Producible
    {
      get { return _Producible;  }
      set { _Producible = value; }
    }
    
    private int _TempId = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"TempId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TempId
    {
      get { return _TempId;  }
      set { _TempId = value; }
    }
    
    private int _IndexToCollect = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"IndexToCollect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int IndexToCollect
    {
      get { return _IndexToCollect;  }
      set { _IndexToCollect = value; }
    }
    
    /// <summary>
    /// The initializer equals the DefaultValue, so an Error never assigned is not written and the
    /// receiver reads MANUFACTURE_MISSING_DATA; any other code has to be set explicitly.
    /// </summary>
    private ManufactureError _Error = ManufactureError.MANUFACTURE_MISSING_DATA;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(ManufactureError.MANUFACTURE_MISSING_DATA)]
    public ManufactureError Error
    {
      get { return _Error;  }
      set { _Error = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
