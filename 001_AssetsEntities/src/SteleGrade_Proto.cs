/*
 * Describes one stele grade as a protobuf-net contract: a level, two stelehead count limits and
 * the list of requirements charged to upgrade. The serializer matches members by the numbers in
 * their ProtoMember attributes, so the wire format depends on those numbers and not on the
 * property names. Changing or reusing a number breaks data written earlier.
 */
namespace Assets.Entities
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SteleGrade_Proto")]
  public class SteleGrade_Proto : global::ProtoBuf.IExtensible
  {
    public SteleGrade_Proto() {}
    
    private int _Level;
    /// <summary>
    /// Required, so the level is written even when it is 0. TwosComplement encodes it as a varint,
    /// so a negative value takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Level
    {
      get { return _Level; }
      set { _Level = value; }
    }
    private int _SteleheadInstallationMaxCount;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"SteleheadInstallationMaxCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SteleheadInstallationMaxCount
    {
      get { return _SteleheadInstallationMaxCount; }
      set { _SteleheadInstallationMaxCount = value; }
    }
    private int _SteleheadActiveMaxCount;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"SteleheadActiveMaxCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SteleheadActiveMaxCount
    {
      get { return _SteleheadActiveMaxCount; }
      set { _SteleheadActiveMaxCount = value; }
    }
    private global::System.Collections.Generic.List<Requirement_Proto> _TollForUpgrade = new global::System.Collections.Generic.List<Requirement_Proto>();
    /// <summary>
    /// Repeated field of nested messages. An empty toll writes nothing, and on reading it comes
    /// back as the empty list created here rather than null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"TollForUpgrade", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Requirement_Proto> TollForUpgrade
    {
      get { return _TollForUpgrade; }
      set { _TollForUpgrade = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
