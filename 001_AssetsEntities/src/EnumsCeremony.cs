/*
 * Declares the ceremony contract enums: error codes, the functions a ceremony request can name,
 * and the states of a ceremony table. Each is a protobuf-net contract whose members fix their wire
 * name and number through ProtoEnum, numbered from 1 without gaps. Error and function members
 * carry a CEREMONY_ prefix. The table states use bare names such as FREE, which also occurs in
 * CharacterState; each name is scoped by its own enum type, so they do not clash.
 */
using ProtoBuf;

namespace Assets.Entities
{
    /// <summary>
    /// Five errors, 1 to 5, kept in a type separate from CeremonyFunction, so the same number means
    /// different things in the two enums.
    /// </summary>
    [ProtoContract(Name = "CeremonyError")]
    public enum CeremonyError
    {
        [ProtoEnum(Name = "CEREMONY_MISSING_DATA", Value = 1)]
        CEREMONY_MISSING_DATA = 1,

        [ProtoEnum(Name = "CEREMONY_INCORRECT_FUNCTION", Value = 2)]
        CEREMONY_INCORRECT_FUNCTION = 2,

        [ProtoEnum(Name = "CEREMONY_INCORRECT_ID", Value = 3)]
        CEREMONY_INCORRECT_ID = 3,

        [ProtoEnum(Name = "CEREMONY_IMPOSSIBLE_REQUIREMENT", Value = 4)]
        CEREMONY_IMPOSSIBLE_REQUIREMENT = 4,

        [ProtoEnum(Name = "CEREMONY_INCORRECT_POSITION", Value = 5)]
        CEREMONY_INCORRECT_POSITION = 5
    }

    /// <summary>
    /// Fifteen functions, 1 to 15. CEREMONY_NONE holds 1, so a field of this type that is never
    /// assigned holds 0 rather than CEREMONY_NONE.
    /// </summary>
    [ProtoContract(Name = "CeremonyFunction")]
    public enum CeremonyFunction
    {
        [ProtoEnum(Name = "CEREMONY_NONE", Value = 1)]
        CEREMONY_NONE = 1,

        [ProtoEnum(Name = "CEREMONY_OPEN_TABLE", Value = 2)]
        CEREMONY_OPEN_TABLE = 2,

        [ProtoEnum(Name = "CEREMONY_CHANGE_GUESTS_ON_TABLE", Value = 3)]
        CEREMONY_CHANGE_GUESTS_ON_TABLE = 3,

        [ProtoEnum(Name = "CEREMONY_SERVE_TABLE", Value = 4)]
        CEREMONY_SERVE_TABLE = 4,

        [ProtoEnum(Name = "CEREMONY_COLLECT_REWARD_ON_TABLE", Value = 5)]
        CEREMONY_COLLECT_REWARD_ON_TABLE = 5,

        [ProtoEnum(Name = "CEREMONY_START_RESTORE", Value = 6)]
        CEREMONY_START_RESTORE = 6,

        [ProtoEnum(Name = "CEREMONY_ACCELERATE_RESTORE", Value = 7)]
        CEREMONY_ACCELERATE_RESTORE = 7,

        [ProtoEnum(Name = "CEREMONY_COMPLETE_RESTORE", Value = 8)]
        CEREMONY_COMPLETE_RESTORE = 8,

        [ProtoEnum(Name = "CEREMONY_ASK_FOR_HELP", Value = 9)]
        CEREMONY_ASK_FOR_HELP = 9,

        [ProtoEnum(Name = "CEREMONY_HELP_RECIEVED", Value = 10)]
        CEREMONY_HELP_RECIEVED = 10,

        [ProtoEnum(Name = "CEREMONY_PROVIDE_HELP", Value = 11)]
        CEREMONY_PROVIDE_HELP = 11,

        [ProtoEnum(Name = "CEREMONY_THANK_LETTER", Value = 12)]
        CEREMONY_THANK_LETTER = 12,

        [ProtoEnum(Name = "CEREMONY_ACCELERATE_CONSUMPTION", Value = 13)]
        CEREMONY_ACCELERATE_CONSUMPTION = 13,

        [ProtoEnum(Name = "CEREMONY_MOVE", Value = 14)]
        CEREMONY_MOVE = 14,

        [ProtoEnum(Name = "CEREMONY_LIST", Value = 15)]
        CEREMONY_LIST = 15
    }

    /// <summary>
    /// FREE is 5 here but 1 in CharacterState, so converting between the two types by number would
    /// give the wrong state.
    /// </summary>
    [ProtoContract(Name = "CeremonyTableState")]
    public enum CeremonyTableState
    {
        [ProtoEnum(Name = "CLOSED", Value = 1)]
        CLOSED = 1,

        [ProtoEnum(Name = "CONSUMING", Value = 2)]
        CONSUMING = 2,

        [ProtoEnum(Name = "WAITING_TO_COLLECT_REWARD", Value = 3)]
        WAITING_TO_COLLECT_REWARD = 3,

        [ProtoEnum(Name = "SERVING", Value = 4)]
        SERVING = 4,

        [ProtoEnum(Name = "FREE", Value = 5)]
        FREE = 5
    }
}
