/*
 * Declares StructureState, the protobuf-net enum in Assets.Common of thirteen states a structure
 * can hold. These run from BOUGHT through building, restoring, production, upgrade, planting,
 * locking and clothes completion, with values 1–13 and no zero member.
 */
namespace Assets.Common
{
    using global::System;
    using global::ProtoBuf;

    /// <summary>
    /// Nothing here fixes an order of transitions between states, so a numeric comparison such as
    /// BUILDING (2) &lt; COMPLETE (5) carries no meaning beyond the wire values.
    /// </summary>
    [ProtoContract(Name = "StructureState")]
    public enum StructureState
    {
        [ProtoEnum(Name = "BOUGHT", Value = 1)]
        BOUGHT = 1,
        [ProtoEnum(Name = "BUILDING", Value = 2)]
        BUILDING = 2,
        [ProtoEnum(Name = "DESTROYED", Value = 3)]
        DESTROYED = 3,
        [ProtoEnum(Name = "RESTORING", Value = 4)]
        RESTORING = 4,
        [ProtoEnum(Name = "COMPLETE", Value = 5)]
        COMPLETE = 5,
        [ProtoEnum(Name = "PRODUCING", Value = 6)]
        PRODUCING = 6,
        [ProtoEnum(Name = "PRODUCED", Value = 7)]
        PRODUCED = 7,
        [ProtoEnum(Name = "UPGRADED", Value = 8)]
        UPGRADED = 8,
        [ProtoEnum(Name = "NEED_TO_BE_PLANTED", Value = 9)]
        NEED_TO_BE_PLANTED = 9,
        [ProtoEnum(Name = "LOCKED", Value = 10)]
        LOCKED = 10,
        [ProtoEnum(Name = "BLOCKED", Value = 11)]
        BLOCKED = 11,
        [ProtoEnum(Name = "RESTORE_NODES", Value = 12)]
        RESTORE_NODES = 12,
        [ProtoEnum(Name = "COMPLETED_CLOTHES", Value = 13)]
        COMPLETED_CLOTHES = 13,
    }
}
