/*
 * Carries one stele operation as a protobuf-net message: a required function code, an error code,
 * and optional stele and resource payloads. Either payload may be null.
 */
namespace Assets.Entities
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SteleMessage_Proto")]
  public class SteleMessage_Proto : global::ProtoBuf.IExtensible
  {
    public SteleMessage_Proto() {}
    
    private SteleFunction _Function;
    /// <summary>
    /// Required, so the function code is written even when it equals the enum's zero value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public SteleFunction Function
    {
      get { return _Function; }
      set { _Function = value; }
    }
    /// <summary>
    /// Error starts as STELE_MISSING_DATA, which is also its declared default, so that value is not
    /// written. A message with no field 2 decodes with Error == STELE_MISSING_DATA. A sender
    /// reporting any other outcome has to assign Error explicitly.
    /// </summary>
    private SteleError _Error = SteleError.STELE_MISSING_DATA;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(SteleError.STELE_MISSING_DATA)]
    public SteleError Error
    {
      get { return _Error; }
      set { _Error = value; }
    }
    private SteleItem_Proto _Stele = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Stele", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public SteleItem_Proto Stele
    {
      get { return _Stele; }
      set { _Stele = value; }
    }
    private ResourceItem_Proto _Resource = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Resource", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ResourceItem_Proto Resource
    {
      get { return _Resource; }
      set { _Resource = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
