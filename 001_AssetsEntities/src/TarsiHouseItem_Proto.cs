/*
 * A placed house: a required position and a list of integer pairs describing its slots.
 */
namespace Assets.Entities
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TarsiHouseItem_Proto")]
  public class TarsiHouseItem_Proto : global::ProtoBuf.IExtensible
  {
    public TarsiHouseItem_Proto() {}
    
    private Assets.Common.Vector3_Proto _Position;
    /// <summary>
    /// Required but without an initializer, so Position is null on a new instance until a
    /// Vector3_Proto is assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Assets.Common.Vector3_Proto Position
    {
      get { return _Position; }
      set { _Position = value; }
    }
    private global::System.Collections.Generic.List<Assets.Common.PairIntInt_Proto> _Slots = new global::System.Collections.Generic.List<Assets.Common.PairIntInt_Proto>();
    /// <summary>
    /// Each PairIntInt_Proto is a nested message written in list order. An empty slot list writes
    /// nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"Slots", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Assets.Common.PairIntInt_Proto> Slots
    {
      get { return _Slots; }
      set { _Slots = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
