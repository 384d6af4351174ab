/*
 * Describes a gatherable kind for protobuf-net: a numeric Id, a Name, a growth time, a list of
 * Requirement_Proto entries and a fruit count. Every scalar member is marked required, so it is
 * written even when it is zero. The list is written as one tag-4 entry per element and writes
 * nothing when it is empty.
 */
using Assets.Common;
namespace Assets.Entities {
  
  using scg = global::System.Collections.Generic;
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"Gatherable_Proto")]
  
  public class Gatherable_Proto : global::ProtoBuf.IExtensible {
    public Gatherable_Proto() {}
    
    private int _Id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id {
      get { return _Id; }
      set { _Id = value; }
    }
    
    private string _Name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name {
      get { return _Name; }
      set { _Name = value; }
    }
    
    private int _TimeForGrowth;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"TimeForGrowth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TimeForGrowth {
      get { return _TimeForGrowth; }
      set { _TimeForGrowth = value; }
    }
    
    /// <summary>
    /// Starts as an empty list, so a message without tag 4 gives an empty Collection rather than
    /// null; protobuf-net adds decoded elements to this existing list.
    /// </summary>
    private global::System.Collections.Generic.List<Requirement_Proto> _Collection = new global::System.Collections.Generic.List<Requirement_Proto>();
    [global::ProtoBuf.ProtoMember(4, Name=@"Collection", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Requirement_Proto> Collection {
      get { return _Collection; }
      set { _Collection = value; }
    }
    
    private int _CountOfFruits;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"CountOfFruits", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int CountOfFruits {
      get { return _CountOfFruits; }
      set { _CountOfFruits = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Lazily creates the buffer that keeps tags this class does not declare, so they are written
    /// back on re-serialization; with createIfMissing false it returns whatever is stored, which
    /// may be null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
