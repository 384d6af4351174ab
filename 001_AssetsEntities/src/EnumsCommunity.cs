/*
 * Declares the community contract enums: the closure degree of a community, community message
 * types, and the roles members hold. Each is a protobuf-net contract whose members fix their wire
 * name and number through ProtoEnum, numbered from 1 without gaps. The message types form the
 * largest set and mix WE_ members with PLAYER_ and COMMUNITY_ members. On the wire, the numbers,
 * not these prefixes, identify each type.
 */
using ProtoBuf;

namespace Assets.Entities
{
    /// <summary>
    /// Three degrees numbered 1 to 3. None of them is 0, so an unassigned field of this type is not
    /// OPEN.
    /// </summary>
    [ProtoContract(Name = "ClosureDegree")]
    public enum ClosureDegree
    {
        [ProtoEnum(Name = "OPEN", Value = 1)]
        OPEN = 1,

        [ProtoEnum(Name = "CLOSE", Value = 2)]
        CLOSE = 2,

        [ProtoEnum(Name = "PRIVATE", Value = 3)]
        PRIVATE = 3
    }

    /// <summary>
    /// Thirty-three message types, 1 to 33, with no gaps. New types appended at 34 leave existing
    /// numbers, and so existing serialized messages, unchanged. Paired names such as WE_PROMOTED
    /// (17) and PLAYER_PROMOTED (18) are independent values; the type enforces no arithmetic link
    /// between them.
    /// </summary>
    [ProtoContract(Name = "CommunityMessageType")]
    public enum CommunityMessageType
    {
        [ProtoEnum(Name = "INFO", Value = 1)]
        INFO = 1,

        [ProtoEnum(Name = "REQUEST", Value = 2)]
        REQUEST = 2,

        [ProtoEnum(Name = "MESSAGE", Value = 3)]
        MESSAGE = 3,

        [ProtoEnum(Name = "WE_HAVE_BEEN_INVITED", Value = 4)]
        WE_HAVE_BEEN_INVITED = 4,

        [ProtoEnum(Name = "PLAYER_HAS_LEAVED_US", Value = 5)]
        PLAYER_HAS_LEAVED_US = 5,

        [ProtoEnum(Name = "PLAYER_HAS_BEEN_EXPELLED", Value = 6)]
        PLAYER_HAS_BEEN_EXPELLED = 6,

        [ProtoEnum(Name = "PLAYER_HAS_BEEN_JOINED", Value = 7)]
        PLAYER_HAS_BEEN_JOINED = 7,

        [ProtoEnum(Name = "WE_JOIN_REQUEST", Value = 8)]
        WE_JOIN_REQUEST = 8,

        [ProtoEnum(Name = "WE_REFUSE_INVITE", Value = 9)]
        WE_REFUSE_INVITE = 9,

        [ProtoEnum(Name = "WE_HAVE_BEEN_EXPELLED", Value = 10)]
        WE_HAVE_BEEN_EXPELLED = 10,

        [ProtoEnum(Name = "WE_HAS_BEEN_JOINED", Value = 11)]
        WE_HAS_BEEN_JOINED = 11,

        [ProtoEnum(Name = "WE_HAS_BEEN_LEAVED", Value = 12)]
        WE_HAS_BEEN_LEAVED = 12,

        [ProtoEnum(Name = "WE_INVITED_PLAYER", Value = 13)]
        WE_INVITED_PLAYER = 13,

        [ProtoEnum(Name = "JOIN_REQUEST_REFUSED", Value = 14)]
        JOIN_REQUEST_REFUSED = 14,

        [ProtoEnum(Name = "PLAYER_JOIN_REQUEST", Value = 15)]
        PLAYER_JOIN_REQUEST = 15,

        [ProtoEnum(Name = "PLAYER_REFUSE_INVITE", Value = 16)]
        PLAYER_REFUSE_INVITE = 16,

        [ProtoEnum(Name = "WE_PROMOTED", Value = 17)]
        WE_PROMOTED = 17,

        [ProtoEnum(Name = "PLAYER_PROMOTED", Value = 18)]
        PLAYER_PROMOTED = 18,

        [ProtoEnum(Name = "WE_DEMOTED", Value = 19)]
        WE_DEMOTED = 19,

        [ProtoEnum(Name = "PLAYER_DEMOTED", Value = 20)]
        PLAYER_DEMOTED = 20,

        [ProtoEnum(Name = "WE_MASTER", Value = 21)]
        WE_MASTER = 21,

        [ProtoEnum(Name = "NEW_MASTER", Value = 22)]
        NEW_MASTER = 22,

        [ProtoEnum(Name = "COMMUNITY_CHANGE_TITLE", Value = 23)]
        COMMUNITY_CHANGE_TITLE = 23,

        [ProtoEnum(Name = "COMMUNITY_CHANGE_DESCRIPTION", Value = 24)]
        COMMUNITY_CHANGE_DESCRIPTION = 24,

        [ProtoEnum(Name = "COMMUNITY_CHANGE_MIN_LEVEL", Value = 25)]
        COMMUNITY_CHANGE_MIN_LEVEL = 25,

        [ProtoEnum(Name = "COMMUNITY_CHANGE_TYPE", Value = 26)]
        COMMUNITY_CHANGE_TYPE = 26,

        [ProtoEnum(Name = "COMMUNITY_CHANGE_ICON", Value = 27)]
        COMMUNITY_CHANGE_ICON = 27,

        [ProtoEnum(Name = "ACCEPT_JOIN_COMMUNITY_FOR_PLAYER", Value = 28)]
        ACCEPT_JOIN_COMMUNITY_FOR_PLAYER = 28,

        [ProtoEnum(Name = "ADMIN_NOTIFICATION_OF_USER_MOVING_IN_APPROVAL_STAGE", Value = 29)]
        ADMIN_NOTIFICATION_OF_USER_MOVING_IN_APPROVAL_STAGE = 29,

        [ProtoEnum(Name = "REQUEST_CANCELED", Value = 30)]
        REQUEST_CANCELED = 30,

        [ProtoEnum(Name = "PVP_FIGHT_LOST", Value = 31)]
        PVP_FIGHT_LOST = 31,

        [ProtoEnum(Name = "PVP_FIGHT_WON", Value = 32)]
        PVP_FIGHT_WON = 32,

        [ProtoEnum(Name = "PVP_FIGHT_DEFENDED", Value = 33)]
        PVP_FIGHT_DEFENDED = 33
    }

    /// <summary>
    /// Four roles, HEADMASTER at 1 through REGULAR at 4. The attributes fix only the numbers, and
    /// nothing in the type makes a lower number outrank a higher one.
    /// </summary>
    [ProtoContract(Name = "CommunityRole")]
    public enum CommunityRole
    {
        [ProtoEnum(Name = "HEADMASTER", Value = 1)]
        HEADMASTER = 1,

        [ProtoEnum(Name = "MASTER", Value = 2)]
        MASTER = 2,

        [ProtoEnum(Name = "APPRENTICE", Value = 3)]
        APPRENTICE = 3,

        [ProtoEnum(Name = "REGULAR", Value = 4)]
        REGULAR = 4
    }
}
