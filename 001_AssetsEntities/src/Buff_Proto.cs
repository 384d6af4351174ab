/*
 * Describes a buff as a protobuf-net message: an Influence enum, a Value, a repeated list of
 * BuffSubtype_Proto targets and an optional sprite name. Only the tag numbers go on the wire, so
 * renumbering a member breaks data already encoded.
 */
using ProtoBuf;
using System.Collections.Generic;
namespace Assets.Entities
{
  [global::ProtoBuf.ProtoContract(Name = @"Buff_Proto")]
  [global::System.Serializable]
  public class Buff_Proto : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Required, so the enum is written as a varint even when it holds its zero value.
    /// </summary>
    private Assets.Entities.BuffInfluence _Influence;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Influence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Assets.Entities.BuffInfluence Influence
    {
      get { return _Influence; }
      set { _Influence = value; }
    }
    private double _Value;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public double Value
    {
      get { return _Value; }
      set { _Value = value; }
    }
    /// <summary>
    /// Repeated field; the initializer keeps the list non-null, and deserialization adds decoded
    /// entries to whatever list the getter returns.
    /// </summary>
    private System.Collections.Generic.List<Assets.Entities.BuffSubtype_Proto> _Targets = new System.Collections.Generic.List<Assets.Entities.BuffSubtype_Proto>();
    [global::ProtoBuf.ProtoMember(3, Name=@"Targets", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Assets.Entities.BuffSubtype_Proto> Targets
    {
      get { return _Targets; }
      set { _Targets = value; }
    }
  
    /// <summary>
    /// The initializer matches DefaultValue, so a value equal to it is not written and an absent
    /// field reads back as the initializer.
    /// </summary>
    private string _SpriteForBuff = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"SpriteForBuff", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string SpriteForBuff
    {
      get { return _SpriteForBuff; }
      set { _SpriteForBuff = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
