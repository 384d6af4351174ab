/*
 * Declares BotError, a protobuf-net enum of five bot error codes numbered 1–5. They cover missing
 * data, an incorrect id or function, and failures helping with a roadside shop or a plant; no
 * member is 0.
 */
using ProtoBuf;
using Assets.Common;

namespace Assets.Entities
{
    [ProtoContract(Name = @"BotError")]
    public enum BotError
    {
        [ProtoEnum(Name = @"BOT_MISSING_DATA", Value = 1)]
        BOT_MISSING_DATA = 1,
        [ProtoEnum(Name = @"BOT_INCORRECT_ID", Value = 2)]
        BOT_INCORRECT_ID = 2,
        [ProtoEnum(Name = @"BOT_INCORRECT_FUNCTION", Value = 3)]
        BOT_INCORRECT_FUNCTION = 3,
        [ProtoEnum(Name = @"BOT_ERROR_HELP_WITH_ROADSIDESHOP", Value = 4)]
        BOT_ERROR_HELP_WITH_ROADSIDESHOP = 4,
        [ProtoEnum(Name = @"BOT_ERROR_HELP_WITH_PLANT", Value = 5)]
        BOT_ERROR_HELP_WITH_PLANT = 5,
    }
}
