/*
 * Carries a kino room request or response for protobuf-net: a required Function that is always
 * written, and an optional Error that is skipped on write when it equals KINOROOM_MISSING_DATA.
 */
namespace Assets.Entities {
  
  using scg = global::System.Collections.Generic;
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"KinoroomMessage_Proto")]
  public class KinoroomMessage_Proto : global::ProtoBuf.IExtensible {
    private KinoroomFunction _Function;
    /// <summary>
    /// Matches the DefaultValue attribute, so a message sent without tag 2 reads back as
    /// KINOROOM_MISSING_DATA, the same value the sender skipped.
    /// </summary>
    private KinoroomError _Error = KinoroomError.KINOROOM_MISSING_DATA;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public KinoroomFunction Function {
      get { return _Function; }
      set { _Function = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(KinoroomError.KINOROOM_MISSING_DATA)]
    public KinoroomError Error {
      get { return _Error; }
      set { _Error = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
