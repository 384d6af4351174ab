/*
 * Defines the protobuf-net contracts for a block of game constants, for garbage types and for
 * placed garbage items. GameConstant_Proto is the root: it holds a version record, required
 * community constants, optional stele constants with a nested Range_Proto, string lists and
 * SpecialDropInfluence entries, each of which has its own subtype list. The classes carry no
 * logic. protobuf-net maps each property to its tag, always writes required members, and writes
 * optional ones only when they differ from their DefaultValue. Each class keeps unknown fields in
 * extensionObject.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
using System.Collections.Generic;
namespace Assets.Entities
{
    /// <summary>
    /// Holds an integer pair. Both bounds are required, so both are written even when zero, and
    /// they are stored as given, with no check of Min against Max.
    /// </summary>
    [System.Serializable, ProtoContract(Name=@"Range_Proto")]
    public class Range_Proto : IExtensible
    {
        private int _Min;
        [ProtoMember(1, IsRequired = true, Name=@"Min", DataFormat = DataFormat.TwosComplement)]
        public int Min
        {
          get { return _Min; }
          set { _Min = value; }
        }
        private int _Max;
        [ProtoMember(2, IsRequired = true, Name=@"Max", DataFormat = DataFormat.TwosComplement)]
        public int Max
        {
          get { return _Max; }
          set { _Max = value; }
        }
        /// <summary>
        /// Holds fields whose tags this class does not know. Extensible.GetExtensionObject creates
        /// the object only when createIfMissing is true, so a message read without unknown fields
        /// leaves it null.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    /// <summary>
    /// All four members are optional. The integers default to 0 and the range defaults to null, and
    /// a member equal to its default is left out of the stream, so a fresh instance serialises to
    /// an empty message.
    /// </summary>
    [System.Serializable, ProtoContract(Name=@"SteleConstants_Proto")]
    public class SteleConstants_Proto : IExtensible
    {
        private int _ChargeOnTouch = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(1, IsRequired = false, Name=@"ChargeOnTouch", DataFormat = DataFormat.TwosComplement)]
        public int ChargeOnTouch
        {
          get { return _ChargeOnTouch; }
          set { _ChargeOnTouch = value; }
        }
        /// <summary>
        /// Like ChargeOnTouch, this is written as a plain varint only when it is non-zero. An
        /// absent tag reads back as 0.
        /// </summary>
        private int _SecondsOnCharge = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name=@"SecondsOnCharge", DataFormat = DataFormat.TwosComplement)]
        public int SecondsOnCharge
        {
          get { return _SecondsOnCharge; }
          set { _SecondsOnCharge = value; }
        }
        private int _SteleheadLevelMax = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name=@"SteleheadLevelMax", DataFormat = DataFormat.TwosComplement)]
        public int SteleheadLevelMax
        {
          get { return _SteleheadLevelMax; }
          set { _SteleheadLevelMax = value; }
        }
        /// <summary>
        /// Null means the range is absent from the stream, so callers must test for null before
        /// reading Min or Max.
        /// </summary>
        private Assets.Entities.Range_Proto _RewardCountRangeForDestroy = null;
        [ProtoMember(4, IsRequired = false, Name=@"RewardCountRangeForDestroy", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public Assets.Entities.Range_Proto RewardCountRangeForDestroy
        {
          get { return _RewardCountRangeForDestroy; }
          set { _RewardCountRangeForDestroy = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  
    /// <summary>
    /// SearchCount, MaxSize and HashOutputMaxLength are required and always written, so a value of
    /// 0 still appears on the wire. TollForCreate is a repeated field of Requirement_Proto items.
    /// </summary>
    [System.Serializable, ProtoContract(Name=@"CommunityConstants_Proto")]
    public class CommunityConstants_Proto : IExtensible
    {
        private int _SearchCount;
        [ProtoMember(1, IsRequired = true, Name=@"SearchCount", DataFormat = DataFormat.TwosComplement)]
        public int SearchCount
        {
          get { return _SearchCount; }
          set { _SearchCount = value; }
        }
        private int _MaxSize;
        [ProtoMember(2, IsRequired = true, Name=@"MaxSize", DataFormat = DataFormat.TwosComplement)]
        public int MaxSize
        {
          get { return _MaxSize; }
          set { _MaxSize = value; }
        }
        /// <summary>
        /// The list is created empty so code can add to it at once. The setter assigns whatever
        /// list it is given, which replaces this one.
        /// </summary>
        private List<Assets.Entities.Requirement_Proto> _TollForCreate = new List<Assets.Entities.Requirement_Proto>();
        [ProtoMember(3, Name=@"TollForCreate", DataFormat = DataFormat.Default)]
        public List<Assets.Entities.Requirement_Proto> TollForCreate
        {
          get { return _TollForCreate; }
          set { _TollForCreate = value; }
        }
        /// <summary>
        /// Tag 4 follows the list at tag 3. Tags, not declaration order, decide how the wire maps
        /// to members.
        /// </summary>
        private int _HashOutputMaxLength;
        [ProtoMember(4, IsRequired = true, Name=@"HashOutputMaxLength", DataFormat = DataFormat.TwosComplement)]
        public int HashOutputMaxLength
        {
          get { return _HashOutputMaxLength; }
          set { _HashOutputMaxLength = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  
    /// <summary>
    /// Pairs a required integer Type with a repeated list of subtypes that may be empty.
    /// </summary>
    [System.Serializable, ProtoContract(Name=@"SpecialDropInfluence")]
    public class SpecialDropInfluence : IExtensible
    {
        /// <summary>
        /// Type is a plain int rather than an enum, so any integer round-trips without being
        /// checked against a set of values.
        /// </summary>
        private int _Type;
        [ProtoMember(1, IsRequired = true, Name=@"Type", DataFormat = DataFormat.TwosComplement)]
        public int Type
        {
          get { return _Type; }
          set { _Type = value; }
        }
        private List<Assets.Entities.SpecialDropInfluenceSubtype> _Subtypes = new List<Assets.Entities.SpecialDropInfluenceSubtype>();
        [ProtoMember(2, Name=@"Subtypes", DataFormat = DataFormat.Default)]
        public List<Assets.Entities.SpecialDropInfluenceSubtype> Subtypes
        {
          get { return _Subtypes; }
          set { _Subtypes = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Tags start at 2 and no member uses tag 1, so a tag-1 field in incoming data lands in
    /// extensionObject rather than in a property. All three members are required and are written
    /// even when they are zero.
    /// </summary>
    [System.Serializable, ProtoContract(Name=@"SpecialDropInfluenceSubtype")]
    public class SpecialDropInfluenceSubtype : IExtensible
    {
        /// <summary>
        /// An enum with TwosComplement is written as its underlying integer, encoded as a varint.
        /// </summary>
        private Assets.Entities.RequirementType _RequirementType;
        [ProtoMember(2, IsRequired = true, Name=@"RequirementType", DataFormat = DataFormat.TwosComplement)]
        public Assets.Entities.RequirementType RequirementType
        {
          get { return _RequirementType; }
          set { _RequirementType = value; }
        }
        private int _ElementId;
        [ProtoMember(3, IsRequired = true, Name=@"ElementId", DataFormat = DataFormat.TwosComplement)]
        public int ElementId
        {
          get { return _ElementId; }
          set { _ElementId = value; }
        }
        private double _Chance;
        [ProtoMember(4, IsRequired = true, Name=@"Chance", DataFormat = DataFormat.TwosComplement)]
        public double Chance
        {
          get { return _Chance; }
          set { _Chance = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  
    /// <summary>
    /// Every member is optional. ServerVersion and AdminDataHash default to an empty string and
    /// DataVersion to 0. A member equal to its default is omitted when written and restored to that
    /// default when it is absent on read.
    /// </summary>
    [System.Serializable, ProtoContract(Name=@"GameConstantVersion_Proto")]
    public class GameConstantVersion_Proto : IExtensible
    {
        private string _ServerVersion = "";
        [ProtoMember(1, IsRequired = false, Name=@"ServerVersion", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string ServerVersion
        {
          get { return _ServerVersion; }
          set { _ServerVersion = value; }
        }
        private int _DataVersion = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name=@"DataVersion", DataFormat = DataFormat.TwosComplement)]
        public int DataVersion
        {
          get { return _DataVersion; }
          set { _DataVersion = value; }
        }
        private string _AdminDataHash = "";
        [ProtoMember(3, IsRequired = false, Name=@"AdminDataHash", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string AdminDataHash
        {
          get { return _AdminDataHash; }
          set { _AdminDataHash = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    /// <summary>
    /// This is the root contract. Tags 1–15 and 19–20 are required integers or messages written on
    /// every serialisation, tag 16 is an optional message, and tags 17, 18 and 21 are repeated
    /// lists.
    /// </summary>
    [System.Serializable, ProtoContract(Name=@"GameConstant_Proto")]
    public class GameConstant_Proto : IExtensible
    {
        /// <summary>
        /// No initializer, so a fresh instance has a null Version until one is assigned or read.
        /// </summary>
        private Assets.Entities.GameConstantVersion_Proto _Version;
        [ProtoMember(1, IsRequired = true, Name=@"Version", DataFormat = DataFormat.Default)]
        public Assets.Entities.GameConstantVersion_Proto Version
        {
          get { return _Version; }
          set { _Version = value; }
        }
        /// <summary>
        /// Required integers such as this one hold the int default of 0 on a fresh instance and are
        /// written even when 0. A stored 0 therefore looks the same on the wire as a value that was
        /// never set.
        /// </summary>
        private int _DayBoostCoefficient;
        [ProtoMember(2, IsRequired = true, Name=@"DayBoostCoefficient", DataFormat = DataFormat.TwosComplement)]
        public int DayBoostCoefficient
        {
          get { return _DayBoostCoefficient; }
          set { _DayBoostCoefficient = value; }
        }
        private int _HourBoostCoefficient;
        [ProtoMember(3, IsRequired = true, Name=@"HourBoostCoefficient", DataFormat = DataFormat.TwosComplement)]
        public int HourBoostCoefficient
        {
          get { return _HourBoostCoefficient; }
          set { _HourBoostCoefficient = value; }
        }
        private int _CountOfRequestsForRestorationPlant;
        [ProtoMember(4, IsRequired = true, Name=@"CountOfRequestsForRestorationPlant", DataFormat = DataFormat.TwosComplement)]
        public int CountOfRequestsForRestorationPlant
        {
          get { return _CountOfRequestsForRestorationPlant; }
          set { _CountOfRequestsForRestorationPlant = value; }
        }
        private int _TimeForRefreshOfRequestForRestorationPlant;
        [ProtoMember(5, IsRequired = true, Name=@"TimeForRefreshOfRequestForRestorationPlant", DataFormat = DataFormat.TwosComplement)]
        public int TimeForRefreshOfRequestForRestorationPlant
        {
          get { return _TimeForRefreshOfRequestForRestorationPlant; }
          set { _TimeForRefreshOfRequestForRestorationPlant = value; }
        }
        private int _CountOfNaturalResourceForOpenOnLevelUp;
        [ProtoMember(6, IsRequired = true, Name=@"CountOfNaturalResourceForOpenOnLevelUp", DataFormat = DataFormat.TwosComplement)]
        public int CountOfNaturalResourceForOpenOnLevelUp
        {
          get { return _CountOfNaturalResourceForOpenOnLevelUp; }
          set { _CountOfNaturalResourceForOpenOnLevelUp = value; }
        }
        private int _GarbageGeneratorTimeToRenew;
        [ProtoMember(7, IsRequired = true, Name=@"GarbageGeneratorTimeToRenew", DataFormat = DataFormat.TwosComplement)]
        public int GarbageGeneratorTimeToRenew
        {
          get { return _GarbageGeneratorTimeToRenew; }
          set { _GarbageGeneratorTimeToRenew = value; }
        }
        private int _GarbageGeneratorMaxCount;
        [ProtoMember(8, IsRequired = true, Name=@"GarbageGeneratorMaxCount", DataFormat = DataFormat.TwosComplement)]
        public int GarbageGeneratorMaxCount
        {
          get { return _GarbageGeneratorMaxCount; }
          set { _GarbageGeneratorMaxCount = value; }
        }
        private int _GarbageGeneratorMinLevelToGenerate;
        [ProtoMember(9, IsRequired = true, Name=@"GarbageGeneratorMinLevelToGenerate", DataFormat = DataFormat.TwosComplement)]
        public int GarbageGeneratorMinLevelToGenerate
        {
          get { return _GarbageGeneratorMinLevelToGenerate; }
          set { _GarbageGeneratorMinLevelToGenerate = value; }
        }
        private int _DailyChestTimeToRenew;
        [ProtoMember(10, IsRequired = true, Name=@"DailyChestTimeToRenew", DataFormat = DataFormat.TwosComplement)]
        public int DailyChestTimeToRenew
        {
          get { return _DailyChestTimeToRenew; }
          set { _DailyChestTimeToRenew = value; }
        }
        private int _DailyChestMaxCount;
        [ProtoMember(11, IsRequired = true, Name=@"DailyChestMaxCount", DataFormat = DataFormat.TwosComplement)]
        public int DailyChestMaxCount
        {
          get { return _DailyChestMaxCount; }
          set { _DailyChestMaxCount = value; }
        }
        private int _FriendChestMaxCount;
        [ProtoMember(12, IsRequired = true, Name=@"FriendChestMaxCount", DataFormat = DataFormat.TwosComplement)]
        public int FriendChestMaxCount
        {
          get { return _FriendChestMaxCount; }
          set { _FriendChestMaxCount = value; }
        }
        private int _PlayerActivityBeforeBeForgotten;
        [ProtoMember(13, IsRequired = true, Name=@"PlayerActivityBeforeBeForgotten", DataFormat = DataFormat.TwosComplement)]
        public int PlayerActivityBeforeBeForgotten
        {
          get { return _PlayerActivityBeforeBeForgotten; }
          set { _PlayerActivityBeforeBeForgotten = value; }
        }
        private int _TimeToRestoreAcceptingAltarHelpAttempt;
        [ProtoMember(14, IsRequired = true, Name=@"TimeToRestoreAcceptingAltarHelpAttempt", DataFormat = DataFormat.TwosComplement)]
        public int TimeToRestoreAcceptingAltarHelpAttempt
        {
          get { return _TimeToRestoreAcceptingAltarHelpAttempt; }
          set { _TimeToRestoreAcceptingAltarHelpAttempt = value; }
        }
        /// <summary>
        /// Required and with no initializer, so it starts null, just as Version does.
        /// </summary>
        private Assets.Entities.CommunityConstants_Proto _CommunityConstants;
        [ProtoMember(15, IsRequired = true, Name=@"CommunityConstants", DataFormat = DataFormat.Default)]
        public Assets.Entities.CommunityConstants_Proto CommunityConstants
        {
          get { return _CommunityConstants; }
          set { _CommunityConstants = value; }
        }
        /// <summary>
        /// Unlike CommunityConstants, this member is optional with null as its default. Leaving it
        /// unset writes nothing for tag 16, and a payload without tag 16 reads back as null.
        /// </summary>
        private Assets.Entities.SteleConstants_Proto _SteleConstants = null;
        [ProtoMember(16, IsRequired = false, Name=@"SteleConstants", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public Assets.Entities.SteleConstants_Proto SteleConstants
        {
          get { return _SteleConstants; }
          set { _SteleConstants = value; }
        }
        /// <summary>
        /// A repeated field keeps its strings in order. An empty list writes no tag-17 entries and
        /// reads back as an empty list, because of the initializer.
        /// </summary>
        private List<string> _QuestCharacterDialogGeneratedPhrases = new List<string>();
        [ProtoMember(17, Name=@"QuestCharacterDialogGeneratedPhrases", DataFormat = DataFormat.Default)]
        public List<string> QuestCharacterDialogGeneratedPhrases
        {
          get { return _QuestCharacterDialogGeneratedPhrases; }
          set { _QuestCharacterDialogGeneratedPhrases = value; }
        }

        /// <summary>
        /// Behaves like tag 17: ordered strings, empty by default.
        /// </summary>
        private List<string> _QuestGeneratedTitles = new List<string>();
        [ProtoMember(18, Name=@"QuestGeneratedTitles", DataFormat = DataFormat.Default)]
        public List<string> QuestGeneratedTitles
        {
          get { return _QuestGeneratedTitles; }
          set { _QuestGeneratedTitles = value; }
        }

        private int _TimeForCompleteQuest;
        [ProtoMember(19, IsRequired = true, Name=@"TimeForCompleteQuest", DataFormat = DataFormat.TwosComplement)]
        public int TimeForCompleteQuest
        {
          get { return _TimeForCompleteQuest; }
          set { _TimeForCompleteQuest = value; }
        }
        /// <summary>
        /// Required like the other integers. The class itself does not relate this count to the
        /// length of SpecialDropInfluences.
        /// </summary>
        private int _MaxSpecialDropInfluencesType;
        [ProtoMember(20, IsRequired = true, Name=@"MaxSpecialDropInfluencesType", DataFormat = DataFormat.TwosComplement)]
        public int MaxSpecialDropInfluencesType
        {
          get { return _MaxSpecialDropInfluencesType; }
          set { _MaxSpecialDropInfluencesType = value; }
        }
        /// <summary>
        /// Each SpecialDropInfluence is written as its own length-prefixed tag-21 entry. The list
        /// stays empty until it is filled.
        /// </summary>
        private List<Assets.Entities.SpecialDropInfluence> _SpecialDropInfluences = new List<Assets.Entities.SpecialDropInfluence>();
        [ProtoMember(21, Name=@"SpecialDropInfluences", DataFormat = DataFormat.Default)]
        public List<Assets.Entities.SpecialDropInfluence> SpecialDropInfluences
        {
          get { return _SpecialDropInfluences; }
          set { _SpecialDropInfluences = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    /// <summary>
    /// Describes one garbage type. Id, Name, Subtype and TimeForDestroy are required.
    /// PrefabForScene and SpriteForUI are optional strings that default to empty. Three repeated
    /// lists hold shape points, destroy costs and drops.
    /// </summary>
    [System.Serializable, ProtoContract(Name=@"GarbageType_Proto")]
    public class GarbageType_Proto : IExtensible
    {
        private int _Id;
        [ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = DataFormat.TwosComplement)]
        public int Id
        {
          get { return _Id; }
          set { _Id = value; }
        }
        /// <summary>
        /// Tag 4 is declared before tags 2 and 3, which appear further down. protobuf-net orders
        /// fields by tag, so moving declarations has no effect on the wire, but changing a number
        /// does.
        /// </summary>
        private List<Assets.Common.Vector3_Proto> _Shape = new List<Assets.Common.Vector3_Proto>();
        [ProtoMember(4, Name=@"Shape", DataFormat = DataFormat.Default)]
        public List<Assets.Common.Vector3_Proto> Shape
        {
          get { return _Shape; }
          set { _Shape = value; }
        }
        /// <summary>
        /// Destroy costs reuse Requirement_Proto, the same type as
        /// CommunityConstants.TollForCreate.
        /// </summary>
        private List<Assets.Entities.Requirement_Proto> _TollForDestroy = new List<Assets.Entities.Requirement_Proto>();
        [ProtoMember(5, Name=@"TollForDestroy", DataFormat = DataFormat.Default)]
        public List<Assets.Entities.Requirement_Proto> TollForDestroy
        {
          get { return _TollForDestroy; }
          set { _TollForDestroy = value; }
        }
        private int _TimeForDestroy;
        [ProtoMember(6, IsRequired = true, Name=@"TimeForDestroy", DataFormat = DataFormat.TwosComplement)]
        public int TimeForDestroy
        {
          get { return _TimeForDestroy; }
          set { _TimeForDestroy = value; }
        }
        /// <summary>
        /// Drop_Proto entries are written one per tag-7 occurrence, in list order.
        /// </summary>
        private List<Assets.Entities.Drop_Proto> _Drop = new List<Assets.Entities.Drop_Proto>();
        [ProtoMember(7, Name=@"Drop", DataFormat = DataFormat.Default)]
        public List<Assets.Entities.Drop_Proto> Drop
        {
          get { return _Drop; }
          set { _Drop = value; }
        }
        /// <summary>
        /// An empty string stands for no value: it is omitted when written, and an absent tag 8
        /// reads back as empty, not null.
        /// </summary>
        private string _PrefabForScene = "";
        [DefaultValue("")]
        [ProtoMember(8, IsRequired = false, Name=@"PrefabForScene", DataFormat = DataFormat.Default)]
        public string PrefabForScene
        {
          get { return _PrefabForScene; }
          set { _PrefabForScene = value; }
        }
        private string _SpriteForUI = "";
        [DefaultValue("")]
        [ProtoMember(9, IsRequired = false, Name=@"SpriteForUI", DataFormat = DataFormat.Default)]
        public string SpriteForUI
        {
          get { return _SpriteForUI; }
          set { _SpriteForUI = value; }
        }
        /// <summary>
        /// No initializer, so Name is null on a fresh instance, while the two optional strings
        /// above start empty.
        /// </summary>
        private string _Name;
        [ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = DataFormat.Default)]
        public string Name
        {
          get { return _Name; }
          set { _Name = value; }
        }
        private Assets.Entities.GarbageSubtype _Subtype;
        [ProtoMember(3, IsRequired = true, Name=@"Subtype", DataFormat = DataFormat.TwosComplement)]
        public Assets.Entities.GarbageSubtype Subtype
        {
          get { return _Subtype; }
          set { _Subtype = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  
    /// <summary>
    /// Describes one placed garbage item. Id, Type and Position are required, StartTimeForDestroy
    /// is optional, and RewardForDestroy is a repeated list.
    /// </summary>
    [System.Serializable, ProtoContract(Name=@"GarbageItem_Proto")]
    public class GarbageItem_Proto : IExtensible
    {
        private int _Id;
        [ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = DataFormat.TwosComplement)]
        public int Id
        {
          get { return _Id; }
          set { _Id = value; }
        }
        private int _Type;
        [ProtoMember(2, IsRequired = true, Name=@"Type", DataFormat = DataFormat.TwosComplement)]
        public int Type
        {
          get { return _Type; }
          set { _Type = value; }
        }
        /// <summary>
        /// Defaults to -1 in both the initializer and DefaultValue, so -1 is never written and an
        /// absent tag 4 reads back as -1. Any other value is written: 0 takes a single varint byte,
        /// while other negative values take ten bytes under TwosComplement.
        /// </summary>
        private int _StartTimeForDestroy = -1;
        [DefaultValue(-1)]
        [ProtoMember(4, IsRequired = false, Name=@"StartTimeForDestroy", DataFormat = DataFormat.TwosComplement)]
        public int StartTimeForDestroy
        {
          get { return _StartTimeForDestroy; }
          set { _StartTimeForDestroy = value; }
        }
        /// <summary>
        /// Empty until filled, so an item read with no tag-5 entries keeps this empty list.
        /// </summary>
        private List<Assets.Entities.Requirement_Proto> _RewardForDestroy = new List<Assets.Entities.Requirement_Proto>();
        [ProtoMember(5, Name=@"RewardForDestroy", DataFormat = DataFormat.Default)]
        public List<Assets.Entities.Requirement_Proto> RewardForDestroy
        {
          get { return _RewardForDestroy; }
          set { _RewardForDestroy = value; }
        }
        /// <summary>
        /// Tag 3 is declared last but is required. With no initializer, it is null on a fresh
        /// instance.
        /// </summary>
        private Assets.Common.Vector3_Proto _Position;
        [ProtoMember(3, IsRequired = true, Name=@"Position", DataFormat = DataFormat.Default)]
        public Assets.Common.Vector3_Proto Position
        {
          get { return _Position; }
          set { _Position = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
