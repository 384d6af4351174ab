/*
 * A tea type as a protobuf-net message. The id, name, subtype, production data and unlock level
 * are required. It also holds a list of chip ids and three optional strings for a UI prefab, a
 * scene prefab and a description.
 */
namespace Assets.Entities
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeaType_Proto")]
  public class TeaType_Proto : global::ProtoBuf.IExtensible
  {
    public TeaType_Proto() {}
    
    private int _Id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    private string _Name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    private TeaSubtype _Subtype;
    /// <summary>
    /// Subtype is an enum written as its integer value. Being required, it is sent even when it
    /// equals the enum's zero value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Subtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public TeaSubtype Subtype
    {
      get { return _Subtype; }
      set { _Subtype = value; }
    }
    private global::System.Collections.Generic.List<int> _Chips = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Chips is a list of plain ints. Each is written as its own non-packed varint, and order is
    /// kept.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"Chips", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> Chips
    {
      get { return _Chips; }
      set { _Chips = value; }
    }
  
    private Producible_Proto _AvailableProducible;
    /// <summary>
    /// A required nested message with no initializer, so it is null on a new instance until a
    /// Producible_Proto is assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"AvailableProducible", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Producible_Proto AvailableProducible
    {
      get { return _AvailableProducible; }
      set { _AvailableProducible = value; }
    }
    private int _LevelForAvailable;
    /// <summary>
    /// Required, so a level of 0 is still written. By contrast, TarsiHouseType_Proto's
    /// LevelForAvaliable is optional and omitted at 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"LevelForAvailable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int LevelForAvailable
    {
      get { return _LevelForAvailable; }
      set { _LevelForAvailable = value; }
    }
    private string _PrefabForUI = "";
    /// <summary>
    /// The three strings default to "" and are omitted while empty. For example, a tea type sent
    /// without field 9 reads Description as "".
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"PrefabForUI", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string PrefabForUI
    {
      get { return _PrefabForUI; }
      set { _PrefabForUI = value; }
    }
    private string _PrefabForScene = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string PrefabForScene
    {
      get { return _PrefabForScene; }
      set { _PrefabForScene = value; }
    }
    private string _Description = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"Description", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string Description
    {
      get { return _Description; }
      set { _Description = value; }
    }
  
    /// <summary>
    /// Unknown fields received with a tea type are stored here, so writing the instance again keeps
    /// them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
