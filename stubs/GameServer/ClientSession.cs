// Stand-in for the game server (a host these machines lack): one client's connection. It speaks
// first (CLIENT_WORKING, LOGIN_AUTHORIZE_SERVER), then answers each Message_Proto the client sends
// with one Message_Proto on the same module and query id, stamped with the server time: login,
// the admin-data address, the player's data, and for every other request the same module message
// back as a correct result, with a fresh id where the client buys something new and the cell where
// the client spins the wheel of fortune.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Assets.Entities;
using Message;
using ProtoBuf.Meta;

namespace GameServer
{
    public class ClientSession
    {
        private readonly Server _server;
        private readonly WebSocket _socket;
        private readonly Random _random = new Random();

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

            Type messageType = ModuleMessages.TypeOf(query.Module);
            if (messageType == null)
            {
                answer.Data = query.Data;
                return answer;
            }

            object message = RuntimeTypeModel.Default.Deserialize(new MemoryStream(query.Data ?? new byte[0]), null, messageType);
            UserMessage_Proto userMessage = message as UserMessage_Proto;
            WheelOfFortuneMessage_Proto wheelMessage = message as WheelOfFortuneMessage_Proto;
            if (userMessage != null)
            {
                AnswerUser(userMessage);
            }
            else if (wheelMessage != null)
            {
                AnswerWheelOfFortune(wheelMessage);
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
                    {
                        message.DynamicData = _server.ReadPlayerData();
                        StartBotTimers(message.DynamicData.PlayerDataItem);
                        break;
                    }
            }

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

        private async Task Send(Message_Proto message, CancellationToken token)
        {
            message.Time = Now();
            message.DepartureTime = message.Time;
            MemoryStream bytes = new MemoryStream();
            RuntimeTypeModel.Default.Serialize(bytes, message);
            await _socket.SendAsync(new ArraySegment<byte>(bytes.ToArray()), WebSocketMessageType.Binary, true, token);
        }
    }
}
