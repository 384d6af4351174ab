/*
 * Declares the enumerations that name quest goals, requirement kinds, resource subtypes, shop
 * element kinds, and the operations and error codes of several game features. Each enum is marked
 * as a protobuf-net contract so it can travel inside serialized messages. There are no methods and
 * no shared state. Every member carries an explicit wire number through ProtoEnum, and in every
 * enum here that number equals the C# value, with numbering running from 1 and no gaps. Several
 * features come as a pair of types whose names share a prefix: a Function enum whose values select
 * an operation, and an Error enum whose values report why an operation failed.
 */
using ProtoBuf;

namespace Assets.Entities
{
    /// <summary>
    /// Kinds of goal a quest task can track, numbered 1 to 49. A serialized message carries the
    /// wire number, not the identifier, so renumbering a member changes the meaning of data already
    /// stored or sent. A new member keeps existing data intact only if it takes the next free
    /// number, 50, after AirTempleRestore, which then needs a trailing comma.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"QuestTaskTarget")]
    public enum QuestTaskTarget
    {
        
        /// <summary>
        /// No member is declared for 0, so default(QuestTaskTarget), which is the value of an unset
        /// field or a fresh array slot, names no target. For that value Enum.IsDefined returns
        /// false and ToString gives "0".
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"HaveResource", Value=1)]
        HaveResource = 1,
        
        /// <summary>
        /// QuestTaskTarget and RequirementType are numbered independently. HaveResource and
        /// RESOURCE are both 1, but HaveDecor is 2 while DECORATION is 4, so casting a value from
        /// one type to the other does not keep its meaning.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"HaveDecor", Value=2)]
        HaveDecor = 2,
        
        [global::ProtoBuf.ProtoEnum(Name=@"OpenCharacter", Value=3)]
        OpenCharacter = 3,
        
        [global::ProtoBuf.ProtoEnum(Name=@"BedPlant", Value=4)]
        BedPlant = 4,
        
        [global::ProtoBuf.ProtoEnum(Name=@"BedCollect", Value=5)]
        BedCollect = 5,
        
        [global::ProtoBuf.ProtoEnum(Name=@"PlantBuy", Value=6)]
        PlantBuy = 6,
        
        [global::ProtoBuf.ProtoEnum(Name=@"PlantCollect", Value=7)]
        PlantCollect = 7,
        
        [global::ProtoBuf.ProtoEnum(Name=@"PlantationPlant", Value=8)]
        PlantationPlant = 8,
        
        [global::ProtoBuf.ProtoEnum(Name=@"PlantationCollect", Value=9)]
        PlantationCollect = 9,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ManufactureStartProduce", Value=10)]
        ManufactureStartProduce = 10,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ManufactureCollect", Value=11)]
        ManufactureCollect = 11,
        
        /// <summary>
        /// The temple targets form one contiguous run from 12 to 16, five values, so a range test
        /// from TemplesStudyNewTea to TemplesJoinToCommunity would cover exactly those five.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"TemplesStudyNewTea", Value=12)]
        TemplesStudyNewTea = 12,
        
        [global::ProtoBuf.ProtoEnum(Name=@"TemplesCraftItem", Value=13)]
        TemplesCraftItem = 13,
        
        [global::ProtoBuf.ProtoEnum(Name=@"TemplesEquipmentCraftItem", Value=14)]
        TemplesEquipmentCraftItem = 14,
        
        [global::ProtoBuf.ProtoEnum(Name=@"TemplesCompletedPuzzle", Value=15)]
        TemplesCompletedPuzzle = 15,
        
        [global::ProtoBuf.ProtoEnum(Name=@"TemplesJoinToCommunity", Value=16)]
        TemplesJoinToCommunity = 16,
        
        /// <summary>
        /// AltarOwnerMakesSpecificGift (17) and AltarOwnerMakesSpecificGiftOnSomeSumm (18) are
        /// separate wire values. A check that matches only 17 does not match 18.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"AltarOwnerMakesSpecificGift", Value=17)]
        AltarOwnerMakesSpecificGift = 17,
        
        [global::ProtoBuf.ProtoEnum(Name=@"AltarOwnerMakesSpecificGiftOnSomeSumm", Value=18)]
        AltarOwnerMakesSpecificGiftOnSomeSumm = 18,
        
        [global::ProtoBuf.ProtoEnum(Name=@"AltarOwnerGetGift", Value=19)]
        AltarOwnerGetGift = 19,
        
        [global::ProtoBuf.ProtoEnum(Name=@"AltarFriendMakesSpecificGift", Value=20)]
        AltarFriendMakesSpecificGift = 20,
        
        [global::ProtoBuf.ProtoEnum(Name=@"AltarPlayMiniGame", Value=21)]
        AltarPlayMiniGame = 21,
        
        [global::ProtoBuf.ProtoEnum(Name=@"AltarGetChest", Value=22)]
        AltarGetChest = 22,
        
        [global::ProtoBuf.ProtoEnum(Name=@"AltarOpenChest", Value=23)]
        AltarOpenChest = 23,
        
        [global::ProtoBuf.ProtoEnum(Name=@"FriendRestorePlant", Value=24)]
        FriendRestorePlant = 24,
        
        /// <summary>
        /// The altar targets run from 17 to 23, but AltarFriendMakesAnyGift is 25, placed after
        /// FriendRestorePlant at 24. A numeric range of 17..23 therefore misses it, and a range of
        /// 17..25 would also take in 24.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"AltarFriendMakesAnyGift", Value=25)]
        AltarFriendMakesAnyGift = 25,
        
        [global::ProtoBuf.ProtoEnum(Name=@"GarbageBurn", Value=26)]
        GarbageBurn = 26,
        
        [global::ProtoBuf.ProtoEnum(Name=@"GarbageGatherAsh", Value=27)]
        GarbageGatherAsh = 27,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ZoneOpen", Value=28)]
        ZoneOpen = 28,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ChestOpen", Value=29)]
        ChestOpen = 29,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ShopBuyItem", Value=30)]
        ShopBuyItem = 30,
        
        /// <summary>
        /// ShopBuyItemNotLessSpecifiedPrice (31) is its own value next to ShopBuyItem (30). Code
        /// handling shop purchases must name both if it is to react to either.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"ShopBuyItemNotLessSpecifiedPrice", Value=31)]
        ShopBuyItemNotLessSpecifiedPrice = 31,
        
        [global::ProtoBuf.ProtoEnum(Name=@"RoadsideShopBuyItem", Value=32)]
        RoadsideShopBuyItem = 32,
        
        [global::ProtoBuf.ProtoEnum(Name=@"RoadsideShopToSell", Value=33)]
        RoadsideShopToSell = 33,
        
        [global::ProtoBuf.ProtoEnum(Name=@"RoadsideShopCollectCoinsSomeCount", Value=34)]
        RoadsideShopCollectCoinsSomeCount = 34,
        
        [global::ProtoBuf.ProtoEnum(Name=@"LocationStartResearch", Value=35)]
        LocationStartResearch = 35,
        
        [global::ProtoBuf.ProtoEnum(Name=@"LocationGetSpecificReward", Value=36)]
        LocationGetSpecificReward = 36,
        
        [global::ProtoBuf.ProtoEnum(Name=@"LocationGetSpecificRewardType", Value=37)]
        LocationGetSpecificRewardType = 37,
        
        [global::ProtoBuf.ProtoEnum(Name=@"LocationOpenSpecificLocation", Value=38)]
        LocationOpenSpecificLocation = 38,
        
        [global::ProtoBuf.ProtoEnum(Name=@"OrderComplete", Value=39)]
        OrderComplete = 39,
        
        [global::ProtoBuf.ProtoEnum(Name=@"OrderGetSomeCoins", Value=40)]
        OrderGetSomeCoins = 40,
        
        [global::ProtoBuf.ProtoEnum(Name=@"OrderCompleteSpecificCharacter", Value=41)]
        OrderCompleteSpecificCharacter = 41,
        
        [global::ProtoBuf.ProtoEnum(Name=@"PayResource", Value=42)]
        PayResource = 42,
        
        /// <summary>
        /// The restore targets from PlantationRestore to AirTempleRestore fill 43 to 49, which is
        /// 49 − 43 + 1 = 7 values. A range test over those bounds would take in exactly these
        /// seven.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"PlantationRestore", Value=43)]
        PlantationRestore = 43,
        
        [global::ProtoBuf.ProtoEnum(Name=@"TeaHouseRestore", Value=44)]
        TeaHouseRestore = 44,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ResourceStorageRestore", Value=45)]
        ResourceStorageRestore = 45,
        
        [global::ProtoBuf.ProtoEnum(Name=@"LibraryRestore", Value=46)]
        LibraryRestore = 46,
        
        [global::ProtoBuf.ProtoEnum(Name=@"LaboratoryRestore", Value=47)]
        LaboratoryRestore = 47,
        
        [global::ProtoBuf.ProtoEnum(Name=@"LightTempleRestore", Value=48)]
        LightTempleRestore = 48,
        
        [global::ProtoBuf.ProtoEnum(Name=@"AirTempleRestore", Value=49)]
        AirTempleRestore = 49
    }
  
    /// <summary>
    /// Kinds of thing a requirement can ask for, numbered 1 to 12 in upper snake case. The Name
    /// string in each ProtoEnum attribute repeats its identifier exactly, so the contract names and
    /// the C# names read the same.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"RequirementType")]
    public enum RequirementType
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"RESOURCE", Value=1)]
        RESOURCE = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"CRAFT", Value=2)]
        CRAFT = 2,
        
        [global::ProtoBuf.ProtoEnum(Name=@"TEA_CHIP", Value=3)]
        TEA_CHIP = 3,
        
        [global::ProtoBuf.ProtoEnum(Name=@"DECORATION", Value=4)]
        DECORATION = 4,
        
        [global::ProtoBuf.ProtoEnum(Name=@"LIGHT_TEMPLE_PUZZLE_PIECE", Value=5)]
        LIGHT_TEMPLE_PUZZLE_PIECE = 5,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STELE_HEAD", Value=6)]
        STELE_HEAD = 6,
        
        [global::ProtoBuf.ProtoEnum(Name=@"TARSI_CHEST", Value=7)]
        TARSI_CHEST = 7,
        
        [global::ProtoBuf.ProtoEnum(Name=@"CUSTOMIZE_SET_ELEMENT", Value=8)]
        CUSTOMIZE_SET_ELEMENT = 8,
        
        /// <summary>
        /// CROPS (9), EXPERIENCE (10), POINT (11) and RECRYSTALLS (12) follow the item kinds with
        /// no gap. Adding a kind safely means adding it as 13.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"CROPS", Value=9)]
        CROPS = 9,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EXPERIENCE", Value=10)]
        EXPERIENCE = 10,
        
        [global::ProtoBuf.ProtoEnum(Name=@"POINT", Value=11)]
        POINT = 11,
        
        [global::ProtoBuf.ProtoEnum(Name=@"RECRYSTALLS", Value=12)]
        RECRYSTALLS = 12
    }
  
    /// <summary>
    /// Failure codes for resource storage operations. Code 1 for missing data and code 2 for an
    /// incorrect function follow the same layout as the RoadSideShop, Stall, Stele and TarsiHouse
    /// error enums. SystemInternalError differs, because it puts its incorrect-function code at 6.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ResourceStorageError")]
    public enum ResourceStorageError
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"RESOURCE_STORAGE_MISSING_DATA", Value=1)]
        RESOURCE_STORAGE_MISSING_DATA = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"RESOURCE_STORAGE_INCORRECT_FUNCTION", Value=2)]
        RESOURCE_STORAGE_INCORRECT_FUNCTION = 2,
        
        [global::ProtoBuf.ProtoEnum(Name=@"RESOURCE_STORAGE_INCORRECT_ID", Value=3)]
        RESOURCE_STORAGE_INCORRECT_ID = 3,
        
        [global::ProtoBuf.ProtoEnum(Name=@"RESOURCE_STORAGE_INCORRECT_POSITION", Value=4)]
        RESOURCE_STORAGE_INCORRECT_POSITION = 4,
        
        /// <summary>
        /// The identifier and its Name string both write TOUPGRADE as one word. Anything that
        /// matches on the contract name must use that exact spelling.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"RESOURCE_STORAGE_NOT_ENOUGH_RESOURCES_TOUPGRADE", Value=5)]
        RESOURCE_STORAGE_NOT_ENOUGH_RESOURCES_TOUPGRADE = 5,
        
        [global::ProtoBuf.ProtoEnum(Name=@"RESOURCE_STORAGE_ALREADY_RESTORED", Value=6)]
        RESOURCE_STORAGE_ALREADY_RESTORED = 6
    }
  
    /// <summary>
    /// Operations a resource storage request can select. RESOURCE_STORAGE_NONE is 1, not 0, so an
    /// unset C# field (0) and an explicit none (1) are different values. A comparison against
    /// RESOURCE_STORAGE_NONE will not match an unset field.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ResourceStorageFunction")]
    public enum ResourceStorageFunction
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"RESOURCE_STORAGE_NONE", Value=1)]
        RESOURCE_STORAGE_NONE = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"RESOURCE_STORAGE_RESTORE", Value=2)]
        RESOURCE_STORAGE_RESTORE = 2,
        
        [global::ProtoBuf.ProtoEnum(Name=@"RESOURCE_STORAGE_UPGRADE", Value=3)]
        RESOURCE_STORAGE_UPGRADE = 3,
        
        [global::ProtoBuf.ProtoEnum(Name=@"RESOURCE_STORAGE_MOVE", Value=4)]
        RESOURCE_STORAGE_MOVE = 4,
        
        [global::ProtoBuf.ProtoEnum(Name=@"RESOURCE_STORAGE_BUY_RESOURCE", Value=5)]
        RESOURCE_STORAGE_BUY_RESOURCE = 5,
        
        [global::ProtoBuf.ProtoEnum(Name=@"RESOURCE_STORAGE_NEW", Value=6)]
        RESOURCE_STORAGE_NEW = 6,
        
        /// <summary>
        /// RESOURCE_STORAGE_LIST is 7 here, while the matching ROADSIDE_SHOP_LIST is 11. These
        /// codes only mean something together with their type.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"RESOURCE_STORAGE_LIST", Value=7)]
        RESOURCE_STORAGE_LIST = 7
    }
  
    /// <summary>
    /// There are only two subtypes, Silo at 1 and Barn at 2. Any other number cast to this type,
    /// including 0, lies outside the named set, so a switch over it needs a default branch to cover
    /// such values.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ResourceStorageSubtype")]
    public enum ResourceStorageSubtype
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"Silo", Value=1)]
        Silo = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"Barn", Value=2)]
        Barn = 2
    }
  
    /// <summary>
    /// Subtypes of resource, and the largest enum here, with 73 members numbered 1 to 73. The
    /// members range from broad groups such as MONEY_RESOURCE and CRYSTAL_RESOURCE to single
    /// materials such as COPPER_RESOURCE.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ResourceSubtypes")]
    public enum ResourceSubtypes
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"PLANTERABLE_RESOURCE", Value=1)]
        PLANTERABLE_RESOURCE = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"GATHERABLE_RESOURCE", Value=2)]
        GATHERABLE_RESOURCE = 2,
        
        [global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURED_RESOURCE", Value=3)]
        MANUFACTURED_RESOURCE = 3,
        
        [global::ProtoBuf.ProtoEnum(Name=@"TOOL_RESOURCE", Value=4)]
        TOOL_RESOURCE = 4,
        
        [global::ProtoBuf.ProtoEnum(Name=@"MONEY_RESOURCE", Value=5)]
        MONEY_RESOURCE = 5,
        
        [global::ProtoBuf.ProtoEnum(Name=@"EXPERIENCE_RESOURCE", Value=6)]
        EXPERIENCE_RESOURCE = 6,
        
        [global::ProtoBuf.ProtoEnum(Name=@"CRYSTAL_RESOURCE", Value=7)]
        CRYSTAL_RESOURCE = 7,
        
        /// <summary>
        /// The ELEMENT_OF_ values from 8 to 13 are contiguous, six values.
        /// ELEMENT_OF_PLANT_RESOURCE sits at 35, and the ELEMENT_ corn, wheat, sugar, flour and
        /// hops values sit at 29 to 34. Grouping elements by the range 8..13 would miss all of
        /// those.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"ELEMENT_OF_EARTH_RESOURCE", Value=8)]
        ELEMENT_OF_EARTH_RESOURCE = 8,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ELEMENT_OF_FIRE_RESOURCE", Value=9)]
        ELEMENT_OF_FIRE_RESOURCE = 9,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ELEMENT_OF_LIGHT_RESOURCE", Value=10)]
        ELEMENT_OF_LIGHT_RESOURCE = 10,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ELEMENT_OF_AIR_RESOURCE", Value=11)]
        ELEMENT_OF_AIR_RESOURCE = 11,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ELEMENT_OF_DARK_RESOURCE", Value=12)]
        ELEMENT_OF_DARK_RESOURCE = 12,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ELEMENT_OF_WATER_RESOURCE", Value=13)]
        ELEMENT_OF_WATER_RESOURCE = 13,
        
        [global::ProtoBuf.ProtoEnum(Name=@"TEA_FARM_SCORE_RESOURCE", Value=14)]
        TEA_FARM_SCORE_RESOURCE = 14,
        
        [global::ProtoBuf.ProtoEnum(Name=@"TEA_LEAF_RESOURCE", Value=15)]
        TEA_LEAF_RESOURCE = 15,
        
        [global::ProtoBuf.ProtoEnum(Name=@"KITCHEN_DISH_INGREDIENT", Value=16)]
        KITCHEN_DISH_INGREDIENT = 16,
        
        [global::ProtoBuf.ProtoEnum(Name=@"KITCHEN_DISH", Value=17)]
        KITCHEN_DISH = 17,
        
        [global::ProtoBuf.ProtoEnum(Name=@"MERCHANT_SCORE", Value=18)]
        MERCHANT_SCORE = 18,
        
        /// <summary>
        /// EXPERIENCE_RESOURCE (6), PLAYER_EXPERIENCE_RESOURCE (19), TOCARD_EXPERIENCE_RESOURCE
        /// (20) and BONUS_XP_RESOURCE (21) are four separate wire values. Nothing in the enum links
        /// them, so code that treats them alike must list each one.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"PLAYER_EXPERIENCE_RESOURCE", Value=19)]
        PLAYER_EXPERIENCE_RESOURCE = 19,
        
        [global::ProtoBuf.ProtoEnum(Name=@"TOCARD_EXPERIENCE_RESOURCE", Value=20)]
        TOCARD_EXPERIENCE_RESOURCE = 20,
        
        [global::ProtoBuf.ProtoEnum(Name=@"BONUS_XP_RESOURCE", Value=21)]
        BONUS_XP_RESOURCE = 21,
        
        [global::ProtoBuf.ProtoEnum(Name=@"WHEAT_RESOURCE", Value=22)]
        WHEAT_RESOURCE = 22,
        
        [global::ProtoBuf.ProtoEnum(Name=@"CORN_RESOURCE", Value=23)]
        CORN_RESOURCE = 23,
        
        [global::ProtoBuf.ProtoEnum(Name=@"YEAST_RESOURCE", Value=24)]
        YEAST_RESOURCE = 24,
        
        [global::ProtoBuf.ProtoEnum(Name=@"HOPS_RESOURCE", Value=25)]
        HOPS_RESOURCE = 25,
        
        [global::ProtoBuf.ProtoEnum(Name=@"CALCIUM_RESOURCE", Value=26)]
        CALCIUM_RESOURCE = 26,
        
        [global::ProtoBuf.ProtoEnum(Name=@"WHEAT_SACK_RESOURCE", Value=27)]
        WHEAT_SACK_RESOURCE = 27,
        
        [global::ProtoBuf.ProtoEnum(Name=@"CORN_SACK_RESOURCE", Value=28)]
        CORN_SACK_RESOURCE = 28,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ELEMENT_CORN_RESOURCE", Value=29)]
        ELEMENT_CORN_RESOURCE = 29,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ELEMENT_WHEAT_RESOURCE", Value=30)]
        ELEMENT_WHEAT_RESOURCE = 30,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ELEMENT_SUGAR_RESOURCE", Value=31)]
        ELEMENT_SUGAR_RESOURCE = 31,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ELEMENT_WHEAT_FLOUR_RESOURCE", Value=32)]
        ELEMENT_WHEAT_FLOUR_RESOURCE = 32,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ELEMENT_CORN_FLOUR_RESOURCE", Value=33)]
        ELEMENT_CORN_FLOUR_RESOURCE = 33,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ELEMENT_HOPS_RESOURCE", Value=34)]
        ELEMENT_HOPS_RESOURCE = 34,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ELEMENT_OF_PLANT_RESOURCE", Value=35)]
        ELEMENT_OF_PLANT_RESOURCE = 35,
        
        [global::ProtoBuf.ProtoEnum(Name=@"WATER_SOURCE_RESOURCE", Value=36)]
        WATER_SOURCE_RESOURCE = 36,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SCORE_RESOURCE", Value=37)]
        SCORE_RESOURCE = 37,
        
        [global::ProtoBuf.ProtoEnum(Name=@"HEAVY_GENESIS_RESOURCE", Value=38)]
        HEAVY_GENESIS_RESOURCE = 38,
        
        [global::ProtoBuf.ProtoEnum(Name=@"LIGHT_GENESIS_RESOURCE", Value=39)]
        LIGHT_GENESIS_RESOURCE = 39,
        
        [global::ProtoBuf.ProtoEnum(Name=@"VIGOUR_RESOURCE", Value=40)]
        VIGOUR_RESOURCE = 40,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ENERGY_RESOURCE", Value=41)]
        ENERGY_RESOURCE = 41,
        
        [global::ProtoBuf.ProtoEnum(Name=@"RESOURCE_PREFABS_RESOURCE", Value=42)]
        RESOURCE_PREFABS_RESOURCE = 42,
        
        [global::ProtoBuf.ProtoEnum(Name=@"COOKING_DISH_UNDEFINED_RESOURCE", Value=43)]
        COOKING_DISH_UNDEFINED_RESOURCE = 43,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SPECIAL_ITEM_RESOURCE", Value=44)]
        SPECIAL_ITEM_RESOURCE = 44,
        
        /// <summary>
        /// CHESTS_RESOURCE at 45 is followed by the specific chest kinds from 46 to 50. The enum
        /// records no parent relation between the general value and the specific ones.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"CHESTS_RESOURCE", Value=45)]
        CHESTS_RESOURCE = 45,
        
        [global::ProtoBuf.ProtoEnum(Name=@"CHEST_WOOD_RESOURCE", Value=46)]
        CHEST_WOOD_RESOURCE = 46,
        
        [global::ProtoBuf.ProtoEnum(Name=@"CHEST_MINERAL_RESOURCE", Value=47)]
        CHEST_MINERAL_RESOURCE = 47,
        
        [global::ProtoBuf.ProtoEnum(Name=@"CHEST_MINERAL_HALL_RESOURCE", Value=48)]
        CHEST_MINERAL_HALL_RESOURCE = 48,
        
        [global::ProtoBuf.ProtoEnum(Name=@"CHEST_WOOD_HALL_RESOURCE", Value=49)]
        CHEST_WOOD_HALL_RESOURCE = 49,
        
        [global::ProtoBuf.ProtoEnum(Name=@"CHEST_STONE_RESOURCE", Value=50)]
        CHEST_STONE_RESOURCE = 50,
        
        [global::ProtoBuf.ProtoEnum(Name=@"MAIN_RESOURCE", Value=51)]
        MAIN_RESOURCE = 51,
        
        [global::ProtoBuf.ProtoEnum(Name=@"TEA_TYPE_RESOURCE", Value=52)]
        TEA_TYPE_RESOURCE = 52,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SEED_RESOURCE", Value=53)]
        SEED_RESOURCE = 53,
        
        [global::ProtoBuf.ProtoEnum(Name=@"FUEL_RESOURCE", Value=54)]
        FUEL_RESOURCE = 54,
        
        [global::ProtoBuf.ProtoEnum(Name=@"COPPER_RESOURCE", Value=55)]
        COPPER_RESOURCE = 55,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ZINC_RESOURCE", Value=56)]
        ZINC_RESOURCE = 56,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ALUMINIUM_RESOURCE", Value=57)]
        ALUMINIUM_RESOURCE = 57,
        
        [global::ProtoBuf.ProtoEnum(Name=@"COBALT_RESOURCE", Value=58)]
        COBALT_RESOURCE = 58,
        
        [global::ProtoBuf.ProtoEnum(Name=@"MAGNESIUM_RESOURCE", Value=59)]
        MAGNESIUM_RESOURCE = 59,
        
        [global::ProtoBuf.ProtoEnum(Name=@"VALENCIUM_RESOURCE", Value=60)]
        VALENCIUM_RESOURCE = 60,
        
        [global::ProtoBuf.ProtoEnum(Name=@"KEYS_RESOURCE", Value=61)]
        KEYS_RESOURCE = 61,
        
        [global::ProtoBuf.ProtoEnum(Name=@"INGOT_RESOURCE", Value=62)]
        INGOT_RESOURCE = 62,
        
        [global::ProtoBuf.ProtoEnum(Name=@"PETSTEPS_RESOURCE", Value=63)]
        PETSTEPS_RESOURCE = 63,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SAND_RESOURCE", Value=64)]
        SAND_RESOURCE = 64,
        
        [global::ProtoBuf.ProtoEnum(Name=@"CHIPS_RESOURCE", Value=65)]
        CHIPS_RESOURCE = 65,
        
        [global::ProtoBuf.ProtoEnum(Name=@"GOLEM_RESOURCE", Value=66)]
        GOLEM_RESOURCE = 66,
        
        [global::ProtoBuf.ProtoEnum(Name=@"DUST_RESOURCE", Value=67)]
        DUST_RESOURCE = 67,
        
        [global::ProtoBuf.ProtoEnum(Name=@"HEART_PART_RESOURCE", Value=68)]
        HEART_PART_RESOURCE = 68,
        
        [global::ProtoBuf.ProtoEnum(Name=@"WOOD_SIMPLE_RESOURCE", Value=69)]
        WOOD_SIMPLE_RESOURCE = 69,
        
        [global::ProtoBuf.ProtoEnum(Name=@"METAL_SIMPLE_RESOURCE", Value=70)]
        METAL_SIMPLE_RESOURCE = 70,
        
        [global::ProtoBuf.ProtoEnum(Name=@"FABRIC_SIMPLE_RESOURCE", Value=71)]
        FABRIC_SIMPLE_RESOURCE = 71,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STONE_SIMPLE_RESOURCE", Value=72)]
        STONE_SIMPLE_RESOURCE = 72,
        
        /// <summary>
        /// EMPTY_RESOURCE is 73, the highest number, not 0. An unset field still reads 0, which is
        /// neither EMPTY_RESOURCE nor any other member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"EMPTY_RESOURCE", Value=73)]
        EMPTY_RESOURCE = 73
    }
  
    /// <summary>
    /// The type name capitalises Side, while RoadsideShopCellState and the Roadside quest targets
    /// do not. Each ProtoContract Name repeats its type's spelling exactly, so a lookup by contract
    /// name must keep that case.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"RoadSideShopError")]
    public enum RoadSideShopError
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"ROADSIDE_SHOP_MISSING_DATA", Value=1)]
        ROADSIDE_SHOP_MISSING_DATA = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ROADSIDE_SHOP_INCORRECT_FUNCTION", Value=2)]
        ROADSIDE_SHOP_INCORRECT_FUNCTION = 2,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ROADSIDE_SHOP_INCORRECT_CELL_ID", Value=3)]
        ROADSIDE_SHOP_INCORRECT_CELL_ID = 3,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ROADSIDE_SHOP_INCORRECT_FRIEND_ID", Value=4)]
        ROADSIDE_SHOP_INCORRECT_FRIEND_ID = 4,
        
        /// <summary>
        /// IMPOSSIBLE_REQUIREMENT is 5 here but 4 in StallError and SteleError. The same meaning
        /// has different numbers across these enums, so values should only be compared within one
        /// type.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"ROADSIDE_SHOP_IMPOSSIBLE_REQUIREMENT", Value=5)]
        ROADSIDE_SHOP_IMPOSSIBLE_REQUIREMENT = 5
    }
  
    /// <summary>
    /// Operations on the roadside shop, numbered 1 to 11, with ROADSIDE_SHOP_NONE at 1 like the
    /// NONE member of every other Function enum here.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"RoadSideShopFunction")]
    public enum RoadSideShopFunction
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"ROADSIDE_SHOP_NONE", Value=1)]
        ROADSIDE_SHOP_NONE = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ROADSIDE_SHOP_TO_SELL", Value=2)]
        ROADSIDE_SHOP_TO_SELL = 2,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ROADSIDE_SHOP_CANCEL_SELL", Value=3)]
        ROADSIDE_SHOP_CANCEL_SELL = 3,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ROADSIDE_SHOP_COLLECT_COINS", Value=4)]
        ROADSIDE_SHOP_COLLECT_COINS = 4,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ROADSIDE_SHOP_BUY_CELL", Value=5)]
        ROADSIDE_SHOP_BUY_CELL = 5,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ROADSIDE_SHOP_BUY_ITEM", Value=6)]
        ROADSIDE_SHOP_BUY_ITEM = 6,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ROADSIDE_SHOP_ADVERTISED_CELL", Value=7)]
        ROADSIDE_SHOP_ADVERTISED_CELL = 7,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ROADSIDE_SHOP_ADVERTISING_ACCELERATE", Value=8)]
        ROADSIDE_SHOP_ADVERTISING_ACCELERATE = 8,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ROADSIDE_SHOP_HAS_BEEN_BOUGHT", Value=9)]
        ROADSIDE_SHOP_HAS_BEEN_BOUGHT = 9,
        
        /// <summary>
        /// ROADSIDE_SHOP_BUY_ITEM_OF_BOT (10) is separate from ROADSIDE_SHOP_BUY_ITEM (6). A
        /// handler keyed on 6 does not receive 10.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"ROADSIDE_SHOP_BUY_ITEM_OF_BOT", Value=10)]
        ROADSIDE_SHOP_BUY_ITEM_OF_BOT = 10,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ROADSIDE_SHOP_LIST", Value=11)]
        ROADSIDE_SHOP_LIST = 11
    }
  
    /// <summary>
    /// States of one shop cell. EMPTY is 1, not 0, so a default-initialised state field is not
    /// EMPTY. Code that needs a new cell to count as empty has to store 1 explicitly.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"RoadsideShopCellState")]
    public enum RoadsideShopCellState
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"EMPTY", Value=1)]
        EMPTY = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"FULL", Value=2)]
        FULL = 2,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SOLD", Value=3)]
        SOLD = 3,
        
        [global::ProtoBuf.ProtoEnum(Name=@"RESERVED", Value=4)]
        RESERVED = 4
    }
  
    /// <summary>
    /// Kinds of shop element, numbered 1 to 6, each with a _SHOP_ELEMENT suffix. Each contract Name
    /// matches its identifier letter for letter, including YARD_SCENARY_SHOP_ELEMENT.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ShopElementSubtype")]
    public enum ShopElementSubtype
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"BED_SHOP_ELEMENT", Value=1)]
        BED_SHOP_ELEMENT = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"PLANT_SHOP_ELEMENT", Value=2)]
        PLANT_SHOP_ELEMENT = 2,
        
        [global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_SHOP_ELEMENT", Value=3)]
        MANUFACTURE_SHOP_ELEMENT = 3,
        
        [global::ProtoBuf.ProtoEnum(Name=@"DECORATION_SHOP_ELEMENT", Value=4)]
        DECORATION_SHOP_ELEMENT = 4,
        
        [global::ProtoBuf.ProtoEnum(Name=@"ENVIRONMENT_SHOP_ELEMENT", Value=5)]
        ENVIRONMENT_SHOP_ELEMENT = 5,
        
        [global::ProtoBuf.ProtoEnum(Name=@"YARD_SCENARY_SHOP_ELEMENT", Value=6)]
        YARD_SCENARY_SHOP_ELEMENT = 6
    }
  
    /// <summary>
    /// Four failure codes for stall operations. Codes 1 to 3 match the TarsiHouseError layout, and
    /// IMPOSSIBLE_REQUIREMENT takes 4.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"StallError")]
    public enum StallError
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"STALL_MISSING_DATA", Value=1)]
        STALL_MISSING_DATA = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STALL_INCORRECT_FUNCTION", Value=2)]
        STALL_INCORRECT_FUNCTION = 2,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STALL_INCORRECT_ID", Value=3)]
        STALL_INCORRECT_ID = 3,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STALL_IMPOSSIBLE_REQUIREMENT", Value=4)]
        STALL_IMPOSSIBLE_REQUIREMENT = 4
    }
  
    /// <summary>
    /// Operations on a stall, numbered 1 to 13, the longest Function enum here. The restore steps
    /// START (2), ACCELERATE (3) and COMPLETE (4) have consecutive numbers, but the enum only names
    /// the steps and does not enforce any order between them.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"StallFunction")]
    public enum StallFunction
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"STALL_NONE", Value=1)]
        STALL_NONE = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STALL_START_RESTORE", Value=2)]
        STALL_START_RESTORE = 2,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STALL_ACCELERATE_RESTORE", Value=3)]
        STALL_ACCELERATE_RESTORE = 3,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STALL_COMPLETE_RESTORE", Value=4)]
        STALL_COMPLETE_RESTORE = 4,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STALL_SEND_THANK_LETTER", Value=5)]
        STALL_SEND_THANK_LETTER = 5,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STALL_LOAD_SLOT", Value=6)]
        STALL_LOAD_SLOT = 6,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STALL_INCREASE_DEPATURE_TIME", Value=7)]
        STALL_INCREASE_DEPATURE_TIME = 7,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STALL_SEND_MERCHANT", Value=8)]
        STALL_SEND_MERCHANT = 8,
        
        /// <summary>
        /// STALL_CALL_HELP (9), STALL_SEND_HELP (10) and STALL_PROVIDE_HELP (13) are three distinct
        /// operations. They are not contiguous, so a range of 9..10 misses PROVIDE_HELP.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"STALL_CALL_HELP", Value=9)]
        STALL_CALL_HELP = 9,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STALL_SEND_HELP", Value=10)]
        STALL_SEND_HELP = 10,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STALL_SUMMON_MERCHANT_NOW", Value=11)]
        STALL_SUMMON_MERCHANT_NOW = 11,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STALL_FETCH_ORDER", Value=12)]
        STALL_FETCH_ORDER = 12,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STALL_PROVIDE_HELP", Value=13)]
        STALL_PROVIDE_HELP = 13
    }
  
    /// <summary>
    /// Failure codes for stele operations. STELE_INCORRECT_LEVEL at 3 takes the slot that
    /// ResourceStorageError, StallError and TarsiHouseError use for an incorrect id, and that
    /// RoadSideShopError uses for an incorrect cell id. Code 3 therefore means something different
    /// in each type.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"SteleError")]
    public enum SteleError
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"STELE_MISSING_DATA", Value=1)]
        STELE_MISSING_DATA = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STELE_INCORRECT_FUNCTION", Value=2)]
        STELE_INCORRECT_FUNCTION = 2,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STELE_INCORRECT_LEVEL", Value=3)]
        STELE_INCORRECT_LEVEL = 3,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STELE_IMPOSSIBLE_REQUIREMENT", Value=4)]
        STELE_IMPOSSIBLE_REQUIREMENT = 4
    }
  
    /// <summary>
    /// Operations on a stele, numbered 1 to 11. Values 5 to 10 all act on a stele head, written
    /// STELEHEAD in the names, with set at 5 and unset at 6 as a pair.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"SteleFunction")]
    public enum SteleFunction
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"STELE_NONE", Value=1)]
        STELE_NONE = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STELE_RESTORE", Value=2)]
        STELE_RESTORE = 2,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STELE_INFO", Value=3)]
        STELE_INFO = 3,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STELE_UPGRADE", Value=4)]
        STELE_UPGRADE = 4,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STELE_STELEHEAD_SET", Value=5)]
        STELE_STELEHEAD_SET = 5,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STELE_STELEHEAD_UNSET", Value=6)]
        STELE_STELEHEAD_UNSET = 6,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STELE_STELEHEAD_UPGRADE", Value=7)]
        STELE_STELEHEAD_UPGRADE = 7,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STELE_STELEHEAD_ACTIVATE", Value=8)]
        STELE_STELEHEAD_ACTIVATE = 8,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STELE_STELEHEAD_DESTROY", Value=9)]
        STELE_STELEHEAD_DESTROY = 9,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STELE_STELEHEAD_PUT_ELEMENT", Value=10)]
        STELE_STELEHEAD_PUT_ELEMENT = 10,
        
        [global::ProtoBuf.ProtoEnum(Name=@"STELE_ANOTHER_STELE_TOUCH", Value=11)]
        STELE_ANOTHER_STELE_TOUCH = 11
    }
  
    /// <summary>
    /// Platform-level failures. Unlike the feature error enums, SYSTEM_INCORRECT_FUNCTION is 6
    /// rather than 2, and codes 2, 3 and 4 all concern purchases.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"SystemInternalError")]
    public enum SystemInternalError
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_MISSING_DATA", Value=1)]
        SYSTEM_MISSING_DATA = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_PURCHASE_FAILED", Value=2)]
        SYSTEM_PURCHASE_FAILED = 2,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_PURCHASE_INCORRECT_DATA", Value=3)]
        SYSTEM_PURCHASE_INCORRECT_DATA = 3,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_PURCHASE_TRANSACTION_NOT_FOUND", Value=4)]
        SYSTEM_PURCHASE_TRANSACTION_NOT_FOUND = 4,
        
        /// <summary>
        /// Error 5 pairs by name with SYSTEM_REGISTER_IOS_GLOBAL_PUSH_NOTIFICATION, which is 4 in
        /// SystemInternalFunction. Because the numbers differ, an error value cannot be turned into
        /// the function it reports on by arithmetic or by a cast.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_REGISTER_IOS_GLOBAL_PUSH_NOTIFICATION_FAILED", Value=5)]
        SYSTEM_REGISTER_IOS_GLOBAL_PUSH_NOTIFICATION_FAILED = 5,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_INCORRECT_FUNCTION", Value=6)]
        SYSTEM_INCORRECT_FUNCTION = 6,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_IAP_SPECIAL_OFFER_NOT_FOUND", Value=7)]
        SYSTEM_IAP_SPECIAL_OFFER_NOT_FOUND = 7,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_UI_UNKNOWN_ERROR", Value=8)]
        SYSTEM_UI_UNKNOWN_ERROR = 8
    }
  
    /// <summary>
    /// Five system-level operations. SYSTEM_COMPLETE_PURCHASE (2) and SYSTEM_CLOSE_PURCHASE (3) are
    /// consecutive, but their numbers do not line up with the purchase codes in
    /// SystemInternalError.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"SystemInternalFunction")]
    public enum SystemInternalFunction
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_NONE", Value=1)]
        SYSTEM_NONE = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_COMPLETE_PURCHASE", Value=2)]
        SYSTEM_COMPLETE_PURCHASE = 2,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_CLOSE_PURCHASE", Value=3)]
        SYSTEM_CLOSE_PURCHASE = 3,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_REGISTER_IOS_GLOBAL_PUSH_NOTIFICATION", Value=4)]
        SYSTEM_REGISTER_IOS_GLOBAL_PUSH_NOTIFICATION = 4,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_ALERT", Value=5)]
        SYSTEM_ALERT = 5
    }
  
    /// <summary>
    /// Two platforms, iOS at 1 and Android at 2. Zero or any other number is outside the named set.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"SystemInternalPlatform")]
    public enum SystemInternalPlatform
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_IOS", Value=1)]
        SYSTEM_IOS = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_ANDROID", Value=2)]
        SYSTEM_ANDROID = 2
    }
  
    /// <summary>
    /// The two confirmation states are plain sequential numbers, not flags, and no enum here
    /// carries a Flags attribute. Combining PAID and FINISHED with bitwise OR gives 1 | 2 = 3,
    /// which names nothing.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"SystemInternalPurchaseConfirmationState")]
    public enum SystemInternalPurchaseConfirmationState
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_PURCHASE_CONFIRMATION_PAID", Value=1)]
        SYSTEM_PURCHASE_CONFIRMATION_PAID = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_PURCHASE_CONFIRMATION_FINISHED", Value=2)]
        SYSTEM_PURCHASE_CONFIRMATION_FINISHED = 2
    }
  
    /// <summary>
    /// Four transaction outcomes. Only FAILED names a failure, yet DEFERRED (3) and RESTORED (4)
    /// are separate outcomes that a check for PURCHASED (1) alone would not match.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"SystemInternalPurchaseState")]
    public enum SystemInternalPurchaseState
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_TRANSACTION_PURCHASED", Value=1)]
        SYSTEM_TRANSACTION_PURCHASED = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_TRANSACTION_FAILED", Value=2)]
        SYSTEM_TRANSACTION_FAILED = 2,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_TRANSACTION_DEFERRED", Value=3)]
        SYSTEM_TRANSACTION_DEFERRED = 3,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_TRANSACTION_RESTORED", Value=4)]
        SYSTEM_TRANSACTION_RESTORED = 4
    }
  
    /// <summary>
    /// Kinds of purchase, numbered 1 to 4: currency, novice pack, common offer and special offer.
    /// The type is separate from SystemInternalPurchaseState, so a subtype value says nothing about
    /// the transaction outcome.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"SystemInternalPurchaseSubtype")]
    public enum SystemInternalPurchaseSubtype
    {
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_PURCHASE_SUBTYPE_CURRENCY", Value=1)]
        SYSTEM_PURCHASE_SUBTYPE_CURRENCY = 1,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_PURCHASE_SUBTYPE_NOVICE_PACK", Value=2)]
        SYSTEM_PURCHASE_SUBTYPE_NOVICE_PACK = 2,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_PURCHASE_SUBTYPE_COMMON_OFFER", Value=3)]
        SYSTEM_PURCHASE_SUBTYPE_COMMON_OFFER = 3,
        
        [global::ProtoBuf.ProtoEnum(Name=@"SYSTEM_PURCHASE_SUBTYPE_SPECIAL_OFFER", Value=4)]
        SYSTEM_PURCHASE_SUBTYPE_SPECIAL_OFFER = 4
    }
      
    /// <summary>
    /// Only three codes: 1 for missing data, 2 for an incorrect function and 3 for an incorrect id.
    /// These carry the same meanings and numbers as the first three codes of ResourceStorageError
    /// and StallError.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"TarsiHouseError")]
    public enum TarsiHouseError
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"TARSI_HOUSE_MISSING_DATA", Value=1)]
        TARSI_HOUSE_MISSING_DATA = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"TARSI_HOUSE_INCORRECT_FUNCTION", Value=2)]
        TARSI_HOUSE_INCORRECT_FUNCTION = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"TARSI_HOUSE_INCORRECT_ID", Value=3)]
        TARSI_HOUSE_INCORRECT_ID = 3
    }
  
}
