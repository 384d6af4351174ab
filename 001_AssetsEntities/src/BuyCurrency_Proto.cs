/*
 * Lays out a currency purchase as a protobuf-net message much like BuyCoin_Proto: Id, Name,
 * repeated ItemsForPurchasing and SpriteForUI use tags 1, 2, 3 and 5, but tag 4 is a required
 * PackId_Proto rather than a Requirement_Proto cost.
 */
using ProtoBuf;
using System.Collections.Generic;
namespace Assets.Entities
{
  [global::ProtoBuf.ProtoContract(Name = @"BuyCurrency_Proto")]
  [global::System.Serializable]
  public class BuyCurrency_Proto : global::ProtoBuf.IExtensible
  {
    
    private int _Id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    /// Required string with no initializer, so Name is null until assigned or decoded.
    /// </summary>
    private string _Name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    /// <summary>
    /// Repeated field; the initializer lets callers add items without creating the list first.
    /// </summary>
    private System.Collections.Generic.List<Assets.Entities.Requirement_Proto> _ItemsForPurchasing = new System.Collections.Generic.List<Assets.Entities.Requirement_Proto>();
    [global::ProtoBuf.ProtoMember(3, Name=@"ItemsForPurchasing", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Assets.Entities.Requirement_Proto> ItemsForPurchasing
    {
      get { return _ItemsForPurchasing; }
      set { _ItemsForPurchasing = value; }
    }
  
    /// <summary>
    /// Required, yet with no initializer, so a new instance holds null here until PackId is
    /// assigned.
    /// </summary>
    private Assets.Entities.PackId_Proto _PackId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"PackId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Assets.Entities.PackId_Proto PackId
    {
      get { return _PackId; }
      set { _PackId = value; }
    }
    /// <summary>
    /// Optional string whose initializer equals its DefaultValue, so that value is skipped on
    /// write.
    /// </summary>
    private string _SpriteForUI = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"SpriteForUI", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string SpriteForUI
    {
      get { return _SpriteForUI; }
      set { _SpriteForUI = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
