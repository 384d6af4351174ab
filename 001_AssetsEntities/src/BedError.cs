/*
 * Declares the protobuf-net enums for garden beds. BedError has eight error codes, BedFunction has
 * six operations (none, buy, move, plant, accelerate, collect) and BedSubtype has eight kinds of
 * bed. All are numbered from 1 in declaration order, and each ProtoEnum Name repeats its member
 * name.
 */
using ProtoBuf;
using Assets.Common;

namespace Assets.Entities
{
    /// <summary>
    /// Every error number is what a peer receives, so values 1–8 must stay fixed; a default of 0 is
    /// not a member.
    /// </summary>
    [ProtoContract(Name = @"BedError")]
    public enum BedError
    {
        [ProtoEnum(Name = @"BED_MISSING_DATA", Value = 1)]
        BED_MISSING_DATA = 1,
        [ProtoEnum(Name = @"BED_INCORRECT_FUNCTION", Value = 2)]
        BED_INCORRECT_FUNCTION = 2,
        [ProtoEnum(Name = @"BED_INCORRECT_ID", Value = 3)]
        BED_INCORRECT_ID = 3,
        [ProtoEnum(Name = @"BED_INCORRECT_POSITION", Value = 4)]
        BED_INCORRECT_POSITION = 4,
        [ProtoEnum(Name = @"BED_INCORRECT_PLANTERABLE", Value = 5)]
        BED_INCORRECT_PLANTERABLE = 5,
        [ProtoEnum(Name = @"BED_ALREADY_HAS_PLANTERABLE", Value = 6)]
        BED_ALREADY_HAS_PLANTERABLE = 6,
        [ProtoEnum(Name = @"BED_NOTHING_TO_COLLECT", Value = 7)]
        BED_NOTHING_TO_COLLECT = 7,
        [ProtoEnum(Name = @"BED_IMPOSSIBLE_REQUIREMENT", Value = 8)]
        BED_IMPOSSIBLE_REQUIREMENT = 8,
    }

    /// <summary>
    /// BED_NONE holds 1; the value 0 that an unassigned field takes is not a member.
    /// </summary>
    [ProtoContract(Name = @"BedFunction")]
    public enum BedFunction
    {
        [ProtoEnum(Name = @"BED_NONE", Value = 1)]
        BED_NONE = 1,
        [ProtoEnum(Name = @"BED_BUY", Value = 2)]
        BED_BUY = 2,
        [ProtoEnum(Name = @"BED_MOVE", Value = 3)]
        BED_MOVE = 3,
        [ProtoEnum(Name = @"BED_PLANT", Value = 4)]
        BED_PLANT = 4,
        [ProtoEnum(Name = @"BED_ACCELERATE", Value = 5)]
        BED_ACCELERATE = 5,
        [ProtoEnum(Name = @"BED_COLLECT", Value = 6)]
        BED_COLLECT = 6,
    }

    /// <summary>
    /// Subtypes 3 and 4, named as trees acting like beds, share one numbering with the bed kinds,
    /// so code that reads a BedSubtype cannot assume it is a plain bed.
    /// </summary>
    [ProtoContract(Name = @"BedSubtype")]
    public enum BedSubtype
    {
        [ProtoEnum(Name = @"EARTHEN_BED", Value = 1)]
        EARTHEN_BED = 1,
        [ProtoEnum(Name = @"WATER_BED", Value = 2)]
        WATER_BED = 2,
        [ProtoEnum(Name = @"MILK_TREE_ACT_LIKE_BED", Value = 3)]
        MILK_TREE_ACT_LIKE_BED = 3,
        [ProtoEnum(Name = @"EGG_TREE_ACT_LIKE_BED", Value = 4)]
        EGG_TREE_ACT_LIKE_BED = 4,
        [ProtoEnum(Name = @"FLORESCENCE_BED", Value = 5)]
        FLORESCENCE_BED = 5,
        [ProtoEnum(Name = @"FLORA_BED", Value = 6)]
        FLORA_BED = 6,
        [ProtoEnum(Name = @"PLANTER_BED", Value = 7)]
        PLANTER_BED = 7,
        [ProtoEnum(Name = @"NURSERY_BED", Value = 8)]
        NURSERY_BED = 8,
    }
}
