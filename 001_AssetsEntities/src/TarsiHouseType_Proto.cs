/*
 * House type definition: a required name and several optional fields. These are a shape given as a
 * list of Vector3_Proto points, a scene prefab name, a LevelForAvaliable integer, and a
 * localization key plus a dialog prefab name for a coming-soon prompt.
 */
namespace Assets.Entities
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TarsiHouseType_Proto")]
  public class TarsiHouseType_Proto : global::ProtoBuf.IExtensible
  {
    public TarsiHouseType_Proto() {}
    
    private string _Name;
    /// <summary>
    /// Name is required but has no initializer, so it stays null on a new instance until it is set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    private global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> _Shape = new global::System.Collections.Generic.List<Assets.Common.Vector3_Proto>();
    /// <summary>
    /// Shape points keep their order through a round trip, because repeated entries are written and
    /// read in sequence.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"Shape", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> Shape
    {
      get { return _Shape; }
      set { _Shape = value; }
    }
  
    private string _PrefabForScene = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string PrefabForScene
    {
      get { return _PrefabForScene; }
      set { _PrefabForScene = value; }
    }
    private int _LevelForAvaliable = 0;
    /// <summary>
    /// The default of 0 is left out on write. A type sent without this field reads
    /// LevelForAvaliable as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"LevelForAvaliable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(0)]
    public int LevelForAvaliable
    {
      get { return _LevelForAvaliable; }
      set { _LevelForAvaliable = value; }
    }
    private string _ComingSoonLocalizationKey = "";
    /// <summary>
    /// The key and the dialog prefab name start empty, and empty strings are not written. A type
    /// with no coming-soon data sends neither field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ComingSoonLocalizationKey", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string ComingSoonLocalizationKey
    {
      get { return _ComingSoonLocalizationKey; }
      set { _ComingSoonLocalizationKey = value; }
    }
    private string _PrefabForComingSoonDialog = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"PrefabForComingSoonDialog", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string PrefabForComingSoonDialog
    {
      get { return _PrefabForComingSoonDialog; }
      set { _PrefabForComingSoonDialog = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Holds fields with numbers not declared here, so they survive a read followed by a write.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
