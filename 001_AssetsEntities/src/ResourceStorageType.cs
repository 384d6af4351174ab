/*
 * Three protobuf-net contracts for resource storages. ResourceStorageType_Proto describes a
 * storage kind: its shape, the resource subtypes it stores, restore and upgrade requirements,
 * per-level capacities and asset names. ResourceStorageItem_Proto is one storage with an int Type,
 * position, rotation and level. ResourceStorageMessage_Proto carries a ResourceStorageFunction
 * with optional id, position, rotation, toll, reward and error. Costs and rewards are all lists of
 * Requirement_Proto. Optional scalars equal to their defaults are not written, while required ones
 * always are.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Assets.Common;

namespace Assets.Entities
{
  [ProtoContract(Name = @"ResourceStorageType_Proto")]
  [Serializable]
  public class ResourceStorageType_Proto : IExtensible
  {
    /// <summary>
    /// Id and Subtype are required and are written even when zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
    public int Id { get; set; }

    private string _Name = "";
    [DefaultValue("")]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Name", DataFormat = DataFormat.Default)]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Subtype", DataFormat = DataFormat.TwosComplement)]
    public ResourceStorageSubtype Subtype { get; set; }

    /// <summary>
    /// Like every repeated field here, Shape starts as an empty list, so a message without field 4
    /// reads back with an empty list rather than null.
    /// </summary>
    private List<Vector3_Proto> _Shape = new List<Vector3_Proto>();

    [global::ProtoBuf.ProtoMember(4, Name = @"Shape", DataFormat = DataFormat.Default)]
    public List<Vector3_Proto> Shape
    {
      get { return _Shape; }
      set { _Shape = value; }
    }

    /// <summary>
    /// Each subtype is written as its own unpacked field-5 varint entry, and an empty list writes
    /// nothing.
    /// </summary>
    private List<ResourceSubtypes> _ResourceSubtypeForStore = new List<ResourceSubtypes>();
    [global::ProtoBuf.ProtoMember(5, Name = @"ResourceSubtypeForStore", DataFormat = DataFormat.TwosComplement)]
    public List<ResourceSubtypes> ResourceSubtypeForStore
    {
      get { return _ResourceSubtypeForStore; }
      set { _ResourceSubtypeForStore = value; }
    }

    /// <summary>
    /// TollForRestore and RewardForRestore are requirement lists. TimeForRestore is a required int,
    /// so a zero time is still written.
    /// </summary>
    private List<Requirement_Proto> _TollForRestore = new List<Requirement_Proto>();

    [global::ProtoBuf.ProtoMember(6, Name = @"TollForRestore", DataFormat = DataFormat.Default)]
    public List<Requirement_Proto> TollForRestore
    {
      get { return _TollForRestore; }
      set { _TollForRestore = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"TimeForRestore", DataFormat = DataFormat.TwosComplement)]
    public int TimeForRestore { get; set; }

    private List<Requirement_Proto> _RewardForRestore = new List<Requirement_Proto>();

    [global::ProtoBuf.ProtoMember(8, Name = @"RewardForRestore", DataFormat = DataFormat.Default)]
    public List<Requirement_Proto> RewardForRestore
    {
      get { return _RewardForRestore; }
      set { _RewardForRestore = value; }
    }

    private List<Requirement_Proto> _TollForUpgrade = new List<Requirement_Proto>();

    [global::ProtoBuf.ProtoMember(9, Name = @"TollForUpgrade", DataFormat = DataFormat.Default)]
    public List<Requirement_Proto> TollForUpgrade
    {
      get { return _TollForUpgrade; }
      set { _TollForUpgrade = value; }
    }

    /// <summary>
    /// Field number 10 identifies this list on the wire. The property can be renamed without
    /// breaking stored data, but the number must stay the same.
    /// </summary>
    private List<CountAtLevel_Proto> _CapasitytAtLevels = new List<CountAtLevel_Proto>();

    [global::ProtoBuf.ProtoMember(10, Name = @"CapasitytAtLevels", DataFormat = DataFormat.Default)]
    public List<CountAtLevel_Proto> CapasitytAtLevels
    {
      get { return _CapasitytAtLevels; }
      set { _CapasitytAtLevels = value; }
    }

    /// <summary>
    /// The scene, UI, roof and world map names default to empty strings and are omitted when empty.
    /// </summary>
    private string _PrefabForScene = "";
    [DefaultValue("")]
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"PrefabForScene", DataFormat = DataFormat.Default)]
    public string PrefabForScene
    {
      get { return _PrefabForScene; }
      set { _PrefabForScene = value; }
    }

    private string _PrefabForUI = "";
    [DefaultValue("")]
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"PrefabForUI", DataFormat = DataFormat.Default)]
    public string PrefabForUI
    {
      get { return _PrefabForUI; }
      set { _PrefabForUI = value; }
    }

    private string _SpriteForRoof = "";
    [DefaultValue("")]
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"SpriteForRoof", DataFormat = DataFormat.Default)]
    public string SpriteForRoof
    {
      get { return _SpriteForRoof; }
      set { _SpriteForRoof = value; }
    }

    private string _SpriteForWorldMap = "";
    [DefaultValue("")]
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"SpriteForWorldMap", DataFormat = DataFormat.Default)]
    public string SpriteForWorldMap
    {
      get { return _SpriteForWorldMap; }
      set { _SpriteForWorldMap = value; }
    }

    /// <summary>
    /// ZoneToPlace is skipped when zero, so zone 0 and an unset zone look the same after a round
    /// trip.
    /// </summary>
    private int _ZoneToPlace = default(int);
    [DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"ZoneToPlace", DataFormat = DataFormat.TwosComplement)]
    public int ZoneToPlace
    {
      get { return _ZoneToPlace; }
      set { _ZoneToPlace = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  
  /// <summary>
  /// All five fields are required and always written, including a false Rotated and a zero Level.
  /// </summary>
  [ProtoContract(Name = @"ResourceStorageItem_Proto")]
  [Serializable]
  public class ResourceStorageItem_Proto : IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
    public int Id { get; set; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = DataFormat.TwosComplement)]
    public int Type { get; set; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Position", DataFormat = DataFormat.Default)]
    public Vector3_Proto Position { get; set; }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"Rotated", DataFormat = DataFormat.Default)]
    public bool Rotated { get; set; }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"Level", DataFormat = DataFormat.TwosComplement)]
    public int Level { get; set; }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [ProtoContract(Name = @"ResourceStorageMessage_Proto")]
  [Serializable]
  public class ResourceStorageMessage_Proto : IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Function", DataFormat = DataFormat.TwosComplement)]
    public ResourceStorageFunction Function { get; set; }

    /// <summary>
    /// Fields 2 to 4 are optional: an Id of 0, a false Rotated and a null Position are left off the
    /// wire. The receiver cannot tell them from fields that were never set.
    /// </summary>
    private int _Id = default(int);
    [DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }

    private Vector3_Proto _Position = null;
    [DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Position", DataFormat = DataFormat.Default)]
    public Vector3_Proto Position
    {
      get { return _Position; }
      set { _Position = value; }
    }

    private bool _Rotated = default(bool);
    [DefaultValue(default(bool))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"Rotated", DataFormat = DataFormat.Default)]
    public bool Rotated
    {
      get { return _Rotated; }
      set { _Rotated = value; }
    }

    /// <summary>
    /// Toll and Reward start empty, so a message without them reads back with empty lists.
    /// </summary>
    private List<Requirement_Proto> _Toll = new List<Requirement_Proto>();

    [global::ProtoBuf.ProtoMember(5, Name = @"Toll", DataFormat = DataFormat.Default)]
    public List<Requirement_Proto> Toll
    {
      get { return _Toll; }
      set { _Toll = value; }
    }

    private List<Requirement_Proto> _Reward = new List<Requirement_Proto>();

    [global::ProtoBuf.ProtoMember(6, Name = @"Reward", DataFormat = DataFormat.Default)]
    public List<Requirement_Proto> Reward
    {
      get { return _Reward; }
      set { _Reward = value; }
    }

    /// <summary>
    /// As in the quest message, the default is an error value. RESOURCE_STORAGE_MISSING_DATA is
    /// skipped on write, so a message with no field 7 reads back with that value.
    /// </summary>
    private ResourceStorageError _Error = ResourceStorageError.RESOURCE_STORAGE_MISSING_DATA;
    [DefaultValue(ResourceStorageError.RESOURCE_STORAGE_MISSING_DATA)]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"Error", DataFormat = DataFormat.TwosComplement)]
    public ResourceStorageError Error
    {
      get { return _Error; }
      set { _Error = value; }
    }
    /// <summary>
    /// Keeps unknown fields so they survive being read and written again.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
