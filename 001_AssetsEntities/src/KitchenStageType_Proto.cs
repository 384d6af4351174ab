/*
 * Defines a kitchen stage kind for protobuf-net: a required Id and TimeDuration that are always
 * written, and an optional Name that is skipped when empty.
 */
namespace Assets.Entities {
  
  using scg = global::System.Collections.Generic;
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"KitchenStageType_Proto")]
  public class KitchenStageType_Proto : global::ProtoBuf.IExtensible {
    private int _Id;
    private int _TimeDuration;
    /// <summary>
    /// The empty string, not null, is both the initializer and the DefaultValue, so a stage decoded
    /// without tag 2 has an empty Name.
    /// </summary>
    private string _Name = "";

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id {
      get { return _Id; }
      set { _Id = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name {
      get { return _Name; }
      set { _Name = value; }
    }
    /// <summary>
    /// Required, so a TimeDuration of 0 is still written as tag 3, taking one key byte and one
    /// value byte, unlike the optional Name.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name=@"TimeDuration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TimeDuration {
      get { return _TimeDuration; }
      set { _TimeDuration = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
