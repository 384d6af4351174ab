/*
 * A house request or reply as a protobuf-net message: a required function code, optional chest and
 * slot ids, a list of reward requirements and an error code.
 */
namespace Assets.Entities
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TarsiHouseMessage_Proto")]
  public class TarsiHouseMessage_Proto : global::ProtoBuf.IExtensible
  {
    public TarsiHouseMessage_Proto() {}
    
    private TarsiHouseFunction _Function;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public TarsiHouseFunction Function
    {
      get { return _Function; }
      set { _Function = value; }
    }
    private int _ChestId = default(int);
    /// <summary>
    /// ChestId and SlotId default to 0. That value is omitted on write and is what a reader gets
    /// when the field is absent, so an id of 0 is indistinguishable from no id.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ChestId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int ChestId
    {
      get { return _ChestId; }
      set { _ChestId = value; }
    }
    private int _SlotId = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"SlotId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int SlotId
    {
      get { return _SlotId; }
      set { _SlotId = value; }
    }
    private global::System.Collections.Generic.List<Requirement_Proto> _Reward = new global::System.Collections.Generic.List<Requirement_Proto>();
    /// <summary>
    /// Reward uses the same Requirement_Proto type as SteleGrade_Proto's TollForUpgrade. An empty
    /// reward writes nothing and reads back as an empty list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"Reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Requirement_Proto> Reward
    {
      get { return _Reward; }
      set { _Reward = value; }
    }
  
    /// <summary>
    /// Error starts at TARSI_HOUSE_MISSING_DATA, its declared default, so that value is not written
    /// and is returned when field 5 is missing. For example, a reply carrying only Function decodes
    /// with Error == TARSI_HOUSE_MISSING_DATA.
    /// </summary>
    private TarsiHouseError _Error = TarsiHouseError.TARSI_HOUSE_MISSING_DATA;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(TarsiHouseError.TARSI_HOUSE_MISSING_DATA)]
    public TarsiHouseError Error
    {
      get { return _Error; }
      set { _Error = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
