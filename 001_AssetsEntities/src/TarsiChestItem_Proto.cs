/*
 * One chest instance as a protobuf-net message: an id, an integer type, and two start times, one
 * for burning and one for opening. All four fields are required, so each is written even when
 * zero.
 */
namespace Assets.Entities
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TarsiChestItem_Proto")]
  public class TarsiChestItem_Proto : global::ProtoBuf.IExtensible
  {
    public TarsiChestItem_Proto() {}
    
    private int _Id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    private int _Type;
    /// <summary>
    /// Type is a plain int rather than an enum. This class does not check it against any
    /// TarsiChestType_Proto Id.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Type
    {
      get { return _Type; }
      set { _Type = value; }
    }
    private int _StartBurnTime;
    /// <summary>
    /// Both start times are stored as int varints, and a start time of 0 is sent like any other
    /// value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"StartBurnTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int StartBurnTime
    {
      get { return _StartBurnTime; }
      set { _StartBurnTime = value; }
    }
    private int _StartOpeningTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"StartOpeningTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int StartOpeningTime
    {
      get { return _StartOpeningTime; }
      set { _StartOpeningTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
