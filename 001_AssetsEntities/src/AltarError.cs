/*
 * Declares the protobuf-net enums for altar messages: AltarError error codes, AltarFunction
 * operation codes, and AltarMinigamePointerOrientation for a pointer direction in the altar
 * minigame. Error values 6–9 and function values 4–9 belong to the minigame, covering start,
 * confirm, remove obstacle, finish, buy energy and watch advertisement. All three enums number
 * their members from 1 without gaps.
 */
using ProtoBuf;
using Assets.Common;

namespace Assets.Entities
{
    [ProtoContract(Name = @"AltarError")]
    public enum AltarError
    {
        [ProtoEnum(Name = @"ALTAR_MISSING_DATA", Value = 1)]
        ALTAR_MISSING_DATA = 1,
        [ProtoEnum(Name = @"ALTAR_INCORRECT_FUNCTION", Value = 2)]
        ALTAR_INCORRECT_FUNCTION = 2,
        [ProtoEnum(Name = @"ALTAR_IMPOSIBLE_REQUIREMENT", Value = 3)]
        ALTAR_IMPOSIBLE_REQUIREMENT = 3,
        [ProtoEnum(Name = @"ALTAR_CAN_NOT_RESTORE", Value = 4)]
        ALTAR_CAN_NOT_RESTORE = 4,
        [ProtoEnum(Name = @"ALTAR_CAN_NOT_MAKE_OWNERS_GIFT", Value = 5)]
        ALTAR_CAN_NOT_MAKE_OWNERS_GIFT = 5,
        /// <summary>
        /// The four minigame errors (6–9) are ordered differently from their functions: remove
        /// obstacle is error 8 but function 7, and finish is error 9 but function 6, so no fixed
        /// offset converts one number into the other.
        /// </summary>
        [ProtoEnum(Name = @"ALTAR_MINIGAME_ERROR_START_GAME", Value = 6)]
        ALTAR_MINIGAME_ERROR_START_GAME = 6,
        [ProtoEnum(Name = @"ALTAR_MINIGAME_ERROR_CONFIRM_PATH", Value = 7)]
        ALTAR_MINIGAME_ERROR_CONFIRM_PATH = 7,
        [ProtoEnum(Name = @"ALTAR_MINIGAME_ERROR_REMOVE_OBSTACLE", Value = 8)]
        ALTAR_MINIGAME_ERROR_REMOVE_OBSTACLE = 8,
        [ProtoEnum(Name = @"ALTAR_MINIGAME_ERROR_FINISH_GAME", Value = 9)]
        ALTAR_MINIGAME_ERROR_FINISH_GAME = 9,
    }

    /// <summary>
    /// ALTAR_NONE takes 1, so 0, the default of an unassigned enum field, matches no member.
    /// </summary>
    [ProtoContract(Name = @"AltarFunction")]
    public enum AltarFunction
    {
        [ProtoEnum(Name = @"ALTAR_NONE", Value = 1)]
        ALTAR_NONE = 1,
        [ProtoEnum(Name = @"ALTAR_RESTORE", Value = 2)]
        ALTAR_RESTORE = 2,
        [ProtoEnum(Name = @"ALTAR_OWNER_MAKE_GIFT", Value = 3)]
        ALTAR_OWNER_MAKE_GIFT = 3,
        [ProtoEnum(Name = @"ALTAR_MINIGAME_GET_DATA", Value = 4)]
        ALTAR_MINIGAME_GET_DATA = 4,
        [ProtoEnum(Name = @"ALTAR_MINIGAME_CONFIRM_POSITION", Value = 5)]
        ALTAR_MINIGAME_CONFIRM_POSITION = 5,
        [ProtoEnum(Name = @"ALTAR_MINIGAME_FINISH_GAME", Value = 6)]
        ALTAR_MINIGAME_FINISH_GAME = 6,
        [ProtoEnum(Name = @"ALTAR_MINIGAME_REMOVE_OBSTACLE", Value = 7)]
        ALTAR_MINIGAME_REMOVE_OBSTACLE = 7,
        [ProtoEnum(Name = @"ALTAR_MINIGAME_BUY_ENERGY", Value = 8)]
        ALTAR_MINIGAME_BUY_ENERGY = 8,
        [ProtoEnum(Name = @"ALTAR_MINIGAME_WATCH_ADVERTISIMENT", Value = 9)]
        ALTAR_MINIGAME_WATCH_ADVERTISIMENT = 9,
        [ProtoEnum(Name = @"ALTAR_LIST", Value = 10)]
        ALTAR_LIST = 10,
    }

    /// <summary>
    /// Values 1–8 follow the names clockwise around the eight directions, starting at Top. A value
    /// of 0 names no direction.
    /// </summary>
    [ProtoContract(Name = @"AltarMinigamePointerOrientation")]
    public enum AltarMinigamePointerOrientation
    {
        [ProtoEnum(Name = @"AltarMinigame_Top", Value = 1)]
        AltarMinigame_Top = 1,
        [ProtoEnum(Name = @"AltarMinigame_TopRight", Value = 2)]
        AltarMinigame_TopRight = 2,
        [ProtoEnum(Name = @"AltarMinigame_Right", Value = 3)]
        AltarMinigame_Right = 3,
        [ProtoEnum(Name = @"AltarMinigame_RightBottom", Value = 4)]
        AltarMinigame_RightBottom = 4,
        [ProtoEnum(Name = @"AltarMinigame_Bottom", Value = 5)]
        AltarMinigame_Bottom = 5,
        [ProtoEnum(Name = @"AltarMinigame_BottomLeft", Value = 6)]
        AltarMinigame_BottomLeft = 6,
        [ProtoEnum(Name = @"AltarMinigame_Left", Value = 7)]
        AltarMinigame_Left = 7,
        [ProtoEnum(Name = @"AltarMinigame_LeftTop", Value = 8)]
        AltarMinigame_LeftTop = 8,
    }
}
