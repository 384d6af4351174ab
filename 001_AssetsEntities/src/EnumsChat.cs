/*
 * Declares the chat contract enums for error codes and the requested chat function. Each is a
 * protobuf-net contract whose members fix their wire name and number through ProtoEnum.
 */
using ProtoBuf;

namespace Assets.Entities
{
    /// <summary>
    /// Seven errors, 1 to 7, with CHAT_UNKNOWN_ERROR taking the lowest value rather than 0.
    /// </summary>
    [ProtoContract(Name = "ChatError")]
    public enum ChatError
    {
        [ProtoEnum(Name = "CHAT_UNKNOWN_ERROR", Value = 1)]
        CHAT_UNKNOWN_ERROR = 1,

        [ProtoEnum(Name = "CHAT_AUTH_ERROR", Value = 2)]
        CHAT_AUTH_ERROR = 2,

        [ProtoEnum(Name = "CHAT_CREATE_ROOM_ERROR", Value = 3)]
        CHAT_CREATE_ROOM_ERROR = 3,

        [ProtoEnum(Name = "CHAT_REMOVE_ROOM_ERROR", Value = 4)]
        CHAT_REMOVE_ROOM_ERROR = 4,

        [ProtoEnum(Name = "CHAT_ADD_USER_TO_ROOM_ERROR", Value = 5)]
        CHAT_ADD_USER_TO_ROOM_ERROR = 5,

        [ProtoEnum(Name = "CHAT_REMOVE_USER_FROM_ROOM_ERROR", Value = 6)]
        CHAT_REMOVE_USER_FROM_ROOM_ERROR = 6,

        [ProtoEnum(Name = "CHAT_NOT_PAID_FOR_VOICE_CHANNEL", Value = 7)]
        CHAT_NOT_PAID_FOR_VOICE_CHANNEL = 7
    }

    /// <summary>
    /// Three functions, 1 to 3, with CHAT_NONE at 1, so no function is 0.
    /// </summary>
    [ProtoContract(Name = "ChatFunction")]
    public enum ChatFunction
    {
        [ProtoEnum(Name = "CHAT_NONE", Value = 1)]
        CHAT_NONE = 1,

        [ProtoEnum(Name = "CHAT_AUTHORISE", Value = 2)]
        CHAT_AUTHORISE = 2,

        [ProtoEnum(Name = "CHAT_GET_CHAT_INFO", Value = 3)]
        CHAT_GET_CHAT_INFO = 3
    }
}
