/*
 * Defines one roadside shop cell as a protobuf-net contract: a required id and
 * RoadsideShopCellState, plus an optional buyer name, an item and cost given as Requirement_Proto,
 * and an advertise start time. Optional fields at their defaults are not written and read back as
 * those defaults.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using Assets.Common;

namespace Assets.Entities
{
  [ProtoContract(Name = @"RoadsideShopCell_Proto")]
  [Serializable]
  public class RoadsideShopCell_Proto : IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
    public int Id { get; set; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"State", DataFormat = DataFormat.TwosComplement)]
    public RoadsideShopCellState State { get; set; }

    private string _Buyer = "";
    [DefaultValue("")]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Buyer", DataFormat = DataFormat.Default)]
    public string Buyer
    {
      get { return _Buyer; }
      set { _Buyer = value; }
    }

    /// <summary>
    /// Item and CostOfItem start as null and stay null after reading a cell that lacks fields 4 or
    /// 5.
    /// </summary>
    private Requirement_Proto _Item = null;
    [DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"Item", DataFormat = DataFormat.Default)]
    public Requirement_Proto Item
    {
      get { return _Item; }
      set { _Item = value; }
    }

    private Requirement_Proto _CostOfItem = null;
    [DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"CostOfItem", DataFormat = DataFormat.Default)]
    public Requirement_Proto CostOfItem
    {
      get { return _CostOfItem; }
      set { _CostOfItem = value; }
    }

    /// <summary>
    /// Zero is the default and is not written, so a cell with StartTimeForAdvertise 0 looks the
    /// same on the wire as one without field 6.
    /// </summary>
    private int _StartTimeForAdvertise = default(int);
    [DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"StartTimeForAdvertise", DataFormat = DataFormat.TwosComplement)]
    public int StartTimeForAdvertise
    {
      get { return _StartTimeForAdvertise; }
      set { _StartTimeForAdvertise = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
