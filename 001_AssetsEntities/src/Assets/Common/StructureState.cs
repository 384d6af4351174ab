namespace Assets.Common
{
    using global::System;
    using global::ProtoBuf;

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
    }
}
