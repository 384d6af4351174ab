using ProtoBuf;

namespace Assets.Entities
{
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

    [ProtoContract(Name = "CharacterState")]
    public enum CharacterState
    {
        [ProtoEnum(Name = "FREE", Value = 1)]
        FREE = 1,

        [ProtoEnum(Name = "BUSY", Value = 2)]
        BUSY = 2,

        [ProtoEnum(Name = "BLOCKED", Value = 3)]
        BLOCKED = 3
    }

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
        TRAVELER_NOT_STORY_KEEPER = 6
    }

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
        Greetings = 4
    }
}
