/*
 * Holds three optional strings as a protobuf-net message: a Key plus IOS and Android identifiers.
 * BuyCurrency_Proto and BuyCurrencyOffer_Proto embed it.
 */
using ProtoBuf;
namespace Assets.Entities
{
  [global::ProtoBuf.ProtoContract(Name = @"PackId_Proto")]
  [global::System.Serializable]
  public class PackId_Proto : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// All three fields share the same initializer and DefaultValue, so a field left at that value
    /// is not written and an absent one reads back as the initializer; a PackId_Proto with every
    /// field at its default encodes to an empty message.
    /// </summary>
    private string _Key = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Key", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Key
    {
      get { return _Key; }
      set { _Key = value; }
    }
    private string _IOS = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"IOS", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string IOS
    {
      get { return _IOS; }
      set { _IOS = value; }
    }
    private string _Android = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Android", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Android
    {
      get { return _Android; }
      set { _Android = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
