/*
 * Declares two protobuf-net contract enums under Assets.Entities: one of achievement error codes
 * and one of achievement function codes. The numbers in each member's ProtoEnum attribute are what
 * peers exchange, not the member order.
 */
using ProtoBuf;
using Assets.Common;

namespace Assets.Entities
{
    /// <summary>
    /// Values start at 1, so a default(AchievementError) of 0 matches no member; existing numbers
    /// must stay fixed and new members need unused ones.
    /// </summary>
    [ProtoContract(Name = @"AchievementError")]
    public enum AchievementError
    {
        [ProtoEnum(Name = @"ACHIEVEMENT_MISSING_DATA", Value = 1)]
        ACHIEVEMENT_MISSING_DATA = 1,
        [ProtoEnum(Name = @"ACHIEVEMENT_INCORRECT_FUNCTION", Value = 2)]
        ACHIEVEMENT_INCORRECT_FUNCTION = 2,
        [ProtoEnum(Name = @"ACHIEVEMENT_INCORRECT_ID", Value = 3)]
        ACHIEVEMENT_INCORRECT_ID = 3,
        [ProtoEnum(Name = @"ACHIEVEMENT_LEVEL_NOT_COMPLETED", Value = 4)]
        ACHIEVEMENT_LEVEL_NOT_COMPLETED = 4,
        [ProtoEnum(Name = @"ACHIEVEMENT_IMPOSSIBLE_REQUIREMENT", Value = 5)]
        ACHIEVEMENT_IMPOSSIBLE_REQUIREMENT = 5,
        [ProtoEnum(Name = @"ACHIEVEMENT_INCORRECT_TYPE", Value = 6)]
        ACHIEVEMENT_INCORRECT_TYPE = 6,
    }

    /// <summary>
    /// ACHIEVEMENT_NONE is 1, not 0, so a field of this type that was never assigned holds 0 rather
    /// than ACHIEVEMENT_NONE.
    /// </summary>
    [ProtoContract(Name = @"AchievementFunction")]
    public enum AchievementFunction
    {
        [ProtoEnum(Name = @"ACHIEVEMENT_NONE", Value = 1)]
        ACHIEVEMENT_NONE = 1,
        [ProtoEnum(Name = @"ACHIEVEMENT_COMPLETE_LEVEL", Value = 2)]
        ACHIEVEMENT_COMPLETE_LEVEL = 2,
        [ProtoEnum(Name = @"ACHIEVEMENT_COLLECT_REWARD", Value = 3)]
        ACHIEVEMENT_COLLECT_REWARD = 3,
        [ProtoEnum(Name = @"ACHIEVEMENT_WATCH_IN_WORK", Value = 4)]
        ACHIEVEMENT_WATCH_IN_WORK = 4,
        [ProtoEnum(Name = @"ACHIEVEMENT_LIST", Value = 5)]
        ACHIEVEMENT_LIST = 5,
    }
}
