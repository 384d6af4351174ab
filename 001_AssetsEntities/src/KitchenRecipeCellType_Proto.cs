/*
 * Describes one recipe cell kind for protobuf-net: a required Number and an optional
 * Requirement_Proto Toll that is skipped on write while null.
 */
namespace Assets.Entities {
  
  using scg = global::System.Collections.Generic;
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"KitchenRecipeCellType_Proto")]
  public class KitchenRecipeCellType_Proto : global::ProtoBuf.IExtensible {
    private int _Number;
    /// <summary>
    /// Left null when tag 2 is absent, so a cell without a toll decodes with Toll null rather than
    /// an empty requirement; code reading Toll must allow for null.
    /// </summary>
    private Requirement_Proto _Toll = null;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"Number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Number {
      get { return _Number; }
      set { _Number = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Toll", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Requirement_Proto Toll {
      get { return _Toll; }
      set { _Toll = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
