// Stand-in for the game server (a host these machines lack): which module message class the Data
// of a Message_Proto holds for each module, as RPCDispatcher reads them.
using System;
using System.Collections.Generic;
using Assets.Entities;
using Message;

namespace GameServer
{
    public static class ModuleMessages
    {
        private static Dictionary<MessageModule, Type> _types;

        public static Type TypeOf(MessageModule module)
        {
            if (_types == null)
            {
                _types = Build();
            }

            Type type;
            return _types.TryGetValue(module, out type) ? type : null;
        }

        /// <summary>
        /// Modules whose message class has another name.
        /// </summary>
        private static readonly Dictionary<string, Type> _otherNames = new Dictionary<string, Type>
        {
            { "CURRENCY_OFFER", typeof(BuyCurrencyOfferMessage_Proto) },
            { "LIKE", typeof(PlayerLikesDataMessage_Proto) }
        };

        /// <summary>
        /// Pairs each module with the class named after it (BED: BedMessage_Proto, AIR_TEMPLE:
        /// AirTempleMessage_Proto ...), ignoring case and underscores, or with the class of
        /// another name that its messages carry.
        /// </summary>
        private static Dictionary<MessageModule, Type> Build()
        {
            Dictionary<string, Type> byName = new Dictionary<string, Type>();
            foreach (Type type in typeof(UserMessage_Proto).Assembly.GetTypes())
            {
                if (type.Name.EndsWith("Message_Proto") && type != typeof(Message_Proto))
                {
                    byName[Normalize(type.Name.Substring(0, type.Name.Length - "Message_Proto".Length))] = type;
                }
            }

            Dictionary<MessageModule, Type> types = new Dictionary<MessageModule, Type>();
            foreach (MessageModule module in Enum.GetValues(typeof(MessageModule)))
            {
                Type type;
                if (byName.TryGetValue(Normalize(module.ToString()), out type) || _otherNames.TryGetValue(module.ToString(), out type))
                {
                    types[module] = type;
                }
            }
            return types;
        }

        private static string Normalize(string name)
        {
            return name.Replace("_", string.Empty).ToUpperInvariant();
        }
    }
}
