// Stand-in for the game server (a host these machines lack). A loopback server on one
// System.Net.HttpListener: WebSocket connections on the game port speak RPCDispatcher's framing
// (one Message_Proto per binary message, see ClientSession); plain HTTP on the HTTP port serves
// the admin data JSON (to the token handed out in the admin-data answer) and the asset bundles.
// It keeps no game rules: those live in the client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Assets.Entities;
using Newtonsoft.Json;

namespace GameServer
{
    public class Server
    {
        private readonly HttpListener _listener;
        private readonly CancellationTokenSource _stopping = new CancellationTokenSource();
        private int _lastHandedOutId;
        private long _maintenanceEndTicks;
        private readonly Dictionary<string, ClientSession> _sessionsByPlayer = new Dictionary<string, ClientSession>();

        private Server(ServerSettings settings)
        {
            Settings = settings;
            AdminDataJson = File.ReadAllText(settings.DataPath(settings.AdminDataFile));
            AdminData = JsonConvert.DeserializeObject<AdminData_Proto>(AdminDataJson, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            PlayerDataJson = File.ReadAllText(settings.DataPath(settings.PlayerDataFile));
            OtherPlayers = string.IsNullOrEmpty(settings.OtherPlayersFile) ? new List<FriendableItem_Proto>()
                : JsonConvert.DeserializeObject<List<FriendableItem_Proto>>(File.ReadAllText(settings.DataPath(settings.OtherPlayersFile)));
            AdminDataToken = Guid.NewGuid().ToString("N");
            _lastHandedOutId = 1000000;

            _listener = new HttpListener();
            _listener.Prefixes.Add("http://" + settings.Host + ":" + settings.Port + "/");
            if (settings.HttpPort != settings.Port)
            {
                _listener.Prefixes.Add(settings.HttpBaseUrl);
            }
        }

        #region Public

        public ServerSettings Settings { get; private set; }

        public AdminData_Proto AdminData { get; private set; }

        public string AdminDataJson { get; private set; }

        public string AdminDataToken { get; private set; }

        /// <summary>
        /// The player's data as JSON; each answer reads a fresh copy from it.
        /// </summary>
        public string PlayerDataJson { get; private set; }

        /// <summary>
        /// The other players of the game, as the player's friends lists show them.
        /// </summary>
        public List<FriendableItem_Proto> OtherPlayers { get; private set; }

        public static Server Start(string settingsPath)
        {
            Server server = new Server(ServerSettings.Load(settingsPath));
            server._listener.Start();
            Task.Run(server.AcceptLoop);
            return server;
        }

        public void Stop()
        {
            _stopping.Cancel();
            _listener.Close();
        }

        /// <summary>
        /// The server goes under technical work for the given seconds: each query in that time is
        /// answered with SERVER_MAINTENANCE and, in Time, the seconds after which the client asks again.
        /// </summary>
        public void StartMaintenance(int seconds)
        {
            Interlocked.Exchange(ref _maintenanceEndTicks, DateTime.UtcNow.AddSeconds(seconds).Ticks);
        }

        /// <summary>
        /// The whole seconds left of the technical work; 0 where there is none.
        /// </summary>
        public int MaintenanceSecondsLeft()
        {
            double left = (new DateTime(Interlocked.Read(ref _maintenanceEndTicks)) - DateTime.UtcNow).TotalSeconds;
            return left > 0 ? (int)Math.Ceiling(left) : 0;
        }

        /// <summary>
        /// The session logs in as the player: the session that logged in as the player before is
        /// handed back, for it to be closed.
        /// </summary>
        public ClientSession LogIn(string playerId, ClientSession session)
        {
            lock (_sessionsByPlayer)
            {
                ClientSession other;
                _sessionsByPlayer.TryGetValue(playerId, out other);
                _sessionsByPlayer[playerId] = session;
                return other != session ? other : null;
            }
        }

        public int NextId()
        {
            return Interlocked.Increment(ref _lastHandedOutId);
        }

        public DynamicData_Proto ReadPlayerData()
        {
            return JsonConvert.DeserializeObject<DynamicData_Proto>(PlayerDataJson, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }

        #endregion

        #region Private

        private async Task AcceptLoop()
        {
            while (!_stopping.IsCancellationRequested)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    if (_stopping.IsCancellationRequested)
                    {
                        return;
                    }
                    continue;
                }

                Task.Run(() => Handle(context));
            }
        }

        private async Task Handle(HttpListenerContext context)
        {
            try
            {
                if (context.Request.IsWebSocketRequest && context.Request.LocalEndPoint.Port == Settings.Port)
                {
                    HttpListenerWebSocketContext socketContext = await context.AcceptWebSocketAsync(null);
                    await new ClientSession(this, socketContext.WebSocket).Run(_stopping.Token);
                }
                else
                {
                    AnswerHttp(context);
                }
            }
            catch (Exception e)
            {
                if (!_stopping.IsCancellationRequested)
                {
                    Console.WriteLine("[GameServer] " + e.Message);
                }
            }
        }

        private void AnswerHttp(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            HttpListenerResponse response = context.Response;
            byte[] body = null;

            if (path == "/admin")
            {
                if (context.Request.Headers["X-Auth-Token"] == AdminDataToken)
                {
                    body = Encoding.UTF8.GetBytes(AdminDataJson);
                    response.ContentType = "application/json";
                }
                else
                {
                    response.StatusCode = 403;
                }
            }
            else if (path.StartsWith("/bundles/") && path.Length > "/bundles/".Length)
            {
                // A bundle here is a placeholder: its name is all it holds.
                body = Encoding.UTF8.GetBytes(path.Substring("/bundles/".Length));
                response.ContentType = "application/octet-stream";
            }
            else
            {
                response.StatusCode = 404;
            }

            if (body != null)
            {
                response.ContentLength64 = body.Length;
                if (context.Request.HttpMethod != "HEAD")
                {
                    response.OutputStream.Write(body, 0, body.Length);
                }
            }
            response.Close();
        }

        #endregion
    }
}
