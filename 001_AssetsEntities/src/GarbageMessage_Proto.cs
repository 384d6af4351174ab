/*
 * Holds a garbage request or response for protobuf-net: a required Function plus an optional Id, a
 * nested GarbageItem_Proto and an Error. Function is always written. Each of the other three is
 * skipped on write when it equals its DefaultValue. Because each field initializer matches that
 * DefaultValue, a skipped member reads back with the value the sender held. Tags this class does
 * not declare go into the extension buffer and are written out again.
 */
namespace Assets.Entities {
  
  using scg = global::System.Collections.Generic;
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GarbageMessage_Proto")]
  public class GarbageMessage_Proto : global::ProtoBuf.IExtensible {
    private GarbageFunction _Function;
    private int _Id = default(int);
    private GarbageItem_Proto _Garbage = null;
    /// <summary>
    /// A reader that finds no tag 4 leaves Error as GARBAGE_MISSING_DATA, so this initializer and
    /// the DefaultValue attribute on Error must stay equal.
    /// </summary>
    private GarbageError _Error = GarbageError.GARBAGE_MISSING_DATA;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public GarbageFunction Function {
      get { return _Function; }
      set { _Function = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Id {
      get { return _Id; }
      set { _Id = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Garbage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public GarbageItem_Proto Garbage {
      get { return _Garbage; }
      set { _Garbage = value; }
    }
    [global::System.ComponentModel.DefaultValue(GarbageError.GARBAGE_MISSING_DATA)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public GarbageError Error {
      get { return _Error; }
      set { _Error = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
