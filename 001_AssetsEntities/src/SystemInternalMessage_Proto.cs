/*
 * Defines two protobuf-net contracts for internal system traffic: a purchase record and the
 * message that can carry it. SystemInternalMessage_Proto names a function and adds a success flag,
 * an optional purchase, a push token string and an error code. SystemInternalPurchase_Proto holds
 * eight required fields (platform, sandbox flag, subtype, product, state, receipt, transaction,
 * confirmation state) and two optional integer ids. The purchase reaches the wire only through the
 * wrapper's field 3 when Purchase is non-null.
 */
namespace Assets.Entities
{
  /// <summary>
  /// One store purchase. Fields 1 to 8 are required, so each is written even when it holds 0 or
  /// false.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SystemInternalPurchase_Proto")]
  public class SystemInternalPurchase_Proto : global::ProtoBuf.IExtensible
  {
    public SystemInternalPurchase_Proto() {}
    
    private SystemInternalPlatform _Platform;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Platform", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public SystemInternalPlatform Platform
    {
      get { return _Platform; }
      set { _Platform = value; }
    }
    private bool _IsSandbox;
    /// <summary>
    /// Uses the default format, which for a bool is a varint of 0 or 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"IsSandbox", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool IsSandbox
    {
      get { return _IsSandbox; }
      set { _IsSandbox = value; }
    }
    private SystemInternalPurchaseSubtype _Subtype;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Subtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public SystemInternalPurchaseSubtype Subtype
    {
      get { return _Subtype; }
      set { _Subtype = value; }
    }
    private string _ProductIdentifier;
    /// <summary>
    /// ProductIdentifier, Receipt and TransactionIdentifier have no initializer, so all three hold
    /// null on a new instance until they are assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"ProductIdentifier", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string ProductIdentifier
    {
      get { return _ProductIdentifier; }
      set { _ProductIdentifier = value; }
    }
    private SystemInternalPurchaseState _State;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public SystemInternalPurchaseState State
    {
      get { return _State; }
      set { _State = value; }
    }
    private string _Receipt;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Receipt", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Receipt
    {
      get { return _Receipt; }
      set { _Receipt = value; }
    }
    private string _TransactionIdentifier;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"TransactionIdentifier", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string TransactionIdentifier
    {
      get { return _TransactionIdentifier; }
      set { _TransactionIdentifier = value; }
    }
    private SystemInternalPurchaseConfirmationState _ConfirmationState;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"ConfirmationState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public SystemInternalPurchaseConfirmationState ConfirmationState
    {
      get { return _ConfirmationState; }
      set { _ConfirmationState = value; }
    }
    private int _CurrencyId = default(int);
    /// <summary>
    /// CurrencyId and OfferId default to 0. A value of 0 is omitted on write and an absent field
    /// reads as 0, so an id of 0 cannot be told apart from an unsent one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"CurrencyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int CurrencyId
    {
      get { return _CurrencyId; }
      set { _CurrencyId = value; }
    }
    private int _OfferId = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"OfferId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int OfferId
    {
      get { return _OfferId; }
      set { _OfferId = value; }
    }
  
    /// <summary>
    /// Keeps fields whose numbers this class does not declare. Re-serializing a received purchase
    /// therefore does not drop them. The store is created only when the serializer asks with
    /// createIfMissing set.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The wrapper message. Only Function is required. The other four fields are left out of the
  /// output while they hold their declared defaults.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SystemInternalMessage_Proto")]
  public class SystemInternalMessage_Proto : global::ProtoBuf.IExtensible
  {
    public SystemInternalMessage_Proto() {}
    
    private SystemInternalFunction _Function;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public SystemInternalFunction Function
    {
      get { return _Function; }
      set { _Function = value; }
    }
    private bool _IsSuccess = false;
    /// <summary>
    /// IsSuccess defaults to false and false is not written, so only a true result appears on the
    /// wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"IsSuccess", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(false)]
    public bool IsSuccess
    {
      get { return _IsSuccess; }
      set { _IsSuccess = value; }
    }
    private SystemInternalPurchase_Proto _Purchase = null;
    /// <summary>
    /// Purchase is null unless set. A null Purchase is skipped on write, and it stays null after
    /// reading a message without field 3.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Purchase", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public SystemInternalPurchase_Proto Purchase
    {
      get { return _Purchase; }
      set { _Purchase = value; }
    }
    private string _GlobalPushTocken = "";
    /// <summary>
    /// Starts as an empty string, which matches its declared default. An unset token is therefore
    /// not written and reads back as empty rather than null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"GlobalPushTocken", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string GlobalPushTocken
    {
      get { return _GlobalPushTocken; }
      set { _GlobalPushTocken = value; }
    }
    private SystemInternalError _Error = SystemInternalError.SYSTEM_MISSING_DATA;
    /// <summary>
    /// Error begins at SYSTEM_MISSING_DATA, the declared default, so a message with no field 5
    /// decodes to that value. Any other outcome must be assigned explicitly.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(SystemInternalError.SYSTEM_MISSING_DATA)]
    public SystemInternalError Error
    {
      get { return _Error; }
      set { _Error = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
