/*
 * Holds the game's whole configuration as one protobuf-net message. Each definition sits under a
 * fixed tag from 1 to 56, either as one nested message or as a list of them. On read, protobuf-net
 * matches each incoming tag to a member and fills it. On write, it walks the members by tag. A new
 * instance starts with every list empty and every single member null, so it holds no definitions
 * until a caller or a read fills them. The extension object at the end keeps fields whose tags
 * this class does not declare.
 */
using System;
using System.Collections.Generic;
using ProtoBuf; using System.ComponentModel;

/// <summary>
/// PROTO
/// </summary>
namespace Assets.Entities
{
    /// <summary>
    /// Serializable also opens the class to .NET runtime serialization. ProtoContract lets
    /// protobuf-net map it, and its Name only labels the message in schemas, because the binary
    /// form carries tag numbers, never names.
    /// </summary>
    [System.Serializable()]
    [global::ProtoBuf.ProtoContract(Name=@"AdminData_Proto")]
    public class AdminData_Proto : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net calls this constructor to create the instance before it fills members from
        /// the stream. The field initializers run here too, so a freshly read object has empty
        /// lists, not null ones, for tags absent from the data.
        /// </summary>
        public AdminData_Proto() {}
        
        /// <summary>
        /// This is a repeated field under tag 1. Starting from an empty list lets readers loop
        /// without a null check. An empty list writes nothing, so "empty" and "absent" read back
        /// the same. protobuf-net appends decoded items to the list it finds, so reading into an
        /// instance that already holds items adds to them instead of replacing them.
        /// </summary>
        private System.Collections.Generic.List<AchievementType_Proto> _AchievementTypes = new System.Collections.Generic.List<AchievementType_Proto>();
        /// <summary>
        /// DataFormat.Default on a message type writes each list element as its own length-prefixed
        /// nested message, repeated under the same tag 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"AchievementTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<AchievementType_Proto> AchievementTypes
        {
            get { return _AchievementTypes; }
            // Assigning swaps the list object itself, so code still holding the old list reference
            // no longer sees what gets serialized.
            set { _AchievementTypes = value; }
        }

        /// <summary>
        /// This member has no initializer, so it stays null until a caller assigns it or a read
        /// supplies tag 2. Protobuf has no encoding for null, so there is nothing to write while it
        /// is null.
        /// </summary>
        private AchievementRoomType_Proto _AchievementRoomType;
        /// <summary>
        /// IsRequired makes the serializer write this member even when it would otherwise count as
        /// a default. Tag 2 must never be renumbered or reused, because stored or sent data is
        /// matched to members by this number alone.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"AchievementRoomType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public AchievementRoomType_Proto AchievementRoomType
        {
            get { return _AchievementRoomType; }
            set { _AchievementRoomType = value; }
        }

        /// <summary>
        /// The temple message from the other file is nested whole inside this tag 3 payload. Its
        /// own tags 1 to 12 live inside that payload and cannot clash with this class's tags.
        /// </summary>
        private AirTempleType_Proto _AirTempleType;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"AirTempleType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public AirTempleType_Proto AirTempleType
        {
            get { return _AirTempleType; }
            set { _AirTempleType = value; }
        }

        private AltarType_Proto _AltarType;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"AltarType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public AltarType_Proto AltarType
        {
            get { return _AltarType; }
            set { _AltarType = value; }
        }

        /// <summary>
        /// BedTypes follows the same list pattern under tag 5: empty by default, and appended to on
        /// read.
        /// </summary>
        private System.Collections.Generic.List<BedType_Proto> _BedTypes = new System.Collections.Generic.List<BedType_Proto>();
        [global::ProtoBuf.ProtoMember(5, Name=@"BedTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<BedType_Proto> BedTypes
        {
            get { return _BedTypes; }
            set { _BedTypes = value; }
        }

        /// <summary>
        /// This is an optional nested message. The explicit null initializer matches
        /// DefaultValue(null), so an instance read without tag 6 keeps null, and any code using
        /// BotData must handle that.
        /// </summary>
        private BotAdminData_Proto _BotData = null;
        /// <summary>
        /// IsRequired = false together with the null default means nothing is written for tag 6
        /// while BotData is null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"BotData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public BotAdminData_Proto BotData
        {
            get { return _BotData; }
            set { _BotData = value; }
        }

        /// <summary>
        /// BuyCurrencies and BuyCoins are separate lists under tags 7 and 8. Nothing in this class
        /// ties their entries together, so any pairing is up to the code that reads them.
        /// </summary>
        private System.Collections.Generic.List<BuyCurrency_Proto> _BuyCurrencies = new System.Collections.Generic.List<BuyCurrency_Proto>();
        [global::ProtoBuf.ProtoMember(7, Name=@"BuyCurrencies", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<BuyCurrency_Proto> BuyCurrencies
        {
            get { return _BuyCurrencies; }
            set { _BuyCurrencies = value; }
        }
	
        private System.Collections.Generic.List<BuyCoin_Proto> _BuyCoins = new System.Collections.Generic.List<BuyCoin_Proto>();
        [global::ProtoBuf.ProtoMember(8, Name=@"BuyCoins", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<BuyCoin_Proto> BuyCoins
        {
            get { return _BuyCoins; }
            set { _BuyCoins = value; }
        }

        /// <summary>
        /// CeremonyType uses the same optional pattern as BotData under tag 9: it stays null when
        /// tag 9 is missing from the data.
        /// </summary>
        private CeremonyType_Proto _CeremonyType = null;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"CeremonyType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public CeremonyType_Proto CeremonyType
        {
            get { return _CeremonyType; }
            set { _CeremonyType = value; }
        }

        /// <summary>
        /// CharacterTypes (tag 10) and ChestTypes (tag 11) are plain repeated lists. Their entries
        /// come back in the order they were written.
        /// </summary>
        private System.Collections.Generic.List<CharacterType_Proto> _CharacterTypes = new System.Collections.Generic.List<CharacterType_Proto>();
        [global::ProtoBuf.ProtoMember(10, Name=@"CharacterTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<CharacterType_Proto> CharacterTypes
        {
            get { return _CharacterTypes; }
            set { _CharacterTypes = value; }
        }

        private System.Collections.Generic.List<ChestType_Proto> _ChestTypes = new System.Collections.Generic.List<ChestType_Proto>();
        [global::ProtoBuf.ProtoMember(11, Name=@"ChestTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<ChestType_Proto> ChestTypes
        {
            get { return _ChestTypes; }
            set { _ChestTypes = value; }
        }

        /// <summary>
        /// The element type comes from Assets.Common, not this namespace. Pairs are stored as
        /// repeated nested messages, so duplicate string keys are kept side by side in order rather
        /// than merged. Any lookup built from them must choose which duplicate wins.
        /// </summary>
        private System.Collections.Generic.List<Assets.Common.PairStringInt_Proto> _CommunityIconTextureIds = new System.Collections.Generic.List<Assets.Common.PairStringInt_Proto>();
        [global::ProtoBuf.ProtoMember(12, Name=@"CommunityIconTextureIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<Assets.Common.PairStringInt_Proto> CommunityIconTextureIds
        {
            get { return _CommunityIconTextureIds; }
            set { _CommunityIconTextureIds = value; }
        }

        private System.Collections.Generic.List<CraftType_Proto> _CraftTypes = new System.Collections.Generic.List<CraftType_Proto>();
        [global::ProtoBuf.ProtoMember(13, Name=@"CraftTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<CraftType_Proto> CraftTypes
        {
            get { return _CraftTypes; }
            set { _CraftTypes = value; }
        }

        /// <summary>
        /// CustomizeManagerType is the third optional single member, alongside BotData and
        /// CeremonyType. It is null whenever tag 14 is absent.
        /// </summary>
        private CustomizeManagerType_Proto _CustomizeManagerType = null;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"CustomizeManagerType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public CustomizeManagerType_Proto CustomizeManagerType
        {
            get { return _CustomizeManagerType; }
            set { _CustomizeManagerType = value; }
        }

        private System.Collections.Generic.List<DecorationType_Proto> _DecorationTypes = new System.Collections.Generic.List<DecorationType_Proto>();
        [global::ProtoBuf.ProtoMember(15, Name=@"DecorationTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<DecorationType_Proto> DecorationTypes
        {
            get { return _DecorationTypes; }
            set { _DecorationTypes = value; }
        }

        /// <summary>
        /// GameConstants is one required nested message under tag 16, not a list. Like the other
        /// required members without an initializer, it is null on a fresh instance until it is
        /// assigned or read.
        /// </summary>
        private GameConstant_Proto _GameConstants;
        [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"GameConstants", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public GameConstant_Proto GameConstants
        {
            get { return _GameConstants; }
            set { _GameConstants = value; }
        }
	
        /// <summary>
        /// GarbageTypes is a repeated list under tag 17, with the usual empty default and
        /// append-on-read behaviour.
        /// </summary>
        private System.Collections.Generic.List<GarbageType_Proto> _GarbageTypes = new System.Collections.Generic.List<GarbageType_Proto>();
        [global::ProtoBuf.ProtoMember(17, Name=@"GarbageTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<GarbageType_Proto> GarbageTypes
        {
            get { return _GarbageTypes; }
            set { _GarbageTypes = value; }
        }
	
        /// <summary>
        /// KinoRoomType is a required single member under tag 18. It stays null until filled, as
        /// with AchievementRoomType.
        /// </summary>
        private KinoRoomType_Proto _KinoRoomType;
        [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"KinoRoomType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public KinoRoomType_Proto KinoRoomType
        {
            get { return _KinoRoomType; }
            set { _KinoRoomType = value; }
        }

        /// <summary>
        /// Kitchen data is spread over tags 19 to 22: one KitchenType plus bonus-quest, recipe and
        /// stage lists. This class keeps them as independent members and does not check that they
        /// match each other.
        /// </summary>
        private System.Collections.Generic.List<KitchenBonusQuestType_Proto> _KitchenBonusQuestTypes = new System.Collections.Generic.List<KitchenBonusQuestType_Proto>();
        [global::ProtoBuf.ProtoMember(19, Name=@"KitchenBonusQuestTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<KitchenBonusQuestType_Proto> KitchenBonusQuestTypes
        {
            get { return _KitchenBonusQuestTypes; }
            set { _KitchenBonusQuestTypes = value; }
        }

        private KitchenType_Proto _KitchenType;
        [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"KitchenType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public KitchenType_Proto KitchenType
        {
            get { return _KitchenType; }
            set { _KitchenType = value; }
        }

        private System.Collections.Generic.List<KitchenRecipeType_Proto> _KitchenRecipeTypes = new System.Collections.Generic.List<KitchenRecipeType_Proto>();
        [global::ProtoBuf.ProtoMember(21, Name=@"KitchenRecipeTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<KitchenRecipeType_Proto> KitchenRecipeTypes
        {
            get { return _KitchenRecipeTypes; }
            set { _KitchenRecipeTypes = value; }
        }
	
        private System.Collections.Generic.List<KitchenStageType_Proto> _KitchenStageTypes = new System.Collections.Generic.List<KitchenStageType_Proto>();
        [global::ProtoBuf.ProtoMember(22, Name=@"KitchenStageTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<KitchenStageType_Proto> KitchenStageTypes
        {
            get { return _KitchenStageTypes; }
            set { _KitchenStageTypes = value; }
        }
	
        /// <summary>
        /// Tags 23 to 26 are four required single members in a row. Each is a separate nested
        /// message, and each is null until assigned.
        /// </summary>
        private LaboratoryType_Proto _LaboratoryType;
        [global::ProtoBuf.ProtoMember(23, IsRequired = true, Name=@"LaboratoryType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public LaboratoryType_Proto LaboratoryType
        {
            get { return _LaboratoryType; }
            set { _LaboratoryType = value; }
        }

        private LeaderboardType_Proto _LeaderboardType;
        [global::ProtoBuf.ProtoMember(24, IsRequired = true, Name=@"LeaderboardType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public LeaderboardType_Proto LeaderboardType
        {
            get { return _LeaderboardType; }
            set { _LeaderboardType = value; }
        }

        private LibraryType_Proto _LibraryType;
        [global::ProtoBuf.ProtoMember(25, IsRequired = true, Name=@"LibraryType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public LibraryType_Proto LibraryType
        {
            get { return _LibraryType; }
            set { _LibraryType = value; }
        }

        private LightTempleType_Proto _LightTempleType;
        [global::ProtoBuf.ProtoMember(26, IsRequired = true, Name=@"LightTempleType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public LightTempleType_Proto LightTempleType
        {
            get { return _LightTempleType; }
            set { _LightTempleType = value; }
        }

        /// <summary>
        /// Puzzle types and puzzle piece types are two flat lists under tags 27 and 28, not pieces
        /// nested inside puzzles. This class does not link one to the other.
        /// </summary>
        private System.Collections.Generic.List<LightTemplePuzzleType_Proto> _LightTemplePuzzleTypes = new System.Collections.Generic.List<LightTemplePuzzleType_Proto>();
        [global::ProtoBuf.ProtoMember(27, Name=@"LightTemplePuzzleTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<LightTemplePuzzleType_Proto> LightTemplePuzzleTypes
        {
            get { return _LightTemplePuzzleTypes; }
            set { _LightTemplePuzzleTypes = value; }
        }
	
        private System.Collections.Generic.List<LightTemplePuzzlePieceType_Proto> _LightTemplePuzzlePieceTypes = new System.Collections.Generic.List<LightTemplePuzzlePieceType_Proto>();
        [global::ProtoBuf.ProtoMember(28, Name=@"LightTemplePuzzlePieceTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<LightTemplePuzzlePieceType_Proto> LightTemplePuzzlePieceTypes
        {
            get { return _LightTemplePuzzlePieceTypes; }
            set { _LightTemplePuzzlePieceTypes = value; }
        }

        /// <summary>
        /// Location types and location point types are likewise two flat lists, under tags 29 and
        /// 30.
        /// </summary>
        private System.Collections.Generic.List<LocationType_Proto> _LocationTypes = new System.Collections.Generic.List<LocationType_Proto>();
        [global::ProtoBuf.ProtoMember(29, Name=@"LocationTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<LocationType_Proto> LocationTypes
        {
            get { return _LocationTypes; }
            set { _LocationTypes = value; }
        }
	
        private System.Collections.Generic.List<LocationPointType_Proto> _LocationPointTypes = new System.Collections.Generic.List<LocationPointType_Proto>();
        [global::ProtoBuf.ProtoMember(30, Name=@"LocationPointTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<LocationPointType_Proto> LocationPointTypes
        {
            get { return _LocationPointTypes; }
            set { _LocationPointTypes = value; }
        }
	
        /// <summary>
        /// MailboxType is a required single member under tag 31. It has no default, so it is null
        /// until filled.
        /// </summary>
        private MailboxType_Proto _MailboxType;
        [global::ProtoBuf.ProtoMember(31, IsRequired = true, Name=@"MailboxType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public MailboxType_Proto MailboxType
        {
            get { return _MailboxType; }
            set { _MailboxType = value; }
        }
	
        /// <summary>
        /// ManufactureTypes is a repeated list under tag 32. An empty list produces no bytes for
        /// this tag.
        /// </summary>
        private System.Collections.Generic.List<ManufactureType_Proto> _ManufactureTypes = new System.Collections.Generic.List<ManufactureType_Proto>();
        [global::ProtoBuf.ProtoMember(32, Name=@"ManufactureTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<ManufactureType_Proto> ManufactureTypes
        {
            get { return _ManufactureTypes; }
            set { _ManufactureTypes = value; }
        }
	
        private MarketType_Proto _MarketType;
        [global::ProtoBuf.ProtoMember(33, IsRequired = true, Name=@"MarketType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public MarketType_Proto MarketType
        {
            get { return _MarketType; }
            set { _MarketType = value; }
        }

        /// <summary>
        /// OrderTreeType (tag 34) is a single member, and its cell types sit in a separate list
        /// under tag 35. Any connection between them is not enforced here.
        /// </summary>
        private OrderTreeType_Proto _OrderTreeType;
        [global::ProtoBuf.ProtoMember(34, IsRequired = true, Name=@"OrderTreeType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public OrderTreeType_Proto OrderTreeType
        {
            get { return _OrderTreeType; }
            set { _OrderTreeType = value; }
        }

        private System.Collections.Generic.List<OrderTreeCellType_Proto> _OrderTreeCellTypes = new System.Collections.Generic.List<OrderTreeCellType_Proto>();
        [global::ProtoBuf.ProtoMember(35, Name=@"OrderTreeCellTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<OrderTreeCellType_Proto> OrderTreeCellTypes
        {
            get { return _OrderTreeCellTypes; }
            set { _OrderTreeCellTypes = value; }
        }
	
        /// <summary>
        /// OrderTypes is a repeated list under tag 36, kept in the order written.
        /// </summary>
        private System.Collections.Generic.List<OrderType_Proto> _OrderTypes = new System.Collections.Generic.List<OrderType_Proto>();
        [global::ProtoBuf.ProtoMember(36, Name=@"OrderTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<OrderType_Proto> OrderTypes
        {
            get { return _OrderTypes; }
            set { _OrderTypes = value; }
        }

        /// <summary>
        /// PlantTypes (tag 37) and PlantationTypes (tag 38) are independent lists of different
        /// element types.
        /// </summary>
        private System.Collections.Generic.List<PlantType_Proto> _PlantTypes = new System.Collections.Generic.List<PlantType_Proto>();
        [global::ProtoBuf.ProtoMember(37, Name=@"PlantTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<PlantType_Proto> PlantTypes
        {
            get { return _PlantTypes; }
            set { _PlantTypes = value; }
        }
	
        private System.Collections.Generic.List<PlantationType_Proto> _PlantationTypes = new System.Collections.Generic.List<PlantationType_Proto>();
        [global::ProtoBuf.ProtoMember(38, Name=@"PlantationTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<PlantationType_Proto> PlantationTypes
        {
            get { return _PlantationTypes; }
            set { _PlantationTypes = value; }
        }
	
        /// <summary>
        /// PlayerDataType is a required single member under tag 39 and stays null until it is
        /// assigned or read.
        /// </summary>
        private PlayerDataType_Proto _PlayerDataType;
        [global::ProtoBuf.ProtoMember(39, IsRequired = true, Name=@"PlayerDataType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PlayerDataType_Proto PlayerDataType
        {
            get { return _PlayerDataType; }
            set { _PlayerDataType = value; }
        }

        /// <summary>
        /// QuestTypes is a repeated list under tag 40. Reading into an instance that already holds
        /// quests appends the new entries after the existing ones.
        /// </summary>
        private System.Collections.Generic.List<QuestType_Proto> _QuestTypes = new System.Collections.Generic.List<QuestType_Proto>();
        [global::ProtoBuf.ProtoMember(40, Name=@"QuestTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<QuestType_Proto> QuestTypes
        {
            get { return _QuestTypes; }
            set { _QuestTypes = value; }
        }

        /// <summary>
        /// ResourceTypes (tag 41) and ResourceStorageTypes (tag 42) are separate lists. Nothing
        /// here links a storage entry to a resource entry.
        /// </summary>
        private System.Collections.Generic.List<ResourceType_Proto> _ResourceTypes = new System.Collections.Generic.List<ResourceType_Proto>();
        [global::ProtoBuf.ProtoMember(41, Name=@"ResourceTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<ResourceType_Proto> ResourceTypes
        {
            get { return _ResourceTypes; }
            set { _ResourceTypes = value; }
        }
	
        private System.Collections.Generic.List<ResourceStorageType_Proto> _ResourceStorageTypes = new System.Collections.Generic.List<ResourceStorageType_Proto>();
        [global::ProtoBuf.ProtoMember(42, Name=@"ResourceStorageTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<ResourceStorageType_Proto> ResourceStorageTypes
        {
            get { return _ResourceStorageTypes; }
            set { _ResourceStorageTypes = value; }
        }
	
        /// <summary>
        /// RoadsideShopType is a required single member under tag 43.
        /// </summary>
        private RoadsideShopType_Proto _RoadsideShopType;
        [global::ProtoBuf.ProtoMember(43, IsRequired = true, Name=@"RoadsideShopType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RoadsideShopType_Proto RoadsideShopType
        {
            get { return _RoadsideShopType; }
            set { _RoadsideShopType = value; }
        }

        /// <summary>
        /// ShopElementTypes is a repeated list under tag 44.
        /// </summary>
        private System.Collections.Generic.List<ShopElementType_Proto> _ShopElementTypes = new System.Collections.Generic.List<ShopElementType_Proto>();
        [global::ProtoBuf.ProtoMember(44, Name=@"ShopElementTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<ShopElementType_Proto> ShopElementTypes
        {
            get { return _ShopElementTypes; }
            set { _ShopElementTypes = value; }
        }

        /// <summary>
        /// StallType (tag 45) and SteleType (tag 46) are required single members and are null on a
        /// fresh instance.
        /// </summary>
        private StallType_Proto _StallType;
        [global::ProtoBuf.ProtoMember(45, IsRequired = true, Name=@"StallType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public StallType_Proto StallType
        {
            get { return _StallType; }
            set { _StallType = value; }
        }

        private SteleType_Proto _SteleType;
        [global::ProtoBuf.ProtoMember(46, IsRequired = true, Name=@"SteleType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public SteleType_Proto SteleType
        {
            get { return _SteleType; }
            set { _SteleType = value; }
        }

        /// <summary>
        /// TarsiChestTypes is a list under tag 47, while TarsiHouseType just below it is a single
        /// required member under tag 48.
        /// </summary>
        private System.Collections.Generic.List<TarsiChestType_Proto> _TarsiChestTypes = new System.Collections.Generic.List<TarsiChestType_Proto>();
        [global::ProtoBuf.ProtoMember(47, Name=@"TarsiChestTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<TarsiChestType_Proto> TarsiChestTypes
        {
            get { return _TarsiChestTypes; }
            set { _TarsiChestTypes = value; }
        }
	
        private TarsiHouseType_Proto _TarsiHouseType;
        [global::ProtoBuf.ProtoMember(48, IsRequired = true, Name=@"TarsiHouseType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public TarsiHouseType_Proto TarsiHouseType
        {
            get { return _TarsiHouseType; }
            set { _TarsiHouseType = value; }
        }

        /// <summary>
        /// Tea data spans three independent lists under tags 49, 50 and 51.
        /// </summary>
        private System.Collections.Generic.List<TeaType_Proto> _TeaTypes = new System.Collections.Generic.List<TeaType_Proto>();
        [global::ProtoBuf.ProtoMember(49, Name=@"TeaTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<TeaType_Proto> TeaTypes
        {
            get { return _TeaTypes; }
            set { _TeaTypes = value; }
        }
	
        private System.Collections.Generic.List<TeaChipType_Proto> _TeaChipTypes = new System.Collections.Generic.List<TeaChipType_Proto>();
        [global::ProtoBuf.ProtoMember(50, Name=@"TeaChipTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<TeaChipType_Proto> TeaChipTypes
        {
            get { return _TeaChipTypes; }
            set { _TeaChipTypes = value; }
        }
	
        private System.Collections.Generic.List<TeaHouseType_Proto> _TeaHouseTypes = new System.Collections.Generic.List<TeaHouseType_Proto>();
        [global::ProtoBuf.ProtoMember(51, Name=@"TeaHouseTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<TeaHouseType_Proto> TeaHouseTypes
        {
            get { return _TeaHouseTypes; }
            set { _TeaHouseTypes = value; }
        }
	
        /// <summary>
        /// TotemTypes is a repeated list under tag 52.
        /// </summary>
        private System.Collections.Generic.List<TotemType_Proto> _TotemTypes = new System.Collections.Generic.List<TotemType_Proto>();
        [global::ProtoBuf.ProtoMember(52, Name=@"TotemTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<TotemType_Proto> TotemTypes
        {
            get { return _TotemTypes; }
            set { _TotemTypes = value; }
        }

        /// <summary>
        /// Protobuf keeps the order of repeated elements, so tutorial stages read back in exactly
        /// the order they were written. Anything that relies on stage order depends on that.
        /// </summary>
        private System.Collections.Generic.List<TutorialStage_Proto> _TutorialStages = new System.Collections.Generic.List<TutorialStage_Proto>();
        [global::ProtoBuf.ProtoMember(53, Name=@"TutorialStages", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<TutorialStage_Proto> TutorialStages
        {
            get { return _TutorialStages; }
            set { _TutorialStages = value; }
        }

        /// <summary>
        /// Declaration order does not change the encoding, because protobuf-net writes and reads by
        /// tag. A new member should take the next free tag, 57, rather than an existing number.
        /// </summary>
        private System.Collections.Generic.List<ZoneType_Proto> _ZoneTypes = new System.Collections.Generic.List<ZoneType_Proto>();
        [global::ProtoBuf.ProtoMember(54, Name=@"ZoneTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<ZoneType_Proto> ZoneTypes
        {
            get { return _ZoneTypes; }
            set { _ZoneTypes = value; }
        }

        /// <summary>
        /// WheelOfFortuneType is a required single member under tag 55, and its cell types are a
        /// separate list under tag 56.
        /// </summary>
        private WheelOfFortuneType_Proto _WheelOfFortuneType;
        [global::ProtoBuf.ProtoMember(55, IsRequired = true, Name=@"WheelOfFortuneType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public WheelOfFortuneType_Proto WheelOfFortuneType
        {
            get { return _WheelOfFortuneType; }
            set { _WheelOfFortuneType = value; }
        }
	
        private System.Collections.Generic.List<WheelOfFortuneCellType_Proto> _WheelOfFortuneCellTypes = new System.Collections.Generic.List<WheelOfFortuneCellType_Proto>();
        [global::ProtoBuf.ProtoMember(56, Name=@"WheelOfFortuneCellTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<WheelOfFortuneCellType_Proto> WheelOfFortuneCellTypes
        {
            get { return _WheelOfFortuneCellTypes; }
            set { _WheelOfFortuneCellTypes = value; }
        }

        /// <summary>
        /// This holds fields read from data whose tags this class does not declare, so they are
        /// written back out on the next serialization instead of being dropped. It is null until
        /// first needed.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This is an explicit interface implementation, so it is reached only through IExtensible.
        /// Extensible.GetExtensionObject creates the buffer in place when createIfMissing is true.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
