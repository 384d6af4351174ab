/*
 * Declares CharacterEmotion, a protobuf-net enum in Assets.Common of seven character states
 * numbered 1–7. Stand (1) is the lowest value, so 0 matches nothing.
 */
namespace Assets.Common
{
    using global::System;
    using global::ProtoBuf;

    [ProtoContract(Name = "CharacterEmotion")]
    public enum CharacterEmotion
    {
        [ProtoEnum(Name = "Stand", Value = 1)]
        Stand = 1,
        [ProtoEnum(Name = "Happy", Value = 2)]
        Happy = 2,
        [ProtoEnum(Name = "Sad", Value = 3)]
        Sad = 3,
        [ProtoEnum(Name = "Greeting", Value = 4)]
        Greeting = 4,
        [ProtoEnum(Name = "Speaking", Value = 5)]
        Speaking = 5,
        [ProtoEnum(Name = "Walking", Value = 6)]
        Walking = 6,
        [ProtoEnum(Name = "Point", Value = 7)]
        Point = 7,
    }
}
