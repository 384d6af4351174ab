/*
 * Protocol Buffers contracts, mapped through protobuf-net attributes, for ceremonies and their
 * tables, character types and character instances, chat and chest messages, and 2D and 3D vectors.
 * Each class only stores values. ProtoMember numbers fix each property's identity on the wire.
 * IsRequired and DefaultValue decide whether a value is always written or skipped when it equals
 * its default. Types nest by reference: a ceremony holds tables, and a table holds toll slots,
 * rewards and guest characters. The ceremony and chest messages carry a table or chest plus an
 * error code, and positions are Vector3_Proto. Every class keeps an extension store, so unknown
 * fields survive a read and rewrite.
 */
namespace Assets.Entities {

  /// <summary>
  /// One ceremony table: its type, toll slots, two kinds of reward, state, guest characters and
  /// consuming timing. The explicit contract Name keeps the schema name stable even if the C# class
  /// is renamed.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CeremonyTableItem_Proto")]
  public class CeremonyTableItem_Proto : global::ProtoBuf.IExtensible {
    private long _Id;
    private int _TypeId;
    /// <summary>
    /// The list starts non-null because protobuf-net adds elements read from the wire to the
    /// existing list. A fresh instance therefore fills it directly, and an empty list writes
    /// nothing.
    /// </summary>
    private global::System.Collections.Generic.List<CeremonyTableTollSlot_Proto> _Toll = new global::System.Collections.Generic.List<CeremonyTableTollSlot_Proto>();
    
    /// <summary>
    /// Null by default. Because DefaultValue(null) is set, field 4 is written only when an object
    /// is assigned, and a reader that finds no field 4 keeps null.
    /// </summary>
    private Requirement_Proto _RewardForServing = null;
    private global::System.Collections.Generic.List<Requirement_Proto> _RewardAfterConsuming = new global::System.Collections.Generic.List<Requirement_Proto>();
    private CeremonyTableState _State;
    private global::System.Collections.Generic.List<CharacterItem_Proto> _Guests = new global::System.Collections.Generic.List<CharacterItem_Proto>();
    /// <summary>
    /// This initializer must stay equal to DefaultValue(0) on the property. A value equal to the
    /// attribute is skipped when writing, and the reader relies on the initializer to restore it.
    /// If the two differed, a skipped value would come back as something else.
    /// </summary>
    private int _ConsumingStartedTime = (int)0;
    /// <summary>
    /// No initializer and no default attribute. The property is required, so it is always written,
    /// even when it is 0.
    /// </summary>
    private int _ConsumingDuration;
    /// <summary>
    /// Store for fields this class does not know. It is filled lazily through GetExtensionObject
    /// and is not itself a ProtoMember.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Required, so it is written even when 0. With TwosComplement a long is a plain varint: small
    /// non-negative ids take few bytes, and any negative id takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"TypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TypeId
    {
      get { return _TypeId; }
      set { _TypeId = value; }
    }
    /// <summary>
    /// Field number 3 is the key on the wire. Renumbering it breaks reading of data or peers that
    /// use the old number. DataFormat.Default writes each slot as a nested length-prefixed message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"Toll", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CeremonyTableTollSlot_Proto> Toll
    {
      get { return _Toll; }
      set { _Toll = value; }
    }
  

    /// <summary>
    /// The attribute pair says this field is optional and omitted while null.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"RewardForServing", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Requirement_Proto RewardForServing
    {
      get { return _RewardForServing; }
      set { _RewardForServing = value; }
    }
    /// <summary>
    /// Each Requirement_Proto is written as its own field-5 entry. An empty list produces no bytes,
    /// and the reader then leaves the initialized empty list as is.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"RewardAfterConsuming", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Requirement_Proto> RewardAfterConsuming
    {
      get { return _RewardAfterConsuming; }
      set { _RewardAfterConsuming = value; }
    }
  

    /// <summary>
    /// Required enum, written as a varint of its numeric value. Changing the numbers behind
    /// CeremonyTableState changes how stored states are read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CeremonyTableState State
    {
      get { return _State; }
      set { _State = value; }
    }
    /// <summary>
    /// Same element type as CeremonyMessage_Proto.Guests, so guest entries can move between a table
    /// and a message without conversion.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"Guests", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CharacterItem_Proto> Guests
    {
      get { return _Guests; }
      set { _Guests = value; }
    }
  

    /// <summary>
    /// Worked case: when ConsumingStartedTime is 0, field 8 is not written and the reader gets 0
    /// from the initializer. When it is 1500, field 8 is written as a varint and read back as 1500.
    /// </summary>
    [global::System.ComponentModel.DefaultValue((int)0)]
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"ConsumingStartedTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ConsumingStartedTime
    {
      get { return _ConsumingStartedTime; }
      set { _ConsumingStartedTime = value; }
    }
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"ConsumingDuration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ConsumingDuration
    {
      get { return _ConsumingDuration; }
      set { _ConsumingDuration = value; }
    }
    
    #region Implementation of IExtensible
    /// <summary>
    /// Explicit interface implementation. The serializer uses it to keep unrecognised fields while
    /// reading and to write them back out. Extensible.GetExtensionObject creates the store in
    /// extensionObject on first need when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }

  /// <summary>
  /// One ceremony structure. It holds its tables, an optional type, a structure state, two time
  /// values that use -1 when unset, and an optional position.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CeremonyItem_Proto")]
  public class CeremonyItem_Proto : global::ProtoBuf.IExtensible {
    private long _Id;
    /// <summary>
    /// Starts non-null for the same append-on-read reason as the table's Toll list.
    /// </summary>
    private global::System.Collections.Generic.List<CeremonyTableItem_Proto> _Tables = new global::System.Collections.Generic.List<CeremonyTableItem_Proto>();
    
    private int _Type = (int)0;
    private Assets.Common.StructureState _State;
    /// <summary>
    /// The initializer and DefaultValue(-1) agree. A value of -1 is omitted and restored on read.
    /// As a TwosComplement varint, any other negative value costs ten bytes.
    /// </summary>
    private int _StartTimeForRestore = -1;
    /// <summary>
    /// Keeps the same -1 initializer and default pairing as StartTimeForRestore. The two must
    /// change together.
    /// </summary>
    private int _LastTimeHelpWasAsked = -1;
    private Assets.Common.Vector3_Proto _Position = null;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    /// Each table is written as a full nested CeremonyTableItem_Proto with its own required fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"Tables", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CeremonyTableItem_Proto> Tables
    {
      get { return _Tables; }
      set { _Tables = value; }
    }
  

    [global::System.ComponentModel.DefaultValue((int)0)]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Type
    {
      get { return _Type; }
      set { _Type = value; }
    }
    /// <summary>
    /// Required, and its enum type comes from Assets.Common rather than the ceremony enums.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Assets.Common.StructureState State
    {
      get { return _State; }
      set { _State = value; }
    }
    [global::System.ComponentModel.DefaultValue((int)-1)]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"StartTimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int StartTimeForRestore
    {
      get { return _StartTimeForRestore; }
      set { _StartTimeForRestore = value; }
    }
    /// <summary>
    /// The order of the two attributes has no effect. The -1 default is skipped exactly as on
    /// StartTimeForRestore.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"LastTimeHelpWasAsked", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((int)-1)]
    public int LastTimeHelpWasAsked
    {
      get { return _LastTimeHelpWasAsked; }
      set { _LastTimeHelpWasAsked = value; }
    }
    /// <summary>
    /// Optional. Null is not written, and a reader leaves it null when field 7 is absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Assets.Common.Vector3_Proto Position
    {
      get { return _Position; }
      set { _Position = value; }
    }
    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

  }

  /// <summary>
  /// Message envelope for ceremony operations. Only Function is required. Each other field is
  /// optional and is written only when it differs from its default.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CeremonyMessage_Proto")]
  public class CeremonyMessage_Proto : global::ProtoBuf.IExtensible {
    private CeremonyFunction _Function;
    private int _Id = (int)0;
    /// <summary>
    /// Matches DefaultValue(CEREMONY_MISSING_DATA) on the property. An Error with this value is not
    /// written, and a message without field 3 reads back as this value, so the reader cannot tell
    /// an explicit CEREMONY_MISSING_DATA from an absent error.
    /// </summary>
    private CeremonyError _Error = CeremonyError.CEREMONY_MISSING_DATA;
    /// <summary>
    /// Null unless a table is attached. Field 4 then nests a whole CeremonyTableItem_Proto.
    /// </summary>
    private CeremonyTableItem_Proto _Table = null;
    private global::System.Collections.Generic.List<CharacterItem_Proto> _Guests = new global::System.Collections.Generic.List<CharacterItem_Proto>();
    private CeremonyTableTollSlot_Proto _TollSlot = null;
    /// <summary>
    /// default(long) is 0, which matches DefaultValue((long)0), so a SlotId of 0 is never written.
    /// </summary>
    private long _SlotId = default(long);
    private Assets.Common.Vector3_Proto _Position = null;
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Required, so every message carries its Function even when the enum's value is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CeremonyFunction Function
    {
      get { return _Function; }
      set { _Function = value; }
    }
    /// <summary>
    /// This Id is an int, while CeremonyItem_Proto.Id and CeremonyTableItem_Proto.Id are longs.
    /// </summary>
    [global::System.ComponentModel.DefaultValue((int)0)]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    [global::System.ComponentModel.DefaultValue(CeremonyError.CEREMONY_MISSING_DATA)]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CeremonyError Error
    {
      get { return _Error; }
      set { _Error = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Table", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CeremonyTableItem_Proto Table
    {
      get { return _Table; }
      set { _Table = value; }
    }
    [global::ProtoBuf.ProtoMember(5, Name=@"Guests", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CharacterItem_Proto> Guests
    {
      get { return _Guests; }
      set { _Guests = value; }
    }
  

    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"TollSlot", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CeremonyTableTollSlot_Proto TollSlot
    {
      get { return _TollSlot; }
      set { _TollSlot = value; }
    }
    [global::System.ComponentModel.DefaultValue((long)0)]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"SlotId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long SlotId
    {
      get { return _SlotId; }
      set { _SlotId = value; }
    }
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Assets.Common.Vector3_Proto Position
    {
      get { return _Position; }
      set { _Position = value; }
    }
    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

  }

  /// <summary>
  /// Pairs one CharacterBehaviour with a float time. Lists of these appear in
  /// CharacterType_Proto.TimeForBehaviours.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TimeAtBehaviour_Proto")]
  public class TimeAtBehaviour_Proto : global::ProtoBuf.IExtensible {
    private CharacterBehaviour _Behaviour;
    private float _Time;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Behaviour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CharacterBehaviour Behaviour
    {
      get { return _Behaviour; }
      set { _Behaviour = value; }
    }
    /// <summary>
    /// FixedSize writes the float as exactly four bytes, whatever its value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float Time
    {
      get { return _Time; }
      set { _Time = value; }
    }
    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

  }

  /// <summary>
  /// A character type definition: identity and name, role, size and gender enums, buffs, zone,
  /// asset name strings, behaviours and their times, dialogs and an optional position.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CharacterType_Proto")]
  public class CharacterType_Proto : global::ProtoBuf.IExtensible {
    private int _Id;
    /// <summary>
    /// Required and without an initializer, so it stays null until assigned.
    /// </summary>
    private string _Name;
    private CharacterRole _Role;
    private CharacterSize _Size;
    private CharacterGender _Gender;
    private global::System.Collections.Generic.List<Buff_Proto> _Buffs = new global::System.Collections.Generic.List<Buff_Proto>();
    /// <summary>
    /// The -1 initializer pairs with DefaultValue(-1) on Zone, so -1 is never written.
    /// </summary>
    private int _Zone = -1;
    /// <summary>
    /// The three asset strings default to "" with a matching DefaultValue(""). An empty string is
    /// not written, and an absent field reads back as "".
    /// </summary>
    private string _PrefabForScene = "";
    private string _SpriteForUI = "";
    private string _SpriteForWorldMap = "";
    /// <summary>
    /// Enum elements are written with TwosComplement as varints. IsPacked is not set, so each
    /// element carries its own field-11 tag.
    /// </summary>
    private global::System.Collections.Generic.List<CharacterBehaviour> _Behaviours = new global::System.Collections.Generic.List<CharacterBehaviour>();
    /// <summary>
    /// Behaviours and TimeForBehaviours are independent fields. Nothing in these classes ties their
    /// lengths or order together.
    /// </summary>
    private global::System.Collections.Generic.List<TimeAtBehaviour_Proto> _TimeForBehaviours = new global::System.Collections.Generic.List<TimeAtBehaviour_Proto>();
    /// <summary>
    /// Pairs with DefaultValue(0), so a zero gap between behaviours is not written.
    /// </summary>
    private int _TimeBetweenBehaviours = (int)0;
    private global::System.Collections.Generic.List<TalkItem_Proto> _OpenCharacterDialogs = new global::System.Collections.Generic.List<TalkItem_Proto>();
    
    /// <summary>
    /// Optional position, written only when non-null.
    /// </summary>
    private Assets.Common.Vector3_Proto _CharacterPosition = null;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Role", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CharacterRole Role
    {
      get { return _Role; }
      set { _Role = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CharacterSize Size
    {
      get { return _Size; }
      set { _Size = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Gender", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CharacterGender Gender
    {
      get { return _Gender; }
      set { _Gender = value; }
    }
    [global::ProtoBuf.ProtoMember(6, Name=@"Buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Buff_Proto> Buffs
    {
      get { return _Buffs; }
      set { _Buffs = value; }
    }
  

    [global::System.ComponentModel.DefaultValue((int)-1)]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"Zone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Zone
    {
      get { return _Zone; }
      set { _Zone = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string PrefabForScene
    {
      get { return _PrefabForScene; }
      set { _PrefabForScene = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"SpriteForUI", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string SpriteForUI
    {
      get { return _SpriteForUI; }
      set { _SpriteForUI = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"SpriteForWorldMap", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string SpriteForWorldMap
    {
      get { return _SpriteForWorldMap; }
      set { _SpriteForWorldMap = value; }
    }
    [global::ProtoBuf.ProtoMember(11, Name=@"Behaviours", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<CharacterBehaviour> Behaviours
    {
      get { return _Behaviours; }
      set { _Behaviours = value; }
    }
  

    [global::ProtoBuf.ProtoMember(12, Name=@"TimeForBehaviours", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TimeAtBehaviour_Proto> TimeForBehaviours
    {
      get { return _TimeForBehaviours; }
      set { _TimeForBehaviours = value; }
    }
  

    [global::System.ComponentModel.DefaultValue((int)0)]
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"TimeBetweenBehaviours", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TimeBetweenBehaviours
    {
      get { return _TimeBetweenBehaviours; }
      set { _TimeBetweenBehaviours = value; }
    }
    [global::ProtoBuf.ProtoMember(14, Name=@"OpenCharacterDialogs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TalkItem_Proto> OpenCharacterDialogs
    {
      get { return _OpenCharacterDialogs; }
      set { _OpenCharacterDialogs = value; }
    }
  

    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"CharacterPosition", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Assets.Common.Vector3_Proto CharacterPosition
    {
      get { return _CharacterPosition; }
      set { _CharacterPosition = value; }
    }
    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

  }

  /// <summary>
  /// One character instance with an id, an int type, a craft value that uses -1 when unset, a
  /// required state and a list of equipped set elements.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CharacterItem_Proto")]
  public class CharacterItem_Proto : global::ProtoBuf.IExtensible {
    private int _Id;
    private int _Type;
    /// <summary>
    /// Matches DefaultValue(-1), so -1 is omitted and restored on read.
    /// </summary>
    private int _Craft = -1;
    private CharacterState _State;
    /// <summary>
    /// The ints are written unpacked as TwosComplement varints, one tagged entry per element.
    /// </summary>
    private global::System.Collections.Generic.List<int> _EquippedSetElements = new global::System.Collections.Generic.List<int>();
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Type
    {
      get { return _Type; }
      set { _Type = value; }
    }
    [global::System.ComponentModel.DefaultValue((int)-1)]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Craft", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Craft
    {
      get { return _Craft; }
      set { _Craft = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CharacterState State
    {
      get { return _State; }
      set { _State = value; }
    }
    [global::ProtoBuf.ProtoMember(5, Name=@"EquippedSetElements", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> EquippedSetElements
    {
      get { return _EquippedSetElements; }
      set { _EquippedSetElements = value; }
    }
  
    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

  }

  /// <summary>
  /// Chat message envelope: a required Function, two optional strings and an optional error.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatMessage_Proto")]
  public class ChatMessage_Proto : global::ProtoBuf.IExtensible {
    private ChatFunction _Function;
    /// <summary>
    /// The name Tocken is also the wire Name. An empty string is the default and is not written.
    /// </summary>
    private string _Tocken = "";
    private string _AppId = "";
    /// <summary>
    /// Matches DefaultValue(CHAT_UNKNOWN_ERROR). Omitted when equal, and read back as this value
    /// when absent, so absence and an explicit unknown error look the same.
    /// </summary>
    private ChatError _Error = ChatError.CHAT_UNKNOWN_ERROR;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ChatFunction Function
    {
      get { return _Function; }
      set { _Function = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Tocken", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Tocken
    {
      get { return _Tocken; }
      set { _Tocken = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"AppId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string AppId
    {
      get { return _AppId; }
      set { _AppId = value; }
    }
    [global::System.ComponentModel.DefaultValue(ChatError.CHAT_UNKNOWN_ERROR)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ChatError Error
    {
      get { return _Error; }
      set { _Error = value; }
    }
    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

  }

  /// <summary>
  /// A chest type: id, subtype, a list of shape points, a drop list and a prefab name.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChestType_Proto")]
  public class ChestType_Proto : global::ProtoBuf.IExtensible {
    private int _Id;
    /// <summary>
    /// Each Vector3_Proto point becomes its own nested field-3 entry.
    /// </summary>
    private global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> _Shape = new global::System.Collections.Generic.List<Assets.Common.Vector3_Proto>();
    
    private global::System.Collections.Generic.List<Drop_Proto> _Drop = new global::System.Collections.Generic.List<Drop_Proto>();
    
    private ChestSubtype _Subtype;
    private string _PrefabForScene = "";
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    /// The field number governs the wire, not the declaration order. Subtype is 2 even though its
    /// backing field is declared after Shape and Drop.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Subtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ChestSubtype Subtype
    {
      get { return _Subtype; }
      set { _Subtype = value; }
    }
    [global::ProtoBuf.ProtoMember(3, Name=@"Shape", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> Shape
    {
      get { return _Shape; }
      set { _Shape = value; }
    }
  

    [global::ProtoBuf.ProtoMember(4, Name=@"Drop", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Drop_Proto> Drop
    {
      get { return _Drop; }
      set { _Drop = value; }
    }
  

    /// <summary>
    /// An empty prefab name is the default and is not written.
    /// </summary>
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string PrefabForScene
    {
      get { return _PrefabForScene; }
      set { _PrefabForScene = value; }
    }
    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

  }

  /// <summary>
  /// One placed chest: id, type, required position, reward list and zone.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChestItem_Proto")]
  public class ChestItem_Proto : global::ProtoBuf.IExtensible {
    private int _Id;
    
    private int _Type;
    /// <summary>
    /// No initializer, so a new instance holds null until Position is set.
    /// </summary>
    private Assets.Common.Vector3_Proto _Position;
    private global::System.Collections.Generic.List<Requirement_Proto> _RewardForOpen = new global::System.Collections.Generic.List<Requirement_Proto>();
    private int _Zone = -1;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Type
    {
      get { return _Type; }
      set { _Type = value; }
    }
    /// <summary>
    /// Required, and unlike the other Position properties it has no DefaultValue(null). It is
    /// treated as always present.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Assets.Common.Vector3_Proto Position
    {
      get { return _Position; }
      set { _Position = value; }
    }
    [global::ProtoBuf.ProtoMember(4, Name=@"RewardForOpen", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Requirement_Proto> RewardForOpen
    {
      get { return _RewardForOpen; }
      set { _RewardForOpen = value; }
    }
  

    /// <summary>
    /// Zone keeps the same -1 initializer and default pairing as CharacterType_Proto.Zone.
    /// </summary>
    [global::System.ComponentModel.DefaultValue((int)-1)]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Zone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Zone
    {
      get { return _Zone; }
      set { _Zone = value; }
    }
    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

  }

  /// <summary>
  /// Message envelope for chest operations, carrying an optional chest and error next to the
  /// required Function.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChestMessage_Proto")]
  public class ChestMessage_Proto : global::ProtoBuf.IExtensible {
    private ChestFunction _Function;
    private int _Id = (int)0;
    private ChestItem_Proto _Chest = null;
    /// <summary>
    /// Matches DefaultValue(CHEST_MISSING_DATA). An error with this value is omitted and is also
    /// what an absent field reads as.
    /// </summary>
    private ChestError _Error = ChestError.CHEST_MISSING_DATA;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ChestFunction Function
    {
      get { return _Function; }
      set { _Function = value; }
    }
    [global::System.ComponentModel.DefaultValue((int)0)]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Chest", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ChestItem_Proto Chest
    {
      get { return _Chest; }
      set { _Chest = value; }
    }
    [global::System.ComponentModel.DefaultValue(ChestError.CHEST_MISSING_DATA)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ChestError Error
    {
      get { return _Error; }
      set { _Error = value; }
    }
    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

  }

}

namespace Assets.Common {

  /// <summary>
  /// Two-component vector. Both doubles are required, so each is always written, including 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Vector2_Proto")]
  public class Vector2_Proto : global::ProtoBuf.IExtensible {
    private double _X;
    private double _Y;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"X", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public double X
    {
      get { return _X; }
      set { _X = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public double Y
    {
      get { return _Y; }
      set { _Y = value; }
    }

    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

  }

  /// <summary>
  /// Three-component vector, referenced by the entity classes through the Assets.Common qualifier
  /// for positions and chest shapes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Vector3_Proto")]
  public class Vector3_Proto : global::ProtoBuf.IExtensible {
    private double _X;
    private double _Y;
    private double _Z;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"X", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public double X
    {
      get { return _X; }
      set { _X = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public double Y
    {
      get { return _Y; }
      set { _Y = value; }
    }
    /// <summary>
    /// Required like X and Y. A point with Z equal to 0 still writes all three fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Z", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public double Z
    {
      get { return _Z; }
      set { _Z = value; }
    }
    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

  }

}
