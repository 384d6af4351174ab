/*
 * Defines three protobuf-net enums that give fixed integer wire values to module, result and error
 * codes carried in serialized messages. Each member's ProtoEnumAttribute Value matches its C#
 * value, so the integer written to the stream is the same number the code compares against. None
 * of the enums declares a zero member, and every numbering starts at 1 and runs without gaps.
 */
namespace Message
{
  using ProtoBuf;

  /// <summary>
  /// The Name in the contract attribute is the enum's name in protobuf schemas, separate from the
  /// C# identifier. Peers compare the numeric member values, so renumbering an existing member
  /// changes what already-serialized data decodes to.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"MessageModule")]
  public enum MessageModule
  {
    /// <summary>
    /// NONE takes 1 rather than 0. As a result, default(MessageModule) is 0, which matches no named
    /// member, and code that checks for an unset module cannot treat NONE as the default.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"NONE", Value=1)]
    NONE = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACHIEVEMENT", Value=2)]
    ACHIEVEMENT = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"AIR_TEMPLE", Value=3)]
    AIR_TEMPLE = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"ALTAR", Value=4)]
    ALTAR = 4,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"BED", Value=5)]
    BED = 5,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"BOT", Value=6)]
    BOT = 6,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"CEREMONY", Value=7)]
    CEREMONY = 7,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"CHAT", Value=8)]
    CHAT = 8,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"CHEST", Value=9)]
    CHEST = 9,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"CUSTOMIZE", Value=10)]
    CUSTOMIZE = 10,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"CURRENCY_OFFER", Value=11)]
    CURRENCY_OFFER = 11,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"DECORATION", Value=12)]
    DECORATION = 12,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"FRIEND", Value=13)]
    FRIEND = 13,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"GARBAGE", Value=14)]
    GARBAGE = 14,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"INCOME_ELEMENTS", Value=15)]
    INCOME_ELEMENTS = 15,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"KINO_ROOM", Value=16)]
    KINO_ROOM = 16,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"KITCHEN", Value=17)]
    KITCHEN = 17,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"LABORATORY", Value=18)]
    LABORATORY = 18,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"LEADERBOARD", Value=19)]
    LEADERBOARD = 19,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"LIBRARY", Value=20)]
    LIBRARY = 20,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"LIKE", Value=21)]
    LIKE = 21,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"LIGHT_TEMPLE", Value=22)]
    LIGHT_TEMPLE = 22,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"LOCATION", Value=23)]
    LOCATION = 23,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"MAILBOX", Value=24)]
    MAILBOX = 24,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"MANUFACTURE", Value=25)]
    MANUFACTURE = 25,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"MARKET", Value=26)]
    MARKET = 26,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"ORDER", Value=27)]
    ORDER = 27,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PLANT", Value=28)]
    PLANT = 28,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PLANTATION", Value=29)]
    PLANTATION = 29,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"PLAYER_DATA", Value=30)]
    PLAYER_DATA = 30,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"QUEST", Value=31)]
    QUEST = 31,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"RESOURCE_STORAGE", Value=32)]
    RESOURCE_STORAGE = 32,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"ROADSIDE_SHOP", Value=33)]
    ROADSIDE_SHOP = 33,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"STALL", Value=34)]
    STALL = 34,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"STELE", Value=35)]
    STELE = 35,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"SYSTEM_INTERNAL", Value=36)]
    SYSTEM_INTERNAL = 36,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TARSI_HOUSE", Value=37)]
    TARSI_HOUSE = 37,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TEA_HOUSE", Value=38)]
    TEA_HOUSE = 38,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TOTEM", Value=39)]
    TOTEM = 39,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER", Value=40)]
    USER = 40,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"WHEEL_OF_FORTUNE", Value=41)]
    WHEEL_OF_FORTUNE = 41,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"ZONE", Value=42)]
    ZONE = 42,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"CLIENT_WORKING", Value=43)]
    CLIENT_WORKING = 43,
    /// <summary>
    /// USER_INTERFACE at 44 is the highest value. Appending a new member with the next free number,
    /// 45, leaves every existing value and every stored message unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_INTERFACE", Value=44)]
    USER_INTERFACE = 44
  }

  /// <summary>
  /// The same numbering rules as MessageModule apply here: values run from 1 to 5, there is no zero
  /// member, and the Name strings fix the schema names.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"MessageResult")]
  public enum MessageResult
  {
    /// <summary>
    /// OK is 1, not 0. A field of this type left at its C# default holds 0 and compares unequal to
    /// OK.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"OK", Value=1)]
    OK = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"WAIT", Value=2)]
    WAIT = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"ERROR", Value=3)]
    ERROR = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"SERVER_MAINTENANCE", Value=4)]
    SERVER_MAINTENANCE = 4,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"LOGIN_AUTHORIZE_SERVER", Value=5)]
    LOGIN_AUTHORIZE_SERVER = 5
  }
  
  /// <summary>
  /// Every member name here begins with NONE_, and each attribute Value equals its C# constant,
  /// running 1 to 4.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"NoneError")]
  public enum NoneError
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"NONE_INTERNAL_ERROR", Value=1)]
    NONE_INTERNAL_ERROR = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"NONE_WRONG_VERSION", Value=2)]
    NONE_WRONG_VERSION = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"NONE_SERVER_TECHNICAL_WORK", Value=3)]
    NONE_SERVER_TECHNICAL_WORK = 3,
    /// <summary>
    /// NONE_UNKNOWN at 4 is the last value. As with the other enums, a new member should take the
    /// next unused number rather than reuse one.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"NONE_UNKNOWN", Value=4)]
    NONE_UNKNOWN = 4
  }
}
