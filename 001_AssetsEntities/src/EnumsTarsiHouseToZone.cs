/*
 * Declares the protobuf-net enum contracts shared by several game features: the "Function" enums
 * name the operation a message asks for, the "Error" enums name why one failed, and the rest
 * classify items, tutorial stages and kinds of user identifier. Each member carries an explicit
 * ProtoEnum Value, and that number is what is written to and read from the wire, not the C# name
 * or declaration order. Every enum here numbers its members contiguously from 1 and none has a 0
 * member, so default(T) of any of them is a value with no name. TeaHouseMessage_Proto stores
 * TeaHouseFunction and TeaHouseError in its Function and Error fields.
 */
namespace Assets.Entities
{
  using ProtoBuf;
  
  /// <summary>
  /// Operations for the Tarsi house feature; the ProtoContract Name fixes the schema name
  /// explicitly, so renaming the C# type does not change the contract name while this attribute
  /// stays as it is.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"TarsiHouseFunction")]
  public enum TarsiHouseFunction
  {
    /// <summary>
    /// TARSI_HOUSE_NONE is 1, not 0, so a field of this type left at its C# default of 0 does not
    /// compare equal to it.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TARSI_HOUSE_NONE", Value=1)]
    TARSI_HOUSE_NONE = 1,
    /// <summary>
    /// The chest operations from 2 to 7 are matched by number on the wire, so inserting a member
    /// between them or renumbering one would make sender and receiver decode the same number as
    /// different operations.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TARSI_HOUSE_START_BURN_CHEST", Value=2)]
    TARSI_HOUSE_START_BURN_CHEST = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TARSI_HOUSE_FINISH_BURN_CHEST", Value=3)]
    TARSI_HOUSE_FINISH_BURN_CHEST = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TARSI_HOUSE_TAKE_FROM_QUEUE_CHEST", Value=4)]
    TARSI_HOUSE_TAKE_FROM_QUEUE_CHEST = 4,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TARSI_HOUSE_START_OPEN_CHEST", Value=5)]
    TARSI_HOUSE_START_OPEN_CHEST = 5,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TARSI_HOUSE_BOOST_OPEN_CHEST", Value=6)]
    TARSI_HOUSE_BOOST_OPEN_CHEST = 6,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TARSI_HOUSE_FINISH_OPEN_CHEST", Value=7)]
    TARSI_HOUSE_FINISH_OPEN_CHEST = 7,
    /// <summary>
    /// TARSI_HOUSE_LIST is the highest value, 8; a member appended after it with 9 leaves every
    /// existing number unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TARSI_HOUSE_LIST", Value=8)]
    TARSI_HOUSE_LIST = 8
  }

  /// <summary>
  /// Failure codes for tea house messages, carried in TeaHouseMessage_Proto.Error, whose
  /// initializer and DefaultValue are TEA_HOUSE_MISSING_DATA, so a message read without an Error
  /// field reports this first code.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"TeaHouseError")]
  public enum TeaHouseError
  {
    /// <summary>
    /// MISSING_DATA, INCORRECT_FUNCTION and INCORRECT_ID take 1, 2 and 3 here and likewise in
    /// TotemError, WheelOfFortuneError and ZoneError, while UserError shares just the first two;
    /// the numbers belong to each enum separately, so equal values in different enums are unrelated
    /// on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE_MISSING_DATA", Value=1)]
    TEA_HOUSE_MISSING_DATA = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE_INCORRECT_FUNCTION", Value=2)]
    TEA_HOUSE_INCORRECT_FUNCTION = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE_INCORRECT_ID", Value=3)]
    TEA_HOUSE_INCORRECT_ID = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE_INCORRECT_TEA", Value=4)]
    TEA_HOUSE_INCORRECT_TEA = 4,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE_NOT_FINISH_RESTORE", Value=5)]
    TEA_HOUSE_NOT_FINISH_RESTORE = 5,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE_INCORRECT_STATE", Value=6)]
    TEA_HOUSE_INCORRECT_STATE = 6,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE_NOT_FINISH_PRODUCE", Value=7)]
    TEA_HOUSE_NOT_FINISH_PRODUCE = 7,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE_NOT_ENOUGH_REQUIREMENT", Value=8)]
    TEA_HOUSE_NOT_ENOUGH_REQUIREMENT = 8,
    /// <summary>
    /// TEA_HOUSE_NOT_ENOUGH_PLACE_IN_STORAGE is the last code, 9; casting an int to this enum
    /// compiles and runs with no range check, so an int such as 0 or 10 becomes an unnamed value
    /// unless it is tested with Enum.IsDefined.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE_NOT_ENOUGH_PLACE_IN_STORAGE", Value=9)]
    TEA_HOUSE_NOT_ENOUGH_PLACE_IN_STORAGE = 9
  }

  /// <summary>
  /// Operations a TeaHouseMessage_Proto requests through its required Function field, which is
  /// written on every serialization even when it holds TEA_HOUSE_NONE.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"TeaHouseFunction")]
  public enum TeaHouseFunction
  {
    /// <summary>
    /// Function is required and has no DefaultValue, so a new TeaHouseMessage_Proto holds 0 in it
    /// until assigned, and 0 matches none of these members.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE_NONE", Value=1)]
    TEA_HOUSE_NONE = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE_START_RESTORE", Value=2)]
    TEA_HOUSE_START_RESTORE = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE_ACCELERATE_RESTORE", Value=3)]
    TEA_HOUSE_ACCELERATE_RESTORE = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE_COMPLETE_RESTORE", Value=4)]
    TEA_HOUSE_COMPLETE_RESTORE = 4,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE_START_PRODUCE", Value=5)]
    TEA_HOUSE_START_PRODUCE = 5,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE_ACCELERATE_PRODUCE", Value=6)]
    TEA_HOUSE_ACCELERATE_PRODUCE = 6,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE_COLLECT_PRODUCE", Value=7)]
    TEA_HOUSE_COLLECT_PRODUCE = 7,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE_BUY_CELL", Value=8)]
    TEA_HOUSE_BUY_CELL = 8,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE_LIST", Value=9)]
    TEA_HOUSE_LIST = 9
  }
  
  /// <summary>
  /// Six tea kinds numbered 1 to 6; a cast from int accepts any other number silently, so code
  /// turning stored ints into TeaSubtype has to validate them itself.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"TeaSubtype")]
  public enum TeaSubtype
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"GREEN_TEA", Value=1)]
    GREEN_TEA = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"RED_TEA", Value=2)]
    RED_TEA = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"YELLOW_TEA", Value=3)]
    YELLOW_TEA = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"WHITE_TEA", Value=4)]
    WHITE_TEA = 4,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"OOLONG_TEA", Value=5)]
    OOLONG_TEA = 5,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"BLACK_TEA", Value=6)]
    BLACK_TEA = 6
  }
  
  /// <summary>
  /// Failure codes for totem messages; past the shared first three, the codes for requirement,
  /// acceleration and collection line up with TOTEM_ACCELERATE and TOTEM_COLLECT by name, since
  /// nothing in this file ties an error to a function.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"TotemError")]
  public enum TotemError
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TOTEM_MISSING_DATA", Value=1)]
    TOTEM_MISSING_DATA = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TOTEM_INCORRECT_FUNCTION", Value=2)]
    TOTEM_INCORRECT_FUNCTION = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TOTEM_INCORRECT_ID", Value=3)]
    TOTEM_INCORRECT_ID = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TOTEM_IMPOSSIBLE_REQUIREMENT", Value=4)]
    TOTEM_IMPOSSIBLE_REQUIREMENT = 4,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TOTEM_NOTHING_ACCELERATE", Value=5)]
    TOTEM_NOTHING_ACCELERATE = 5,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TOTEM_NOT_READY_TO_COLLECT", Value=6)]
    TOTEM_NOT_READY_TO_COLLECT = 6
  }
  
  /// <summary>
  /// Totem operations from TOTEM_NONE at 1 to TOTEM_LIST at 4; as in the Tarsi house, tea house,
  /// wheel of fortune and zone enums, LIST is the last member, so appending after it keeps the
  /// existing wire numbers.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"TotemFunction")]
  public enum TotemFunction
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TOTEM_NONE", Value=1)]
    TOTEM_NONE = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TOTEM_ACCELERATE", Value=2)]
    TOTEM_ACCELERATE = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TOTEM_COLLECT", Value=3)]
    TOTEM_COLLECT = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TOTEM_LIST", Value=4)]
    TOTEM_LIST = 4
  }
  
  /// <summary>
  /// Tutorial stages are identified on the wire by Value, and the numbers do not follow the name
  /// suffixes: Tutorial_BedCollectHarvest_2 is 1 while Tutorial_BedCollectHarvest_1 is 5, so
  /// sorting stages by number does not give the order the suffixes suggest.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"TutorialStageName")]
  public enum TutorialStageName
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_BedCollectHarvest_2", Value=1)]
    Tutorial_BedCollectHarvest_2 = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_BedPlant_1", Value=2)]
    Tutorial_BedPlant_1 = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_BedPlant_2", Value=3)]
    Tutorial_BedPlant_2 = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_BedBoostGrowing", Value=4)]
    Tutorial_BedBoostGrowing = 4,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_BedCollectHarvest_1", Value=5)]
    Tutorial_BedCollectHarvest_1 = 5,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_ManufactureBuy", Value=6)]
    Tutorial_ManufactureBuy = 6,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_ManufactureBoostBuilding", Value=7)]
    Tutorial_ManufactureBoostBuilding = 7,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_ManufactureCompleteBuilding", Value=8)]
    Tutorial_ManufactureCompleteBuilding = 8,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_ManufactureStartProduce", Value=9)]
    Tutorial_ManufactureStartProduce = 9,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_ManufactureBoostProduce", Value=10)]
    Tutorial_ManufactureBoostProduce = 10,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_ManufactureCollect", Value=11)]
    Tutorial_ManufactureCollect = 11,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_OrderTreeCompleteOrder", Value=12)]
    Tutorial_OrderTreeCompleteOrder = 12,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_ZoneOpen", Value=13)]
    Tutorial_ZoneOpen = 13,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_CoreTutorialComplete", Value=14)]
    Tutorial_CoreTutorialComplete = 14,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_LocationResearchStart", Value=15)]
    Tutorial_LocationResearchStart = 15,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_LocationResearchBoost", Value=16)]
    Tutorial_LocationResearchBoost = 16,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_LocationResearchComplete", Value=17)]
    Tutorial_LocationResearchComplete = 17,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_QuestComplete_1", Value=18)]
    Tutorial_QuestComplete_1 = 18,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_ThereIsTheKitchen", Value=19)]
    Tutorial_ThereIsTheKitchen = 19,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_TeaIntro_2", Value=20)]
    Tutorial_TeaIntro_2 = 20,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_LibraryRestore", Value=21)]
    Tutorial_LibraryRestore = 21,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_LibraryAssembleTeaRecipe", Value=22)]
    Tutorial_LibraryAssembleTeaRecipe = 22,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_QuestComplete_2", Value=23)]
    Tutorial_QuestComplete_2 = 23,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_GreenPlantationPlant", Value=24)]
    Tutorial_GreenPlantationPlant = 24,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_GreenPlantationCollect", Value=25)]
    Tutorial_GreenPlantationCollect = 25,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_QuestComplete_3", Value=26)]
    Tutorial_QuestComplete_3 = 26,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_GreenTeaHouseStartRestoring", Value=27)]
    Tutorial_GreenTeaHouseStartRestoring = 27,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_GreenTeaHouseStartProduce", Value=28)]
    Tutorial_GreenTeaHouseStartProduce = 28,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_GreenTeaHouseBoostProduce", Value=29)]
    Tutorial_GreenTeaHouseBoostProduce = 29,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_GreenTeaHouseCollect", Value=30)]
    Tutorial_GreenTeaHouseCollect = 30,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_QuestComplete_4", Value=31)]
    Tutorial_QuestComplete_4 = 31,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_ThereIsTheCeremony", Value=32)]
    Tutorial_ThereIsTheCeremony = 32,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_ThereIsTheRoadsideshop", Value=33)]
    Tutorial_ThereIsTheRoadsideshop = 33,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_RoadsideshopSellItem", Value=34)]
    Tutorial_RoadsideshopSellItem = 34,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_ThereIsTheMarket", Value=35)]
    Tutorial_ThereIsTheMarket = 35,
    /// <summary>
    /// Tutorial_TutorialComplete is 36, not the highest value: 37 and 38 follow it, so a test such
    /// as stage &gt;= Tutorial_TutorialComplete also matches Tutorial_MoreContent and
    /// Tutorial_ShowLapkinNestOneMore.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_TutorialComplete", Value=36)]
    Tutorial_TutorialComplete = 36,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_MoreContent", Value=37)]
    Tutorial_MoreContent = 37,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Tutorial_ShowLapkinNestOneMore", Value=38)]
    Tutorial_ShowLapkinNestOneMore = 38
  }
  
  /// <summary>
  /// Failure codes for user messages, numbered 1 to 12; only the first two follow the pattern of
  /// the other Error enums, and by name the later codes cover login, friend ids, social
  /// registration, versions, linked accounts, authentication and validation.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"UserError")]
  public enum UserError
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_MISSING_DATA", Value=1)]
    USER_MISSING_DATA = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_INCORRECT_FUNCTION", Value=2)]
    USER_INCORRECT_FUNCTION = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_ANOTHER_DEVICE_LOG_IN", Value=3)]
    USER_ANOTHER_DEVICE_LOG_IN = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_ALREADY_LOG_IN", Value=4)]
    USER_ALREADY_LOG_IN = 4,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_NOT_LOG_IN", Value=5)]
    USER_NOT_LOG_IN = 5,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_INTERNAL_SERVICE_UNAVAILABLE", Value=6)]
    USER_INTERNAL_SERVICE_UNAVAILABLE = 6,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_INCORRECT_FRIEND_ID", Value=7)]
    USER_INCORRECT_FRIEND_ID = 7,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_SOCIAL_REGISTERED_BEFORE", Value=8)]
    USER_SOCIAL_REGISTERED_BEFORE = 8,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_VERSION_NOT_FOUND", Value=9)]
    USER_VERSION_NOT_FOUND = 9,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_CAN_NOT_GET_LINKED_ACCOUNTS_DATA", Value=10)]
    USER_CAN_NOT_GET_LINKED_ACCOUNTS_DATA = 10,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_INCORECT_AUTHENTIFICATION", Value=11)]
    USER_INCORECT_AUTHENTIFICATION = 11,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_VALIDATE_ERROR", Value=12)]
    USER_VALIDATE_ERROR = 12
  }

  /// <summary>
  /// User operations numbered 1 to 14; unlike the feature Function enums this one has no LIST
  /// member, and USER_SELECT_MAIN_DYNAMIC_DATA at 14 is its last value.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"UserFunction")]
  public enum UserFunction
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_NONE", Value=1)]
    USER_NONE = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_LOG_IN", Value=2)]
    USER_LOG_IN = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_GET_DYNAMIC_DATA", Value=3)]
    USER_GET_DYNAMIC_DATA = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_GET_FRIEND_DYNAMIC_DATA", Value=4)]
    USER_GET_FRIEND_DYNAMIC_DATA = 4,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_AUTORISE_IN_SOCIAL", Value=5)]
    USER_AUTORISE_IN_SOCIAL = 5,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_REFRESH_FRIENDS_FROM_SOCIAL", Value=6)]
    USER_REFRESH_FRIENDS_FROM_SOCIAL = 6,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_GET_SPECIAL_USER_ID", Value=7)]
    USER_GET_SPECIAL_USER_ID = 7,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_GET_USERS_DATA", Value=8)]
    USER_GET_USERS_DATA = 8,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_GET_LINKED_ACCOUNTS_DATA", Value=9)]
    USER_GET_LINKED_ACCOUNTS_DATA = 9,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_SELECT_ONE_OF_LINKED_ACCOUNTS", Value=10)]
    USER_SELECT_ONE_OF_LINKED_ACCOUNTS = 10,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_ACCOUNT_FORCE_CLOSING_SESSION", Value=11)]
    USER_ACCOUNT_FORCE_CLOSING_SESSION = 11,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_GET_BOT_DYNAMIC_DATA", Value=12)]
    USER_GET_BOT_DYNAMIC_DATA = 12,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_GET_ADMIN_DATA", Value=13)]
    USER_GET_ADMIN_DATA = 13,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_SELECT_MAIN_DYNAMIC_DATA", Value=14)]
    USER_SELECT_MAIN_DYNAMIC_DATA = 14
  }

  /// <summary>
  /// Kinds of user identifier numbered 1 to 5: an internal id, a device id, two external account
  /// ids and a nickname.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"UserIdType")]
  public enum UserIdType
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_INTERNAL_ID", Value=1)]
    USER_INTERNAL_ID = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_PLAYFAB_DEVICE_ID", Value=2)]
    USER_PLAYFAB_DEVICE_ID = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_FACEBOOK_ID", Value=3)]
    USER_FACEBOOK_ID = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_KONGREGATE_ID", Value=4)]
    USER_KONGREGATE_ID = 4,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_NICKNAME", Value=5)]
    USER_NICKNAME = 5
  }
  
  /// <summary>
  /// The three kinds of wheel of fortune cell, 1 to 3; as elsewhere in this file, 0 is not a
  /// member.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"WheelOfFortuneCellSubtype")]
  public enum WheelOfFortuneCellSubtype
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"WHEEL_OF_FORTUNE_CELL_REQUIREMENT", Value=1)]
    WHEEL_OF_FORTUNE_CELL_REQUIREMENT = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"WHEEL_OF_FORTUNE_CELL_ARROW", Value=2)]
    WHEEL_OF_FORTUNE_CELL_ARROW = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"WHEEL_OF_FORTUNE_CELL_STAR", Value=3)]
    WHEEL_OF_FORTUNE_CELL_STAR = 3
  }
  
  /// <summary>
  /// Failure codes for wheel of fortune messages; after the shared first three, 4 and 5 correspond
  /// by name to the arrival operation and to requirement checks.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"WheelOfFortuneError")]
  public enum WheelOfFortuneError
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"WHEEL_OF_FORTUNE_MISSING_DATA", Value=1)]
    WHEEL_OF_FORTUNE_MISSING_DATA = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"WHEEL_OF_FORTUNE_INCORRECT_FUNCTION", Value=2)]
    WHEEL_OF_FORTUNE_INCORRECT_FUNCTION = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"WHEEL_OF_FORTUNE_INCORRECT_ID", Value=3)]
    WHEEL_OF_FORTUNE_INCORRECT_ID = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"WHEEL_OF_FORTUNE_NOT_ARRIVAL", Value=4)]
    WHEEL_OF_FORTUNE_NOT_ARRIVAL = 4,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"WHEEL_OF_FORTUNE_IMPOSSIBLE_REQUIREMENT", Value=5)]
    WHEEL_OF_FORTUNE_IMPOSSIBLE_REQUIREMENT = 5
  }
  
  /// <summary>
  /// Wheel of fortune operations; the three arrival members take 2, 4 and 5 with the spin at 3
  /// between them, so related names are not numbered together.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"WheelOfFortuneFunction")]
  public enum WheelOfFortuneFunction
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"WHEEL_OF_FORTUNE_NONE", Value=1)]
    WHEEL_OF_FORTUNE_NONE = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"WHEEL_OF_FORTUNE_ARRIVAL", Value=2)]
    WHEEL_OF_FORTUNE_ARRIVAL = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"WHEEL_OF_FORTUNE_SPIN_THE_WHEEL", Value=3)]
    WHEEL_OF_FORTUNE_SPIN_THE_WHEEL = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"WHEEL_OF_FORTUNE_BOOST_ARRIVAL", Value=4)]
    WHEEL_OF_FORTUNE_BOOST_ARRIVAL = 4,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"WHEEL_OF_FORTUNE_WATCH_ADS_ARRIVAL", Value=5)]
    WHEEL_OF_FORTUNE_WATCH_ADS_ARRIVAL = 5,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"WHEEL_OF_FORTUNE_LIST", Value=6)]
    WHEEL_OF_FORTUNE_LIST = 6
  }
  
  /// <summary>
  /// Failure codes for zone messages, with ZONE_ALREADY_OPENED at 4 as the highest.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"ZoneError")]
  public enum ZoneError
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"ZONE_MISSING_DATA", Value=1)]
    ZONE_MISSING_DATA = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"ZONE_INCORRECT_FUNCTION", Value=2)]
    ZONE_INCORRECT_FUNCTION = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"ZONE_INCORRECT_ID", Value=3)]
    ZONE_INCORRECT_ID = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"ZONE_ALREADY_OPENED", Value=4)]
    ZONE_ALREADY_OPENED = 4
  }
  
  /// <summary>
  /// Zone operations: buying a level permission at 2, opening at 3 and listing at 4, after
  /// ZONE_NONE at 1.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"ZoneFunction")]
  public enum ZoneFunction
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"ZONE_NONE", Value=1)]
    ZONE_NONE = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"ZONE_BUY_LEVEL_PERMISSION", Value=2)]
    ZONE_BUY_LEVEL_PERMISSION = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"ZONE_OPEN", Value=3)]
    ZONE_OPEN = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"ZONE_LIST", Value=4)]
    ZONE_LIST = 4
  }
}
