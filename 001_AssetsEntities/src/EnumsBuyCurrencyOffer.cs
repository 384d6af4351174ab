/*
 * Declares the protobuf-net contract enums for buying currency offers: error codes, the requested
 * function and the offer subtype. Each member pins its wire name and number through ProtoEnum.
 */
using ProtoBuf;

namespace Assets.Entities
{
    [ProtoContract(Name = "BuyCurrencyOfferError")]
    public enum BuyCurrencyOfferError
    {
        [ProtoEnum(Name = "CURRENCY_OFFER_MISSING_DATA", Value = 1)]
        CURRENCY_OFFER_MISSING_DATA = 1,

        [ProtoEnum(Name = "CURRENCY_OFFER_INCORRECT_FUNCTION", Value = 2)]
        CURRENCY_OFFER_INCORRECT_FUNCTION = 2
    }

    /// <summary>
    /// Two functions only, 1 and 2. As elsewhere in these contracts, 0 is left without a member.
    /// </summary>
    [ProtoContract(Name = "BuyCurrencyOfferFunction")]
    public enum BuyCurrencyOfferFunction
    {
        [ProtoEnum(Name = "CURRENCY_OFFER_NONE", Value = 1)]
        CURRENCY_OFFER_NONE = 1,

        [ProtoEnum(Name = "CURRENCY_OFFER_TURN_OFF", Value = 2)]
        CURRENCY_OFFER_TURN_OFF = 2
    }

    [ProtoContract(Name = "BuyCurrencyOfferSubtype")]
    public enum BuyCurrencyOfferSubtype
    {
        /// <summary>
        /// The first subtype takes 1, not 0. Its identifier and its ProtoEnum name share one
        /// spelling, used as it stands.
        /// </summary>
        [ProtoEnum(Name = "CURRENCY_OFFER_SUBTYPE_UNDEFIND", Value = 1)]
        CURRENCY_OFFER_SUBTYPE_UNDEFIND = 1,

        [ProtoEnum(Name = "CURRENCY_OFFER_SUBTYPE_NOVICE", Value = 2)]
        CURRENCY_OFFER_SUBTYPE_NOVICE = 2,

        [ProtoEnum(Name = "CURRENCY_OFFER_SUBTYPE_OFFER", Value = 3)]
        CURRENCY_OFFER_SUBTYPE_OFFER = 3,

        [ProtoEnum(Name = "CURRENCY_OFFER_SUBTYPE_SPECIAL_OFFER", Value = 4)]
        CURRENCY_OFFER_SUBTYPE_SPECIAL_OFFER = 4
    }
}
