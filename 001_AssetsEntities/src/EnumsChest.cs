/*
 * Declares the chest contract enums: error codes, the requested chest function and the chest
 * subtype. Each is a protobuf-net contract whose members fix their wire name and number through
 * ProtoEnum, starting at 1.
 */
using ProtoBuf;

namespace Assets.Entities
{
    [ProtoContract(Name = "ChestError")]
    public enum ChestError
    {
        [ProtoEnum(Name = "CHEST_MISSING_DATA", Value = 1)]
        CHEST_MISSING_DATA = 1,

        [ProtoEnum(Name = "CHEST_INCORRECT_FUNCTION", Value = 2)]
        CHEST_INCORRECT_FUNCTION = 2,

        [ProtoEnum(Name = "CHEST_INCORRECT_ID", Value = 3)]
        CHEST_INCORRECT_ID = 3,

        [ProtoEnum(Name = "CHEST_IMPOSSIBLE_REQUIREMENT", Value = 4)]
        CHEST_IMPOSSIBLE_REQUIREMENT = 4
    }

    /// <summary>
    /// Four functions, 1 to 4. CHEST_NONE holds 1, so an unassigned field of this type holds 0
    /// instead.
    /// </summary>
    [ProtoContract(Name = "ChestFunction")]
    public enum ChestFunction
    {
        [ProtoEnum(Name = "CHEST_NONE", Value = 1)]
        CHEST_NONE = 1,

        [ProtoEnum(Name = "CHEST_OPEN", Value = 2)]
        CHEST_OPEN = 2,

        [ProtoEnum(Name = "CHEST_GENERATE_DAILY_CHESTS", Value = 3)]
        CHEST_GENERATE_DAILY_CHESTS = 3,

        [ProtoEnum(Name = "CHEST_LIST", Value = 4)]
        CHEST_LIST = 4
    }

    /// <summary>
    /// Three subtypes, 1 to 3, with no NONE member, so every named value here is a concrete kind of
    /// chest.
    /// </summary>
    [ProtoContract(Name = "ChestSubtype")]
    public enum ChestSubtype
    {
        [ProtoEnum(Name = "DAILY_CHEST", Value = 1)]
        DAILY_CHEST = 1,

        [ProtoEnum(Name = "ZONE_CHEST", Value = 2)]
        ZONE_CHEST = 2,

        [ProtoEnum(Name = "FRIEND_CHEST", Value = 3)]
        FRIEND_CHEST = 3
    }
}
