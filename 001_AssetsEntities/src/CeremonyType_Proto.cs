/*
 * Describes a ceremony type as a protobuf-net message: identity and name, a Shape of Vector3_Proto
 * points, a level gate, restore costs and rewards, per-table character positions, table positions,
 * nested CeremonyTableType_Proto entries, a scene prefab, zone, restore time, coming-soon display
 * data and two drop lists. Id and LevelForAvailable are the only required fields; the eleven list
 * fields are repeated, and each of the seven other fields is optional with a default that keeps it
 * off the wire when unchanged. The class stores data only, so nothing here makes parallel lists
 * match in length.
 */
using ProtoBuf;
using System.Collections.Generic;
using Assets.Common;
namespace Assets.Entities
{
  [global::ProtoBuf.ProtoContract(Name = @"CeremonyType_Proto")]
  [global::System.Serializable]
  public class CeremonyType_Proto : global::ProtoBuf.IExtensible
  {
    
    private int _Id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    /// Optional here, unlike the required Name in BuyCoin_Proto; the initializer equals
    /// DefaultValue, so that value is not written.
    /// </summary>
    private string _Name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    /// <summary>
    /// Repeated Vector3_Proto points written and decoded in list order; nothing here limits their
    /// count.
    /// </summary>
    private System.Collections.Generic.List<Assets.Common.Vector3_Proto> _Shape = new System.Collections.Generic.List<Assets.Common.Vector3_Proto>();
    [global::ProtoBuf.ProtoMember(3, Name=@"Shape", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Assets.Common.Vector3_Proto> Shape
    {
      get { return _Shape; }
      set { _Shape = value; }
    }
  
    /// <summary>
    /// Required int, written even when 0; the class does not compare it with
    /// CeremonyTableType_Proto.LevelForAvailable.
    /// </summary>
    private int _LevelForAvailable;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"LevelForAvailable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int LevelForAvailable
    {
      get { return _LevelForAvailable; }
      set { _LevelForAvailable = value; }
    }
    /// <summary>
    /// TollForRestore and RewardForRestore are separate repeated Requirement_Proto lists, so one
    /// can be empty while the other is not.
    /// </summary>
    private System.Collections.Generic.List<Assets.Entities.Requirement_Proto> _TollForRestore = new System.Collections.Generic.List<Assets.Entities.Requirement_Proto>();
    [global::ProtoBuf.ProtoMember(5, Name=@"TollForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Assets.Entities.Requirement_Proto> TollForRestore
    {
      get { return _TollForRestore; }
      set { _TollForRestore = value; }
    }
  
    private System.Collections.Generic.List<Assets.Entities.Requirement_Proto> _RewardForRestore = new System.Collections.Generic.List<Assets.Entities.Requirement_Proto>();
    [global::ProtoBuf.ProtoMember(6, Name=@"RewardForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Assets.Entities.Requirement_Proto> RewardForRestore
    {
      get { return _RewardForRestore; }
      set { _RewardForRestore = value; }
    }
  
    /// <summary>
    /// Tags 7, 8 and 9 hold three separate position lists with numbered names rather than one
    /// nested list; their lengths are independent and are not checked against TablesPositions or
    /// CeremonyTableTypes.
    /// </summary>
    private System.Collections.Generic.List<Assets.Common.Vector3_Proto> _PositionsForCharsTable0 = new System.Collections.Generic.List<Assets.Common.Vector3_Proto>();
    [global::ProtoBuf.ProtoMember(7, Name=@"PositionsForCharsTable0", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Assets.Common.Vector3_Proto> PositionsForCharsTable0
    {
      get { return _PositionsForCharsTable0; }
      set { _PositionsForCharsTable0 = value; }
    }
  
    private System.Collections.Generic.List<Assets.Common.Vector3_Proto> _PositionsForCharsTable1 = new System.Collections.Generic.List<Assets.Common.Vector3_Proto>();
    [global::ProtoBuf.ProtoMember(8, Name=@"PositionsForCharsTable1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Assets.Common.Vector3_Proto> PositionsForCharsTable1
    {
      get { return _PositionsForCharsTable1; }
      set { _PositionsForCharsTable1 = value; }
    }
  
    private System.Collections.Generic.List<Assets.Common.Vector3_Proto> _PositionsForCharsTable2 = new System.Collections.Generic.List<Assets.Common.Vector3_Proto>();
    [global::ProtoBuf.ProtoMember(9, Name=@"PositionsForCharsTable2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Assets.Common.Vector3_Proto> PositionsForCharsTable2
    {
      get { return _PositionsForCharsTable2; }
      set { _PositionsForCharsTable2 = value; }
    }
  
    /// <summary>
    /// Repeated Vector3_Proto positions; nothing here ties index i to entry i of
    /// CeremonyTableTypes.
    /// </summary>
    private System.Collections.Generic.List<Assets.Common.Vector3_Proto> _TablesPositions = new System.Collections.Generic.List<Assets.Common.Vector3_Proto>();
    [global::ProtoBuf.ProtoMember(10, Name=@"TablesPositions", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Assets.Common.Vector3_Proto> TablesPositions
    {
      get { return _TablesPositions; }
      set { _TablesPositions = value; }
    }
  
    /// <summary>
    /// Nested messages, each serialized with CeremonyTableType_Proto's own tags inside field 11.
    /// </summary>
    private System.Collections.Generic.List<Assets.Entities.CeremonyTableType_Proto> _CeremonyTableTypes = new System.Collections.Generic.List<Assets.Entities.CeremonyTableType_Proto>();
    [global::ProtoBuf.ProtoMember(11, Name=@"CeremonyTableTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Assets.Entities.CeremonyTableType_Proto> CeremonyTableTypes
    {
      get { return _CeremonyTableTypes; }
      set { _CeremonyTableTypes = value; }
    }
  
    /// <summary>
    /// Repeated Requirement_Proto entries; an empty list writes nothing.
    /// </summary>
    private System.Collections.Generic.List<Assets.Entities.Requirement_Proto> _TollForChangeGuestsOnTable = new System.Collections.Generic.List<Assets.Entities.Requirement_Proto>();
    [global::ProtoBuf.ProtoMember(12, Name=@"TollForChangeGuestsOnTable", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Assets.Entities.Requirement_Proto> TollForChangeGuestsOnTable
    {
      get { return _TollForChangeGuestsOnTable; }
      set { _TollForChangeGuestsOnTable = value; }
    }
  
    /// <summary>
    /// Optional string; because the initializer and DefaultValue match, an unchanged value is
    /// skipped on write.
    /// </summary>
    private string _PrefabForScene = "";
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string PrefabForScene
    {
      get { return _PrefabForScene; }
      set { _PrefabForScene = value; }
    }
    /// <summary>
    /// ZoneToPlace and TimeForRestore default to 0, so 0 is omitted on write and an absent field
    /// reads back as 0; no unit for TimeForRestore is defined here.
    /// </summary>
    private int _ZoneToPlace = default(int);
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"ZoneToPlace", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ZoneToPlace
    {
      get { return _ZoneToPlace; }
      set { _ZoneToPlace = value; }
    }
    private int _TimeForRestore = default(int);
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"TimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TimeForRestore
    {
      get { return _TimeForRestore; }
      set { _TimeForRestore = value; }
    }
    /// <summary>
    /// The two coming-soon strings are independent optional fields, each skipped on write when it
    /// equals its default.
    /// </summary>
    private string _ComingSoonSprite = "";
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"ComingSoonSprite", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ComingSoonSprite
    {
      get { return _ComingSoonSprite; }
      set { _ComingSoonSprite = value; }
    }
    private string _ComingSoonLocalizationKey = "";
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"ComingSoonLocalizationKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ComingSoonLocalizationKey
    {
      get { return _ComingSoonLocalizationKey; }
      set { _ComingSoonLocalizationKey = value; }
    }
    /// <summary>
    /// A plain int, so whole percents only, and 0 is omitted on write; nothing here limits it to 0
    /// to 100 or applies it to a worth.
    /// </summary>
    private int _PercentsOfBasicWorthForFriendReward = default(int);
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"PercentsOfBasicWorthForFriendReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int PercentsOfBasicWorthForFriendReward
    {
      get { return _PercentsOfBasicWorthForFriendReward; }
      set { _PercentsOfBasicWorthForFriendReward = value; }
    }
    /// <summary>
    /// Repeated DifficultyDrop entries; decoding appends to the list the getter returns.
    /// </summary>
    private System.Collections.Generic.List<Assets.Entities.DifficultyDrop> _RewardDrop = new System.Collections.Generic.List<Assets.Entities.DifficultyDrop>();
    [global::ProtoBuf.ProtoMember(19, Name=@"RewardDrop", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Assets.Entities.DifficultyDrop> RewardDrop
    {
      get { return _RewardDrop; }
      set { _RewardDrop = value; }
    }
  
    /// <summary>
    /// Holds OrderType_Proto entries, unlike the other toll lists here, which hold
    /// Requirement_Proto.
    /// </summary>
    private System.Collections.Generic.List<Assets.Entities.OrderType_Proto> _TollDrop = new System.Collections.Generic.List<Assets.Entities.OrderType_Proto>();
    [global::ProtoBuf.ProtoMember(20, Name=@"TollDrop", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Assets.Entities.OrderType_Proto> TollDrop
    {
      get { return _TollDrop; }
      set { _TollDrop = value; }
    }
  
    /// <summary>
    /// Unknown fields read from the wire are kept here and written back when the object is
    /// serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
