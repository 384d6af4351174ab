/*
 * Pairs a required QuestRequirementPlace enum with an optional int Type in a protobuf-net message.
 */
namespace Assets.Entities {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"QuestRequirement_Proto")]
  public class QuestRequirement_Proto : ProtoBuf.IExtensible {
    private QuestRequirementPlace _Place;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Place", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public QuestRequirementPlace Place {
      get { return _Place; }
      set { _Place = value; }
    }

    /// <summary>
    /// A Type of 0 is never written, and an absent tag 2 reads back as 0. An explicit 0 and an
    /// omitted value therefore look the same to the reader.
    /// </summary>
    private int _Type = (int)0;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int Type {
      get { return _Type; }
      set { _Type = value; }
    }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
