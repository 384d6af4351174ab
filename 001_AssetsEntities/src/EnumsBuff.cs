/*
 * Describes buffs through three protobuf-net contract enums: the effect a buff has, the kind of
 * quantity it changes, and the place it applies to. Every member repeats its C# name and number in
 * a ProtoEnum attribute. Protobuf encodes enums by number, so renumbering a member would make
 * stored or received values decode to a different member. Each enum here starts at 1 and runs
 * without gaps. That leaves 0, the C# default of any enum field that is never assigned, matching
 * no named member.
 */
using ProtoBuf;

namespace Assets.Entities
{
    /// <summary>
    /// Seventeen effects numbered 1 to 17. A new effect placed at 18 keeps every existing number,
    /// and so every serialized value, unchanged.
    /// </summary>
    [ProtoContract(Name = "BuffEffect")]
    public enum BuffEffect
    {
        [ProtoEnum(Name = "MATURATION_RATE_OF_BEDS", Value = 1)]
        MATURATION_RATE_OF_BEDS = 1,

        [ProtoEnum(Name = "MATURATION_RATE_OF_WATER_BEDS", Value = 2)]
        MATURATION_RATE_OF_WATER_BEDS = 2,

        [ProtoEnum(Name = "TREE_RIPENING_SPEED", Value = 3)]
        TREE_RIPENING_SPEED = 3,

        [ProtoEnum(Name = "SPEED_OF_PRODUCTION", Value = 4)]
        SPEED_OF_PRODUCTION = 4,

        [ProtoEnum(Name = "RATE_OF_PLANTATION_RIPENING", Value = 5)]
        RATE_OF_PLANTATION_RIPENING = 5,

        [ProtoEnum(Name = "HARVESTING_FROM_BEDS", Value = 6)]
        HARVESTING_FROM_BEDS = 6,

        [ProtoEnum(Name = "HARVESTING_FROM_WATER_BEDS", Value = 7)]
        HARVESTING_FROM_WATER_BEDS = 7,

        [ProtoEnum(Name = "HARVESTING_FROM_TREES", Value = 8)]
        HARVESTING_FROM_TREES = 8,

        [ProtoEnum(Name = "COLLECTION_OF_PRODUCTION_RESULTS", Value = 9)]
        COLLECTION_OF_PRODUCTION_RESULTS = 9,

        [ProtoEnum(Name = "COLLECTION_OF_TEA_HOUSE_PRODUCTION", Value = 10)]
        COLLECTION_OF_TEA_HOUSE_PRODUCTION = 10,

        [ProtoEnum(Name = "EXPEDITION_SPEED", Value = 11)]
        EXPEDITION_SPEED = 11,

        [ProtoEnum(Name = "CHANCES_OF_MINING_IN_EXPEDITIONS", Value = 12)]
        CHANCES_OF_MINING_IN_EXPEDITIONS = 12,

        [ProtoEnum(Name = "PROFIT_COINS_WITH_ORDERS_TREE_ORDERS", Value = 13)]
        PROFIT_COINS_WITH_ORDERS_TREE_ORDERS = 13,

        [ProtoEnum(Name = "PROFIT_EXPERIENCE_WITH_ORDERS_TREE_ORDERS", Value = 14)]
        PROFIT_EXPERIENCE_WITH_ORDERS_TREE_ORDERS = 14,

        [ProtoEnum(Name = "PROFIT_COINS_WITH_ORDERS_OF_THE_ALTAR", Value = 15)]
        PROFIT_COINS_WITH_ORDERS_OF_THE_ALTAR = 15,

        [ProtoEnum(Name = "PROFIT_EXPERIENCE_WITH_THE_ORDERS_OF_THE_ALTAR", Value = 16)]
        PROFIT_EXPERIENCE_WITH_THE_ORDERS_OF_THE_ALTAR = 16,

        [ProtoEnum(Name = "ELEMENT_DROP_SIZE", Value = 17)]
        ELEMENT_DROP_SIZE = 17
    }

    /// <summary>
    /// Three members, 1 to 3. C# still lets any int be cast to this type, so a value such as 4 can
    /// be represented yet matches none of them.
    /// </summary>
    [ProtoContract(Name = "BuffInfluence")]
    public enum BuffInfluence
    {
        [ProtoEnum(Name = "TIME", Value = 1)]
        TIME = 1,

        [ProtoEnum(Name = "DROP_CHANCE", Value = 2)]
        DROP_CHANCE = 2,

        [ProtoEnum(Name = "DROP_COUNT", Value = 3)]
        DROP_COUNT = 3
    }

    /// <summary>
    /// Ten places numbered 1 to 10. The numbers are distinct, so each value read back maps to at
    /// most one place.
    /// </summary>
    [ProtoContract(Name = "BuffPlace")]
    public enum BuffPlace
    {
        [ProtoEnum(Name = "BED", Value = 1)]
        BED = 1,

        [ProtoEnum(Name = "TREE", Value = 2)]
        TREE = 2,

        [ProtoEnum(Name = "PRODUCTION_BUILDING", Value = 3)]
        PRODUCTION_BUILDING = 3,

        [ProtoEnum(Name = "PRODUCTION_PROCESS", Value = 4)]
        PRODUCTION_PROCESS = 4,

        [ProtoEnum(Name = "CHEST_NOT_ORDER", Value = 5)]
        CHEST_NOT_ORDER = 5,

        [ProtoEnum(Name = "LOCATION", Value = 6)]
        LOCATION = 6,

        [ProtoEnum(Name = "ALTAR", Value = 7)]
        ALTAR = 7,

        [ProtoEnum(Name = "WHEEL_OF_FORTUNE", Value = 8)]
        WHEEL_OF_FORTUNE = 8,

        [ProtoEnum(Name = "ORDER_TREE", Value = 9)]
        ORDER_TREE = 9,

        [ProtoEnum(Name = "TOTEM", Value = 10)]
        TOTEM = 10
    }
}
