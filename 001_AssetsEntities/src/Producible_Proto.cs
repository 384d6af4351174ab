/*
 * Describes one producible entry as a protobuf-net message: a required int Id and Name, the Toll
 * list, the required TimeForProduce and the Production list. Both lists hold Requirement_Proto
 * entries, so any change to that type affects both of them.
 */
namespace Assets.Entities {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Producible_Proto")]
  public class Producible_Proto : ProtoBuf.IExtensible {
    private int _Id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id {
      get { return _Id; }
      set { _Id = value; }
    }

    /// <summary>
    /// Required, but with no initializer, so Name is null on a new instance until it is set or
    /// read.
    /// </summary>
    private string _Name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name {
      get { return _Name; }
      set { _Name = value; }
    }

    /// <summary>
    /// The Requirement_Proto entries under tag 3 keep their list order on the wire, and an empty
    /// list is omitted.
    /// </summary>
    private global::System.Collections.Generic.List<Requirement_Proto> _Toll = new global::System.Collections.Generic.List<Requirement_Proto>();
    [global::ProtoBuf.ProtoMember(3, Name=@"Toll", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Requirement_Proto> Toll {
      get { return _Toll; }
      set { _Toll = value; }
    }

    private int _TimeForProduce;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"TimeForProduce", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TimeForProduce {
      get { return _TimeForProduce; }
      set { _TimeForProduce = value; }
    }

    /// <summary>
    /// Tags, not names, tell Toll and Production apart. Swapping tags 3 and 5 would exchange the
    /// two lists' contents in existing data.
    /// </summary>
    private global::System.Collections.Generic.List<Requirement_Proto> _Production = new global::System.Collections.Generic.List<Requirement_Proto>();
    [global::ProtoBuf.ProtoMember(5, Name=@"Production", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Requirement_Proto> Production {
      get { return _Production; }
      set { _Production = value; }
    }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
