/*
 * Two protobuf-net contracts for resources. ResourceType_Proto is the definition of one kind, with
 * required id, name, subtype, LevelForAvailable, storage weight, worth and shop count. It also has
 * optional roadside shop costs as Requirement_Proto, plus optional asset, tooltip and sound names.
 * ResourceItem_Proto holds the required Id, Type and Count of one item. Most scalar fields here
 * are required, so they are written even at their default values.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using Assets.Common;

namespace Assets.Entities
{
  [ProtoContract(Name = @"ResourceType_Proto")]
  [Serializable]
  public class ResourceType_Proto : IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
    public int Id { get; set; }

    /// <summary>
    /// Name is required but has no initializer, so a new instance starts with Name null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Name", DataFormat = DataFormat.Default)]
    public string Name { get; set; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Subtype", DataFormat = DataFormat.TwosComplement)]
    public ResourceSubtypes Subtype { get; set; }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"LevelForAvailable", DataFormat = DataFormat.TwosComplement)]
    public int LevelForAvailable { get; set; }

    /// <summary>
    /// WeightInStorage and MaxCountInRoadsideShop are plain ints written as varints, and a negative
    /// value would take ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"WeightInStorage", DataFormat = DataFormat.TwosComplement)]
    public int WeightInStorage { get; set; }

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"BasicWorth", DataFormat = DataFormat.TwosComplement)]
    public double BasicWorth { get; set; }

    /// <summary>
    /// The two shop costs are single optional messages that start as null. A null cost is not
    /// written and an absent one reads back as null, so reading them needs a null check.
    /// </summary>
    private Requirement_Proto _MaxCostInRoadsideShop = null;
    [DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"MaxCostInRoadsideShop", DataFormat = DataFormat.Default)]
    public Requirement_Proto MaxCostInRoadsideShop
    {
      get { return _MaxCostInRoadsideShop; }
      set { _MaxCostInRoadsideShop = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"MaxCountInRoadsideShop", DataFormat = DataFormat.TwosComplement)]
    public int MaxCountInRoadsideShop { get; set; }

    /// <summary>
    /// The asset, tooltip and sound names default to empty strings. They are omitted when empty and
    /// read back as empty when absent.
    /// </summary>
    private string _PrefabForUI = "";
    [DefaultValue("")]
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"PrefabForUI", DataFormat = DataFormat.Default)]
    public string PrefabForUI
    {
      get { return _PrefabForUI; }
      set { _PrefabForUI = value; }
    }

    private string _PrefabForScene = "";
    [DefaultValue("")]
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"PrefabForScene", DataFormat = DataFormat.Default)]
    public string PrefabForScene
    {
      get { return _PrefabForScene; }
      set { _PrefabForScene = value; }
    }

    private string _TooltipDescription = "";
    [DefaultValue("")]
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"TooltipDescription", DataFormat = DataFormat.Default)]
    public string TooltipDescription
    {
      get { return _TooltipDescription; }
      set { _TooltipDescription = value; }
    }

    private string _MusicGetResource = "";
    [DefaultValue("")]
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"MusicGetResource", DataFormat = DataFormat.Default)]
    public string MusicGetResource
    {
      get { return _MusicGetResource; }
      set { _MusicGetResource = value; }
    }

    private string _MusicSpendResource = "";
    [DefaultValue("")]
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"MusicSpendResource", DataFormat = DataFormat.Default)]
    public string MusicSpendResource
    {
      get { return _MusicSpendResource; }
      set { _MusicSpendResource = value; }
    }

    /// <summary>
    /// Field 14 comes after string fields 9 to 13. Field numbers need not follow property order,
    /// but each number must stay unique in the contract.
    /// </summary>
    private Requirement_Proto _MiddleCostInRoadsideShop = null;
    [DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"MiddleCostInRoadsideShop", DataFormat = DataFormat.Default)]
    public Requirement_Proto MiddleCostInRoadsideShop
    {
      get { return _MiddleCostInRoadsideShop; }
      set { _MiddleCostInRoadsideShop = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Every field is required, so an item with Count 0 still writes all three values.
  /// </summary>
  [ProtoContract(Name = @"ResourceItem_Proto")]
  [Serializable]
  public class ResourceItem_Proto : IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
    public int Id { get; set; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = DataFormat.TwosComplement)]
    public int Type { get; set; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Count", DataFormat = DataFormat.TwosComplement)]
    public int Count { get; set; }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
