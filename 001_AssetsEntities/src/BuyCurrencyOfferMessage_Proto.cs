/*
 * Pairs a required Function enum with an optional offer Id and an optional Error code in one
 * protobuf-net message.
 */
using ProtoBuf;
namespace Assets.Entities
{
  [global::ProtoBuf.ProtoContract(Name = @"BuyCurrencyOfferMessage_Proto")]
  [global::System.Serializable]
  public class BuyCurrencyOfferMessage_Proto : global::ProtoBuf.IExtensible
  {
    
    private Assets.Entities.BuyCurrencyOfferFunction _Function;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Assets.Entities.BuyCurrencyOfferFunction Function
    {
      get { return _Function; }
      set { _Function = value; }
    }
    /// <summary>
    /// Optional with default 0: an Id of 0 is omitted on write, and a missing Id reads back as 0.
    /// </summary>
    private int _Id = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    /// The default is CURRENCY_OFFER_MISSING_DATA, so a message without field 3 decodes with Error
    /// set to it, and an Error equal to it is left off the wire on write.
    /// </summary>
    private Assets.Entities.BuyCurrencyOfferError _Error = Assets.Entities.BuyCurrencyOfferError.CURRENCY_OFFER_MISSING_DATA;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(Assets.Entities.BuyCurrencyOfferError.CURRENCY_OFFER_MISSING_DATA)]
    public Assets.Entities.BuyCurrencyOfferError Error
    {
      get { return _Error; }
      set { _Error = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
