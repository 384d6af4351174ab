/*
 * Stores one toll slot as a protobuf-net message: an optional 64-bit Id, a required
 * Requirement_Proto Toll, an optional FriendableItem_Proto Helper and two flags. Only Toll is
 * required; every other field is left off the wire while it holds its default.
 */
using ProtoBuf;
namespace Assets.Entities
{
  [global::ProtoBuf.ProtoContract(Name = @"CeremonyTableTollSlot_Proto")]
  [global::System.Serializable]
  public class CeremonyTableTollSlot_Proto : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// 64-bit Id encoded as a varint with default 0, so an Id of 0 is not written and a missing Id
    /// reads back as 0.
    /// </summary>
    private long _Id = default(long);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    private Assets.Entities.Requirement_Proto _Toll;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Toll", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Assets.Entities.Requirement_Proto Toll
    {
      get { return _Toll; }
      set { _Toll = value; }
    }
    /// <summary>
    /// Defaults to null; a slot with no Helper serializes without field 3.
    /// </summary>
    private Assets.Entities.FriendableItem_Proto _Helper = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Helper", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Assets.Entities.FriendableItem_Proto Helper
    {
      get { return _Helper; }
      set { _Helper = value; }
    }
    /// <summary>
    /// Both flags default to false and are written only when true; the code does not tie
    /// HelpRequested to whether Helper is set.
    /// </summary>
    private bool _HelpRequested = default(bool);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"HelpRequested", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool HelpRequested
    {
      get { return _HelpRequested; }
      set { _HelpRequested = value; }
    }
    private bool _ThankLetterSended = default(bool);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ThankLetterSended", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool ThankLetterSended
    {
      get { return _ThankLetterSended; }
      set { _ThankLetterSended = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
