/*
 * Defines a kitchen kind for protobuf-net with 23 tagged members. They cover identity, shape,
 * unlock level, restore cost and reward, timing values, prefab and sprite names, star-level
 * unlocks, a card removal cost, a salad resource type and coming-soon texts. Tags 1, 2, 4 and 7 to
 * 10 are required and always written, and the three lists are repeated tags 3, 5 and 6. Every
 * other member is optional and skipped on write when it equals its DefaultValue. Each optional
 * initializer matches that DefaultValue, so an omitted member decodes to the value the sender
 * held.
 */
using System.Collections.Generic;
using Assets.Entities;
using Assets.Common;

namespace Assets.Entities {
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"KitchenType_Proto")]
  public class KitchenType_Proto : global::ProtoBuf.IExtensible {
    private int _Id;
    private string _Name;
    /// <summary>
    /// Required like the other plain integers up to tag 10, so a value of 0 is still written as one
    /// key byte plus one value byte.
    /// </summary>
    private int _LevelForAvaliable;
    private int _TimeForRestore;
    private int _ExperimentRecipeDelayTime;
    private int _TimeForRefresh;
    private int _RewardTimeWathingAdsExperimental;
    /// <summary>
    /// Shape, TollForRestore and RewardForRestore start as empty lists, so a kitchen decoded
    /// without tags 3, 5 or 6 has empty, non-null collections; protobuf-net adds decoded elements
    /// to these lists.
    /// </summary>
    private global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> _Shape = new global::System.Collections.Generic.List<Assets.Common.Vector3_Proto>();
    private global::System.Collections.Generic.List<Requirement_Proto> _TollForRestore = new global::System.Collections.Generic.List<Requirement_Proto>();
    private global::System.Collections.Generic.List<Requirement_Proto> _RewardForRestore = new global::System.Collections.Generic.List<Requirement_Proto>();
    private string _PrefabForScene = "";
    private string _PrefabForUI = "";
    private string _SpriteForWorldMap = "";
    /// <summary>
    /// From Zone down, every field is optional and its initializer equals its DefaultValue. Keep
    /// the two in step, since a value equal to the DefaultValue is never written and the reader
    /// falls back on the initializer.
    /// </summary>
    private int _Zone = default(int);
    private int _TwoStarRecipeLevelAvailable = default(int);
    private int _ThreeStarRecipeLevelAvailable = default(int);
    private int _TimeForMakingOneStar = default(int);
    private int _TimeForMakingTwoStar = default(int);
    private int _TimeForMakingThreeStar = default(int);
    /// <summary>
    /// Null means no removal cost: the member is skipped on write, and a reader keeps null when tag
    /// 20 is absent.
    /// </summary>
    private Requirement_Proto _RecipeOfDayCardRemovalCost = null;
    private int _SaladResourceType = default(int);
    private string _ComingSoonLocalizationKey = "";
    private string _PrefabForComingSoonDialog = "";

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id {
      get { return _Id; }
      set { _Id = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name {
      get { return _Name; }
      set { _Name = value; }
    }
    /// <summary>
    /// Tag 3 carries one length-prefixed Vector3_Proto per point, so a shape of four points writes
    /// four tag-3 entries, each with key byte (3 &lt;&lt; 3) | 2 = 26.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"Shape", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Assets.Common.Vector3_Proto> Shape {
      get { return _Shape; }
      set { _Shape = value; }
    }
    
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name=@"LevelForAvaliable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int LevelForAvaliable {
      get { return _LevelForAvaliable; }
      set { _LevelForAvaliable = value; }
    }
    /// <summary>
    /// Tags 5 and 6 hold separate Requirement_Proto lists. An empty list writes nothing, so the
    /// decoder cannot tell an empty list from one never set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"TollForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Requirement_Proto> TollForRestore {
      get { return _TollForRestore; }
      set { _TollForRestore = value; }
    }
    
    [global::ProtoBuf.ProtoMember(6, Name=@"RewardForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<Requirement_Proto> RewardForRestore {
      get { return _RewardForRestore; }
      set { _RewardForRestore = value; }
    }
    
    /// <summary>
    /// Written as a varint: non-negative values under 128 fit in one byte and 128 to 16383 in two,
    /// while a negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true, Name=@"TimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TimeForRestore {
      get { return _TimeForRestore; }
      set { _TimeForRestore = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true, Name=@"ExperimentRecipeDelayTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ExperimentRecipeDelayTime {
      get { return _ExperimentRecipeDelayTime; }
      set { _ExperimentRecipeDelayTime = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true, Name=@"TimeForRefresh", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TimeForRefresh {
      get { return _TimeForRefresh; }
      set { _TimeForRefresh = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = true, Name=@"RewardTimeWathingAdsExperimental", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RewardTimeWathingAdsExperimental {
      get { return _RewardTimeWathingAdsExperimental; }
      set { _RewardTimeWathingAdsExperimental = value; }
    }
    /// <summary>
    /// An empty PrefabForScene equals the DefaultValue and is not sent, so the decoded value is the
    /// empty initializer rather than null.
    /// </summary>
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string PrefabForScene {
      get { return _PrefabForScene; }
      set { _PrefabForScene = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name=@"PrefabForUI", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string PrefabForUI {
      get { return _PrefabForUI; }
      set { _PrefabForUI = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name=@"SpriteForWorldMap", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string SpriteForWorldMap {
      get { return _SpriteForWorldMap; }
      set { _SpriteForWorldMap = value; }
    }
    /// <summary>
    /// Zero is both the DefaultValue and the initializer, so a Zone of 0 produces no tag 14 and
    /// decodes back as 0.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name=@"Zone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Zone {
      get { return _Zone; }
      set { _Zone = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name=@"TwoStarRecipeLevelAvailable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TwoStarRecipeLevelAvailable {
      get { return _TwoStarRecipeLevelAvailable; }
      set { _TwoStarRecipeLevelAvailable = value; }
    }
    /// <summary>
    /// From tag 16 on, the key no longer fits in one byte: (16 &lt;&lt; 3) | 0 = 128. Tags 16 to 23
    /// therefore spend two key bytes each when written.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, Name=@"ThreeStarRecipeLevelAvailable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ThreeStarRecipeLevelAvailable {
      get { return _ThreeStarRecipeLevelAvailable; }
      set { _ThreeStarRecipeLevelAvailable = value; }
    }
    /// <summary>
    /// Tags 17 to 19 are optional durations: a star level whose time is 0 sends nothing and reads
    /// back as 0, the same as if it were never set.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = false, Name=@"TimeForMakingOneStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TimeForMakingOneStar {
      get { return _TimeForMakingOneStar; }
      set { _TimeForMakingOneStar = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(18, IsRequired = false, Name=@"TimeForMakingTwoStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TimeForMakingTwoStar {
      get { return _TimeForMakingTwoStar; }
      set { _TimeForMakingTwoStar = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(19, IsRequired = false, Name=@"TimeForMakingThreeStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TimeForMakingThreeStar {
      get { return _TimeForMakingThreeStar; }
      set { _TimeForMakingThreeStar = value; }
    }
    /// <summary>
    /// Embedded message under tag 20, whose key is (20 &lt;&lt; 3) | 2 = 162 and needs two varint
    /// bytes.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMemberAttribute(20, IsRequired = false, Name=@"RecipeOfDayCardRemovalCost", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Requirement_Proto RecipeOfDayCardRemovalCost {
      get { return _RecipeOfDayCardRemovalCost; }
      set { _RecipeOfDayCardRemovalCost = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(21, IsRequired = false, Name=@"SaladResourceType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SaladResourceType {
      get { return _SaladResourceType; }
      set { _SaladResourceType = value; }
    }
    /// <summary>
    /// The two coming-soon strings, tags 22 and 23, default to empty, and empty values are skipped
    /// on write.
    /// </summary>
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMemberAttribute(22, IsRequired = false, Name=@"ComingSoonLocalizationKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string ComingSoonLocalizationKey {
      get { return _ComingSoonLocalizationKey; }
      set { _ComingSoonLocalizationKey = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMemberAttribute(23, IsRequired = false, Name=@"PrefabForComingSoonDialog", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string PrefabForComingSoonDialog {
      get { return _PrefabForComingSoonDialog; }
      set { _PrefabForComingSoonDialog = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Lazily creates the store for tags this class does not declare, so fields from a newer layout
    /// survive a decode and re-encode.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
