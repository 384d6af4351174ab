/*
 * Holds one player's per-feature state as a single protobuf-net message. Each feature is either a
 * repeated member, backed by a List that starts empty, or a single optional object that starts
 * null and is left out of the stream while null. MailboxItem at tag 25 is the only member marked
 * required. The tags 1 to 49 define the wire layout, so C# names and declaration order can change,
 * but a tag must not be renumbered or reused. Fields with tags this class does not declare are
 * kept in the extension object and written back on re-serialize.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Assets.Entities
{
  /// <summary>
  /// The contract name is used when protobuf-net describes the message in a schema. Encoded data
  /// carries only tag numbers, so renaming the class does not affect stored bytes.
  /// </summary>
  [Serializable, ProtoContract(Name="DynamicData_Proto")]
  public class DynamicData_Proto : IExtensible
  {
    /// <summary>
    /// This is the backing field for the required tag 25 member. Unlike the other single-object
    /// fields, it has no explicit null initializer or DefaultValue, but it still starts as null
    /// until it is assigned or read from a stream.
    /// </summary>
    private MailboxItem_Proto _MailboxItem;
    /// <summary>
    /// Holds the raw bytes of fields this class does not recognise. It is not a ProtoMember, so it
    /// is reached only through IExtensible.
    /// </summary>
    private IExtension extensionObject;
    /// <summary>
    /// Lists are created eagerly so callers can add to them without a null check. protobuf-net
    /// appends decoded elements to whatever list is already present, so deserializing into an
    /// object that already holds items adds to them rather than replacing them.
    /// </summary>
    private List<AchievementItem_Proto> _AchievementItems = new List<AchievementItem_Proto>();
    
    /// <summary>
    /// A repeated member with no IsRequired. An empty list writes nothing, and a stream with no tag
    /// 1 entries decodes to an empty list.
    /// </summary>
    [ProtoMember(1, Name="AchievementItems", DataFormat = DataFormat.Default)]
    public List<AchievementItem_Proto> AchievementItems
    {
      get { return this._AchievementItems; }
      // Assigning a new list replaces the instance the serializer reads. Code still holding the
      // old reference will not see later changes made through this property.
      set { this._AchievementItems = value; }
    }
    private AchievementRoomItem_Proto _AchievementRoomItem = null;
    
    /// <summary>
    /// DefaultValue(null) with IsRequired = false means the member is skipped on write while null
    /// and stays null on read when tag 2 is absent. Readers must null-check it.
    /// </summary>
    [DefaultValue(null)]
    [ProtoMember(2, IsRequired = false, Name="AchievementRoomItem", DataFormat = DataFormat.Default)]
    public AchievementRoomItem_Proto AchievementRoomItem
    {
      get { return this._AchievementRoomItem; }
      set { this._AchievementRoomItem = value; }
    }
    private AirTempleItem_Proto _AirTempleItem = null;
    
    /// <summary>
    /// DataFormat.Default on a nested message type makes protobuf-net write it as an embedded,
    /// length-delimited message with its own tag numbering.
    /// </summary>
    [DefaultValue(null)]
    [ProtoMember(3, IsRequired = false, Name="AirTempleItem", DataFormat = DataFormat.Default)]
    public AirTempleItem_Proto AirTempleItem
    {
      get { return this._AirTempleItem; }
      set { this._AirTempleItem = value; }
    }
    private AltarItem_Proto _AltarItem = null;
    
    [DefaultValue(null)]
    [ProtoMember(4, IsRequired = false, Name="AltarItem", DataFormat = DataFormat.Default)]
    public AltarItem_Proto AltarItem
    {
      get { return this._AltarItem; }
      set { this._AltarItem = value; }
    }
    private List<BedItem_Proto> _BedItems = new List<BedItem_Proto>();
    
    /// <summary>
    /// A property's tag is its identity on the wire. Moving the declaration is harmless, but
    /// changing the number means previously stored tag 5 data is no longer read into BedItems.
    /// </summary>
    [ProtoMember(5, Name="BedItems", DataFormat = DataFormat.Default)]
    public List<BedItem_Proto> BedItems
    {
      get { return this._BedItems; }
      set { this._BedItems = value; }
    }
    /// <summary>
    /// An optional nested message at tag 6. When present, it is written length-prefixed, and its
    /// inner tags are independent of the tags in this message.
    /// </summary>
    private BotDynamicData_Proto _BotData = null;
    
    [DefaultValue(null)]
    [ProtoMember(6, IsRequired = false, Name="BotData", DataFormat = DataFormat.Default)]
    public BotDynamicData_Proto BotData
    {
      get { return this._BotData; }
      set { this._BotData = value; }
    }
    private List<BuyCurrencyOffer_Proto> _BuyCurrencyOffers = new List<BuyCurrencyOffer_Proto>();
    
    /// <summary>
    /// Each element is written as a separate length-prefixed entry under tag 7, and decoding keeps
    /// the order the entries had in the stream.
    /// </summary>
    [ProtoMember(7, Name="BuyCurrencyOffers", DataFormat = DataFormat.Default)]
    public List<BuyCurrencyOffer_Proto> BuyCurrencyOffers
    {
      get { return this._BuyCurrencyOffers; }
      set { this._BuyCurrencyOffers = value; }
    }
    private List<CharacterItem_Proto> _CharacterItems = new List<CharacterItem_Proto>();
    
    [ProtoMember(8, Name="CharacterItems", DataFormat = DataFormat.Default)]
    public List<CharacterItem_Proto> CharacterItems
    {
      get { return this._CharacterItems; }
      set { this._CharacterItems = value; }
    }
    private CeremonyItem_Proto _CeremonyItem = null;
    
    [DefaultValue(null)]
    [ProtoMember(9, IsRequired = false, Name="CeremonyItem", DataFormat = DataFormat.Default)]
    public CeremonyItem_Proto CeremonyItem
    {
      get { return this._CeremonyItem; }
      set { this._CeremonyItem = value; }
    }
    private List<ChestItem_Proto> _ChestItems = new List<ChestItem_Proto>();
    
    [ProtoMember(10, Name="ChestItems", DataFormat = DataFormat.Default)]
    public List<ChestItem_Proto> ChestItems
    {
      get { return this._ChestItems; }
      set { this._ChestItems = value; }
    }
    private List<CraftItem_Proto> _CraftItems = new List<CraftItem_Proto>();
    
    [ProtoMember(11, Name="CraftItems", DataFormat = DataFormat.Default)]
    public List<CraftItem_Proto> CraftItems
    {
      get { return this._CraftItems; }
      set { this._CraftItems = value; }
    }
    /// <summary>
    /// Like every single-object member here except MailboxItem, tag 12 is written only when the
    /// object is non-null.
    /// </summary>
    private CustomizeManagerItem_Proto _CustomizeManagerItem = null;
    
    [DefaultValue(null)]
    [ProtoMember(12, IsRequired = false, Name="CustomizeManagerItem", DataFormat = DataFormat.Default)]
    public CustomizeManagerItem_Proto CustomizeManagerItem
    {
      get { return this._CustomizeManagerItem; }
      set { this._CustomizeManagerItem = value; }
    }
    private List<DecorationItem_Proto> _DecorationItems = new List<DecorationItem_Proto>();
    
    [ProtoMember(13, Name="DecorationItems", DataFormat = DataFormat.Default)]
    public List<DecorationItem_Proto> DecorationItems
    {
      get { return this._DecorationItems; }
      set { this._DecorationItems = value; }
    }
    private List<GarbageItem_Proto> _GarbageItems = new List<GarbageItem_Proto>();
    
    [ProtoMember(14, Name="GarbageItems", DataFormat = DataFormat.Default)]
    public List<GarbageItem_Proto> GarbageItems
    {
      get { return this._GarbageItems; }
      set { this._GarbageItems = value; }
    }
    private KinoRoomItem_Proto _KinoRoomItem = null;
    
    [DefaultValue(null)]
    [ProtoMember(15, IsRequired = false, Name="KinoRoomItem", DataFormat = DataFormat.Default)]
    public KinoRoomItem_Proto KinoRoomItem
    {
      get { return this._KinoRoomItem; }
      set { this._KinoRoomItem = value; }
    }
    private KitchenItem_Proto _KitchenItem = null;
    
    [DefaultValue(null)]
    [ProtoMember(16, IsRequired = false, Name="KitchenItem", DataFormat = DataFormat.Default)]
    public KitchenItem_Proto KitchenItem
    {
      get { return this._KitchenItem; }
      set { this._KitchenItem = value; }
    }
    private LaboratoryItem_Proto _LaboratoryItem = null;
    
    [DefaultValue(null)]
    [ProtoMember(17, IsRequired = false, Name="LaboratoryItem", DataFormat = DataFormat.Default)]
    public LaboratoryItem_Proto LaboratoryItem
    {
      get { return this._LaboratoryItem; }
      set { this._LaboratoryItem = value; }
    }
    private LeaderboardItem_Proto _LeaderboardItem = null;
    
    [DefaultValue(null)]
    [ProtoMember(18, IsRequired = false, Name="LeaderboardItem", DataFormat = DataFormat.Default)]
    public LeaderboardItem_Proto LeaderboardItem
    {
      get { return this._LeaderboardItem; }
      set { this._LeaderboardItem = value; }
    }
    private LibraryItem_Proto _LibraryItem = null;
    
    [DefaultValue(null)]
    [ProtoMember(19, IsRequired = false, Name="LibraryItem", DataFormat = DataFormat.Default)]
    public LibraryItem_Proto LibraryItem
    {
      get { return this._LibraryItem; }
      set { this._LibraryItem = value; }
    }
    private LightTempleItem_Proto _LightTempleItem = null;
    
    [DefaultValue(null)]
    [ProtoMember(20, IsRequired = false, Name="LightTempleItem", DataFormat = DataFormat.Default)]
    public LightTempleItem_Proto LightTempleItem
    {
      get { return this._LightTempleItem; }
      set { this._LightTempleItem = value; }
    }
    /// <summary>
    /// Puzzles at tag 21 and puzzle pieces at tag 22 are two independent flat lists. Nothing in
    /// this class links an element of one to an element of the other.
    /// </summary>
    private List<LightTemplePuzzleItem_Proto> _LightTemplePuzzleItems = new List<LightTemplePuzzleItem_Proto>();
    
    [ProtoMember(21, Name="LightTemplePuzzleItems", DataFormat = DataFormat.Default)]
    public List<LightTemplePuzzleItem_Proto> LightTemplePuzzleItems
    {
      get { return this._LightTemplePuzzleItems; }
      set { this._LightTemplePuzzleItems = value; }
    }
    private List<LightTemplePuzzlePieceItem_Proto> _LightTemplePuzzlePieceItems = new List<LightTemplePuzzlePieceItem_Proto>();
    
    [ProtoMember(22, Name="LightTemplePuzzlePieceItems", DataFormat = DataFormat.Default)]
    public List<LightTemplePuzzlePieceItem_Proto> LightTemplePuzzlePieceItems
    {
      get { return this._LightTemplePuzzlePieceItems; }
      set { this._LightTemplePuzzlePieceItems = value; }
    }
    private List<LocationItem_Proto> _LocationItems = new List<LocationItem_Proto>();
    
    [ProtoMember(23, Name="LocationItems", DataFormat = DataFormat.Default)]
    public List<LocationItem_Proto> LocationItems
    {
      get { return this._LocationItems; }
      set { this._LocationItems = value; }
    }
    private List<LocationPointItem_Proto> _LocationPointItems = new List<LocationPointItem_Proto>();
    
    [ProtoMember(24, Name="LocationPointItems", DataFormat = DataFormat.Default)]
    public List<LocationPointItem_Proto> LocationPointItems
    {
      get { return this._LocationPointItems; }
      set { this._LocationPointItems = value; }
    }
    
    /// <summary>
    /// Declared with IsRequired = true while all its neighbours are optional. Its backing field
    /// sits at the top of the class, which has no effect on the encoding because the wire position
    /// comes from the tag alone.
    /// </summary>
    [ProtoMember(25, IsRequired = true, Name="MailboxItem", DataFormat = DataFormat.Default)]
    public MailboxItem_Proto MailboxItem
    {
      get { return this._MailboxItem; }
      set { this._MailboxItem = value; }
    }
    private List<ManufactureItem_Proto> _ManufactureItems = new List<ManufactureItem_Proto>();
    
    [ProtoMember(26, Name="ManufactureItems", DataFormat = DataFormat.Default)]
    public List<ManufactureItem_Proto> ManufactureItems
    {
      get { return this._ManufactureItems; }
      set { this._ManufactureItems = value; }
    }
    private MarketItem_Proto _MarketItem = null;
    
    [DefaultValue(null)]
    [ProtoMember(27, IsRequired = false, Name="MarketItem", DataFormat = DataFormat.Default)]
    public MarketItem_Proto MarketItem
    {
      get { return this._MarketItem; }
      set { this._MarketItem = value; }
    }
    private OrderTreeItem_Proto _OrderTreeItem = null;
    
    /// <summary>
    /// The single OrderTreeItem at tag 28 and the cell list at tag 29 are separate members, so
    /// either can be present in the stream without the other.
    /// </summary>
    [DefaultValue(null)]
    [ProtoMember(28, IsRequired = false, Name="OrderTreeItem", DataFormat = DataFormat.Default)]
    public OrderTreeItem_Proto OrderTreeItem
    {
      get { return this._OrderTreeItem; }
      set { this._OrderTreeItem = value; }
    }
    private List<OrderTreeCellItem_Proto> _OrderTreeCellItems = new List<OrderTreeCellItem_Proto>();
    
    [ProtoMember(29, Name="OrderTreeCellItems", DataFormat = DataFormat.Default)]
    public List<OrderTreeCellItem_Proto> OrderTreeCellItems
    {
      get { return this._OrderTreeCellItems; }
      set { this._OrderTreeCellItems = value; }
    }
    private List<OrderItem_Proto> _OrderItems = new List<OrderItem_Proto>();
    
    [ProtoMember(30, Name="OrderItems", DataFormat = DataFormat.Default)]
    public List<OrderItem_Proto> OrderItems
    {
      get { return this._OrderItems; }
      set { this._OrderItems = value; }
    }
    private List<PlantItem_Proto> _PlantItems = new List<PlantItem_Proto>();
    
    [ProtoMember(31, Name="PlantItems", DataFormat = DataFormat.Default)]
    public List<PlantItem_Proto> PlantItems
    {
      get { return this._PlantItems; }
      set { this._PlantItems = value; }
    }
    private List<PlantationItem_Proto> _PlantationItems = new List<PlantationItem_Proto>();
    
    [ProtoMember(32, Name="PlantationItems", DataFormat = DataFormat.Default)]
    public List<PlantationItem_Proto> PlantationItems
    {
      get { return this._PlantationItems; }
      set { this._PlantationItems = value; }
    }
    private PlayerDataItem_Proto _PlayerDataItem = null;
    
    /// <summary>
    /// Optional like the other single objects. A stream without tag 33 leaves PlayerDataItem null
    /// rather than creating an empty instance.
    /// </summary>
    [DefaultValue(null)]
    [ProtoMember(33, IsRequired = false, Name="PlayerDataItem", DataFormat = DataFormat.Default)]
    public PlayerDataItem_Proto PlayerDataItem
    {
      get { return this._PlayerDataItem; }
      set { this._PlayerDataItem = value; }
    }
    private List<string> _PlayersThatLikedMe = new List<string>();
    
    /// <summary>
    /// Repeated strings, one tag 34 entry per element. Duplicates are kept as they are, because the
    /// message does no de-duplication.
    /// </summary>
    [ProtoMember(34, Name="PlayersThatLikedMe", DataFormat = DataFormat.Default)]
    public List<string> PlayersThatLikedMe
    {
      get { return this._PlayersThatLikedMe; }
      set { this._PlayersThatLikedMe = value; }
    }
    private List<QuestItem_Proto> _QuestItems = new List<QuestItem_Proto>();
    
    [ProtoMember(35, Name="QuestItems", DataFormat = DataFormat.Default)]
    public List<QuestItem_Proto> QuestItems
    {
      get { return this._QuestItems; }
      set { this._QuestItems = value; }
    }
    private List<ResourceItem_Proto> _ResourceItems = new List<ResourceItem_Proto>();
    
    [ProtoMember(36, Name="ResourceItems", DataFormat = DataFormat.Default)]
    public List<ResourceItem_Proto> ResourceItems
    {
      get { return this._ResourceItems; }
      set { this._ResourceItems = value; }
    }
    private List<ResourceStorageItem_Proto> _ResourceStorageItems = new List<ResourceStorageItem_Proto>();
    
    [ProtoMember(37, Name="ResourceStorageItems", DataFormat = DataFormat.Default)]
    public List<ResourceStorageItem_Proto> ResourceStorageItems
    {
      get { return this._ResourceStorageItems; }
      set { this._ResourceStorageItems = value; }
    }
    private RoadsideShopItem_Proto _RoadsideShopItem = null;
    
    [DefaultValue(null)]
    [ProtoMember(38, IsRequired = false, Name="RoadsideShopItem", DataFormat = DataFormat.Default)]
    public RoadsideShopItem_Proto RoadsideShopItem
    {
      get { return this._RoadsideShopItem; }
      set { this._RoadsideShopItem = value; }
    }
    private List<ShopElementItem_Proto> _ShopElementItems = new List<ShopElementItem_Proto>();
    
    [ProtoMember(39, Name="ShopElementItems", DataFormat = DataFormat.Default)]
    public List<ShopElementItem_Proto> ShopElementItems
    {
      get { return this._ShopElementItems; }
      set { this._ShopElementItems = value; }
    }
    private StallItem_Proto _StallItem = null;
    
    [DefaultValue(null)]
    [ProtoMember(40, IsRequired = false, Name="StallItem", DataFormat = DataFormat.Default)]
    public StallItem_Proto StallItem
    {
      get { return this._StallItem; }
      set { this._StallItem = value; }
    }
    private SteleItem_Proto _SteleItem = null;
    
    [DefaultValue(null)]
    [ProtoMember(41, IsRequired = false, Name="SteleItem", DataFormat = DataFormat.Default)]
    public SteleItem_Proto SteleItem
    {
      get { return this._SteleItem; }
      set { this._SteleItem = value; }
    }
    private List<TarsiChestItem_Proto> _TarsiChestItems = new List<TarsiChestItem_Proto>();
    
    [ProtoMember(42, Name="TarsiChestItems", DataFormat = DataFormat.Default)]
    public List<TarsiChestItem_Proto> TarsiChestItems
    {
      get { return this._TarsiChestItems; }
      set { this._TarsiChestItems = value; }
    }
    private TarsiHouseItem_Proto _TarsiHouseItem = null;
    
    [DefaultValue(null)]
    [ProtoMember(43, IsRequired = false, Name="TarsiHouseItem", DataFormat = DataFormat.Default)]
    public TarsiHouseItem_Proto TarsiHouseItem
    {
      get { return this._TarsiHouseItem; }
      set { this._TarsiHouseItem = value; }
    }
    private List<TeaItem_Proto> _TeaItems = new List<TeaItem_Proto>();
    
    [ProtoMember(44, Name="TeaItems", DataFormat = DataFormat.Default)]
    public List<TeaItem_Proto> TeaItems
    {
      get { return this._TeaItems; }
      set { this._TeaItems = value; }
    }
    private List<TeaChipItem_Proto> _TeaChipItems = new List<TeaChipItem_Proto>();
    
    [ProtoMember(45, Name="TeaChipItems", DataFormat = DataFormat.Default)]
    public List<TeaChipItem_Proto> TeaChipItems
    {
      get { return this._TeaChipItems; }
      set { this._TeaChipItems = value; }
    }
    private List<TeaHouseItem_Proto> _TeaHouseItems = new List<TeaHouseItem_Proto>();
    
    [ProtoMember(46, Name="TeaHouseItems", DataFormat = DataFormat.Default)]
    public List<TeaHouseItem_Proto> TeaHouseItems
    {
      get { return this._TeaHouseItems; }
      set { this._TeaHouseItems = value; }
    }
    private List<TotemItem_Proto> _TotemItems = new List<TotemItem_Proto>();
    
    [ProtoMember(47, Name="TotemItems", DataFormat = DataFormat.Default)]
    public List<TotemItem_Proto> TotemItems
    {
      get { return this._TotemItems; }
      set { this._TotemItems = value; }
    }
    private List<ZoneItem_Proto> _ZoneItems = new List<ZoneItem_Proto>();
    
    [ProtoMember(48, Name="ZoneItems", DataFormat = DataFormat.Default)]
    public List<ZoneItem_Proto> ZoneItems
    {
      get { return this._ZoneItems; }
      set { this._ZoneItems = value; }
    }
    private WheelOfFortuneItem_Proto _WheelOfFortuneItem = null;
    
    /// <summary>
    /// Tags 1 through 49 are all in use, so a new member needs tag 50 or higher to keep older data
    /// readable.
    /// </summary>
    [DefaultValue(null)]
    [ProtoMember(49, IsRequired = false, Name="WheelOfFortuneItem", DataFormat = DataFormat.Default)]
    public WheelOfFortuneItem_Proto WheelOfFortuneItem
    {
      get { return this._WheelOfFortuneItem; }
      set { this._WheelOfFortuneItem = value; }
    }

/// <summary>
/// Returns the store for fields with unrecognised tags. With createIfMissing false it can return
/// null when nothing was captured; with true it allocates the store on first use.
/// </summary>
IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
