/*
 * Declares the character contract enums for gender, size, state, role and behaviour. Each is a
 * protobuf-net contract whose members fix their wire name and number through ProtoEnum, starting
 * at 1. The first four use upper-case member names. CharacterBehaviour uses PascalCase, and its
 * ProtoEnum names copy that casing exactly.
 */
using ProtoBuf;

namespace Assets.Entities
{
    /// <summary>
    /// Two members, 1 and 2. The value 0, the default of an unassigned field, is neither of them.
    /// </summary>
    [ProtoContract(Name = "CharacterGender")]
    public enum CharacterGender
    {
        [ProtoEnum(Name = "MALE", Value = 1)]
        MALE = 1,

        [ProtoEnum(Name = "FEMALE", Value = 2)]
        FEMALE = 2
    }

    [ProtoContract(Name = "CharacterSize")]
    public enum CharacterSize
    {
        [ProtoEnum(Name = "SMALL", Value = 1)]
        SMALL = 1,

        [ProtoEnum(Name = "MEDIUM", Value = 2)]
        MEDIUM = 2,

        [ProtoEnum(Name = "LARGE", Value = 3)]
        LARGE = 3
    }

    /// <summary>
    /// Six states, 1 to 6. FREE is 1 here, whereas CeremonyTableState.FREE is 5, so the two are not
    /// interchangeable by number.
    /// </summary>
    [ProtoContract(Name = "CharacterState")]
    public enum CharacterState
    {
        [ProtoEnum(Name = "FREE", Value = 1)]
        FREE = 1,

        [ProtoEnum(Name = "BUSY", Value = 2)]
        BUSY = 2,

        [ProtoEnum(Name = "BLOCKED", Value = 3)]
        BLOCKED = 3,

        [ProtoEnum(Name = "CAN_BE_BOUGHT", Value = 4)]
        CAN_BE_BOUGHT = 4,

        [ProtoEnum(Name = "GONE", Value = 5)]
        GONE = 5,

        [ProtoEnum(Name = "NEW_YEAR_EVENT", Value = 6)]
        NEW_YEAR_EVENT = 6
    }

    /// <summary>
    /// Thirteen roles, 1 to 13, with no Flags attribute, so the values are not bit masks. For
    /// example, OR-ing GUEST (1) with STORY_KEEPER (2) gives 3, which is ADDITIONAL_BOUGHT.
    /// </summary>
    [ProtoContract(Name = "CharacterRole")]
    public enum CharacterRole
    {
        [ProtoEnum(Name = "GUEST", Value = 1)]
        GUEST = 1,

        [ProtoEnum(Name = "STORY_KEEPER", Value = 2)]
        STORY_KEEPER = 2,

        [ProtoEnum(Name = "ADDITIONAL_BOUGHT", Value = 3)]
        ADDITIONAL_BOUGHT = 3,

        [ProtoEnum(Name = "TRAVELER", Value = 4)]
        TRAVELER = 4,

        [ProtoEnum(Name = "UNMOVABLE", Value = 5)]
        UNMOVABLE = 5,

        [ProtoEnum(Name = "TRAVELER_NOT_STORY_KEEPER", Value = 6)]
        TRAVELER_NOT_STORY_KEEPER = 6,

        [ProtoEnum(Name = "GOAL_TRAVELER_FOR_TREES", Value = 7)]
        GOAL_TRAVELER_FOR_TREES = 7,

        [ProtoEnum(Name = "CRAFT", Value = 8)]
        CRAFT = 8,

        [ProtoEnum(Name = "CLICK_MACHINE", Value = 9)]
        CLICK_MACHINE = 9,

        [ProtoEnum(Name = "BLOCK", Value = 10)]
        BLOCK = 10,

        [ProtoEnum(Name = "DECOY", Value = 11)]
        DECOY = 11,

        [ProtoEnum(Name = "NEIGHBOUR", Value = 12)]
        NEIGHBOUR = 12,

        [ProtoEnum(Name = "AVAILABLE_FOR_ZONE_OPEN", Value = 13)]
        AVAILABLE_FOR_ZONE_OPEN = 13
    }

    /// <summary>
    /// Nine behaviours, 1 to 9. Each ProtoEnum Name string is set separately from its PascalCase
    /// identifier, so renaming one leaves the other as it was.
    /// </summary>
    [ProtoContract(Name = "CharacterBehaviour")]
    public enum CharacterBehaviour
    {
        [ProtoEnum(Name = "Default", Value = 1)]
        Default = 1,

        [ProtoEnum(Name = "Walking", Value = 2)]
        Walking = 2,

        [ProtoEnum(Name = "ExecutingOrder", Value = 3)]
        ExecutingOrder = 3,

        [ProtoEnum(Name = "Greetings", Value = 4)]
        Greetings = 4,

        [ProtoEnum(Name = "Simple", Value = 5)]
        Simple = 5,

        [ProtoEnum(Name = "AfterBehaviourEnd", Value = 6)]
        AfterBehaviourEnd = 6,

        [ProtoEnum(Name = "CeremonyWalker", Value = 7)]
        CeremonyWalker = 7,

        [ProtoEnum(Name = "HintClosingWindow", Value = 8)]
        HintClosingWindow = 8,

        [ProtoEnum(Name = "Tap", Value = 9)]
        Tap = 9
    }
}
