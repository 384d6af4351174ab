/*
 * Declares the decoration contract enums: the behaviour type of a decoration, error codes, the
 * requested decoration function and the shop filter type. Each is a protobuf-net contract whose
 * members fix their wire name and number through ProtoEnum, numbered from 1 without gaps.
 */
using ProtoBuf;

namespace Assets.Entities
{
    /// <summary>
    /// Five behaviour types, 1 to 5. DECOR_BEHAVIOUR_JOIN_AJACENT keeps the same spelling in both
    /// the identifier and the ProtoEnum name.
    /// </summary>
    [ProtoContract(Name = "DecorationBehaviourType")]
    public enum DecorationBehaviourType
    {
        [ProtoEnum(Name = "DECOR_BEHAVIOUR_DYNAMIC", Value = 1)]
        DECOR_BEHAVIOUR_DYNAMIC = 1,

        [ProtoEnum(Name = "DECOR_BEHAVIOUR_STATIC", Value = 2)]
        DECOR_BEHAVIOUR_STATIC = 2,

        [ProtoEnum(Name = "DECOR_BEHAVIOUR_JOIN_AJACENT", Value = 3)]
        DECOR_BEHAVIOUR_JOIN_AJACENT = 3,

        [ProtoEnum(Name = "DECOR_BEHAVIOUR_WALKABLE_TILE", Value = 4)]
        DECOR_BEHAVIOUR_WALKABLE_TILE = 4,

        [ProtoEnum(Name = "DECOR_BEHAVIOUR_FLAG", Value = 5)]
        DECOR_BEHAVIOUR_FLAG = 5
    }

    /// <summary>
    /// Nine errors, 1 to 9. DECORATION_INCORRECT_ID is 3, the same number as CEREMONY_INCORRECT_ID,
    /// CHEST_INCORRECT_ID and CUSTOMIZE_INCORRECT_ID, but each belongs to its own type.
    /// </summary>
    [ProtoContract(Name = "DecorationError")]
    public enum DecorationError
    {
        [ProtoEnum(Name = "DECORATION_MISSING_DATA", Value = 1)]
        DECORATION_MISSING_DATA = 1,

        [ProtoEnum(Name = "DECORATION_INCORRECT_FUNCTION", Value = 2)]
        DECORATION_INCORRECT_FUNCTION = 2,

        [ProtoEnum(Name = "DECORATION_INCORRECT_ID", Value = 3)]
        DECORATION_INCORRECT_ID = 3,

        [ProtoEnum(Name = "DECORATION_INCORRECT_TYPE", Value = 4)]
        DECORATION_INCORRECT_TYPE = 4,

        [ProtoEnum(Name = "DECORATION_INCORRECT_POSITION", Value = 5)]
        DECORATION_INCORRECT_POSITION = 5,

        [ProtoEnum(Name = "DECORATION_SHOP_ELEMENT_NOT_FOUND", Value = 6)]
        DECORATION_SHOP_ELEMENT_NOT_FOUND = 6,

        [ProtoEnum(Name = "DECORATION_NOT_AVAILABLE_FOR_BUY", Value = 7)]
        DECORATION_NOT_AVAILABLE_FOR_BUY = 7,

        [ProtoEnum(Name = "DECORATION_IMPOSSIBLE_REQUIREMENT", Value = 8)]
        DECORATION_IMPOSSIBLE_REQUIREMENT = 8,

        [ProtoEnum(Name = "DECORATION_ALREADY_HIDDEN", Value = 9)]
        DECORATION_ALREADY_HIDDEN = 9
    }

    /// <summary>
    /// Five functions, 1 to 5, with DECORATION_NONE at 1 so that no function is 0.
    /// </summary>
    [ProtoContract(Name = "DecorationFunction")]
    public enum DecorationFunction
    {
        [ProtoEnum(Name = "DECORATION_NONE", Value = 1)]
        DECORATION_NONE = 1,

        [ProtoEnum(Name = "DECORATION_BUY", Value = 2)]
        DECORATION_BUY = 2,

        [ProtoEnum(Name = "DECORATION_MOVE", Value = 3)]
        DECORATION_MOVE = 3,

        [ProtoEnum(Name = "DECORATION_HIDE", Value = 4)]
        DECORATION_HIDE = 4,

        [ProtoEnum(Name = "DECORATION_LIST", Value = 5)]
        DECORATION_LIST = 5
    }

    /// <summary>
    /// Three filters, 1 to 3, with SHOPFILTER_OTHER holding the lowest value.
    /// </summary>
    [ProtoContract(Name = "DecorationShopFilterType")]
    public enum DecorationShopFilterType
    {
        [ProtoEnum(Name = "SHOPFILTER_OTHER", Value = 1)]
        SHOPFILTER_OTHER = 1,

        [ProtoEnum(Name = "SHOPFILTER_PUZZLE_LIKE", Value = 2)]
        SHOPFILTER_PUZZLE_LIKE = 2,

        [ProtoEnum(Name = "SHOPFILTER_PLANT", Value = 3)]
        SHOPFILTER_PLANT = 3
    }
}
