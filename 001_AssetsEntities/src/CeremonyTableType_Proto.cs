/*
 * Describes one table type as a protobuf-net message: a required Id, a repeated TollForOpen list
 * of Requirement_Proto and a required LevelForAvailable. CeremonyType_Proto holds a list of these
 * in its CeremonyTableTypes field.
 */
using ProtoBuf;
using System.Collections.Generic;
namespace Assets.Entities
{
  [global::ProtoBuf.ProtoContract(Name = @"CeremonyTableType_Proto")]
  [global::System.Serializable]
  public class CeremonyTableType_Proto : global::ProtoBuf.IExtensible
  {
    
    private int _Id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    /// Repeated field kept in list order; an empty list writes no entries and decodes back to the
    /// empty list from the initializer.
    /// </summary>
    private System.Collections.Generic.List<Assets.Entities.Requirement_Proto> _TollForOpen = new System.Collections.Generic.List<Assets.Entities.Requirement_Proto>();
    [global::ProtoBuf.ProtoMember(2, Name=@"TollForOpen", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Assets.Entities.Requirement_Proto> TollForOpen
    {
      get { return _TollForOpen; }
      set { _TollForOpen = value; }
    }
  
    /// <summary>
    /// Required, so LevelForAvailable is written even when it is 0.
    /// </summary>
    private int _LevelForAvailable;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"LevelForAvailable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int LevelForAvailable
    {
      get { return _LevelForAvailable; }
      set { _LevelForAvailable = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
