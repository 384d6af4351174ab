/*
 * Records the state of one recipe cell for protobuf-net: a required cell Number, an optional
 * FriendableItem_Proto helper, and two flags for a help call and a thank-you. Only Number is
 * always written. A null Helper and false flags are skipped, so a fresh cell encodes as just its
 * Number.
 */
namespace Assets.Entities {
  
  using scg = global::System.Collections.Generic;
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"KitchenRecipeCellItem_Proto")]
  public class KitchenRecipeCellItem_Proto : global::ProtoBuf.IExtensible {
    private int _Number;
    /// <summary>
    /// Null until set, and a decoded cell with no tag 2 keeps a null Helper, so code reading Helper
    /// must handle null.
    /// </summary>
    private FriendableItem_Proto _Helper = null;
    /// <summary>
    /// Bools use the default format, a varint of 0 or 1. Only true is written, taking two bytes for
    /// tag 3: key (3 &lt;&lt; 3) | 0 = 24, then 1.
    /// </summary>
    private bool _CalledForHelp = default(bool);
    private bool _ThankedForHelp = default(bool);

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"Number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Number {
      get { return _Number; }
      set { _Number = value; }
    }
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"Helper", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public FriendableItem_Proto Helper {
      get { return _Helper; }
      set { _Helper = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(bool))]
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"CalledForHelp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool CalledForHelp {
      get { return _CalledForHelp; }
      set { _CalledForHelp = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(bool))]
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"ThankedForHelp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool ThankedForHelp {
      get { return _ThankedForHelp; }
      set { _ThankedForHelp = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
