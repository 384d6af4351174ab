/*
 * Defines the protobuf-net enums for air temple messages: AirTempleError with five error codes and
 * AirTempleFunction with twenty-two operation codes. The operations cover restoring the temple, a
 * community subsystem and listing. The community part covers create, search, edit, membership,
 * roles, invites, join requests for closed communities, letters and message lists. Wire values run
 * from 1 without gaps in declaration order, and each ProtoEnum Name string repeats its member
 * name.
 */
using ProtoBuf;
using Assets.Common;

namespace Assets.Entities
{
    /// <summary>
    /// Each member repeats its number in both the ProtoEnum Value and the C# initializer; change
    /// both together so the wire value and the in-memory value stay the same.
    /// </summary>
    [ProtoContract(Name = @"AirTempleError")]
    public enum AirTempleError
    {
        [ProtoEnum(Name = @"AIR_TEMPLE_MISSING_DATA", Value = 1)]
        AIR_TEMPLE_MISSING_DATA = 1,
        [ProtoEnum(Name = @"AIR_TEMPLE_INCORRECT_FUNCTION", Value = 2)]
        AIR_TEMPLE_INCORRECT_FUNCTION = 2,
        [ProtoEnum(Name = @"AIR_TEMPLE_INCORRECT_ID", Value = 3)]
        AIR_TEMPLE_INCORRECT_ID = 3,
        [ProtoEnum(Name = @"AIR_TEMPLE_IMPOSSIBLE_REQUIREMENT", Value = 4)]
        AIR_TEMPLE_IMPOSSIBLE_REQUIREMENT = 4,
        [ProtoEnum(Name = @"AIR_TEMPLE_INCORRECT_LEVEL", Value = 5)]
        AIR_TEMPLE_INCORRECT_LEVEL = 5,
    }

    /// <summary>
    /// AIR_TEMPLE_NONE is 1, so a field of this type left at its default holds 0, which names no
    /// member.
    /// </summary>
    [ProtoContract(Name = @"AirTempleFunction")]
    public enum AirTempleFunction
    {
        [ProtoEnum(Name = @"AIR_TEMPLE_NONE", Value = 1)]
        AIR_TEMPLE_NONE = 1,
        [ProtoEnum(Name = @"AIR_TEMPLE_RESTORE", Value = 2)]
        AIR_TEMPLE_RESTORE = 2,
        /// <summary>
        /// Values 3 through 21 are the community operations and stay contiguous; AIR_TEMPLE_LIST
        /// follows them at 22 rather than sitting next to RESTORE.
        /// </summary>
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_CREATE", Value = 3)]
        AIR_TEMPLE_COMMUNITY_CREATE = 3,
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_LIST", Value = 4)]
        AIR_TEMPLE_COMMUNITY_LIST = 4,
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_INFO", Value = 5)]
        AIR_TEMPLE_COMMUNITY_INFO = 5,
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_SEARCH", Value = 6)]
        AIR_TEMPLE_COMMUNITY_SEARCH = 6,
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_EDIT", Value = 7)]
        AIR_TEMPLE_COMMUNITY_EDIT = 7,
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_JOIN", Value = 8)]
        AIR_TEMPLE_COMMUNITY_JOIN = 8,
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_LEAVE", Value = 9)]
        AIR_TEMPLE_COMMUNITY_LEAVE = 9,
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_EXPEL_MEMBER", Value = 10)]
        AIR_TEMPLE_COMMUNITY_EXPEL_MEMBER = 10,
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_CHANGE_MEMBER_ROLE", Value = 11)]
        AIR_TEMPLE_COMMUNITY_CHANGE_MEMBER_ROLE = 11,
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_INVITE", Value = 12)]
        AIR_TEMPLE_COMMUNITY_INVITE = 12,
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_ACCEPT_INVITE", Value = 13)]
        AIR_TEMPLE_COMMUNITY_ACCEPT_INVITE = 13,
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_REFUSE_INVITE", Value = 14)]
        AIR_TEMPLE_COMMUNITY_REFUSE_INVITE = 14,
        /// <summary>
        /// Join requests for closed communities form a request, accept and refuse triple (15–17),
        /// parallel to the invite, accept and refuse triple at 12–14.
        /// </summary>
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_REQUEST_JOIN_CLOSE_COMMUNITY", Value = 15)]
        AIR_TEMPLE_COMMUNITY_REQUEST_JOIN_CLOSE_COMMUNITY = 15,
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_ACCEPT_JOIN_CLOSE_COMMUNITY", Value = 16)]
        AIR_TEMPLE_COMMUNITY_ACCEPT_JOIN_CLOSE_COMMUNITY = 16,
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_REFUSE_JOIN_CLOSE_COMMUNITY", Value = 17)]
        AIR_TEMPLE_COMMUNITY_REFUSE_JOIN_CLOSE_COMMUNITY = 17,
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_SEND_LETTER", Value = 18)]
        AIR_TEMPLE_COMMUNITY_SEND_LETTER = 18,
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_RECEIVE_LETTER", Value = 19)]
        AIR_TEMPLE_COMMUNITY_RECEIVE_LETTER = 19,
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_LIST_MESSAGES", Value = 20)]
        AIR_TEMPLE_COMMUNITY_LIST_MESSAGES = 20,
        [ProtoEnum(Name = @"AIR_TEMPLE_COMMUNITY_NOTIFY_NEW_COMMUNITY", Value = 21)]
        AIR_TEMPLE_COMMUNITY_NOTIFY_NEW_COMMUNITY = 21,
        [ProtoEnum(Name = @"AIR_TEMPLE_LIST", Value = 22)]
        AIR_TEMPLE_LIST = 22,
    }
}
