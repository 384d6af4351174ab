/*
 * Tracks a kitchen stage for protobuf-net: a required TypeId, an optional StartTime, and a flag
 * for whether the new-stage text was read.
 */
namespace Assets.Entities {
  
  using scg = global::System.Collections.Generic;
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"KitchenStageItem_Proto")]
  public class KitchenStageItem_Proto : global::ProtoBuf.IExtensible {
    private int _TypeId;
    /// <summary>
    /// A StartTime of 0 equals the DefaultValue and is not written, so after decoding, 0 cannot be
    /// told apart from a start time that was never set.
    /// </summary>
    private int _StartTime = default(int);
    /// <summary>
    /// Only true is sent, under tag 3; false is the value a reader keeps when the tag is missing.
    /// </summary>
    private bool _PlayerHaveReadNewStageText = default(bool);

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"TypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TypeId {
      get { return _TypeId; }
      set { _TypeId = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"StartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int StartTime {
      get { return _StartTime; }
      set { _StartTime = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(bool))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"PlayerHaveReadNewStageText", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool PlayerHaveReadNewStageText {
      get { return _PlayerHaveReadNewStageText; }
      set { _PlayerHaveReadNewStageText = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
