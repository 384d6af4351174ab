/*
 * Defines the protobuf-net wire contracts for kitchen, laboratory and leaderboard data, with each
 * property bound to a fixed tag number. Kitchen data nests several levels deep. A
 * KitchenMessage_Proto carries a Function code and may carry recipe lists, a bonus quest, a dish,
 * a stage and an error code. A placed KitchenItem_Proto stores its daily recipes, quest and
 * experimental dish, and each recipe stores its cell items. Laboratory and leaderboard data each
 * have a type definition and a placed item, and the laboratory also has a message class. Each
 * instance keeps its own store of unknown fields, so a tag number must never be reused or changed
 * once data has been written with it.
 */
namespace Assets.Entities
{
  /// <summary>
  /// One recipe inside a kitchen, with tags 1 to 6. Id, Type and StartTimeForMaking are required,
  /// so they are written even when they hold zero. State and the two lists are optional.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"KitchenRecipeItem_Proto")]
  public class KitchenRecipeItem_Proto : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net builds instances through this parameterless constructor. The field initializers
    /// below therefore give the values that optional fields keep when their tag is missing from the
    /// stream.
    /// </summary>
    public KitchenRecipeItem_Proto() {}
    
    private long _Id;
    /// <summary>
    /// Stored as a varint. A positive id such as 300 takes two bytes, but any negative id takes
    /// ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    private int _Type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Type
    {
      get { return _Type; }
      set { _Type = value; }
    }
    private int _StartTimeForMaking;
    /// <summary>
    /// Required, so a zero start time is still sent and can be told apart from a missing value only
    /// by the sender's intent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"StartTimeForMaking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int StartTimeForMaking
    {
      get { return _StartTimeForMaking; }
      set { _StartTimeForMaking = value; }
    }
    /// <summary>
    /// The list is created up front, so a reader never sees null when tag 4 is absent. protobuf-net
    /// adds decoded items to the list that is already there. An empty list writes no bytes, so an
    /// empty list and an unset one look the same on the wire.
    /// </summary>
    private global::System.Collections.Generic.List<KitchenRecipeCellItem_Proto> _CellItems = new global::System.Collections.Generic.List<KitchenRecipeCellItem_Proto>();
    [global::ProtoBuf.ProtoMember(4, Name=@"CellItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<KitchenRecipeCellItem_Proto> CellItems
    {
      get { return _CellItems; }
      set { _CellItems = value; }
    }
  
    /// <summary>
    /// Optional with default COMPLETE. A recipe whose State is COMPLETE writes nothing for tag 5,
    /// and a reader that finds no tag 5 leaves COMPLETE in place. Both sides must agree on this
    /// default, or the state changes silently in transit.
    /// </summary>
    private Assets.Common.StructureState _State = Assets.Common.StructureState.COMPLETE;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(Assets.Common.StructureState.COMPLETE)]
    public Assets.Common.StructureState State
    {
      get { return _State; }
      set { _State = value; }
    }
    /// <summary>
    /// Same rules as CellItems: never null after construction, and empty is not written.
    /// </summary>
    private global::System.Collections.Generic.List<Requirement_Proto> _RewardForHelp = new global::System.Collections.Generic.List<Requirement_Proto>();
    [global::ProtoBuf.ProtoMember(6, Name=@"RewardForHelp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Requirement_Proto> RewardForHelp
    {
      get { return _RewardForHelp; }
      set { _RewardForHelp = value; }
    }
  
    /// <summary>
    /// Holds fields whose tags this class does not declare, created only when the extension object
    /// is requested with createIfMissing. Because they are kept, a message that is read and written
    /// again still carries them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Implemented explicitly, so it is reachable only through the IExtensible interface and not
    /// from the class's own members.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A kitchen bonus quest. Only Type is required, so an otherwise default quest serializes to just
  /// tag 1.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"KitchenBonusQuestItem_Proto")]
  public class KitchenBonusQuestItem_Proto : global::ProtoBuf.IExtensible
  {
    public KitchenBonusQuestItem_Proto() {}
    
    private int _Type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Type
    {
      get { return _Type; }
      set { _Type = value; }
    }
    /// <summary>
    /// A zero Points value matches the default and is left out. A reader sees zero whether it was
    /// sent or not.
    /// </summary>
    private int _Points = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Points
    {
      get { return _Points; }
      set { _Points = value; }
    }
    /// <summary>
    /// Reward entries reuse Requirement_Proto, as the other reward and toll lists in this namespace
    /// do.
    /// </summary>
    private global::System.Collections.Generic.List<Requirement_Proto> _Reward = new global::System.Collections.Generic.List<Requirement_Proto>();
    [global::ProtoBuf.ProtoMember(3, Name=@"Reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Requirement_Proto> Reward
    {
      get { return _Reward; }
      set { _Reward = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Every member is optional. An instance whose members all hold their defaults (-1, 0 and null)
  /// serializes to zero bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExperimentalDish_Proto")]
  public class ExperimentalDish_Proto : global::ProtoBuf.IExtensible
  {
    public ExperimentalDish_Proto() {}
    
    /// <summary>
    /// Uses -1 as its "not set" default rather than zero. As a varint, -1 would cost ten bytes.
    /// Because it equals the default, it is skipped, and a reader that finds no tag 1 gets -1 back.
    /// </summary>
    private int _StartTimeForExperimentalCook = -1;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"StartTimeForExperimentalCook", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(-1)]
    public int StartTimeForExperimentalCook
    {
      get { return _StartTimeForExperimentalCook; }
      set { _StartTimeForExperimentalCook = value; }
    }
    /// <summary>
    /// Zero is the default, so stage 0 is never written and reads back as 0 by falling back.
    /// </summary>
    private int _StageId = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"StageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int StageId
    {
      get { return _StageId; }
      set { _StageId = value; }
    }
    /// <summary>
    /// Null by default and when tag 3 is absent, so a reader must check for null before using Dish.
    /// </summary>
    private Requirement_Proto _Dish = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Dish", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Requirement_Proto Dish
    {
      get { return _Dish; }
      set { _Dish = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The stored state of one placed kitchen. State and StartTimeForRefresh are required. The rest,
  /// including Id and Position, are optional and fall back to their initializers when absent.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"KitchenItem_Proto")]
  public class KitchenItem_Proto : global::ProtoBuf.IExtensible
  {
    public KitchenItem_Proto() {}
    
    /// <summary>
    /// Optional here, unlike the required Id of KitchenRecipeItem_Proto, so an Id of 0 is never
    /// sent.
    /// </summary>
    private long _Id = default(long);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    private int _Type = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Type
    {
      get { return _Type; }
      set { _Type = value; }
    }
    /// <summary>
    /// Null when absent. LaboratoryItem_Proto and LeaderboardItem_Proto mark Position as required
    /// instead.
    /// </summary>
    private Assets.Common.Vector3_Proto _Position = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Assets.Common.Vector3_Proto Position
    {
      get { return _Position; }
      set { _Position = value; }
    }
    /// <summary>
    /// A bool is encoded as a varint of 0 or 1. False is the default, so only true puts bytes on
    /// the wire.
    /// </summary>
    private bool _Rotated = default(bool);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Rotated", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool Rotated
    {
      get { return _Rotated; }
      set { _Rotated = value; }
    }
    /// <summary>
    /// Required and with no initializer, so it holds the enum's zero value until it is set. It is
    /// always written, unlike the optional, COMPLETE-defaulted State of KitchenRecipeItem_Proto.
    /// </summary>
    private Assets.Common.StructureState _State;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Assets.Common.StructureState State
    {
      get { return _State; }
      set { _State = value; }
    }
    /// <summary>
    /// Follows the same -1 "not set" convention as StartTimeForExperimentalCook: -1 is not written,
    /// and a missing tag 6 reads back as -1.
    /// </summary>
    private int _StartTimeForRestore = -1;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"StartTimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(-1)]
    public int StartTimeForRestore
    {
      get { return _StartTimeForRestore; }
      set { _StartTimeForRestore = value; }
    }
    /// <summary>
    /// Required with no initializer, so it is 0 until set and is written even then. This differs
    /// from the -1 default of StartTimeForRestore just above.
    /// </summary>
    private int _StartTimeForRefresh;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"StartTimeForRefresh", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int StartTimeForRefresh
    {
      get { return _StartTimeForRefresh; }
      set { _StartTimeForRefresh = value; }
    }
    /// <summary>
    /// Each entry is a full KitchenRecipeItem_Proto written as its own nested, length-prefixed
    /// block, carrying its cells and rewards with it.
    /// </summary>
    private global::System.Collections.Generic.List<KitchenRecipeItem_Proto> _RecipesOfDay = new global::System.Collections.Generic.List<KitchenRecipeItem_Proto>();
    [global::ProtoBuf.ProtoMember(8, Name=@"RecipesOfDay", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<KitchenRecipeItem_Proto> RecipesOfDay
    {
      get { return _RecipesOfDay; }
      set { _RecipesOfDay = value; }
    }
  
    /// <summary>
    /// The quest is optional. A kitchen without one keeps null after a round trip.
    /// </summary>
    private KitchenBonusQuestItem_Proto _Quest = null;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"Quest", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public KitchenBonusQuestItem_Proto Quest
    {
      get { return _Quest; }
      set { _Quest = value; }
    }
    /// <summary>
    /// Not marked as packed, so each int is written with its own tag header. Order and duplicates
    /// are kept: [3, 3, 7] reads back as [3, 3, 7].
    /// </summary>
    private global::System.Collections.Generic.List<int> _OpenRecipeTypes = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(10, Name=@"OpenRecipeTypes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> OpenRecipeTypes
    {
      get { return _OpenRecipeTypes; }
      set { _OpenRecipeTypes = value; }
    }
  
    /// <summary>
    /// Optional nested stage data. It stays null when tag 11 is absent.
    /// </summary>
    private KitchenStageItem_Proto _CurrentStageItem = null;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"CurrentStageItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public KitchenStageItem_Proto CurrentStageItem
    {
      get { return _CurrentStageItem; }
      set { _CurrentStageItem = value; }
    }
    /// <summary>
    /// Each cell type is written as its own nested entry. An empty list sends nothing and reads
    /// back empty, not null.
    /// </summary>
    private global::System.Collections.Generic.List<KitchenRecipeCellType_Proto> _PastedExperimentalCellsToBeCooked = new global::System.Collections.Generic.List<KitchenRecipeCellType_Proto>();
    [global::ProtoBuf.ProtoMember(12, Name=@"PastedExperimentalCellsToBeCooked", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<KitchenRecipeCellType_Proto> PastedExperimentalCellsToBeCooked
    {
      get { return _PastedExperimentalCellsToBeCooked; }
      set { _PastedExperimentalCellsToBeCooked = value; }
    }
  
    /// <summary>
    /// Null until an experimental dish is waiting. A non-null value whose members are all default
    /// still writes tag 13 with an empty body.
    /// </summary>
    private ExperimentalDish_Proto _ExperimentalDishToClaim = null;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"ExperimentalDishToClaim", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ExperimentalDish_Proto ExperimentalDishToClaim
    {
      get { return _ExperimentalDishToClaim; }
      set { _ExperimentalDishToClaim = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The kitchen request/response envelope. Function is its only required field, so a message with
  /// nothing else set serializes to tag 1 alone. The receiver then sees every other field at its
  /// initializer value, including Error as KITCHEN_MISSING_DATA.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"KitchenMessage_Proto")]
  public class KitchenMessage_Proto : global::ProtoBuf.IExtensible
  {
    public KitchenMessage_Proto() {}
    
    /// <summary>
    /// Required, so the function code is written even when it is the enum's zero value.
    /// </summary>
    private KitchenFunction _Function;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public KitchenFunction Function
    {
      get { return _Function; }
      set { _Function = value; }
    }
    /// <summary>
    /// A long, unlike the int Id of LaboratoryMessage_Proto. Zero is the default and is not sent.
    /// </summary>
    private long _Id = default(long);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    /// Can carry several recipe items at once. Each goes through the same rules as
    /// KitchenItem_Proto.RecipesOfDay.
    /// </summary>
    private global::System.Collections.Generic.List<KitchenRecipeItem_Proto> _Recipes = new global::System.Collections.Generic.List<KitchenRecipeItem_Proto>();
    [global::ProtoBuf.ProtoMember(3, Name=@"Recipes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<KitchenRecipeItem_Proto> Recipes
    {
      get { return _Recipes; }
      set { _Recipes = value; }
    }
  
    /// <summary>
    /// RecipeId is a long and RecipeTypeId an int, matching the Id and Type widths of
    /// KitchenRecipeItem_Proto.
    /// </summary>
    private long _RecipeId = default(long);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"RecipeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long RecipeId
    {
      get { return _RecipeId; }
      set { _RecipeId = value; }
    }
    private int _RecipeTypeId = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"RecipeTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RecipeTypeId
    {
      get { return _RecipeTypeId; }
      set { _RecipeTypeId = value; }
    }
    /// <summary>
    /// A cell number of 0 equals the default, so it is not sent, and a missing tag 6 also reads as
    /// 0.
    /// </summary>
    private int _RecipeCellNumber = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"RecipeCellNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RecipeCellNumber
    {
      get { return _RecipeCellNumber; }
      set { _RecipeCellNumber = value; }
    }
    /// <summary>
    /// Starts as an empty string and is written only when it holds a different value.
    /// </summary>
    private string _Friend = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"Friend", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Friend
    {
      get { return _Friend; }
      set { _Friend = value; }
    }
    /// <summary>
    /// Same element type as KitchenItem_Proto.PastedExperimentalCellsToBeCooked, so cell lists can
    /// be moved between the two without conversion.
    /// </summary>
    private global::System.Collections.Generic.List<KitchenRecipeCellType_Proto> _ExperimentalCells = new global::System.Collections.Generic.List<KitchenRecipeCellType_Proto>();
    [global::ProtoBuf.ProtoMember(8, Name=@"ExperimentalCells", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<KitchenRecipeCellType_Proto> ExperimentalCells
    {
      get { return _ExperimentalCells; }
      set { _ExperimentalCells = value; }
    }
  
    /// <summary>
    /// Shares the bonus quest type with KitchenItem_Proto.Quest. It is null unless tag 9 is
    /// present.
    /// </summary>
    private KitchenBonusQuestItem_Proto _Quest = null;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"Quest", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public KitchenBonusQuestItem_Proto Quest
    {
      get { return _Quest; }
      set { _Quest = value; }
    }
    /// <summary>
    /// Null unless tag 10 is present. Its type is the same one ExperimentalDish_Proto.Dish uses.
    /// </summary>
    private Requirement_Proto _Dish = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"Dish", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Requirement_Proto Dish
    {
      get { return _Dish; }
      set { _Dish = value; }
    }
    /// <summary>
    /// Defaults to 0, not the -1 used by the kitchen's other optional start times. A new start time
    /// of 0 is therefore never sent.
    /// </summary>
    private int _NewStartTime = default(int);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"NewStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int NewStartTime
    {
      get { return _NewStartTime; }
      set { _NewStartTime = value; }
    }
    /// <summary>
    /// The default is KITCHEN_MISSING_DATA, so that value is never written. Any reply without tag
    /// 12, including one that set no error at all, reads back as KITCHEN_MISSING_DATA. Any other
    /// error value is written out explicitly.
    /// </summary>
    private KitchenError _Error = KitchenError.KITCHEN_MISSING_DATA;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(KitchenError.KITCHEN_MISSING_DATA)]
    public KitchenError Error
    {
      get { return _Error; }
      set { _Error = value; }
    }
    /// <summary>
    /// Optional stage data, null when absent, mirroring KitchenItem_Proto.CurrentStageItem.
    /// </summary>
    private KitchenStageItem_Proto _CurrentStageItem = null;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"CurrentStageItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public KitchenStageItem_Proto CurrentStageItem
    {
      get { return _CurrentStageItem; }
      set { _CurrentStageItem = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The definition of a laboratory type. Id, Name, LevelForAvaliable and TimeForRestore are
  /// required. The prefab and sprite names, the zone and the localization key are optional.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LaboratoryType_Proto")]
  public class LaboratoryType_Proto : global::ProtoBuf.IExtensible
  {
    public LaboratoryType_Proto() {}
    
    private int _Id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    /// Required with no initializer, so Name is null until it is assigned.
    /// </summary>
    private string _Name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    /// <summary>
    /// A list of points. An empty shape writes nothing and reads back as an empty list.
    /// </summary>
    private global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> _Shape = new global::System.Collections.Generic.List<Assets.Common.Vector3_Proto>();
    [global::ProtoBuf.ProtoMember(3, Name=@"Shape", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> Shape
    {
      get { return _Shape; }
      set { _Shape = value; }
    }
  
    /// <summary>
    /// Required, so a level of 0 is still written.
    /// </summary>
    private int _LevelForAvaliable;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"LevelForAvaliable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int LevelForAvaliable
    {
      get { return _LevelForAvaliable; }
      set { _LevelForAvaliable = value; }
    }
    /// <summary>
    /// The toll and reward lists share Requirement_Proto and follow the same rule: never null after
    /// construction, and empty lists are left out.
    /// </summary>
    private global::System.Collections.Generic.List<Requirement_Proto> _TollForRestore = new global::System.Collections.Generic.List<Requirement_Proto>();
    [global::ProtoBuf.ProtoMember(5, Name=@"TollForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Requirement_Proto> TollForRestore
    {
      get { return _TollForRestore; }
      set { _TollForRestore = value; }
    }
  
    /// <summary>
    /// Required, so it is written even when it is 0.
    /// </summary>
    private int _TimeForRestore;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"TimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TimeForRestore
    {
      get { return _TimeForRestore; }
      set { _TimeForRestore = value; }
    }
    private global::System.Collections.Generic.List<Requirement_Proto> _RewardForRestore = new global::System.Collections.Generic.List<Requirement_Proto>();
    [global::ProtoBuf.ProtoMember(7, Name=@"RewardForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Requirement_Proto> RewardForRestore
    {
      get { return _RewardForRestore; }
      set { _RewardForRestore = value; }
    }
  
    /// <summary>
    /// The three asset names default to empty strings and are sent only when set to something else.
    /// </summary>
    private string _PrefabForScene = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string PrefabForScene
    {
      get { return _PrefabForScene; }
      set { _PrefabForScene = value; }
    }
    private string _PrefabForUI = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"PrefabForUI", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string PrefabForUI
    {
      get { return _PrefabForUI; }
      set { _PrefabForUI = value; }
    }
    private string _SpriteForWorldMap = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"SpriteForWorldMap", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string SpriteForWorldMap
    {
      get { return _SpriteForWorldMap; }
      set { _SpriteForWorldMap = value; }
    }
    /// <summary>
    /// Zone 0 is the default and is not written.
    /// </summary>
    private int _Zone = default(int);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"Zone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Zone
    {
      get { return _Zone; }
      set { _Zone = value; }
    }
    /// <summary>
    /// Optional string that defaults to empty, like the prefab names above it.
    /// </summary>
    private string _ComingSoonLocalization = "";
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"ComingSoonLocalization", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ComingSoonLocalization
    {
      get { return _ComingSoonLocalization; }
      set { _ComingSoonLocalization = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A placed laboratory. Every member except StartTimeForRestore is required. Id and Type are ints
  /// here, while the kitchen uses a long Id.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LaboratoryItem_Proto")]
  public class LaboratoryItem_Proto : global::ProtoBuf.IExtensible
  {
    public LaboratoryItem_Proto() {}
    
    private int _Id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    private int _Type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Type
    {
      get { return _Type; }
      set { _Type = value; }
    }
    /// <summary>
    /// Required with no initializer, so Position is null until it is assigned.
    /// </summary>
    private Assets.Common.Vector3_Proto _Position;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Assets.Common.Vector3_Proto Position
    {
      get { return _Position; }
      set { _Position = value; }
    }
    private Assets.Common.StructureState _State;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Assets.Common.StructureState State
    {
      get { return _State; }
      set { _State = value; }
    }
    /// <summary>
    /// Uses the -1 "not set" convention of KitchenItem_Proto.StartTimeForRestore.
    /// </summary>
    private int _StartTimeForRestore = -1;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"StartTimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(-1)]
    public int StartTimeForRestore
    {
      get { return _StartTimeForRestore; }
      set { _StartTimeForRestore = value; }
    }
    /// <summary>
    /// Required int, written even when it is 0.
    /// </summary>
    private int _Totem;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Totem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Totem
    {
      get { return _Totem; }
      set { _Totem = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The laboratory request/response envelope. As in KitchenMessage_Proto, Function is its only
  /// required field, and an absent Error reads back as LABORATORY_MISSING_DATA.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LaboratoryMessage_Proto")]
  public class LaboratoryMessage_Proto : global::ProtoBuf.IExtensible
  {
    public LaboratoryMessage_Proto() {}
    
    private LaboratoryFunction _Function;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public LaboratoryFunction Function
    {
      get { return _Function; }
      set { _Function = value; }
    }
    /// <summary>
    /// The optional ints Id, CraftId and CharacterId all default to 0, so 0 is never sent for any
    /// of them.
    /// </summary>
    private int _Id = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    private int _CraftId = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"CraftId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int CraftId
    {
      get { return _CraftId; }
      set { _CraftId = value; }
    }
    private int _CharacterId = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"CharacterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int CharacterId
    {
      get { return _CharacterId; }
      set { _CharacterId = value; }
    }
    /// <summary>
    /// Same rule as KitchenMessage_Proto.Error: LABORATORY_MISSING_DATA is the default, is never
    /// written, and is what a reader gets when tag 5 is missing.
    /// </summary>
    private LaboratoryError _Error = LaboratoryError.LABORATORY_MISSING_DATA;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(LaboratoryError.LABORATORY_MISSING_DATA)]
    public LaboratoryError Error
    {
      get { return _Error; }
      set { _Error = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A leaderboard type definition. Every member is optional and there is no Id field, so an
  /// all-default instance writes no bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LeaderboardType_Proto")]
  public class LeaderboardType_Proto : global::ProtoBuf.IExtensible
  {
    public LeaderboardType_Proto() {}
    
    private string _Name = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    private global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> _Shape = new global::System.Collections.Generic.List<Assets.Common.Vector3_Proto>();
    [global::ProtoBuf.ProtoMember(2, Name=@"Shape", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> Shape
    {
      get { return _Shape; }
      set { _Shape = value; }
    }
  
    private string _PrefabForScene = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string PrefabForScene
    {
      get { return _PrefabForScene; }
      set { _PrefabForScene = value; }
    }
    /// <summary>
    /// Optional, defaulting to empty. The laboratory type uses PrefabForUI for the same role.
    /// </summary>
    private string _PrefabForUIName = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"PrefabForUIName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string PrefabForUIName
    {
      get { return _PrefabForUIName; }
      set { _PrefabForUIName = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A placed leaderboard. Both members are required, so each instance writes Position and Rotated
  /// every time.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LeaderboardItem_Proto")]
  public class LeaderboardItem_Proto : global::ProtoBuf.IExtensible
  {
    public LeaderboardItem_Proto() {}
    
    /// <summary>
    /// Required with no initializer, so Position is null until it is set.
    /// </summary>
    private Assets.Common.Vector3_Proto _Position;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Assets.Common.Vector3_Proto Position
    {
      get { return _Position; }
      set { _Position = value; }
    }
    /// <summary>
    /// Required, so false is still written as a tag plus one byte, unlike the optional Rotated of
    /// KitchenItem_Proto.
    /// </summary>
    private bool _Rotated;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Rotated", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool Rotated
    {
      get { return _Rotated; }
      set { _Rotated = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
