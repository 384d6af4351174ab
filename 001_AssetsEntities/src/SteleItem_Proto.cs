/*
 * Holds the state of one stele: an id, a state number, a restore start time, a position, its
 * current grade and the steleheads collected on it. Every scalar is optional with a zero default,
 * and both nested messages default to null. A freshly constructed instance therefore writes no
 * fields at all, since zeros, nulls and the empty list are all skipped.
 */
namespace Assets.Entities
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SteleItem_Proto")]
  public class SteleItem_Proto : global::ProtoBuf.IExtensible
  {
    public SteleItem_Proto() {}
    
    private long _Id = default(long);
    /// <summary>
    /// Id is a long, so it can hold values beyond the int range. Because its declared default is 0,
    /// an Id of 0 is left out on write and a missing field reads back as 0. For example, Id = 0 and
    /// "no Id sent" decode the same way.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(long))]
    public long Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    private int _State = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int State
    {
      get { return _State; }
      set { _State = value; }
    }
    private int _StartTimeForRestore = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"StartTimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int StartTimeForRestore
    {
      get { return _StartTimeForRestore; }
      set { _StartTimeForRestore = value; }
    }
    /// <summary>
    /// Position is null by default and is skipped while null. It stays null after reading a message
    /// that lacks field 4, so readers must check it before use. Grade below behaves the same way
    /// for field 5.
    /// </summary>
    private Assets.Common.Vector3_Proto _Position = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Assets.Common.Vector3_Proto Position
    {
      get { return _Position; }
      set { _Position = value; }
    }
    private SteleGrade_Proto _Grade = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Grade", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public SteleGrade_Proto Grade
    {
      get { return _Grade; }
      set { _Grade = value; }
    }
    private global::System.Collections.Generic.List<Stelehead_Proto> _CollectedHeads = new global::System.Collections.Generic.List<Stelehead_Proto>();
    /// <summary>
    /// The collected heads keep their order: each entry is written as its own length-delimited
    /// Stelehead_Proto and appended in sequence on read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"CollectedHeads", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Stelehead_Proto> CollectedHeads
    {
      get { return _CollectedHeads; }
      set { _CollectedHeads = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
