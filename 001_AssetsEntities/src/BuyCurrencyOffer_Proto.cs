/*
 * Holds one currency offer as a protobuf-net message: an Id and Subtype, localized names,
 * StartTimeStamp and ExpireTime, reward requirements, old and new PackId_Proto costs, and display
 * settings such as priority, timer and HUD flags, background and icon. Tags 1, 2, 4 and 5 are
 * required and always written; tags 3 and 6 are repeated; tags 7 to 17 are optional with defaults,
 * so a value equal to its default stays off the wire and comes back from the initializer. The
 * class only stores values; nothing here compares the timestamps or the costs.
 */
using ProtoBuf;
using System.Collections.Generic;
namespace Assets.Entities
{
  [global::ProtoBuf.ProtoContract(Name = @"BuyCurrencyOffer_Proto")]
  [global::System.Serializable]
  public class BuyCurrencyOffer_Proto : global::ProtoBuf.IExtensible
  {
    
    private int _Id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    /// Required enum, encoded as a varint and written even at its zero value.
    /// </summary>
    private Assets.Entities.BuyCurrencyOfferSubtype _Subtype;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Subtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Assets.Entities.BuyCurrencyOfferSubtype Subtype
    {
      get { return _Subtype; }
      set { _Subtype = value; }
    }
    /// <summary>
    /// Repeated strings kept in list order; nothing here ties an index to a language.
    /// </summary>
    private System.Collections.Generic.List<string> _NameLocalizations = new System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(3, Name=@"NameLocalizations", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<string> NameLocalizations
    {
      get { return _NameLocalizations; }
      set { _NameLocalizations = value; }
    }
  
    /// <summary>
    /// StartTimeStamp and ExpireTime are both required 32-bit ints; the code defines no unit for
    /// them and does not check that one precedes the other.
    /// </summary>
    private int _StartTimeStamp;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"StartTimeStamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int StartTimeStamp
    {
      get { return _StartTimeStamp; }
      set { _StartTimeStamp = value; }
    }
    private int _ExpireTime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"ExpireTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ExpireTime
    {
      get { return _ExpireTime; }
      set { _ExpireTime = value; }
    }
    /// <summary>
    /// Repeated Requirement_Proto entries; decoding appends to the list the getter returns, so
    /// merging into an instance that already has items keeps those items.
    /// </summary>
    private System.Collections.Generic.List<Assets.Entities.Requirement_Proto> _Reward = new System.Collections.Generic.List<Assets.Entities.Requirement_Proto>();
    [global::ProtoBuf.ProtoMember(6, Name=@"Reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Assets.Entities.Requirement_Proto> Reward
    {
      get { return _Reward; }
      set { _Reward = value; }
    }
  
    /// <summary>
    /// Optional nested messages default to null; a null OldCost or NewCost is left off the wire and
    /// stays null after decoding when absent.
    /// </summary>
    private Assets.Entities.PackId_Proto _OldCost = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"OldCost", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Assets.Entities.PackId_Proto OldCost
    {
      get { return _OldCost; }
      set { _OldCost = value; }
    }
    private Assets.Entities.PackId_Proto _NewCost = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"NewCost", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Assets.Entities.PackId_Proto NewCost
    {
      get { return _NewCost; }
      set { _NewCost = value; }
    }
    /// <summary>
    /// Optional double with default 0, so a Percent of 0.0 is not written; the class does not
    /// derive it from OldCost and NewCost.
    /// </summary>
    private double _Percent = default(double);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"Percent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(double))]
    public double Percent
    {
      get { return _Percent; }
      set { _Percent = value; }
    }
    /// <summary>
    /// Optional int whose default 0 is omitted on write; nothing here sorts offers by it.
    /// </summary>
    private int _Priority = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"Priority", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Priority
    {
      get { return _Priority; }
      set { _Priority = value; }
    }
    /// <summary>
    /// Both display flags default to false and are written only when true.
    /// </summary>
    private bool _IsShowTimer = default(bool);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"IsShowTimer", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool IsShowTimer
    {
      get { return _IsShowTimer; }
      set { _IsShowTimer = value; }
    }
    private bool _IsShowOnHUD = default(bool);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"IsShowOnHUD", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool IsShowOnHUD
    {
      get { return _IsShowOnHUD; }
      set { _IsShowOnHUD = value; }
    }
    /// <summary>
    /// The string fields at tags 13 to 16 each have an initializer equal to their DefaultValue, so
    /// an unset value is skipped on write and restored on read.
    /// </summary>
    private string _SpecialMarkLocalizationKey = "";
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"SpecialMarkLocalizationKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string SpecialMarkLocalizationKey
    {
      get { return _SpecialMarkLocalizationKey; }
      set { _SpecialMarkLocalizationKey = value; }
    }
    private string _Background = "";
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"Background", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Background
    {
      get { return _Background; }
      set { _Background = value; }
    }
    private string _BackgroundColor = "";
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"BackgroundColor", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string BackgroundColor
    {
      get { return _BackgroundColor; }
      set { _BackgroundColor = value; }
    }
    private string _HUDIcon = "";
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"HUDIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string HUDIcon
    {
      get { return _HUDIcon; }
      set { _HUDIcon = value; }
    }
    /// <summary>
    /// Optional with default 0, so after decoding a CharacterTypeId of 0 cannot be told apart from
    /// an absent field.
    /// </summary>
    private int _CharacterTypeId = default(int);
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"CharacterTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int CharacterTypeId
    {
      get { return _CharacterTypeId; }
      set { _CharacterTypeId = value; }
    }
    /// <summary>
    /// Keeps unknown tags, for example fields above 17 from another encoder, so serializing the
    /// object again does not drop them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
