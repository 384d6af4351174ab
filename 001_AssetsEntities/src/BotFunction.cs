/*
 * Declares the bot actions as a protobuf-net contract enum. Its three members pin their wire names
 * and numbers, 1 to 3, through ProtoEnum.
 */
using ProtoBuf;

namespace Assets.Entities
{
    [ProtoContract(Name = "BotFunction")]
    public enum BotFunction
    {
        [ProtoEnum(Name = "BOT_NONE", Value = 1)]
        BOT_NONE = 1,
        [ProtoEnum(Name = "BOT_TRY_TO_BUY_ROADSIDESHOP_SLOT", Value = 2)]
        BOT_TRY_TO_BUY_ROADSIDESHOP_SLOT = 2,
        [ProtoEnum(Name = "BOT_TRY_TO_RESTORE_PLANT", Value = 3)]
        BOT_TRY_TO_RESTORE_PLANT = 3,
    }
}
