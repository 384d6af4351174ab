// Stand-in for the game server (a host these machines lack): one client's connection. It speaks
// first (CLIENT_WORKING, LOGIN_AUTHORIZE_SERVER), then answers each Message_Proto the client sends
// with one Message_Proto on the same module and query id, stamped with the server time: login,
// the admin-data address, the player's data (a friend's visit: the friend's farm), and for
// every other request the same module message back as a correct result, with a fresh id where the
// client buys something new or a shop cell, the cell where the client spins the wheel of fortune
// and a new order where it completes or turns one down, the place of a product started in a
// production building, the player's quests where the client fetches them, the confirmation of a
// purchase whose store receipt matches it, and the earlier start time of a garbage's burning that
// the client speeds up. Under technical work (Server.StartMaintenance) it answers SERVER_MAINTENANCE.
// A log-in of another client version is answered as a new version (CLIENT_WORKING, NONE_WRONG_VERSION);
// a player logged in on a second connection closes the first (USER, FORCE_CLOSE_SESSION). The farm
// it serves holds what its answers changed (ReadPlayerFarm).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Assets.Common;
using Assets.Entities;
using Message;
using ProtoBuf.Meta;

namespace GameServer
{
    public partial class ClientSession
    {
        private readonly Server _server;
        private readonly WebSocket _socket;
        private readonly Random _random = new Random();
        private readonly Dictionary<string, int> _heldProducts = new Dictionary<string, int>();
        private readonly SemaphoreSlim _sending = new SemaphoreSlim(1, 1);
        private CancellationToken _token;

        public ClientSession(Server server, WebSocket socket)
        {
            _server = server;
            _socket = socket;
        }

        public static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        public async Task Run(CancellationToken token)
        {
            _token = token;
            Message_Proto hello = new Message_Proto();
            hello.Module = MessageModule.CLIENT_WORKING;
            hello.Result = MessageResult.LOGIN_AUTHORIZE_SERVER;
            await Send(hello, token);

            byte[] buffer = new byte[64 * 1024];
            MemoryStream received = new MemoryStream();
            while (_socket.State == WebSocketState.Open)
            {
                WebSocketReceiveResult result = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), token);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    await _socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                    return;
                }

                received.Write(buffer, 0, result.Count);
                if (!result.EndOfMessage)
                {
                    continue;
                }

                Message_Proto query = (Message_Proto)RuntimeTypeModel.Default.Deserialize(new MemoryStream(received.ToArray()), null, typeof(Message_Proto));
                received = new MemoryStream();
                Message_Proto answer;
                try
                {
                    answer = Answer(query);
                }
                catch (Exception e)
                {
                    Console.WriteLine("[GameServer] Can't read the " + query.Module + " message: " + e.Message);
                    answer = new Message_Proto();
                    answer.Module = query.Module;
                    answer.Result = MessageResult.ERROR;
                    answer.QueryId = query.QueryId;
                    answer.Data = new byte[0];
                }
                await Send(answer, token);
            }
        }

        #region Answers

        public Message_Proto Answer(Message_Proto query)
        {
            Message_Proto answer = new Message_Proto();
            answer.Module = query.Module;
            answer.Result = MessageResult.OK;
            answer.QueryId = query.QueryId;
            int maintenanceSeconds = _server.MaintenanceSecondsLeft();
            if (maintenanceSeconds > 0)
            {
                answer.Result = MessageResult.SERVER_MAINTENANCE;
                answer.Time = maintenanceSeconds;
                answer.Data = new byte[0];
                return answer;
            }

            Type messageType = ModuleMessages.TypeOf(query.Module);
            if (messageType == null)
            {
                answer.Data = query.Data;
                return answer;
            }

            object message = RuntimeTypeModel.Default.Deserialize(new MemoryStream(query.Data ?? new byte[0]), null, messageType);
            UserMessage_Proto userMessage = message as UserMessage_Proto;
            WheelOfFortuneMessage_Proto wheelMessage = message as WheelOfFortuneMessage_Proto;
            if (userMessage != null && userMessage.Function == UserFunction.USER_LOG_IN && userMessage.ClientVersion != _server.Settings.ClientVersion)
            {
                MemoryStream error = new MemoryStream();
                RuntimeTypeModel.Default.Serialize(error, new NoneMessage_Proto { Error = NoneError.NONE_WRONG_VERSION });
                answer.Module = MessageModule.CLIENT_WORKING;
                answer.Result = MessageResult.ERROR;
                answer.Data = error.ToArray();
                return answer;
            }

            SeeQuestTargetsDone(message);
            LetNeighbourAct(message);
            if (userMessage != null)
            {
                AnswerUser(userMessage);
            }
            else if (wheelMessage != null)
            {
                AnswerWheelOfFortune(wheelMessage);
                AnswerWheelOfFortuneTimes(wheelMessage, answer);
            }
            else if (message is OrderMessage_Proto)
            {
                AnswerOrder((OrderMessage_Proto)message);
            }
            else if (IsBoostOfWholeWait(message))
            {
                answer.Time = WaitOverStartTime(message);
            }
            else if (message is KitchenMessage_Proto)
            {
                AnswerKitchen((KitchenMessage_Proto)message);
            }
            else if (message is RoadSideShopMessage_Proto && ((RoadSideShopMessage_Proto)message).Function == RoadSideShopFunction.ROADSIDE_SHOP_BUY_CELL)
            {
                ((RoadSideShopMessage_Proto)message).CellId = _server.NextId();
            }
            else if (message is ManufactureMessage_Proto || message is TeaHouseMessage_Proto)
            {
                AnswerProduction(message);
            }
            else if (message is GarbageMessage_Proto && ((GarbageMessage_Proto)message).Function == GarbageFunction.GARBAGE_ACCELERATE_BURN)
            {
                answer.Time = BurntDownStartTime(((GarbageMessage_Proto)message).Id);
            }
            else if (message is GarbageMessage_Proto)
            {
                AnswerGarbage((GarbageMessage_Proto)message, answer);
            }
            else if (message is LocationMessage_Proto)
            {
                AnswerLocation((LocationMessage_Proto)message, answer);
            }
            else if (message is QuestMessage_Proto)
            {
                AnswerQuest((QuestMessage_Proto)message);
            }
            else if (message is CustomizeMessage_Proto)
            {
                AnswerCustomize((CustomizeMessage_Proto)message);
            }
            else if (message is ChatMessage_Proto)
            {
                AnswerChat((ChatMessage_Proto)message);
            }
            else if (message is PlayerLikesDataMessage_Proto)
            {
                AnswerLikes((PlayerLikesDataMessage_Proto)message);
            }
            else if (message is AirTempleMessage_Proto)
            {
                AnswerCommunity((AirTempleMessage_Proto)message);
            }
            else if (IsHelpOnFriendFarm(message))
            {
                AnswerHelpOnFriendFarm(message);
            }
            else if (message is CeremonyMessage_Proto)
            {
                AnswerCeremony((CeremonyMessage_Proto)message, answer);
            }
            else if (message is StallMessage_Proto)
            {
                AnswerStall((StallMessage_Proto)message, answer);
            }
            else if (message is MarketMessage_Proto)
            {
                AnswerMarket((MarketMessage_Proto)message);
            }
            else if (message is AltarMessage_Proto)
            {
                AnswerAltar((AltarMessage_Proto)message);
            }
            else if (message is TarsiHouseMessage_Proto)
            {
                AnswerTarsiHouse((TarsiHouseMessage_Proto)message, answer);
            }
            else if (message is LeaderboardMessage_Proto)
            {
                AnswerLeaderboard((LeaderboardMessage_Proto)message);
            }
            else if (message is ChestMessage_Proto)
            {
                AnswerChest((ChestMessage_Proto)message, answer);
            }
            else if (message is FriendMessage_Proto)
            {
                AnswerFriend((FriendMessage_Proto)message);
            }
            else if (message is PlayerDataMessage_Proto)
            {
                AnswerPlayerData((PlayerDataMessage_Proto)message);
            }
            else if (message is SystemInternalMessage_Proto)
            {
                AnswerPurchase((SystemInternalMessage_Proto)message);
            }
            else
            {
                HandOutNewId(message);
            }

            MemoryStream data = new MemoryStream();
            RuntimeTypeModel.Default.Serialize(data, message);
            answer.Data = data.ToArray();
            return answer;
        }

        private void AnswerUser(UserMessage_Proto message)
        {
            switch (message.Function)
            {
                case UserFunction.USER_LOG_IN:
                    {
                        ClientSession other = message.UserId != null ? _server.LogIn(message.UserId.Value, this) : null;
                        if (other != null)
                        {
                            other.Push(MessageModule.USER, new UserMessage_Proto { Function = UserFunction.USER_ACCOUNT_FORCE_CLOSING_SESSION });
                        }
                        break;
                    }
                case UserFunction.USER_GET_ADMIN_DATA:
                    {
                        UserAdminDataInformation_Proto information = new UserAdminDataInformation_Proto();
                        information.IsCorrect = IsSameVersion(message.ServerVersion, _server.AdminData.GameConstants != null ? _server.AdminData.GameConstants.Version : null);
                        information.UrlForDownload = _server.Settings.AdminDataUrl;
                        information.Tocken = _server.AdminDataToken;
                        message.AdminDataInformation = information;
                        break;
                    }
                case UserFunction.USER_GET_DYNAMIC_DATA:
                case UserFunction.USER_SELECT_MAIN_DYNAMIC_DATA:
                case UserFunction.USER_GET_FRIEND_DYNAMIC_DATA:
                    {
                        message.DynamicData = message.Function == UserFunction.USER_GET_FRIEND_DYNAMIC_DATA ? ReadFriendData() : ReadPlayerFarm();
                        if (message.Function != UserFunction.USER_GET_FRIEND_DYNAMIC_DATA)
                        {
                            // The farm served holds the data file's products: the places handed out count from them again.
                            _heldProducts.Clear();
                        }
                        StartBotTimers(message.DynamicData.PlayerDataItem);
                        message.DynamicData.BuyCurrencyOffers.ForEach(x => x.StartTimeStamp = x.StartTimeStamp == 0 ? Now() : x.StartTimeStamp);
                        break;
                    }
            }
            AnswerOtherUsers(message);

            message.AdditionalLoginData = null;
            message.ServerVersion = null;
        }

        /// <summary>
        /// A wheel that arrives holds the cells of the player's wheel; a spin stops at one of them,
        /// drawn at random.
        /// </summary>
        private void AnswerWheelOfFortune(WheelOfFortuneMessage_Proto message)
        {
            WheelOfFortuneItem_Proto wheel = _server.ReadPlayerData().WheelOfFortuneItem;
            if (wheel == null || wheel.Cells.Count == 0)
            {
                return;
            }

            switch (message.Function)
            {
                case WheelOfFortuneFunction.WHEEL_OF_FORTUNE_ARRIVAL:
                    {
                        message.Cells.Clear();
                        message.Cells.AddRange(wheel.Cells);
                        break;
                    }
                case WheelOfFortuneFunction.WHEEL_OF_FORTUNE_SPIN_THE_WHEEL:
                    {
                        message.CellId = wheel.Cells[_random.Next(wheel.Cells.Count)].Id;
                        break;
                    }
            }
        }

        /// <summary>
        /// An order done or turned down gives way to a new one: the player's order of that id (or
        /// the first one) again, under a fresh id.
        /// </summary>
        private void AnswerOrder(OrderMessage_Proto message)
        {
            if (message.Function != OrderFunction.ORDER_COMPLETE && message.Function != OrderFunction.ORDER_CANCEL)
            {
                return;
            }

            List<OrderItem_Proto> orders = _server.ReadPlayerData().OrderItems;
            OrderItem_Proto order = orders.Find(o => o.Id == message.Id);
            if (order == null && orders.Count > 0)
            {
                order = orders[0];
            }
            if (order != null)
            {
                order.Id = _server.NextId();
                message.Order = order;
            }
        }

        /// <summary>
        /// A set element bought or unlocked comes back as the player's element, now received or
        /// unlocked; a full set's reward collected comes back as the player's set, its reward received.
        /// </summary>
        private void AnswerCustomize(CustomizeMessage_Proto message)
        {
            CustomizeManagerItem_Proto customize = _server.ReadPlayerData().CustomizeManagerItem;
            if (message.Function == CustomizeFunction.CUSTOMIZE_COLLECT_REWARD_FOR_FULL_SET && message.SetIds.Count > 0)
            {
                message.SetItem = customize.CustomizeSetItems.Find(x => x.SetTypeId == message.SetIds[0]) ?? new CustomizeSetItem_Proto { SetTypeId = message.SetIds[0] };
                message.SetItem.RewardForSetReceived = true;
                return;
            }
            if ((message.Function != CustomizeFunction.CUSTOMIZE_BUY && message.Function != CustomizeFunction.CUSTOMIZE_UNLOCK) || message.SetElementItemIds.Count == 0)
            {
                return;
            }

            SetElementItem_Proto element = customize.AllElements.Find(x => x.Id == message.SetElementItemIds[0]);
            if (element != null)
            {
                element.Unlocked = true;
                element.Received |= message.Function == CustomizeFunction.CUSTOMIZE_BUY;
                message.SetElementItems.Add(element);
            }
        }

        /// <summary>
        /// The friends lists hold the other players by their friendship with the player, the community
        /// members those of the player's community; a search finds the other players whose name holds
        /// the nickname asked for.
        /// </summary>
        private void AnswerFriend(FriendMessage_Proto message)
        {
            switch (message.Function)
            {
                case FriendFunction.FRIEND_GET_ALL_FRIENDS:
                    message.ListOfFriendableData = _server.OtherPlayers.FindAll(x => x.FriendshipStatus.Type == FriendFriendshipStatusType.FRIEND_FRIEND);
                    break;
                case FriendFunction.FRIEND_GET_INVITATIONS:
                    message.ListOfFriendableData = _server.OtherPlayers.FindAll(x => x.FriendshipStatus.Type == FriendFriendshipStatusType.FRIEND_INVITED);
                    break;
                case FriendFunction.FRIEND_GET_COMMUNITY_MEMBERS:
                    message.ListOfFriendableData = MyCommunityMembers();
                    break;
                case FriendFunction.FRIEND_GET_SUJESTING_FRIENDS:
                    message.ListOfFriendableData = _server.OtherPlayers.FindAll(x => x.FriendshipStatus.Type == FriendFriendshipStatusType.FRIEND_UNKNOWN);
                    break;
                case FriendFunction.FRIEND_FIND_BY_NICKNAME:
                    message.ListOfFriendableData = _server.OtherPlayers.FindAll(x => message.Nickname != null && x.Name.IndexOf(message.Nickname, StringComparison.OrdinalIgnoreCase) >= 0);
                    break;
            }
        }

        /// <summary>
        /// A purchase that the client completes is confirmed where its store receipt is for the
        /// product and the transaction that the purchase names.
        /// </summary>
        private static void AnswerPurchase(SystemInternalMessage_Proto message)
        {
            if (message.Function != SystemInternalFunction.SYSTEM_COMPLETE_PURCHASE || message.Purchase == null)
            {
                return;
            }

            message.IsSuccess = false;
            try
            {
                Newtonsoft.Json.Linq.JObject payload = Newtonsoft.Json.Linq.JObject.Parse(message.Purchase.Receipt ?? string.Empty);
                Newtonsoft.Json.Linq.JObject receipt = Newtonsoft.Json.Linq.JObject.Parse((string)payload["json"] ?? string.Empty);
                message.IsSuccess = (string)receipt["productId"] == message.Purchase.ProductIdentifier && (string)receipt["orderId"] == message.Purchase.TransactionIdentifier;
            }
            catch (Newtonsoft.Json.JsonException)
            {
            }
        }

        /// <summary>
        /// A garbage's burning sped up is burnt down now: its start time moves back by its type's
        /// time to burn.
        /// </summary>
        private int BurntDownStartTime(int garbageId)
        {
            GarbageItem_Proto garbage = ReadPlayerFarm().GarbageItems.Find(x => x.Id == garbageId);
            GarbageType_Proto type = garbage != null ? _server.AdminData.GarbageTypes.Find(x => x.Id == garbage.Type) : null;
            return type != null ? Now() - type.TimeForDestroy : 0;
        }

        /// <summary>
        /// An offer without a start time is offered now, as are the bots' timers below.
        /// The bots' timers of a player that has none yet start now, as when the player's account
        /// is made; a BOT answer restarts them at its own time.
        /// </summary>
        private static void StartBotTimers(PlayerDataItem_Proto player)
        {
            if (player == null)
            {
                return;
            }
            if (player.Timers == null)
            {
                player.Timers = new PlayerDataTimers_Proto();
            }
            if (player.Timers.BotBuysUsersRoadsideshopItemStartTime == 0)
            {
                player.Timers.BotBuysUsersRoadsideshopItemStartTime = Now();
            }
            if (player.Timers.BotRestoresUsersPlantStartTime == 0)
            {
                player.Timers.BotRestoresUsersPlantStartTime = Now();
            }
        }

        /// <summary>
        /// A production building holds its products in order, the ready ones first: a start puts
        /// one at the end and answers its index there in the product's field; a collect or a boost
        /// takes one out.
        /// </summary>
        private void AnswerProduction(object message)
        {
            ManufactureMessage_Proto manufacture = message as ManufactureMessage_Proto;
            TeaHouseMessage_Proto teaHouse = message as TeaHouseMessage_Proto;
            string function = manufacture != null ? manufacture.Function.ToString() : teaHouse.Function.ToString();
            int id = manufacture != null ? manufacture.Id : teaHouse.Id;
            string key = message.GetType().Name + id;
            int held;
            if (!_heldProducts.TryGetValue(key, out held))
            {
                DynamicData_Proto player = _server.ReadPlayerData();
                ManufactureItem_Proto manufactureItem = player.ManufactureItems.Find(x => x.Id == id);
                TeaHouseItem_Proto teaHouseItem = player.TeaHouseItems.Find(x => x.Id == id);
                held = manufacture != null ? (manufactureItem != null ? manufactureItem.ProducingItems.Count : 0) : (teaHouseItem != null ? teaHouseItem.ProducingTeas.Count : 0);
            }

            if (function.EndsWith("START_PRODUCE"))
            {
                if (manufacture != null)
                {
                    manufacture.Producible = held;
                }
                else
                {
                    teaHouse.Tea = held;
                }
                held++;
            }
            else if (function.EndsWith("COLLECT_PRODUCE") || function.EndsWith("ACCELERATE_PRODUCE"))
            {
                held = Math.Max(0, held - 1);
            }
            _heldProducts[key] = held;
            HandOutNewId(message);
            if (manufacture != null && manufacture.Function == ManufactureFunction.MANUFACTURE_BUY)
            {
                _boughtManufactureTypes[manufacture.Id] = manufacture.Type;
            }
        }

        private static bool IsSameVersion(GameConstantVersion_Proto client, GameConstantVersion_Proto server)
        {
            return client != null && server != null && client.ServerVersion == server.ServerVersion && client.DataVersion == server.DataVersion;
        }

        /// <summary>
        /// A message that carries a TempId buys a new object when its function is a buy (X_BUY,
        /// NEW, BUY_NEW): the server hands out the object's id in Id and keeps TempId, by which
        /// the client finds the object it placed.
        /// </summary>
        private void HandOutNewId(object message)
        {
            Type type = message.GetType();
            PropertyInfo function = type.GetProperty("Function");
            PropertyInfo tempId = type.GetProperty("TempId");
            PropertyInfo id = type.GetProperty("Id");
            if (function == null || tempId == null || id == null)
            {
                return;
            }

            string name = function.GetValue(message).ToString();
            if (name.EndsWith("_BUY") || name.EndsWith("NEW"))
            {
                id.SetValue(message, Convert.ChangeType(_server.NextId(), id.PropertyType));
            }
        }

        #endregion

        #region Farm

        /// <summary>
        /// The player's farm as this session serves it: the data file's farm, holding the quests,
        /// chests and garbage as the session's answers changed them and the times it last handed out
        /// a daily chest and a garbage, under the linked account the player chose.
        /// </summary>
        private DynamicData_Proto ReadPlayerFarm()
        {
            DynamicData_Proto farm = _server.ReadPlayerData();
            if (_quests == null)
            {
                _quests = farm.QuestItems;
                _chests = farm.ChestItems;
                _garbage = farm.GarbageItems;
            }
            farm.QuestItems = _quests;
            farm.ChestItems = _chests;
            farm.GarbageItems = _garbage;
            if (_dailyChestTime != 0)
            {
                farm.PlayerDataItem.DailyChestGenerator.ForEach(x => x.TimeOfLastGenerate = _dailyChestTime);
            }
            if (_garbageTime != 0)
            {
                farm.PlayerDataItem.GarbageGenerator.ForEach(x => x.TimeOfLastGenerate = _garbageTime);
            }
            ServePlayersKitchen(farm);
            ServeChosenAccount(farm);
            return farm;
        }

        /// <summary>
        /// No object of the farm stands at the place.
        /// </summary>
        private static bool IsFreePlace(DynamicData_Proto farm, Vector3_Proto place)
        {
            foreach (PropertyInfo property in typeof(DynamicData_Proto).GetProperties())
            {
                object value = property.GetValue(farm);
                IEnumerable items = value as IList ?? new[] { value };
                foreach (object item in items)
                {
                    PropertyInfo position = item != null ? item.GetType().GetProperty("Position") : null;
                    Vector3_Proto standing = position != null ? position.GetValue(item) as Vector3_Proto : null;
                    if (standing != null && standing.X == place.X && standing.Y == place.Y)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion

        private async Task Send(Message_Proto message, CancellationToken token)
        {
            message.DepartureTime = Now();
            if (message.Time == 0)
            {
                message.Time = message.DepartureTime;
            }
            MemoryStream bytes = new MemoryStream();
            RuntimeTypeModel.Default.Serialize(bytes, message);
            await _sending.WaitAsync(token);
            try
            {
                await _socket.SendAsync(new ArraySegment<byte>(bytes.ToArray()), WebSocketMessageType.Binary, true, token);
            }
            finally
            {
                _sending.Release();
            }
        }

        /// <summary>
        /// Sends the client a module message it didn't ask for (a push), stamped with the server time.
        /// </summary>
        private void Push(MessageModule module, object message)
        {
            MemoryStream data = new MemoryStream();
            RuntimeTypeModel.Default.Serialize(data, message);
            Message_Proto push = new Message_Proto();
            push.Module = module;
            push.Result = MessageResult.OK;
            push.Data = data.ToArray();
            Task.Run(() => Send(push, _token));
        }
    }
}
