/*
 * Declares the customization contract enums for error codes and the requested customization
 * function. Each is a protobuf-net contract whose members fix their wire name and number through
 * ProtoEnum, starting at 1.
 */
using ProtoBuf;

namespace Assets.Entities
{
    /// <summary>
    /// Four errors, 1 to 4. These numbers overlap those of other error enums, so the enum type
    /// decides what a value such as 3 means.
    /// </summary>
    [ProtoContract(Name = "CustomizeError")]
    public enum CustomizeError
    {
        [ProtoEnum(Name = "CUSTOMIZE_MISSING_DATA", Value = 1)]
        CUSTOMIZE_MISSING_DATA = 1,

        [ProtoEnum(Name = "CUSTOMIZE_INCORRECT_FUNCTION", Value = 2)]
        CUSTOMIZE_INCORRECT_FUNCTION = 2,

        [ProtoEnum(Name = "CUSTOMIZE_INCORRECT_ID", Value = 3)]
        CUSTOMIZE_INCORRECT_ID = 3,

        [ProtoEnum(Name = "CUSTOMIZE_INCORRECT_CHARACTER", Value = 4)]
        CUSTOMIZE_INCORRECT_CHARACTER = 4
    }

    /// <summary>
    /// Seven functions, 1 to 7, with CUSTOMIZE_NONE at 1 and CUSTOMIZE_LIST last at 7.
    /// </summary>
    [ProtoContract(Name = "CustomizeFunction")]
    public enum CustomizeFunction
    {
        [ProtoEnum(Name = "CUSTOMIZE_NONE", Value = 1)]
        CUSTOMIZE_NONE = 1,

        [ProtoEnum(Name = "CUSTOMIZE_OUTFIT_SAVE", Value = 2)]
        CUSTOMIZE_OUTFIT_SAVE = 2,

        [ProtoEnum(Name = "CUSTOMIZE_BUY", Value = 3)]
        CUSTOMIZE_BUY = 3,

        [ProtoEnum(Name = "CUSTOMIZE_UNLOCK", Value = 4)]
        CUSTOMIZE_UNLOCK = 4,

        [ProtoEnum(Name = "CUSTOMIZE_OUTFIT_VIEW", Value = 5)]
        CUSTOMIZE_OUTFIT_VIEW = 5,

        [ProtoEnum(Name = "CUSTOMIZE_COLLECT_REWARD_FOR_FULL_SET", Value = 6)]
        CUSTOMIZE_COLLECT_REWARD_FOR_FULL_SET = 6,

        [ProtoEnum(Name = "CUSTOMIZE_LIST", Value = 7)]
        CUSTOMIZE_LIST = 7
    }
}
