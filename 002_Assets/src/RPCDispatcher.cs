/*
 * Keeps one WebSocket link from the client to the game server and turns each server reply into a
 * call on the game's model objects. Start runs OpenConnection as a coroutine on Toolbox.Instance,
 * because this plain class cannot start coroutines itself; after connecting, ListenServerSocket
 * polls the socket once per pass. SendDataMessage wraps a protobuf payload in a Message_Proto
 * envelope that carries a module, a numbered QueryId and the encoded body. Calls made while
 * offline stay in a pending pool, which the listener resends once Toolbox reports the user as
 * authorised. ParsingServerMessage decodes each reply and routes it by module, then by result,
 * then by the payload's Function, to one ServerAnswer handler. The singleton's two query pools and
 * their counters are shared by all of these methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Message;
using Assets.Common;
using Assets.Entities;
using ProtoBuf;

/// <summary>
/// A lazily created singleton that owns the socket, the serializer and both query pools. It is not
/// a MonoBehaviour, so every coroutine it needs, both the connect chain and the admin-data answer,
/// is started through Toolbox.Instance. Outside code reaches it only through Instance, which
/// returns the same object each time. Requests go in through SendDataMessage, and answers come back
/// through ParsingServerMessage. None of its state is reset by Stop, so queued queries and the id
/// counters carry over to the next Start.
/// </summary>
public class RPCDispatcher
{
    #region Private constants & static & public inner types

    /// <summary>
    /// Set only by the Instance getter and never cleared here. The pools and counters therefore
    /// outlive Stop and a later Start, and query ids keep rising across reconnections instead of
    /// restarting at 1.
    /// </summary>
    private static RPCDispatcher _instance;

    #endregion

    #region Fields

    /// <summary>
    /// Used in both directions. It writes payloads and envelopes to MemoryStreams in
    /// SendDataMessage, and it reads frames back in ListenServerSocket and ParsingServerMessage.
    /// Deserialize is passed the target Type, and that is how each module branch picks the proto
    /// class its payload is decoded into.
    /// </summary>
    private GameObjectSerializer _serializer;

    /// <summary>
    /// The live connection. It is null before the first Start and after CloseConnection.
    /// IsConnected, the listener loop and CloseConnection all test it for null before use.
    /// OpenConnection replaces it only when IsConnected is false, so a socket that still counts as
    /// connected is reused and asked to Connect again.
    /// </summary>
    private WebSocket _socket;

    //===============Reconnection queries-================

    private Coroutine _activeConnection;
    /// <summary>
    /// Key for the next entry added to _pendingQueriesPool. It starts at 1 and goes up on every
    /// SendDataMessage call, online or offline, so keys in the pool are never reused within a run
    /// even though most entries are removed moments after being added.
    /// </summary>
    private ulong _lastPendingQueryId;
    /// <summary>
    /// Requests that have not gone out on the socket yet. SendDataMessage puts every call here
    /// first and takes it out again as soon as the socket write succeeds. Entries that remain are
    /// the ones made while IsConnected was false. OpenConnection logs them, and ListenServerSocket
    /// sends them again once the user is authorised on the server.
    /// </summary>
    private Dictionary<ulong, QueryToServer> _pendingQueriesPool;

    //===============Reconnection queries-================

    //================Normal packet queries===============

    private ulong _lastSentQueryId;
    /// <summary>
    /// Requests already written to the socket, keyed by the QueryId that was put in their envelope.
    /// A reply carrying the same QueryId removes its entry. The entry is used for one thing only: a
    /// SERVER_MAINTENANCE reply calls SetResendingTimer on the original query object.
    /// </summary>
    private Dictionary<ulong, QueryToServer> _sentQueriesPool;

    #endregion

    #region Constructor

    /// <summary>
    /// Private, so Instance is the only way to obtain a dispatcher. Both counters start at 1, so
    /// the first QueryId on the wire is 1 and the first pending key is 1.
    /// </summary>
    private RPCDispatcher()
    {
        _serializer = new GameObjectSerializer();
        //================Normal packet queries===============
        _lastSentQueryId = 1;
        //================Reconnection queries================
        _lastPendingQueryId = 1;
        // Both pools start empty. A query sent before any connection exists simply accumulates
        // here until a socket is up and the user is authorised.
        _pendingQueriesPool = new Dictionary<ulong, QueryToServer>();
        _sentQueriesPool = new Dictionary<ulong, QueryToServer>();
    }

    #endregion

    #region Static properties

    /// <summary>
    /// The first read creates the dispatcher with its serializer and empty pools. Every later read
    /// returns that same object, so all callers share one socket and one pair of pools.
    /// </summary>
    public static RPCDispatcher Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RPCDispatcher();
            }

            return _instance;
        }
    }

    #endregion

    #region Public properties

    /// <summary>
    /// True only when all four tests pass: a socket exists, its error text is null or empty, the
    /// socket reports itself connected, and Unity's Application.internetReachability is not
    /// NotReachable. SendDataMessage uses this to choose between sending now and leaving a query
    /// pending. OpenConnection uses it to choose between reusing the socket and building a new one.
    /// Losing device reachability therefore makes new requests queue up even if the socket object
    /// still says it is connected.
    /// </summary>
    public bool IsConnected
    {
        get { return _socket != null && string.IsNullOrEmpty(_socket.error) && _socket.isConnected && Application.internetReachability != NetworkReachability.NotReachable; }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Returns at once. The connect-and-listen chain runs as a coroutine on Toolbox.Instance, and
    /// its handle is stored so Stop can cancel it. Calling Start again replaces the stored handle
    /// with the new coroutine's handle, so Stop afterwards knows only the most recent one.
    /// </summary>
    public void Start(string ip, int port)
    {
        _activeConnection = Toolbox.Instance.StartCoroutine(OpenConnection(ip, port));
    }

    /// <summary>
    /// Cancels the stored coroutine if there is one, then closes the socket and drops it. The query
    /// pools are left untouched, so anything still pending stays queued for the next Start.
    /// </summary>
    public void Stop()
    {
        // Guards a Stop that comes before any Start, when no handle has been stored yet.
        if (_activeConnection != null)
        {
            Toolbox.Instance.StopCoroutine(_activeConnection);
        }

        Debug.Log("Socket stopped");

        // Once _socket is null, ListenServerSocket no longer calls Recv. It only checks the field
        // each frame, and IsConnected turns false, so new requests stay pending.
        CloseConnection();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Connects first and only then starts the listener, waiting on each in turn. Because the
    /// second yield waits on ListenServerSocket, this coroutine stays alive until the listener
    /// breaks out after a socket error. The pending-queue log is written before connecting, so it
    /// shows what will be resent after login on this connection.
    /// </summary>
    private IEnumerator OpenConnection(string ip, int port)
    {
        // A socket that still passes IsConnected is reused, and Connect runs on it again below.
        // Otherwise a new WebSocket object is built for the given host and port.
        if (!IsConnected)
        {
            _socket = new WebSocket(new Uri("ws://" + ip + ":" + port + "?version=" + Toolbox.Instance.InnerServerVersion));
        }

        // Builds a newline-separated list of the modules of the queued queries for the log line
        // below. With an empty pool the string stays empty, and the log then reads NO.
        string pendingModules = string.Empty;
        for (int i = 0; i < _pendingQueriesPool.Count; i++)
        {
            // A fresh list copy of the dictionary is made on every pass to reach the i-th entry by
            // position, because a Dictionary has no index access of its own.
            pendingModules += "\n" + new List<KeyValuePair<ulong, QueryToServer>>(_pendingQueriesPool).ElementAt(i).Value.ModuleId;
        }
        // With two pending queries for USER and MARKET, this logs "There is 2 pending queries:"
        // followed by the two module names, each on its own line.
        SystemInformationController.Debug("There is " + _pendingQueriesPool.Count + " pending queries: " + (!string.IsNullOrEmpty(pendingModules) ? pendingModules : "NO"));

        // Waiting on the started coroutine suspends OpenConnection until Connect has run to its
        // end, whatever its outcome. A failed connection is not detected here. It shows up in the
        // listener as soon as _socket.error is non-null.
        yield return Toolbox.Instance.StartCoroutine(_socket.Connect());
        // The read loop starts only after Connect has finished, so the first Recv never comes
        // before the connection attempt.
        yield return Toolbox.Instance.StartCoroutine(ListenServerSocket());
    }

    /// <summary>
    /// Tolerates being called with no socket, and always clears the field. Calling it twice is
    /// therefore harmless, and once it returns IsConnected is false.
    /// </summary>
    private void CloseConnection()
    {
        if (_socket != null)
        {
            _socket.Close();
        }

        _socket = null;
    }

    /// <summary>
    /// Runs until a socket error makes it break. While a socket exists, each pass reads one reply
    /// with Recv, then resends pending queries if the user is authorised, then waits a frame, then
    /// decodes and dispatches the reply it read, then waits another frame. Each pass therefore
    /// spans at least two frames, and at most one reply is handled per pass. Errors on shutdown, in
    /// resending and in parsing each have their own try/catch that goes to
    /// CatchServerListenerException. An exception thrown in any ServerAnswer handler therefore
    /// loses only that one message, and the loop keeps running.
    /// </summary>
    private IEnumerator ListenServerSocket()
    {
        while (true)
        {
            // While _socket is null, for example after Stop, each pass only waits a frame and
            // checks the field again.
            if (_socket != null)
            {
                // The reply is read before the error test and before resending, but it is parsed
                // only after the mid-pass frame wait. A null reply, meaning nothing was read,
                // passes through and is skipped at the parse step.
                byte[] reply = _socket.Recv();
                // Any non-null error text, even an empty string, is treated as a lost connection
                // and ends the loop.
                if (_socket.error != null)
                {
                    try
                    {
                        // The socket is closed and cleared before the UI and Toolbox are told. Any
                        // request made from those callbacks therefore sees IsConnected as false
                        // and lands in the pending pool.
                        CloseConnection();

                        SystemInformationController.LostConnection();
                        // Toolbox is told to close its own side of the connection. Everything this
                        // involves happens inside Toolbox.
                        Toolbox.Instance.CloseCurrentConnection();
                    }catch(Exception e)
                    {
                        CatchServerListenerException(e);
                    }

                    // Leaving the loop ends this coroutine, and with it the OpenConnection
                    // coroutine that was waiting on it. A new Start is needed before anything is
                    // read again.
                    break;
                }

                //sending query in pending queries pool while reconnected
                try
                {
                    // Resending waits for IsAutorisedOnServer, which is set by the USER_LOG_IN OK
                    // reply in ParsingServerMessage. Queries queued while offline therefore do not
                    // reach the server before the login has succeeded.
                    if (Toolbox.Instance.IsAutorisedOnServer)
                    {
                        for (int i = 0; i < _pendingQueriesPool.Count; i++)
                        {
                            // Entries are reached by position in a new list copy, so removing keys
                            // from the dictionary inside the loop never touches a live enumerator
                            // of it.
                            KeyValuePair<ulong, QueryToServer> query = new List<KeyValuePair<ulong, QueryToServer>>(_pendingQueriesPool).ElementAt(i);
                            SystemInformationController.Debug("Resending pending request: (Id: " + query.Key + " Module: " + query.Value.ModuleId + ")");
                            // SendDataMessage files the query again under a fresh pending key. If
                            // the socket is up, it writes the query and removes that fresh key at
                            // once; if not, the query stays under the fresh key.
                            SendDataMessage(query.Value.ModuleId, query.Value.RawData);
                            // The old key is removed after the call whether or not the write
                            // happened. If the socket was down, the query therefore survives only
                            // under its new key.
                            _pendingQueriesPool.Remove(query.Key);
                        }
                    }
                }
                catch (Exception e)
                {
                    CatchServerListenerException(e);
                }


                // Resending and parsing happen in different frames. A reply read at the top of the
                // pass is dispatched one frame after it was received.
                yield return null; // wait next frame


                //recieving & parsing queries
                try
                {
                    // Nothing is done in a pass where Recv returned null. A frame that fails to
                    // decode, or whose handler throws, is passed to CatchServerListenerException
                    // and is not kept anywhere for another attempt.
                    if (reply != null)
                    {
                        // Every frame is a Message_Proto envelope. Its Data field still holds the
                        // module payload as bytes, and ParsingServerMessage decodes that payload
                        // into the proto type for the module.
                        Message_Proto data = (Message_Proto)_serializer.Deserialize(new MemoryStream(reply), null, typeof(Message_Proto));

                        ParsingServerMessage(data);
                    }
                }catch(Exception e)
                {
                    CatchServerListenerException(e);
                }

            }

            // Every pass ends with a frame wait, including passes where _socket is null, so the
            // loop never runs twice within one frame.
            yield return null; // wait next frame
        }
    }

    /// <summary>
    /// Shared reaction to any exception in the listener. Production builds show the player the
    /// new-version prompt. Every other build mode prints the exception text as a debug message
    /// instead.
    /// </summary>
    private void CatchServerListenerException(Exception e)
    {
        if (Toolbox.Instance.BUILD == BuildMode.PRODUCTION)
        {
            SystemInformationController.NewVersion();
        }
        else
        {
            SystemInformationController.Debug(e.ToString());
        }
    }

    /// <summary>
    /// The single way a request reaches the server. The query is always filed as pending first. If
    /// IsConnected, it is also filed under the next sent id, encoded, and written to the socket,
    /// and its pending entry is then removed. Example from a fresh dispatcher with a live socket:
    /// pending key 1 is added and removed, QueryId 1 goes on the wire, and both counters become 2.
    /// Without a socket, pending key 1 stays in the pool, the pending counter becomes 2, and the
    /// sent counter stays 1, so the next online send still uses QueryId 1.
    /// </summary>
    public void SendDataMessage(MessageModule moduleId, object rawData)
    {
        // One QueryToServer object is placed in both pools. A SERVER_MAINTENANCE reply can then
        // reach the very object whose ModuleId and RawData the resend loop reads.
        QueryToServer pendingQuery = new QueryToServer(moduleId, rawData);

        // The key is captured before the counter moves, so the Remove at the end of this method
        // targets exactly the entry added here.
        ulong id = _lastPendingQueryId;
        _pendingQueriesPool.Add(id, pendingQuery);
        _lastPendingQueryId++;

        // Tested after filing the pending entry, so an offline call still leaves the query queued
        // for the listener to resend after login.
        if (IsConnected)
        {
            // The key is the same number that is written into data.QueryId below. This is how
            // ParsingServerMessage matches a reply with this query.
            _sentQueriesPool.Add(_lastSentQueryId, pendingQuery);

            MemoryStream msRawData = new MemoryStream();
            // The payload is encoded on its own first, and its bytes become the envelope's Data
            // field. The server side therefore decodes twice, first the envelope and then the
            // payload for the module.
            _serializer.Serialize(msRawData, rawData);

            MemoryStream ms = new MemoryStream();
            Message_Proto data = new Message_Proto();
            data.Module = moduleId;
            data.Data = msRawData.ToArray();
            data.QueryId = _lastSentQueryId;
            _serializer.Serialize(ms, data);
            byte[] bytes = ms.ToArray();

            // The encoded envelope goes out in one Send call on the current socket.
            _socket.Send(bytes);
            Debug.Log("Sent message");

            // The sent counter advances only after Send has returned. The pending entry is removed
            // after that, so a write that does not complete leaves the query still listed as
            // pending.
            _lastSentQueryId++;
            _pendingQueriesPool.Remove(id);
        }
    }

    /// <summary>
    /// Handles one decoded envelope. It first drops the matching sent query, then corrects
    /// data.Time for elapsed time once the user is authorised. Next it handles SERVER_MAINTENANCE
    /// without reading any payload. In every other case it decodes data.Data with the proto type
    /// for data.Module and calls one handler, chosen by data.Result and the payload's Function.
    /// Messages whose QueryId matches nothing in _sentQueriesPool are processed like the rest. The
    /// matched query only matters on the maintenance path. Anything thrown here, including a failed
    /// decode or a lookup of an unknown id, goes to the catch in ListenServerSocket.
    /// </summary>
    private void ParsingServerMessage(Message_Proto data)
    {
        QueryToServer sendedQuery = null;
        // TryGetValue leaves sendedQuery null when no sent query has this id. The null test below
        // then skips the removal.
        _sentQueriesPool.TryGetValue(data.QueryId, out sendedQuery);
        if(sendedQuery!=null)
        {
            _sentQueriesPool.Remove(data.QueryId);
        }

        // No correction is made before authorisation. That is why the USER_LOG_IN reply further
        // down hands its uncorrected Time to SetServerDeltaTime.
        if (Toolbox.Instance.IsAutorisedOnServer)
        {
            // Subtracts the time that passed between the server's DepartureTime stamp and now, as
            // TimeUtils computes it. For example, Time 5000, DepartureTime 1000 and a current time
            // of 1300 give 5000 - (1300 - 1000) = 4700. Every handler below that is passed
            // data.Time gets this corrected value. Time fields read from the payload itself, such
            // as message.Time or NewStartTime, are passed on without this correction.
            data.Time -= TimeUtils.CalculateNowTime() - data.DepartureTime;
        }

        Debug.Log("[SERVER ANSWER] " + data.ToStringProtoMessageHeader());
        // A maintenance reply never reaches a module handler. When its QueryId matches a sent
        // query, that query gets the reply's time for its resend timer. A maintenance reply
        // without a match does nothing.
        if (data.Result == MessageResult.SERVER_MAINTENANCE)
        {
            if (sendedQuery != null)
            {
                sendedQuery.SetResendingTimer(data.Time);
            }
        }
        else
        {
            // Every module case follows the same pattern. The payload is decoded into that
            // module's proto type. ERROR shows the payload's error. OK looks up the game object
            // involved and calls the handler for message.Function. Some modules end with a default
            // that reports results other than ERROR and OK as an incorrect function. Modules
            // without such a default ignore those results.
            switch (data.Module)
            {
                // Connection-level outcomes rather than a game action. The payload is decoded only
                // on the error path before login, and the other branches act on data.Result alone.
                case MessageModule.CLIENT_WORKING:
                {
                    switch (data.Result)
                    {
                        case MessageResult.ERROR:
                            {
                                // After login, any CLIENT_WORKING error is shown as a generic
                                // internal error, and the payload is not read.
                                if (Toolbox.Instance.IsAutorisedOnServer)
                                {
                                    SystemInformationController.Error(MessageModule.CLIENT_WORKING, SystemInformationController.CommonErrors.INTERNAL);
                                }
                                else
                                {
                                    // Before login the payload is a NoneMessage_Proto, and its
                                    // Error code decides the reaction. INTERNAL, WRONG_VERSION and
                                    // any code not listed lead to the new-version prompt.
                                    // TECHNICAL_WORK opens the maintenance screen. UNKNOWN is
                                    // shown as an error for this module.
                                    NoneMessage_Proto message = (NoneMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(NoneMessage_Proto));
                                    // Error arrives as a number and is cast to NoneError. A value
                                    // the client enum does not name falls to the default case.
                                    switch ((NoneError)message.Error)
                                    {
                                        case NoneError.NONE_INTERNAL_ERROR:
                                            {
                                                SystemInformationController.NewVersion();
                                                break;
                                            }
                                        case NoneError.NONE_SERVER_TECHNICAL_WORK:
                                            {
                                                SystemInformationController.ServerMaintenance();
                                                break;
                                            }
                                        case NoneError.NONE_UNKNOWN:
                                            {
                                                SystemInformationController.Error(data.Module, (NoneError)message.Error);
                                                break;
                                            }
                                        case NoneError.NONE_WRONG_VERSION:
                                            {
                                                SystemInformationController.NewVersion();
                                                break;
                                            }
                                        default:
                                            {
                                                SystemInformationController.NewVersion();
                                                break;
                                            }
                                    }
                                }
                                break;
                            }
                        // The server asks the client to log in. UserDataManager.LoginDevice runs
                        // first and calls back with three strings. Only inside that callback is
                        // the USER_LOG_IN request built and sent. Its OK reply, handled in the
                        // USER module below, sets IsAutorisedOnServer, which starts both time
                        // correction and pending-query resends.
                        case MessageResult.LOGIN_AUTHORIZE_SERVER:
                            {
                                Toolbox.Instance.UserDataManager.LoginDevice(
                                    (string deviceId, string playfabId, string sessionTicket) =>
                                    {
                                        // The login request carries the client build version and a
                                        // user id of the device-based type shown, whose value is
                                        // the second callback argument. The session ticket goes in
                                        // the additional login data. The first callback argument,
                                        // deviceId, is not put into the message.
                                        UserMessage_Proto login = new UserMessage_Proto();
                                        login.Function = UserFunction.USER_LOG_IN;
                                        login.ClientVersion = Toolbox.Instance.VersionClientBuild;

                                        UserId_Proto userId = new UserId_Proto();
                                        userId.Type = UserIdType.USER_PLAYFAB_DEVICE_ID;
                                        userId.Value = playfabId;
                                        login.UserId = userId;

                                        UserLoginAdditionalInformation additionalLoginData = new UserLoginAdditionalInformation();
                                        additionalLoginData.SessionTicket = sessionTicket;
                                        login.AdditionalLoginData = additionalLoginData;

                                        Debug.Log("Start send message LOGIN");

                                        // The request goes through the normal SendDataMessage
                                        // path, so it gets a pending key and a QueryId like any
                                        // other request.
                                        Instance.SendDataMessage(MessageModule.USER, login);
                                    });
                                break;
                            }
                        default:
                            {
                                // Any result for CLIENT_WORKING other than ERROR and
                                // LOGIN_AUTHORIZE_SERVER is reported as a broken server message.
                                SystemInformationController.Error(MessageModule.CLIENT_WORKING, SystemInformationController.CommonErrors.SERVER_MESSAGE_BROCKEN, "Unexpected server answer's state!");
                                break;
                            }
                    }
                    break;
                }
                // Purchase results. The payload is decoded before the result switch so both
                // branches can read it. Results other than ERROR and OK do nothing here.
                case MessageModule.SYSTEM_INTERNAL:
                {
                    SystemInternalMessage_Proto message = (SystemInternalMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(SystemInternalMessage_Proto));
                    switch (data.Result)
                    {
                        case MessageResult.ERROR:
                            {
                                // The product id and the receipt are each passed as null when the
                                // payload has no Purchase, so PurchaseFailed must accept nulls for
                                // both.
                                SystemInformationController.PurchaseFailed(message.Purchase != null ? message.Purchase.ProductIdentifier : null, message.Purchase != null ? message.Purchase.Receipt : null);
                                break;
                            }
                        case MessageResult.OK:
                            {
                                // COMPLETE_PURCHASE passes the server's IsSuccess flag and the
                                // purchase object unchanged. CLOSE_PURCHASE passes nothing from
                                // the payload.
                                switch (message.Function)
                                {
                                    case SystemInternalFunction.SYSTEM_CLOSE_PURCHASE:
                                        {
                                            Toolbox.Instance.PaymentManager.ClosePurchaseServerAnswer();
                                            break;
                                        }

                                    case SystemInternalFunction.SYSTEM_COMPLETE_PURCHASE:
                                        {
                                            Toolbox.Instance.PaymentManager.CompletePurchaseServerAnswer(message.IsSuccess, message.Purchase);
                                            break;
                                        }

                                    // Alerts are accepted with no action. Any other function not
                                    // listed is reported as SYSTEM_INCORRECT_FUNCTION, with the
                                    // function name in the text.
                                    case SystemInternalFunction.SYSTEM_ALERT:
                                        {
                                                // do nothing
                                                break;
                                            }

                                    default:
                                        {
                                            SystemInformationController.Error(data.Module, SystemInternalError.SYSTEM_INCORRECT_FUNCTION, "Func: " + message.Function);
                                            break;
                                        }
                                }
                                break;
                            }
                    }
                    break;
                }
                // Currency offers. Only the turn-off function has an OK handler, and it removes
                // the offer whose Id the server sent. An ERROR shows the payload's own error code.
                // Other results are ignored.
                case MessageModule.CURRENCY_OFFER:
                    {
                        BuyCurrencyOfferMessage_Proto message = (BuyCurrencyOfferMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(BuyCurrencyOfferMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    switch (message.Function)
                                    {
                                        case BuyCurrencyOfferFunction.CURRENCY_OFFER_TURN_OFF:
                                        {
                                            // The offer list lives in PlayerObserverData, not
                                            // DynamicData, so a reload of DynamicData does not
                                            // affect it.
                                            Toolbox.Instance.PlayerObserverData.BuyCurrencyOffers.RemoveOfferServerAnswer(message.Id);
                                            break;
                                        }
                                        default:
                                        {
                                            SystemInformationController.Error(data.Module, BuyCurrencyOfferError.CURRENCY_OFFER_INCORRECT_FUNCTION, "Func: " + message.Function);
                                            break;
                                        }
                                    }

                                    break;
                                }
                        }
                        break;
                }
                // Account and session replies. The payload is decoded before the result switch,
                // and results other than ERROR and OK fall through with no action.
                case MessageModule.USER:
                    {
                        UserMessage_Proto message = (UserMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(UserMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    // A missing version on the server is shown as the new-version
                                    // prompt rather than an error box. Every other user error goes
                                    // to the generic error display.
                                    if (message.Error == UserError.USER_VERSION_NOT_FOUND)
                                    {
                                        SystemInformationController.NewVersion();
                                    }
                                    else
                                    {
                                        SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    }
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    switch (message.Function)
                                    {
                                        case UserFunction.USER_LOG_IN:
                                            {
                                                // On the first login IsAutorisedOnServer was still
                                                // false when ParsingServerMessage checked it, so
                                                // data.Time here is the raw server time and no
                                                // transit correction has been applied.
                                                TimeUtils.SetServerDeltaTime(data.Time);

                                                // Setting the flag after storing the delta turns on
                                                // time correction for every later message. It also
                                                // lets ListenServerSocket start resending the
                                                // pending pool on its next pass.
                                                Toolbox.Instance.IsAutorisedOnServer = true;
                                                break;
                                            }
                                        case UserFunction.USER_GET_ADMIN_DATA:
                                            {
                                                // The admin-data handler is a coroutine, so it is
                                                // started on Toolbox.Instance instead of being
                                                // called directly.
                                                Toolbox.Instance.StartCoroutine(AdminData.GetDataServerAnswer(message.AdminDataInformation));
                                                break;
                                            }
                                        // Own and friend dynamic data both replace
                                        // Toolbox.Instance.DynamicData. The building, bed, zone
                                        // and other lookups below then run against whichever set
                                        // was loaded last.
                                        case UserFunction.USER_GET_DYNAMIC_DATA:
                                        case UserFunction.USER_GET_FRIEND_DYNAMIC_DATA:
                                            {
                                                Toolbox.Instance.DynamicData = new DynamicData(message.DynamicData);
                                                break;
                                            }
                                        // The same replacement as the fetch cases above: the
                                        // chosen data set becomes the one all later lookups use.
                                        case UserFunction.USER_SELECT_MAIN_DYNAMIC_DATA:
                                            {
                                                Toolbox.Instance.DynamicData = new DynamicData(message.DynamicData);
                                                break;
                                            }
                                        case UserFunction.USER_AUTORISE_IN_SOCIAL:
                                            {
                                                // Passes the user id together with the server's
                                                // IsAuthorising flag. UserDataManager decides from
                                                // these how the social link ended.
                                                Toolbox.Instance.UserDataManager.AuthoriseInSocialServerAnswer(message.UserId, message.IsAuthorising);
                                                break;
                                            }
                                        case UserFunction.USER_GET_SPECIAL_USER_ID:
                                            {
                                                // The payload's own QueryId, not the envelope's, is
                                                // passed along. UserDataManager can use it to pair
                                                // this answer with the request it made.
                                                Toolbox.Instance.UserDataManager.GetUserIdOfSpecialTypeServerAnswer(message.SpecialIdData, message.QueryId);
                                                break;
                                            }
                                        case UserFunction.USER_GET_LINKED_ACCOUNTS_DATA:
                                            {
                                                // Linked-account data is handed over with the user
                                                // id it belongs to.
                                                Toolbox.Instance.UserDataManager.GetLinkedAccountsServerAnswer(message.UserId, message.LinkedAccountData);
                                                break;
                                            }
                                        case UserFunction.USER_SELECT_ONE_OF_LINKED_ACCOUNTS:
                                            {
                                                Toolbox.Instance.UserDataManager.SelectOneOfLinkedAccountsServerAnswer(message.UserId);
                                                break;
                                            }
                                        case UserFunction.USER_GET_USERS_DATA:
                                            {
                                                // As with the special-id answer, the payload QueryId
                                                // travels with the user list, so several outstanding
                                                // requests for user data can be told apart.
                                                Toolbox.Instance.UserDataManager.GetUsersDataServerAnswer(message.ListOfFriendableData, message.QueryId);
                                                break;
                                            }

                                        case UserFunction.USER_REFRESH_FRIENDS_FROM_SOCIAL:
                                            {
                                                Toolbox.Instance.UserDataManager.RefreshFriendsUsingSocialServerAnswer(message.ListOfFriendableData);
                                                break;
                                            }
                                        // No payload field is passed. UserDataManager ends the
                                        // session on this signal alone.
                                        case UserFunction.USER_ACCOUNT_FORCE_CLOSING_SESSION:
                                            {
                                                Toolbox.Instance.UserDataManager.ForceCloseSessionBecauseOfSameIdConnectedServerAnswer();
                                                break;
                                            }
                                        default:
                                            {
                                                // An OK reply whose function is not listed is
                                                // reported as USER_INCORRECT_FUNCTION, with the
                                                // function name in the text.
                                                SystemInformationController.Error(data.Module, UserError.USER_INCORRECT_FUNCTION, "Func: " + message.Function);
                                                break;
                                            }
                                    }
                                    break;
                                }
                        }
                    break;
                }
                // Player profile changes. ERROR shows the payload error; OK calls the handler for
                // the function. Other results are ignored.
                case MessageModule.PLAYER_DATA:
                    {
                        PlayerDataMessage_Proto message = (PlayerDataMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(PlayerDataMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {

                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    switch (message.Function)
                                    {
                                        case PlayerDataFunction.PLAYER_DATA_TUTORIAL_STAGE_UP:
                                            {
                                                // The tutorial stage arrives as a number and is cast
                                                // to TutorialStageName, so the client enum must
                                                // match the server's numbering.
                                                Toolbox.Instance.TutorialManager.IncreaseStageServerAnswer((TutorialStageName)message.TutorialStageName);
                                                break;
                                            }

                                            case PlayerDataFunction.PLAYER_DATA_LEVEL_UP:
                                            {
                                                // Level-up passes the new orders and their cells
                                                // straight from the payload to the experience panel.
                                                Toolbox.Instance.OverlayMainPanel.ExpiriencePanel.ServerAnswerLevelUp(message.NewOrders, message.NewOrdersCells);
                                                break;
                                            }

                                            case PlayerDataFunction.PLAYER_DATA_SET_USERNAME:
                                            {
                                                Toolbox.Instance.PlayerObserverData.PlayerData.ChangeNicknameServerAnswer(message.Username);
                                                break;
                                            }

                                        case PlayerDataFunction.PLAYER_DATA_RESTORE_PLANT_CALL_HELP_ATTEMPTS:
                                            {
                                                // Takes the corrected envelope time rather than a
                                                // payload field.
                                                Toolbox.Instance.PlayerObserverData.PlayerData.RestorePlantCallHelpAttemptsCountServerAnswer(data.Time);
                                                break;
                                            }

                                            // A successful promo-code reply calls no handler.
                                            case PlayerDataFunction.PLAYER_DATA_USE_PROMO_CODE:
                                            {
                                                break;
                                            }

                                        case PlayerDataFunction.PLAYER_DATA_SET_AVATAR:
                                        {
                                            Toolbox.Instance.PlayerObserverData.PlayerData.SetAvatarServerAnswer(message.AvatarName);
                                            break;
                                        }

                                        default:
                                            {
                                                SystemInformationController.Error(data.Module, PlayerDataError.PLAYER_DATA_INCORRECT_FUNCTION, "Func: " + message.Function);
                                                break;
                                            }
                                    }
                                    break;
                                }
                        }

                        break;
                    }
                // Outfit replies. ERROR shows the payload error. OK calls the handler for the
                // function, and other results are ignored.
                case MessageModule.CUSTOMIZE:
                    {
                        CustomizeMessage_Proto message = (CustomizeMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(CustomizeMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    switch (message.Function)
                                    {
                                        // The outfit save passes the character id and the list of
                                        // element ids unchanged.
                                        case CustomizeFunction.CUSTOMIZE_OUTFIT_SAVE:
                                            {
                                                Toolbox.Instance.PlayerObserverData.CustomizeManagerItem.SaveOutfitServerAnswer(message.CharacterId, message.SetElementItemIds);
                                                break;
                                            }

                                        case CustomizeFunction.CUSTOMIZE_BUY:
                                            {
                                                // BUY and UNLOCK each read only SetElementItems[0],
                                                // so the server must send at least one element for
                                                // them.
                                                Toolbox.Instance.PlayerObserverData.CustomizeManagerItem.BuySetElementServerAnswer(new SetElementItem(message.SetElementItems[0]));
                                                break;
                                            }

                                        case CustomizeFunction.CUSTOMIZE_UNLOCK:
                                            {
                                                Toolbox.Instance.PlayerObserverData.CustomizeManagerItem.UnlockSetElementServerAnswer(new SetElementItem(message.SetElementItems[0]));
                                                break;
                                            }

                                        case CustomizeFunction.CUSTOMIZE_OUTFIT_VIEW:
                                            {
                                                // Viewing new elements takes only the id list; no
                                                // wrapper objects are built.
                                                Toolbox.Instance.PlayerObserverData.CustomizeManagerItem.ViewNewSetElementServerAnswer(message.SetElementItemIds);
                                                break;
                                            }

                                        case CustomizeFunction.CUSTOMIZE_COLLECT_REWARD_FOR_FULL_SET:
                                            {
                                                // The completed set's reward comes wrapped as a
                                                // CustomizeSetItem built from message.SetItem.
                                                Toolbox.Instance.PlayerObserverData.CustomizeManagerItem.CollectRewardServerAnswer(new CustomizeSetItem(message.SetItem));
                                                break;
                                            }

                                        // A list reply needs no action. Unlisted functions are
                                        // reported with the payload's own error code rather than a
                                        // dedicated incorrect-function code.
                                        case CustomizeFunction.CUSTOMIZE_LIST:
                                            {
                                                // do nothing
                                                break;
                                            }
                                        default:
                                            {
                                                SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                                break;
                                            }
                                    }
                                    break;
                                }
                        }
                        break;
                    }
                // Mailbox replies. ERROR shows the payload error, and other results besides OK are
                // ignored.
                case MessageModule.MAILBOX:
                    {
                        MailboxMessage_Proto message = (MailboxMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(MailboxMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    switch (message.Function)
                                    {
                                        case MailboxFunction.MAILBOX_RESET_VIEW_COUNT:
                                            {
                                                Toolbox.Instance.PlayerObserverData.MailboxItem.ResetNewLettersCountServerAnswer();
                                                break;
                                            }
                                        case MailboxFunction.MAILBOX_ON_LETTER_ARRIVED:
                                            {
                                                // A newly arrived letter is taken from Letters[0]
                                                // alone. Any further entries in the list are not
                                                // read.
                                                Toolbox.Instance.PlayerObserverData.MailboxItem.LetterArrivedServerAnswer(new MailboxLetter(message.Letters[0]));
                                                break;
                                            }
                                        case MailboxFunction.MAILBOX_INTERACT:
                                            {
                                                Toolbox.Instance.PlayerObserverData.MailboxItem.InteractLetterServerAnswer(message.Id);
                                                break;
                                            }
                                        case MailboxFunction.MAILBOX_FETCH_LETTERS:
                                            {
                                                // Letters must not be null here, because Count is
                                                // read directly. The list is sized to that count,
                                                // and letters keep the server's order.
                                                List<MailboxLetter> letters = new List<MailboxLetter>(message.Letters.Count);
                                                for (int i = 0; i < message.Letters.Count; i++)
                                                {
                                                    letters.Add(new MailboxLetter(message.Letters[i]));
                                                }
                                                Toolbox.Instance.PlayerObserverData.MailboxItem.FetchLettersServerAnswer(letters);
                                                break;
                                            }
                                        case MailboxFunction.MAILBOX_MOVE:
                                            {
                                                // Moving the mailbox passes no data; the handler
                                                // only learns that the move finished.
                                                Toolbox.Instance.PlayerObserverData.MailboxItem.FinishMovingServerAnswer();
                                                break;
                                            }
                                        default:
                                            {
                                                SystemInformationController.Error(data.Module, MailboxError.MAILBOX_INCORRECT_FUNCTION, "Func: " + message.Function);
                                                break;
                                            }
                                    }
                                    break;
                                }
                        }
                        break;
                    }
                // Building replies. ERRORs for BUY and MOVE are shown as information, and every
                // other function's error as a full error. The OK branch looks up the building by
                // id before choosing the handler.
                case MessageModule.MANUFACTURE:
                    {
                        ManufactureMessage_Proto message = (ManufactureMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(ManufactureMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    // Only these two functions get the lighter Information
                                    // display.
                                    if (message.Function == ManufactureFunction.MANUFACTURE_BUY || message.Function == ManufactureFunction.MANUFACTURE_MOVE)
                                    {
                                        SystemInformationController.Information(data.Module, message.Error, "Func: " + message.Function);
                                    }
                                    else
                                    {
                                        SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    }
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    int manufactureId = message.Id;
                                    if (message.Function == ManufactureFunction.MANUFACTURE_BUY)
                                    {
                                        manufactureId = message.TempId;
                                    }

                                    if (!Toolbox.Instance.DynamicData.ManufactureItems.Rows.ContainsKey(manufactureId))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + ManufactureError.MANUFACTURE_INCORRECT_ID + " ID = " + manufactureId + ": Manufacture not found", false);
                                    }
                                    // Buildings are read from DynamicData, so the lookup uses
                                    // whichever dynamic data set the USER module loaded last.
                                    ManufactureItem manufacture = Toolbox.Instance.DynamicData.ManufactureItems.Rows[manufactureId];

                                    switch (message.Function)
                                    {
                                        // The boost, buy, cell and produce answers pass the
                                        // corrected data.Time. The finish-build and move answers
                                        // take no time.
                                        case ManufactureFunction.MANUFACTURE_ACCELERATE_BUILD:
                                            {
                                                manufacture.BoostBuildingServerAnswer(data.Time);
                                                break;
                                            }
                                        
                                        case ManufactureFunction.MANUFACTURE_ACCELERATE_PRODUCE:
                                        {
                                            manufacture.BoostProductionServerAnswer(data.Time);
                                            break;
                                        }

                                        case ManufactureFunction.MANUFACTURE_BUY:
                                            {
                                                manufacture.BuyNewItemServerAnswer(message.Id, data.Time);
                                                break;
                                            }

                                        case ManufactureFunction.MANUFACTURE_BUY_CELL:
                                            {
                                                manufacture.BuyAdditionalProducingCellServerAnswer(data.Time);
                                                break;
                                            }

                                        case ManufactureFunction.MANUFACTURE_BUY_READY_CELL:
                                            {
                                                manufacture.BuyingAdditionalReadyCellServerAnswer(data.Time);
                                                break;
                                            }

                                        case ManufactureFunction.MANUFACTURE_COLLECT_PRODUCE:
                                            {
                                                // IndexToCollect is passed through unchanged,
                                                // together with the corrected time.
                                                manufacture.CollectManufactureServerAnswer(message.IndexToCollect, data.Time);
                                                break;
                                            }

                                        case ManufactureFunction.MANUFACTURE_FINISH_BUILD:
                                            {
                                                manufacture.FinishBuildingServerAnswer();
                                                break;
                                            }
                                            
                                        case ManufactureFunction.MANUFACTURE_MOVE:
                                        {
                                            manufacture.FinishMovingServerAnswer();
                                            break;
                                        }
                                            
                                        case ManufactureFunction.MANUFACTURE_START_PRODUCE:
                                        {
                                            
                                                manufacture.StartProduceServerAnswer(message.Producible, data.Time);
                                            break;
                                        }

                                        // Functions without a case here are accepted with no
                                        // action.
                                        default:
                                            {
                                                // Do nothing
                                                break;
                                            }
                                    }

                                    break;
                                }
                            // ERROR and OK are the only results handled. SERVER_MAINTENANCE never
                            // gets here because it is filtered out before the module switch, so
                            // any other result is reported as an incorrect function.
                            default:
                                {
                                    SystemInformationController.Error(data.Module, ManufactureError.MANUFACTURE_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }
                // Market replies. ERROR shows the payload error. OK uses the single MarketItem in
                // DynamicData, and any other result is reported as an incorrect function.
                case MessageModule.MARKET:
                    {
                        MarketMessage_Proto message = (MarketMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(MarketMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    MarketItem marketItem = Toolbox.Instance.DynamicData.MarketItem;
                                    switch (message.Function)
                                    {
                                        case MarketFunction.MARKET_NEW:
                                            {
                                                // do nothing
                                                break;
                                            }
                                        case MarketFunction.MARKET_LIST:
                                            {
                                                // A missing cell list becomes an empty list, never
                                                // null, so ListUpdateServerAnswer always receives a
                                                // list. Cells keep the server's order.
                                                List<MarketCellItem> marketCellItems = new List<MarketCellItem>();
                                                if (message.MarketCellItems != null)
                                                {
                                                    for (int i = 0; i < message.MarketCellItems.Count; i++)
                                                    {
                                                        marketCellItems.Add(new MarketCellItem(message.MarketCellItems[i]));
                                                    }
                                                }

                                                marketItem.ListUpdateServerAnswer(data.Time, marketCellItems);
                                                break;
                                            }

                                        case MarketFunction.MARKET_BOOST_UPDATE:
                                            {
                                                // Both the paid boost and the ad-based refresh below
                                                // pass the corrected envelope time.
                                                marketItem.BoostUpdateServerAnswer(data.Time);
                                                break;
                                            }
                                        
                                        case MarketFunction.MARKET_WATCH_ADS_UPDATE:
                                        {
                                            marketItem.BoostUpdateWatchAdsServerAnswer(data.Time);
                                            break;
                                        }
                                    }

                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, MarketError.MARKET_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }
                // Storage replies. A MOVE error is shown as information, and all other errors as
                // full errors. Results other than ERROR and OK are reported as an incorrect
                // function.
                case MessageModule.RESOURCE_STORAGE:
                    {
                        ResourceStorageMessage_Proto message = (ResourceStorageMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(ResourceStorageMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    if (message.Function == ResourceStorageFunction.RESOURCE_STORAGE_MOVE)
                                    {
                                        SystemInformationController.Information(data.Module, message.Error, "Func: " + message.Function);
                                    }
                                    else
                                    {
                                        SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    }
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    // Storages are kept in PlayerObserverData, not DynamicData.
                                    // LIST needs no particular storage, so the lookup is skipped
                                    // for it, and the variable stays null. It also stays null when
                                    // message.Id is not in Rows.
                                    ResourceStorageItem resourceStorage = null;
                                    if (message.Function != ResourceStorageFunction.RESOURCE_STORAGE_LIST)
                                    {
                                        if (!Toolbox.Instance.PlayerObserverData.ResourceStorageItems.Rows.ContainsKey(message.Id))
                                        {
                                            SystemInformationController.Debug("Error in " + data.Module + " " + ResourceStorageError.RESOURCE_STORAGE_INCORRECT_ID + " ID = " + message.Id + ": ResourceStorage not found", false);
                                        }
                                        else
                                        {
                                            resourceStorage = Toolbox.Instance.PlayerObserverData.ResourceStorageItems.Rows[message.Id];
                                        }
                                    }
                                    
                                    switch (message.Function)
                                    {
                                        case ResourceStorageFunction.RESOURCE_STORAGE_MOVE:
                                        {
                                            resourceStorage.FinishMovingServerAnswer();
                                            break;
                                        }

                                        case ResourceStorageFunction.RESOURCE_STORAGE_NEW:
                                            {
                                                // do nothing
                                                break;
                                            }

                                        // RESTORE and UPGRADE both call the same
                                        // UpgradeStorageServerAnswer.
                                        case ResourceStorageFunction.RESOURCE_STORAGE_RESTORE:
                                            {
                                                resourceStorage.UpgradeStorageServerAnswer();
                                                break;
                                            }

                                        case ResourceStorageFunction.RESOURCE_STORAGE_UPGRADE:
                                            {
                                                resourceStorage.UpgradeStorageServerAnswer();
                                                break;
                                            }

                                        // A list reply needs no action; NEW also passes through
                                        // with nothing to do.
                                        case ResourceStorageFunction.RESOURCE_STORAGE_LIST:
                                        {
                                            break;
                                        }
                                    }
                                    break;


                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, ResourceStorageError.RESOURCE_STORAGE_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }
                // Bed replies. ERRORs for BUY and MOVE are shown as information. Beds are looked
                // up in DynamicData, and results other than ERROR and OK are reported as an
                // incorrect function.
                case MessageModule.BED:
                    {
                        BedMessage_Proto message = (BedMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(BedMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    if (message.Function == BedFunction.BED_BUY || message.Function == BedFunction.BED_MOVE)
                                    {
                                        SystemInformationController.Information(data.Module, message.Error, "Func: " + message.Function);
                                    }
                                    else
                                    {
                                        SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    }
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    // The same temporary-id rule as buildings: BED_BUY looks up
                                    // message.TempId, and every other function uses message.Id.
                                    int bedId = message.Function == BedFunction.BED_BUY ? message.TempId : message.Id;

                                    if (!Toolbox.Instance.DynamicData.BedItems.Rows.ContainsKey(bedId))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + BedError.BED_INCORRECT_ID + " ID = " + bedId + ": Bed not found", false);
                                    }
                                    BedItem bed = Toolbox.Instance.DynamicData.BedItems.Rows[bedId];

                                    switch (message.Function)
                                    {
                                        case BedFunction.BED_ACCELERATE:
                                            {
                                                bed.BedAccelerateServerAnswer(data.Time);
                                                break;
                                            }
                                        case BedFunction.BED_BUY:
                                            {
                                                // The bought bed receives the id it is known by from
                                                // now on; no time is passed.
                                                bed.BuyNewItemServerAnswer(message.Id);
                                                break;
                                            }
                                        case BedFunction.BED_COLLECT:
                                            {
                                                bed.CollectServerAnswer();
                                                break;
                                            }
                                        case BedFunction.BED_MOVE:
                                            {
                                                bed.FinishMovingServerAnswer();
                                                break;
                                            }
                                        case BedFunction.BED_PLANT:
                                            {
                                                // The crop id from the payload is matched against
                                                // the crop types allowed for this bed's type, and
                                                // Find gives the first entry whose Id equals
                                                // message.Planterable.
                                                PlanterableType plantersble = bed.BedType.PlanterableTypes.Find(elem => elem.Id == message.Planterable);

                                                // Planting passes that crop type and the corrected
                                                // time.
                                                bed.PlantServerAnswer(plantersble, data.Time);
                                                break;
                                            }
                                        default:
                                            {
                                                // do nothing
                                                break;
                                            }
                                    }

                                break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, BedError.BED_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }
                // Bot actions on the player's own items. ERROR shows the payload error. Other
                // results besides OK are ignored.
                case MessageModule.BOT:
                    {
                        BotMessage_Proto message = (BotMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(BotMessage_Proto));
                        switch (data.Result)
                        {
                                case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error,  "Func: " + message.Function);
                                    break;
                                }
                                case MessageResult.OK:
                                {
                                    // The bot handlers live on PlayerData.Timers and take only the
                                    // corrected time.
                                    PlayerData playerData = Toolbox.Instance.PlayerObserverData.PlayerData;

                                    switch (message.Function)
                                    {
                                            case BotFunction.BOT_TRY_TO_BUY_ROADSIDESHOP_SLOT:
                                            {
                                                playerData.Timers.BotBuysUsersRoadsideshopItemServerAnswer(data.Time);
                                                break;
                                            }
                                        case BotFunction.BOT_TRY_TO_RESTORE_PLANT:
                                            {
                                                playerData.Timers.BotRestoresUsersPlantServerAnswer(data.Time);
                                                break;
                                            }
                                        // Any other bot function is accepted with no action.
                                        default:
                                            {
                                                // do nothing
                                                break;
                                            }
                                    }

                                    break;
                                }
                        }
                        break;
                    }
                // Zone replies, keyed by message.Id in DynamicData.ZoneItems. Results other than
                // ERROR and OK are reported as an incorrect function.
                case MessageModule.ZONE:
                    {
                        ZoneMessage_Proto message = (ZoneMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(ZoneMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    if (!Toolbox.Instance.DynamicData.ZoneItems.Rows.ContainsKey(message.Id))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + ZoneError.ZONE_INCORRECT_ID + " ID = " + message.Id + ": Zone not found", false);
                                    }
                                    ZoneItem zone = Toolbox.Instance.DynamicData.ZoneItems.Rows[message.Id];

                                    switch (message.Function)
                                    {
                                        case ZoneFunction.ZONE_BUY_LEVEL_PERMISSION:
                                            {
                                                zone.BuyLevelPermissionServerAnswer();
                                                break;
                                            }
                                        case ZoneFunction.ZONE_LIST:
                                            {
                                                //do nothing
                                                break;
                                            }
                                        case ZoneFunction.ZONE_OPEN:
                                            {
                                                // A missing chest list or garbage list is passed as
                                                // null, not as an empty list, and
                                                // OpenZoneServerAnswer has to accept both forms. For
                                                // example, a zone that opens with two chests and no
                                                // garbage gives a two-item chest list and garbages
                                                // == null.
                                                List<ChestItem> chests = null;
                                                if (message.Chests != null)
                                                {
                                                    chests = new List<ChestItem>();
                                                    for (int i = 0; i < message.Chests.Count; i++)
                                                    {
                                                        chests.Add(new ChestItem(message.Chests[i]));
                                                    }
                                                }

                                                // Same rule for garbage: an empty list only comes
                                                // through when the server sent an empty, non-null
                                                // list.
                                                List<GarbageItem> garbages = null;
                                                if (message.Garbage != null)
                                                {
                                                    garbages = new List<GarbageItem>();
                                                    for (int i = 0; i < message.Garbage.Count; i++)
                                                    {
                                                        garbages.Add(new GarbageItem(message.Garbage[i]));
                                                    }
                                                    
                                                }
                                                
                                                // Both lists keep the server's order. No time is
                                                // passed with an opened zone.
                                                zone.OpenZoneServerAnswer(chests, garbages);
                                                break;
                                            }
                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, ZoneError.ZONE_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }
                // Plantation replies, keyed by message.Id in DynamicData.PlantationItems. Results
                // other than ERROR and OK are reported as an incorrect function.
                case MessageModule.PLANTATION:
                    {
                        PlantationMessage_Proto message = (PlantationMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(PlantationMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    if (!Toolbox.Instance.DynamicData.PlantationItems.Rows.ContainsKey(message.Id))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + PlantationError.PLANTATION_INCORRECT_ID + " ID = " + message.Id + ": Plantation not found", false);
                                    }
                                    PlantationItem plantation = Toolbox.Instance.DynamicData.PlantationItems.Rows[message.Id];

                                    switch (message.Function)
                                    {
                                        // Starting, boosting and planting take the corrected time.
                                        // Finishing a restore passes nothing, and collecting
                                        // passes message.Fruit.
                                        case PlantationFunction.PLANTATION_START_RESTORE:
                                            {
                                                plantation.StartRestoringServerAnswer(data.Time);
                                                break;
                                            }

                                        case PlantationFunction.PLANTATION_ACCELERATE_RESTORE:
                                            {
                                                plantation.BoostRestoringServerAnswer(data.Time);
                                                break;
                                            }

                                        case PlantationFunction.PLANTATION_FINISH_RESTORE:
                                            {
                                                plantation.FinishRestoringServerAnswer();
                                                break;
                                            }

                                        case PlantationFunction.PLANTATION_PLANT:
                                            {
                                                plantation.PlantServerAnswer(data.Time);
                                                break;
                                            }

                                        case PlantationFunction.PLANTATION_ACCELERATE_PRODUCE:
                                            {
                                                plantation.BoostGrowingServerAnswer(data.Time);
                                                break;
                                            }

                                        case PlantationFunction.PLANTATION_COLLECT:
                                            {
                                                plantation.CollectServerAnswer(message.Fruit);
                                                break;
                                            }
                                        // A list reply needs no action, and unlisted functions are
                                        // accepted with none either.
                                        case PlantationFunction.PLANTATION_LIST:
                                            {
                                                //do nothing
                                                break;
                                            }
                                    }

                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, PlantationError.PLANTATION_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }
                // Order replies. ERROR shows the payload error. Other results besides OK are
                // reported as an incorrect function.
                case MessageModule.ORDER:
                    {

                        OrderMessage_Proto message = (OrderMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(OrderMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    // The order and its cell are resolved before the function
                                    // switch. Every OK reply, ORDER_LIST included, first finds an
                                    // order by message.Id and reads its Cell.
                                    OrderItem order = Toolbox.Instance.DynamicData.OrderItems.Find(message.Id);
                                    OrderCellItem orderCell = order.Cell;

                                    switch (message.Function)
                                    {
                                        case OrderFunction.ORDER_LIST:
                                            {
                                                // do nothing
                                                break;
                                            }
                                        case OrderFunction.ORDER_COMPLETE:
                                            {
                                                // Completing and cancelling both hand the cell a new
                                                // OrderItem built from message.Order. Cancelling
                                                // also passes the corrected time.
                                                orderCell.CompleteOrderServerAnswer(new OrderItem(message.Order));
                                                break;
                                            }

                                        case OrderFunction.ORDER_CANCEL:
                                            {
                                                orderCell.RejectOrderServerAnswer(new OrderItem(message.Order), data.Time);
                                                break;
                                            }

                                        case OrderFunction.ORDER_ACCELERATE:
                                            {
                                                // The plain boost and the boost after an ad both
                                                // take the corrected time.
                                                orderCell.BoostOrderServerAnswer(data.Time);
                                                break;
                                            }
                                        
                                        case OrderFunction.ORDER_ACCELERATE_AFTER_ADS:
                                        {
                                            orderCell.BoostOrderAfterAdsServerAnswer(data.Time);
                                            break;
                                        }
                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, OrderError.ORDER_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }
                // Quest replies. ERROR shows the payload error, and other results besides OK are
                // reported as an incorrect function.
                case MessageModule.QUEST:
                    {

                        QuestMessage_Proto message = (QuestMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(QuestMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    // The quest collection lives in PlayerObserverData.
                                    // Single-quest functions look a quest up by message.QuestId.
                                    QuestItems quests = Toolbox.Instance.PlayerObserverData.QuestItems;
                                    switch (message.Function)
                                    {
                                        case QuestFunction.QUEST_WATCH:
                                            {
                                                QuestItem quest = quests.TryGetQuestById(message.QuestId);
                                                quest.WatchQuestServerAnswer();
                                                break;
                                            }

                                        case QuestFunction.QUEST_FETCH_QUESTS:
                                            {
                                                // A missing quest list becomes an empty list before
                                                // FetchQuestsServerAnswer. Quests keep the server's
                                                // order.
                                                List<QuestItem> wholeQuestsList = new List<QuestItem>();
                                                if (message.Quests != null)
                                                {
                                                    for (int i = 0; i < message.Quests.Count; i++)
                                                    {
                                                        wholeQuestsList.Add(new QuestItem(message.Quests[i]));
                                                    }
                                                }
                                                quests.FetchQuestsServerAnswer(wholeQuestsList);
                                                break;
                                            }

                                        case QuestFunction.QUEST_COMPLETE_QUEST:
                                            {
                                                // When no quest has this id, the handler is skipped
                                                // and the reply is dropped quietly.
                                                QuestItem quest = Toolbox.Instance.PlayerObserverData.QuestItems.TryGetQuestById(message.QuestId);
                                                if (quest != null)
                                                {
                                                    quest.CompleteQuestServerAnswer();
                                                }
                                                
                                                break;
                                            }

                                        case QuestFunction.QUEST_TASK_GIVE_RESOURCES:
                                            {
                                                // The same skip applies to giving resources, and
                                                // message.TaskId picks the task within the quest.
                                                QuestItem quest = Toolbox.Instance.PlayerObserverData.QuestItems.TryGetQuestById(message.QuestId);
                                                if (quest != null)
                                                {
                                                    quest.GiveResourcesQuestTaskServerAnswer(message.TaskId);
                                                }

                                                break;
                                            }
                                        
                                                

                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, QuestError.QUEST_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }
                // Chest replies. ERROR shows the payload error. Results other than ERROR and OK
                // are reported as an incorrect function.
                case MessageModule.CHEST:
                    {

                        ChestMessage_Proto message = (ChestMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(ChestMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    // Daily generation delivers a chest that is not stored yet, so
                                    // only that function skips the id check.
                                    if (message.Function != ChestFunction.CHEST_GENERATE_DAILY_CHESTS && !Toolbox.Instance.DynamicData.ChestItems.Rows.ContainsKey(message.Id))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + ChestError.CHEST_INCORRECT_ID + " ID = " + message.Id + ": Chest not found", false);
                                    }
                                    switch (message.Function)
                                    {
                                        // The generated chest is built from message.Chest and
                                        // added to DynamicData.ChestItems.
                                        case ChestFunction.CHEST_GENERATE_DAILY_CHESTS:
                                            {
                                                Toolbox.Instance.DynamicData.ChestItems.AnswerFromServerAddChest(new ChestItem(message.Chest));
                                                break;
                                            }

                                        case ChestFunction.CHEST_LIST:
                                            {
                                                //Do nothing
                                                break;
                                            }

                                        case ChestFunction.CHEST_OPEN:
                                            {
                                                // Opening reads the chest by message.Id from
                                                // DynamicData.ChestItems.
                                                ChestItem chest = Toolbox.Instance.DynamicData.ChestItems.Rows[message.Id];
                                                chest.OpenServerAnswer();
                                                break;
                                            }

                                    }
                                    break;
                                }

                            default:
                                {
                                    SystemInformationController.Error(data.Module, ChestError.CHEST_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

                // Library replies, all sent to the single LibraryItem in DynamicData. Results
                // other than ERROR and OK are reported as an incorrect function.
                case MessageModule.LIBRARY:
                    {
                        LibraryMessage_Proto message = (LibraryMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(LibraryMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    LibraryItem library = Toolbox.Instance.DynamicData.LibraryItem;

                                    switch (message.Function)
                                    {
                                        case LibraryFunction.LIBRARY_ASSEMBLE_TEA:
                                            {
                                                // The assembled tea is passed as the TeaItems entry
                                                // for message.TeaId, not as a bare id.
                                                library.AssembleTeaServerAnswer(Toolbox.Instance.DynamicData.TeaItems.Rows[message.TeaId]);
                                                break;
                                            }

                                        case LibraryFunction.LIBRARY_LIST:
                                            {
                                                //do nothing
                                                break;
                                            }

                                        case LibraryFunction.LIBRARY_PLACE_TEA_CHIP:
                                            {
                                                // Placing a chip passes the chip id. The restore
                                                // steps take the corrected time.
                                                library.PlaceTeaChipServerAnswer(message.ChipId);
                                                break;
                                            }

                                        case LibraryFunction.LIBRARY_START_RESTORE:
                                            {
                                                library.RestoringStartedServerAnswer(data.Time);
                                                break;
                                            }

                                        case LibraryFunction.LIBRARY_ACCELERATE_RESTORE:
                                            {
                                                library.BoostRestoringServerAnswer(data.Time);
                                                break;
                                            }

                                        case LibraryFunction.LIBRARY_COMPLETE_RESTORE:
                                            {
                                                library.RestoreServerAnswer(data.Time);
                                                break;
                                            }

                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, LibraryError.LIBRARY_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

                // Replies for the single house object in DynamicData. Every chest step passes
                // message.ChestId, and the queue and finish steps add message.SlotId.
                case MessageModule.TARSI_HOUSE:
                    {
                        TarsiHouseMessage_Proto message = (TarsiHouseMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(TarsiHouseMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    if (Toolbox.Instance.DynamicData.TarsiHouseItem == null)
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " Tarsi house not found", false);
                                    }
                                    // The house is read once and shared by all function cases
                                    // below.
                                    TarsiHouseItem tarsiHouse = Toolbox.Instance.DynamicData.TarsiHouseItem;

                                    switch (message.Function)
                                    {
                                        case TarsiHouseFunction.TARSI_HOUSE_LIST:
                                        {
                                            // do nothing
                                            break;
                                        }
                                        case TarsiHouseFunction.TARSI_HOUSE_START_BURN_CHEST:
                                        {
                                            // The start, boost-open and start-open answers also
                                            // take the corrected time.
                                            tarsiHouse.StartBurnChestServerAnswer(message.ChestId, data.Time);
                                            break;
                                        }

                                        case TarsiHouseFunction.TARSI_HOUSE_FINISH_BURN_CHEST:
                                        {
                                            tarsiHouse.FinishBurnChestServerAnswer(message.ChestId);
                                            break;
                                        }

                                            case TarsiHouseFunction.TARSI_HOUSE_TAKE_FROM_QUEUE_CHEST:
                                            {
                                                // Taking a chest from the queue names both the chest
                                                // and its target slot.
                                                tarsiHouse.TakeFromQueueChestServerAnswer(message.ChestId, message.SlotId);
                                                break;
                                            }

                                        case TarsiHouseFunction.TARSI_HOUSE_START_OPEN_CHEST:
                                        {
                                            tarsiHouse.StartOpenChestServerAnswer(message.ChestId, data.Time);
                                            break;
                                        }

                                        case TarsiHouseFunction.TARSI_HOUSE_BOOST_OPEN_CHEST:
                                        {
                                            tarsiHouse.BoostOpenChestServerAnswer(message.ChestId, data.Time);
                                            break;
                                        }

                                        case TarsiHouseFunction.TARSI_HOUSE_FINISH_OPEN_CHEST:
                                        {
                                            // Finishing an open passes message.Reward through
                                            // unchanged.
                                            tarsiHouse.FinishOpenChestServerAnswer(message.ChestId, message.SlotId, message.Reward);
                                            break;
                                        }
                                    }
                                    break;
                                }
                            // Results other than ERROR and OK are reported with
                            // TotemError.TOTEM_INCORRECT_FUNCTION as the code.
                            default:
                                {
                                    SystemInformationController.Error(data.Module, TotemError.TOTEM_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

                // Totem replies, keyed by message.Id in DynamicData.TotemItems. Results other than
                // ERROR and OK are reported as an incorrect function.
                case MessageModule.TOTEM:
                    {

                        TotemMessage_Proto message = (TotemMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(TotemMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    if (!Toolbox.Instance.DynamicData.TotemItems.Rows.ContainsKey(message.Id))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + TotemError.TOTEM_INCORRECT_ID + " ID = " + message.Id + ": Totem not found", false);
                                    }
                                    TotemItem totem = Toolbox.Instance.DynamicData.TotemItems.Rows[message.Id];

                                    switch (message.Function)
                                    {
                                        case TotemFunction.TOTEM_LIST:
                                            {
                                                // do nothing
                                                break;
                                            }

                                        case TotemFunction.TOTEM_ACCELERATE:
                                            {
                                                // The boost and collect answers both take the
                                                // corrected time.
                                                totem.BoostServerAnswer(data.Time);
                                                break;
                                            }

                                        case TotemFunction.TOTEM_COLLECT:
                                            {
                                                totem.CollectServerAnswer(data.Time);
                                                break;
                                            }

                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, TotemError.TOTEM_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

                // Tea house replies, keyed by message.Id in DynamicData.TeaHouseItems. Results
                // other than ERROR and OK are reported as an incorrect function.
                case MessageModule.TEA_HOUSE:
                    {
                        TeaHouseMessage_Proto message = (TeaHouseMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(TeaHouseMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    if (!Toolbox.Instance.DynamicData.TeaHouseItems.Rows.ContainsKey(message.Id))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + TeaHouseError.TEA_HOUSE_INCORRECT_ID + " ID = " + message.Id + ": TeaHouse not found", false);
                                    }
                                    TeaHouseItem teaHouse = Toolbox.Instance.DynamicData.TeaHouseItems.Rows[message.Id];

                                    switch (message.Function)
                                    {
                                        case TeaHouseFunction.TEA_HOUSE_START_RESTORE:
                                            {
                                                teaHouse.RestoringStartedServerAnswer(data.Time);
                                                break;
                                            }
                                        case TeaHouseFunction.TEA_HOUSE_ACCELERATE_RESTORE:
                                            {
                                                teaHouse.BoostRestoringServerAnswer(data.Time);
                                                break;
                                            }
                                        case TeaHouseFunction.TEA_HOUSE_COMPLETE_RESTORE:
                                            {
                                                // Completing the restore, buying a cell and
                                                // collecting take no time. The other steps pass the
                                                // corrected time.
                                                teaHouse.RestoringCompleteServerAnswer();
                                                break;
                                            }

                                        case TeaHouseFunction.TEA_HOUSE_BUY_CELL:
                                            {
                                                teaHouse.BuyAdditionalCellServerAnswer();
                                                break;
                                            }

                                        case TeaHouseFunction.TEA_HOUSE_LIST:
                                            {
                                                // do nothing
                                                break;
                                            }
                                        case TeaHouseFunction.TEA_HOUSE_START_PRODUCE:
                                            {
                                                // Starting production also passes message.Tea
                                                // unchanged.
                                                teaHouse.StartProducingServerAnswer(message.Tea, data.Time);
                                                break;
                                            }

                                        case TeaHouseFunction.TEA_HOUSE_ACCELERATE_PRODUCE:
                                            {
                                                teaHouse.BoostTeahouseProducingServerAnswer(data.Time);
                                                break;
                                            }

                                        case TeaHouseFunction.TEA_HOUSE_COLLECT_PRODUCE:
                                            {
                                                teaHouse.CollectServerAnswer();
                                                break;
                                            }
                                        
                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, TeaHouseError.TEA_HOUSE_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

                // Location replies. Results other than ERROR and OK are reported as an incorrect
                // function.
                case MessageModule.LOCATION:
                    {
                        LocationMessage_Proto message = (LocationMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(LocationMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    // Location points are keyed by message.PointId rather than
                                    // message.Id.
                                    if (!Toolbox.Instance.DynamicData.LocationPointItems.Rows.ContainsKey(message.PointId))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + LocationError.LOCATION_INCORRECT_ID + " ID = " + message.PointId + ": Location point not found", false);
                                    }
                                    LocationPointItem location = Toolbox.Instance.DynamicData.LocationPointItems.Rows[message.PointId];

                                    switch (message.Function)
                                    {
                                        case LocationFunction.LOCATION_LIST:
                                            {
                                                // do nothing
                                                break;
                                            }

                                        case LocationFunction.LOCATION_START_RESTORE:
                                            {
                                                location.StartRestorePointServerAnswer();
                                                break;
                                            }

                                        case LocationFunction.LOCATION_BOOST_RESTORE:
                                            {
                                                location.BoostRestorePointServerAnswer(data.Time);
                                                break;
                                            }

                                        case LocationFunction.LOCATION_COMPLETE_RESTORE:
                                            {
                                                location.CompleteRestorePointServerAnswer();
                                                break;
                                            }

                                        case LocationFunction.LOCATION_START_RESEARCH:
                                            {
                                                // Starting research passes the reward, the character
                                                // ids and the corrected time.
                                                location.StartResearchServerAnswer(message.RewardForResearch, message.CharaterIds, data.Time);
                                                break;
                                            }

                                        case LocationFunction.LOCATION_ACCELERATE_RESEARCH:
                                            {
                                                location.BoostResearchServerAnswer(data.Time);
                                                break;
                                            }

                                        case LocationFunction.LOCATION_COMPLETE_RESEARCH:
                                            {
                                                location.CollectRewardsServerAnswer();
                                                break;
                                            }
                                        
                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, LocationError.LOCATION_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

                // Laboratory replies, all sent to the single LaboratoryItem in DynamicData.
                // Results other than ERROR and OK are reported as an incorrect function.
                case MessageModule.LABORATORY:
                    {

                        LaboratoryMessage_Proto message = (LaboratoryMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(LaboratoryMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    LaboratoryItem library = Toolbox.Instance.DynamicData.LaboratoryItem;

                                    switch (message.Function)
                                    {
                                        case LaboratoryFunction.LABORATORY_ASSEMBLY_CRAFT:
                                            {
                                                // The assembly, take-off and put-on answers are told
                                                // which craft and which character are involved. The
                                                // restore answer takes the corrected time.
                                                library.AssemblyCraftServerAnswer(message.CraftId);
                                                break;
                                            }

                                        case LaboratoryFunction.LABORATORY_CRAFT_TAKE_OFF:
                                            {
                                                library.TakeOffCraftServerAnswer(message.CharacterId);
                                                break;
                                            }

                                        case LaboratoryFunction.LABORATORY_LIST:
                                            {
                                                //do nothing
                                                break;
                                            }


                                        case LaboratoryFunction.LABORATORY_RESTORE:
                                            {
                                                library.RestoreServerAnswer(data.Time);
                                                break;
                                            }

                                        case LaboratoryFunction.LABORATORY_CRAFT_PUT_ON:
                                            {
                                                library.WearCraftServerAnswer(message.CraftId, message.CharacterId);
                                                break;
                                            }

                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, LaboratoryError.LABORATORY_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

                // Leaderboard replies for the single LeaderboardItem in DynamicData. Results other
                // than ERROR and OK are reported as an incorrect function.
                case MessageModule.LEADERBOARD:
                    {

                        LeaderboardMessage_Proto message = (LeaderboardMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(LeaderboardMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    LeaderboardItem leaderboard = Toolbox.Instance.DynamicData.LeaderboardItem;

                                    switch (message.Function)
                                    {
                                        case LeaderboardFunction.LEADERBOARD_LIST:
                                            {
                                                // do nothing
                                                break;
                                            }
                                        case LeaderboardFunction.LEADERBOARD_MOVE:
                                        {
                                            leaderboard.FinishMovingServerAnswer();
                                            break;
                                        }
                                        case LeaderboardFunction.LEADERBOARD_FETCH:
                                        {
                                            // Planks must be non-null here, because Count is read
                                            // directly. The list keeps the server's order, and
                                            // SortType is passed along with it.
                                            List<LeaderboardPlayerPlank> planks = new List<LeaderboardPlayerPlank>();

                                            for (int i = 0; i < message.Planks.Count; i++)
                                            {
                                                planks.Add(new LeaderboardPlayerPlank(message.Planks[i]));
                                            }

                                            leaderboard.FetchPlanksServerAnswer(planks, message.SortType);
                                            break;
                                        }

                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, LeaderboardError.LEADERBOARD_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

                // Roadside shop replies for the single RoadsideShopItem. Nearly all functions are
                // identified by message.CellId alone. Results other than ERROR and OK are reported
                // as an incorrect function.
                case MessageModule.ROADSIDE_SHOP:
                    {

                        RoadSideShopMessage_Proto message = (RoadSideShopMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(RoadSideShopMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    RoadsideShopItem roadsideShop = Toolbox.Instance.DynamicData.RoadsideShopItem;

                                    switch (message.Function)
                                    {
                                        case RoadSideShopFunction.ROADSIDE_SHOP_BUY_CELL:
                                            {
                                                // Buying a cell passes only the cell id.
                                                roadsideShop.BuyAdditionalCell(message.CellId);
                                                break;
                                            }


                                        case RoadSideShopFunction.ROADSIDE_SHOP_CANCEL_SELL:
                                            {
                                                roadsideShop.CancelItemSellingServerAnswer(message.CellId);
                                                break;
                                            }

                                        case RoadSideShopFunction.ROADSIDE_SHOP_COLLECT_COINS:
                                            {
                                                roadsideShop.CollectCoinsServerAnswer(message.CellId);
                                                break;
                                            }

                                        case RoadSideShopFunction.ROADSIDE_SHOP_LIST:
                                            {
                                                // do nothing
                                                break;
                                            }


                                        case RoadSideShopFunction.ROADSIDE_SHOP_TO_SELL:
                                            {
                                                roadsideShop.SellItemServerAnswer(message.CellId);
                                                break;
                                            }

                                        case RoadSideShopFunction.ROADSIDE_SHOP_BUY_ITEM:
                                            {
                                                roadsideShop.BuyFriendItemServerAnswer(message.CellId);
                                                break;

                                            }
                                            
                                        case RoadSideShopFunction.ROADSIDE_SHOP_BUY_ITEM_OF_BOT:
                                        {
                                            roadsideShop.BuyBotItemServerAnswer(message.CellId);
                                            break;

                                        }

                                        case RoadSideShopFunction.ROADSIDE_SHOP_HAS_BEEN_BOUGHT:
                                            {
                                                // Also passes message.FriendId together with the
                                                // cell.
                                                roadsideShop.SomeItemHasBeenBoughtServerAnswer(message.CellId, message.FriendId);
                                                break;
                                            }

                                        case RoadSideShopFunction.ROADSIDE_SHOP_ADVERTISED_CELL:
                                            {
                                                // Advertising a cell and speeding up the advertising
                                                // cooldown both take the corrected time.
                                                roadsideShop.AdvertiseItemServerAnswer(message.CellId, data.Time);
                                                break;
                                            }

                                        case RoadSideShopFunction.ROADSIDE_SHOP_ADVERTISING_ACCELERATE:
                                            {
                                                roadsideShop.AccelerateAdvertiseCooldownServerAnswer(data.Time);
                                                break;
                                            }

                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, RoadSideShopError.ROADSIDE_SHOP_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

                // Stall replies for the single StallItem in DynamicData. Results other than ERROR
                // and OK are reported as an incorrect function.
                case MessageModule.STALL:
                    {

                        StallMessage_Proto message = (StallMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(StallMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    StallItem stall = Toolbox.Instance.DynamicData.StallItem;

                                    switch (message.Function)
                                    {

                                        case StallFunction.STALL_START_RESTORE:
                                            {
                                                stall.StallRestoringStartedServerAnswer(data.Time);
                                                break;
                                            }
                                        case StallFunction.STALL_ACCELERATE_RESTORE:
                                            {
                                                stall.StallBoostRestoringServerAnswer(data.Time);
                                                break;
                                            }
                                        case StallFunction.STALL_COMPLETE_RESTORE:
                                            {
                                                // Completing a restore, fetching an order and
                                                // sending the merchant away each wrap message.Order
                                                // in a new StallOrder.
                                                stall.StallRestoringCompleteServerAnswer(new StallOrder(message.Order));
                                                break;
                                            }

                                        
                                        // This case and the summon case use message.Time from the
                                        // payload. The transit correction applied to data.Time
                                        // does not touch them.
                                        case StallFunction.STALL_INCREASE_DEPATURE_TIME:
                                        {
                                            stall.StallIncreaseDepartureTimeServerAnswer(message.Time);
                                            break;
                                        }
                                        
                                        case StallFunction.STALL_LOAD_SLOT:
                                            {
                                                stall.StallLoadSlotServerAnswer(message.SlotId);
                                                break;
                                            }

                                        case StallFunction.STALL_CALL_HELP:
                                            {
                                                stall.StallCallHelpForSlotServerAnswer(message.SlotId);
                                                break;
                                            }

                                        case StallFunction.STALL_SEND_HELP:
                                            {
                                                // Either part of a help answer may be missing. A
                                                // null Slot or Order is passed on as null instead of
                                                // being wrapped.
                                                stall.StallProvideHelpForSlotServerAnswer(message.Slot == null ? null : new StallSlot(message.Slot), message.Order == null ? null : new StallOrder(message.Order));
                                                break;
                                            }
                                        
                                        case StallFunction.STALL_FETCH_ORDER:
                                        {
                                            stall.StallFetchOrderServerAnswer(new StallOrder(message.Order));
                                            break;
                                        }
                                        case StallFunction.STALL_SUMMON_MERCHANT_NOW:
                                        {
                                            stall.StallSummonMerchantNowServerAnswer(message.Time);
                                            break;
                                        }

                                        case StallFunction.STALL_SEND_MERCHANT:
                                        {
                                            stall.StallSendMerchantAwayServerAnswer(new StallOrder(message.Order));
                                            break;
                                        }
                                        case StallFunction.STALL_PROVIDE_HELP:
                                        {
                                            // Unlike the send-help case above, the slot is wrapped
                                            // here without a null test.
                                            stall.StallHelpWasProvidedServerAnswer(new StallSlot(message.Slot));
                                            break;
                                        }
                                        

                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, StallError.STALL_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

                // Altar replies for the single AltarItem. Results other than ERROR and OK are
                // reported as an incorrect function.
                case MessageModule.ALTAR:
                    {

                        AltarMessage_Proto message = (AltarMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(AltarMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    AltarItem altar = Toolbox.Instance.DynamicData.AltarItem;

                                    switch (message.Function)
                                    {
                                        case AltarFunction.ALTAR_RESTORE:
                                        {
                                            altar.RestoreServerAnswer();
                                            break;
                                        }
                                        case AltarFunction.ALTAR_LIST:
                                        {
                                            //do nothing
                                            break;
                                        }
                                        case AltarFunction.ALTAR_OWNER_MAKE_GIFT:
                                            {
                                                // The owner's gift passes the progress percentage
                                                // from the payload.
                                                altar.OwnerMakesGiftServerAnswer(message.ProgressPercents);
                                                break;
                                            }

                                        case AltarFunction.ALTAR_MINIGAME_GET_DATA:
                                            {
                                                // The minigame data and the cell id are passed
                                                // through unwrapped.
                                                altar.MinigameGetDataServerAnswer(message.MinigameData, message.MinigameCellId);
                                                break;
                                            }

                                        case AltarFunction.ALTAR_MINIGAME_CONFIRM_POSITION:
                                            {
                                                altar.MinigameConfirmPositionServerAnswer();
                                                break;
                                            }

                                        case AltarFunction.ALTAR_MINIGAME_FINISH_GAME:
                                            {
                                                altar.MinigameFinishGameServerAnswer();
                                                break;
                                            }

                                        case AltarFunction.ALTAR_MINIGAME_REMOVE_OBSTACLE:
                                            {
                                                // Removing an obstacle names the cell. The energy
                                                // purchase and the ad reward pass nothing.
                                                altar.MinigameRemoveObstacleServerAnswer(message.MinigameCellId);
                                                break;
                                            }

                                        case AltarFunction.ALTAR_MINIGAME_BUY_ENERGY:
                                            {
                                                altar.MinigameBuyEnergyServerAnswer();
                                                break;
                                            }

                                        case AltarFunction.ALTAR_MINIGAME_WATCH_ADVERTISIMENT:
                                            {
                                                altar.MinigameGetEnergyByAdsServerAnswer();
                                                break;
                                            }
                                    }

                                    break;

                                }

                            default:
                                {
                                    SystemInformationController.Error(data.Module, AltarError.ALTAR_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }

                        break;
                    }

                // Garbage replies. ERROR shows the payload error. Results other than ERROR and OK
                // are reported as an incorrect function.
                case MessageModule.GARBAGE:
                    {

                        GarbageMessage_Proto message = (GarbageMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(GarbageMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    // GENERATE_AFTER_TIME brings a new garbage item, so the lookup
                                    // is skipped and the variable stays null for it. It also stays
                                    // null when message.Id is not in GarbageItems.
                                    GarbageItem garbage = null;
                                    if (message.Function != GarbageFunction.GARBAGE_GENERATE_AFTER_TIME)
                                    {
                                        if (!Toolbox.Instance.DynamicData.GarbageItems.Rows.ContainsKey(message.Id))
                                        {
                                            SystemInformationController.Debug("Error in " + data.Module + " " + GarbageError.GARBAGE_INCORRECT_ID + " ID = " + message.Id + ": Garbage not found", false);
                                        }
                                        else
                                        {
                                            garbage = Toolbox.Instance.DynamicData.GarbageItems.Rows[message.Id];
                                        }
                                    }

                                    switch (message.Function)
                                    {
                                        case GarbageFunction.GARBAGE_ACCELERATE_BURN:
                                            {
                                                // Accelerating and starting a burn take the
                                                // corrected time. Gathering ash takes none.
                                                garbage.BoostBurningServerAnswer(data.Time);
                                                break;
                                            }

                                        case GarbageFunction.GARBAGE_GATHER_ASH:
                                            {
                                                garbage.GatherAshServerAnswer();
                                                break;
                                            }
                                        case GarbageFunction.GARBAGE_LIST:
                                            {
                                                // do nothing
                                                break;
                                            }
                                        case GarbageFunction.GARBAGE_START_BURN:
                                            {
                                                garbage.StartBurningServerAnswer(data.Time);
                                                break;
                                            }
                                        case GarbageFunction.GARBAGE_GENERATE_AFTER_TIME:
                                            {
                                                // The new item is built from message.Garbage and
                                                // added to DynamicData.GarbageItems.
                                                Toolbox.Instance.DynamicData.GarbageItems.AddGeneratedGarbage(new GarbageItem(message.Garbage));
                                                break;
                                            }
                                    }

                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, GarbageError.GARBAGE_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }

                        break;
                    }

                // Decoration replies. ERRORs for BUY and MOVE are shown as information. Results
                // other than ERROR and OK are reported as an incorrect function.
                case MessageModule.DECORATION:
                    {

                        DecorationMessage_Proto message = (DecorationMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(DecorationMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    if (message.Function == DecorationFunction.DECORATION_BUY || message.Function == DecorationFunction.DECORATION_MOVE)
                                    {
                                        SystemInformationController.Information(data.Module, message.Error, "Func: "+ message.Function);
                                    }
                                    else
                                    {
                                        SystemInformationController.Error(data.Module, message.Error, "Func: "+ message.Function);
                                    }
                                    break;
                                }

                            case MessageResult.OK:
                                {
                                    // Decorations are kept in PlayerObserverData. BUY looks up
                                    // message.TempId, the same rule as buildings, beds and plants.
                                    int decorationId = message.Function == DecorationFunction.DECORATION_BUY ? message.TempId : message.Id;

                                    if (!Toolbox.Instance.PlayerObserverData.DecorationItems.Rows.ContainsKey(decorationId))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + DecorationError.DECORATION_INCORRECT_ID + " ID = " + decorationId + ": Decoration not found", false);
                                    }
                                    DecorationItem decoration = Toolbox.Instance.PlayerObserverData.DecorationItems.Rows[decorationId];

                                    switch (message.Function)
                                    {
                                        case DecorationFunction.DECORATION_BUY:
                                            {
                                                // The bought decoration receives its message.Id; no
                                                // time is passed.
                                                decoration.BuyNewItemServerAnswer(message.Id);
                                                break;
                                            }
                                        case DecorationFunction.DECORATION_LIST:
                                            {
                                                // do nothing
                                                break;
                                            }
                                        case DecorationFunction.DECORATION_MOVE:
                                            {
                                                decoration.MoveItemServerAnswer();
                                                break;
                                            }
                                        // Unlisted functions are accepted with no action.
                                        default:
                                            {
                                                break;
                                            }
                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, DecorationError.DECORATION_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

                // Friend list and invitation replies, all handed to
                // Toolbox.Instance.FriendsManager. Results other than ERROR and OK are reported as
                // an incorrect function.
                case MessageModule.FRIEND:
                    {

                        FriendMessage_Proto message = (FriendMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(FriendMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                            {
                                SystemInformationController.Error(data.Module, message.Error, "Func: "+ message.Function);
                                break;
                            }

                            case MessageResult.OK:
                            {
                                switch(message.Function)
                                {
                                    case FriendFunction.FRIEND_SEND_FRIENDSHIP_INVITATION:
                                    {
                                        // The invitation steps and the removal pass only
                                        // message.UserId.
                                        Toolbox.Instance.FriendsManager.SendInvitationServerAnswer(message.UserId);
                                        break;
                                    }
                                    
                                    case FriendFunction.FRIEND_ACCEPT_FRIENDSHIP_INVITATION:
                                    {
                                        Toolbox.Instance.FriendsManager.AcceptInvitationServerAnswer(message.UserId);
                                        break;
                                    }

                                    case FriendFunction.FRIEND_REJECT_FRIENDSHIP_INVITATION:
                                    {
                                        Toolbox.Instance.FriendsManager.RejectInvitationServerAnswer(message.UserId);
                                        break;
                                    }

                                    case FriendFunction.FRIEND_REMOVE_FRIEND:
                                    {
                                        Toolbox.Instance.FriendsManager.RemoveFriendServerAnswer(message.UserId);
                                        break;
                                    }

                                    case FriendFunction.FRIEND_GET_ALL_FRIENDS:
                                    {
                                        // The list functions pass message.ListOfFriendableData
                                        // unchanged.
                                        Toolbox.Instance.FriendsManager.GetAllFriendsServerAnswer(message.ListOfFriendableData);
                                        break;
                                    }

                                    case FriendFunction.FRIEND_GET_INVITATIONS:
                                    {
                                        Toolbox.Instance.FriendsManager.GetAllInvitationsServerAnswer(message.ListOfFriendableData);
                                        break;
                                    }

                                    case FriendFunction.FRIEND_GET_COMMUNITY_MEMBERS:
                                    {
                                        Toolbox.Instance.FriendsManager.GetCommunityMembersServerAnswer(message.ListOfFriendableData);
                                        break;
                                    }

                                    case FriendFunction.FRIEND_GET_SUJESTING_FRIENDS:
                                    {
                                        // Suggestions also take the corrected time.
                                        Toolbox.Instance.FriendsManager.GetSujestingFriendsServerAnswer(message.ListOfFriendableData, data.Time);
                                        break;
                                    }

                                    case FriendFunction.FRIEND_GET_RECENT_HELPERS:
                                    {
                                        // Recent helpers use the extended list,
                                        // ListOfExtendedHelpFriendableData, instead of the plain
                                        // friendable list.
                                        Toolbox.Instance.FriendsManager.GetRecentHelpersServerAnswer(message.ListOfExtendedHelpFriendableData);
                                        break;
                                    }

                                    case FriendFunction.FRIEND_HAS_SENT_INVITATION:
                                    {
                                        // Only a list with exactly one entry is taken as the
                                        // invitation. Any other count, zero included, is ignored.
                                        if (message.ListOfFriendableData.Count == 1)
                                        {
                                            Toolbox.Instance.FriendsManager.InvitationHasBeenSent(message.ListOfFriendableData[0]);
                                        }
                                        break;
                                    }

                                    case FriendFunction.FRIEND_HAS_ACCEPT_INVITATION:
                                    {
                                        // The three notices that follow pass only the other
                                        // player's UserId.
                                        Toolbox.Instance.FriendsManager.InvitationHasBeenAccepted(message.UserId);
                                        break;
                                    }

                                    case FriendFunction.FRIEND_HAS_REJECT_INVITATION:
                                    {
                                        Toolbox.Instance.FriendsManager.InvitationHasBeenRejected(message.UserId);
                                        break;
                                    }

                                    case FriendFunction.FRIEND_HAS_REMOVE_FROM_FRIENDS:
                                    {
                                        Toolbox.Instance.FriendsManager.HasBeenRemovedFromFriends(message.UserId);
                                        break;
                                    }

                                    case FriendFunction.FRIEND_FIND_BY_NICKNAME:
                                    {
                                        Toolbox.Instance.FriendsManager.SearchByNicknameServerAnswer(message.ListOfFriendableData);
                                        break;
                                    }
                                        
                                    // Unlisted friend functions are accepted with no action.
                                    default:
                                    {
                                        // do nothing
                                        break;
                                    }
                                }

                                break;
                            }

                            default:
                            {
                                SystemInformationController.Error(data.Module, FriendError.FRIEND_INCORRECT_FUNCTION, "Func: " + message.Function);
                                break;
                            }
                        }

                        break;
                    }

                // Achievement replies. Only collecting a reward has a handler. Results other than
                // ERROR and OK are reported as an incorrect function.
                case MessageModule.ACHIEVEMENT:
                    {

                        AchievementMessage_Proto message = (AchievementMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(AchievementMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    switch (message.Function)
                                    {
                                        case AchievementFunction.ACHIEVEMENT_WATCH_IN_WORK:
                                            {
                                                //do nothing
                                                break;
                                            }

                                        case AchievementFunction.ACHIEVEMENT_COLLECT_REWARD:
                                            {
                                                // The collected achievement is identified by
                                                // message.Id and handled in PlayerObserverData.
                                                Toolbox.Instance.PlayerObserverData.AchievementItems.CompleteAchievementAnswerFromServer(message.Id);
                                                break;

                                            }

                                        case AchievementFunction.ACHIEVEMENT_LIST:
                                            {
                                                // do nothing
                                                break;
                                            }
                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, AchievementError.ACHIEVEMENT_INCORRECT_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

                // Wheel of fortune replies for the single WheelOfFortuneItem. Results other than
                // ERROR and OK are reported with AchievementError.ACHIEVEMENT_INCORRECT_FUNCTION
                // as the code.
                case MessageModule.WHEEL_OF_FORTUNE:
                {

                    WheelOfFortuneMessage_Proto message = (WheelOfFortuneMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(WheelOfFortuneMessage_Proto));
                    switch (data.Result)
                    {
                        case MessageResult.ERROR:
                        {
                            SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                            break;
                        }

                        case MessageResult.OK:
                        {

                            // The wheel is read once, and the function cases below call it.
                            WheelOfFortuneItem wheelOfFortune = Toolbox.Instance.DynamicData.WheelOfFortuneItem;
                            if (wheelOfFortune == null)
                            {
                                SystemInformationController.Debug("Error in " + data.Module + " " + WheelOfFortuneError.WHEEL_OF_FORTUNE_INCORRECT_ID + ": Decoration not found", false);
                            }
                                
                            switch (message.Function)
                            {
                                case WheelOfFortuneFunction.WHEEL_OF_FORTUNE_LIST:
                                {
                                    // do nothing
                                    break;
                                }
                                case WheelOfFortuneFunction.WHEEL_OF_FORTUNE_ARRIVAL:
                                {
                                    // A new wheel arrives with its cells passed through from the
                                    // payload.
                                    wheelOfFortune.NewWheelHasBeenComeServerAnswer(message.Cells);
                                    break;
                                }
                                case WheelOfFortuneFunction.WHEEL_OF_FORTUNE_SPIN_THE_WHEEL:
                                {
                                    // The reply names a cell by id, but the handler expects a
                                    // position. FindIndex over the current Cells finds it: with
                                    // cell ids 10, 11 and 12 and CellId 12, the handler gets index
                                    // 2. The corrected time is passed too.
                                    wheelOfFortune.AskForRewardServerAnswer(Toolbox.Instance.DynamicData.WheelOfFortuneItem.Cells.FindIndex(elem => elem.Id == message.CellId), data.Time);
                                    break;
                                }

                                case WheelOfFortuneFunction.WHEEL_OF_FORTUNE_BOOST_ARRIVAL:
                                {
                                    // The paid boost and the ad boost both take the corrected
                                    // time.
                                    wheelOfFortune.BoostArrivalServerAnswer(data.Time);
                                    break;
                                }

                                case WheelOfFortuneFunction.WHEEL_OF_FORTUNE_WATCH_ADS_ARRIVAL:
                                {
                                    wheelOfFortune.BoostArrivalWatchAdsServerAnswer(data.Time);
                                    break;
                                }

                                default:
                                {
                                    // do nothing
                                    break;
                                }
                            }
                            break;
                        }
                        
                        default:
                        {
                            SystemInformationController.Error(data.Module, AchievementError.ACHIEVEMENT_INCORRECT_FUNCTION, "Func: " + message.Function);
                            break;
                        }
                    }
                    break;
                }
                // Plant replies. ERRORs for BUY and MOVE are shown as information. The Result
                // switch has no default, so results other than ERROR and OK are ignored.
                case MessageModule.PLANT:
                    {
                        PlantMessage_Proto message = (PlantMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(PlantMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    if (message.Function == PlantFunction.PLANT_BUY || message.Function == PlantFunction.PLANT_MOVE)
                                    {
                                        SystemInformationController.Information(data.Module, message.Error, "Func: " + message.Function);
                                    }
                                    else
                                    {
                                        SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    }
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    // BUY looks up message.TempId, and every other function uses
                                    // message.Id, the same rule as buildings and beds.
                                    int plantId = message.Function == PlantFunction.PLANT_BUY ? message.TempId : message.Id;
                                    if (!Toolbox.Instance.DynamicData.PlantItems.Rows.ContainsKey(plantId))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + PlantError.PLANT_INCORRECT_ID + " ID = " + plantId + ": Plant not found", false);
                                    }
                                    PlantItem plant = Toolbox.Instance.DynamicData.PlantItems.Rows[plantId];

                                    switch (message.Function)
                                    {
                                        case PlantFunction.PLANT_ACCELERATE:
                                            {
                                                plant.BoostServerAnswer(data.Time);
                                                break;
                                            }
                                        case PlantFunction.PLANT_BUY:
                                            {
                                                // The bought plant receives its message.Id and the
                                                // corrected time.
                                                plant.BuyNewItemServerAnswer(message.Id, data.Time);
                                                break;
                                            }
                                        case PlantFunction.PLANT_CALL_HELP:
                                            {
                                                plant.CallHelpServerAnswer();
                                                break;
                                            }
                                        case PlantFunction.PLANT_COLLECT:
                                        {
                                            // Collecting passes message.Fruit with the corrected
                                            // time.
                                            plant.CollectServerAnswer(message.Fruit, data.Time);
                                            break;
                                        }
                                        case PlantFunction.PLANT_CUT:
                                            {
                                                plant.CutServerAnswer();
                                                break;
                                            }
                                        case PlantFunction.PLANT_FRIEND_RESTORE:
                                            {
                                                // Restoring a friend's tree and restoring a bot's
                                                // tree both take the corrected time.
                                                plant.RestoreFriendTreeServerAnswer(data.Time);
                                                break;
                                            }
                                        case PlantFunction.PLANT_RESTORE_PLANT_OF_BOT:
                                            {
                                                plant.RestoreBotTreeServerAnswer(data.Time);
                                                break;
                                            }
                                        case PlantFunction.PLANT_MOVE:
                                            {
                                                plant.FinishMovingServerAnswer();
                                                break;
                                            }
                                        case PlantFunction.PLANT_THANK_FRIEND:
                                            {
                                                plant.SayThanksToFriendServerAnswer();
                                                break;
                                            }
                                        case PlantFunction.PLANT_HAS_BEEN_RESTORED:
                                            {
                                                // Passes message.Friend unchanged, with the
                                                // corrected time.
                                                plant.HasBeenRestoredServerAnswer(message.Friend, data.Time);
                                                break;
                                            }
                                            
                                    }
                                    break;
                                }
                        }
                                break;
                    }

                // Light temple replies for the single LightTempleItem. Results other than ERROR
                // and OK are ignored.
                case MessageModule.LIGHT_TEMPLE:
                    {
                        LightTempleMessage_Proto message = (LightTempleMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(LightTempleMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    if (Toolbox.Instance.DynamicData.LightTempleItem == null)
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + LightTempleError.LIGHT_TEMPLE_INCORRECT_ID + ": LightTemple not found", false);
                                    }
                                    // The temple is read once, and all function cases call it.
                                    LightTempleItem lightTemple = Toolbox.Instance.DynamicData.LightTempleItem;

                                    switch (message.Function)
                                    {
                                        case LightTempleFunction.LIGHT_TEMPLE_LIST:
                                            {
                                                // do nothing
                                                break;
                                            }

                                        case LightTempleFunction.LIGHT_TEMPLE_RESTORE:
                                            {
                                                lightTemple.RestoreServerAnswer(data.Time);
                                                break;
                                            }

                                        case LightTempleFunction.LIGHT_TEMPLE_PASTED_PIECE:
                                            {
                                                // Pasting a piece and collecting the puzzle reward
                                                // both identify their target by message.Id.
                                                lightTemple.PiecePastedServerAnswer(message.Id);
                                                break;
                                            }

                                        case LightTempleFunction.LIGHT_TEMPLE_COMPLETED_PUZZLE:
                                            {
                                                lightTemple.CollectPuzzleRewardAnswer(message.Id);
                                                break;
                                            }
                                    }
                                    break;
                                }
                        }
                        break;
                    }

                // Like replies, handled by the static PlayerLikesManager rather than an object
                // from Toolbox. Results other than ERROR and OK are ignored.
                case MessageModule.LIKE:
                    {
                        PlayerLikesDataMessage_Proto message = (PlayerLikesDataMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(PlayerLikesDataMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.OK:
                                {
                                    switch (message.Function)
                                    {
                                        case PlayerLikesDataFunction.LIKE_LIST:
                                            {
                                                // do nothing
                                                break;
                                            }

                                        case PlayerLikesDataFunction.LIKE_LIKE_TARGET_PLAYER:
                                            {
                                                // Liking passes the target player and the like count
                                                // the server reports.
                                                PlayerLikesManager.LikeTargetPlayerServerAnswer(message.TargetPlayerId, message.LikesCount);
                                                break;
                                            }

                                        case PlayerLikesDataFunction.LIKE_FETCH:
                                            {
                                                // Fetching passes the target player and the ids of
                                                // the players who liked them.
                                                PlayerLikesManager.FetchPlayersThatLikedTargetPlayerServerAnswer(message.TargetPlayerId, message.PlayerIds);
                                                break;
                                            }

                                        case PlayerLikesDataFunction.LIKE_GET_TARGET_PLAYERS_LIKE_COUNT:
                                            {
                                                PlayerLikesManager.GetTargetPlayerLikesCountServerAnswer(message.TargetPlayerId, message.LikesCount);
                                                break;
                                            }

                                        case PlayerLikesDataFunction.LIKE_GET_IF_I_LIKED_TARGET_PLAYER:
                                            {
                                                // The count is turned into a yes/no answer: a
                                                // LikesCount of 0 gives false, and 1 or more gives
                                                // true.
                                                PlayerLikesManager.GetIfILikedTargetPlayerServerAnswer(message.TargetPlayerId, message.LikesCount > 0);
                                                break;
                                            }
                                    }
                                            break;
                                }
                        }
                        break;
                    }

                // Community replies, all sent to the single AirTempleItem. Results other than
                // ERROR and OK are ignored.
                case MessageModule.AIR_TEMPLE:
                    {
                        AirTempleMessage_Proto message = (AirTempleMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(AirTempleMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                            {
                                SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                break;
                            }

                            case MessageResult.OK:
                            {
                                if (Toolbox.Instance.DynamicData.AirTempleItem == null)
                                {
                                    SystemInformationController.Debug("Error in " + data.Module + " " + AirTempleError.AIR_TEMPLE_INCORRECT_ID + ": AirTemple not found", false);
                                }
                                // The temple is read once, and all function cases call it.
                                AirTempleItem airTemple = Toolbox.Instance.DynamicData.AirTempleItem;

                                switch (message.Function)
                                {
                                    case AirTempleFunction.AIR_TEMPLE_LIST:
                                    {
                                        // do nothing
                                        break;
                                    }

                                    case AirTempleFunction.AIR_TEMPLE_RESTORE:
                                    {
                                        airTemple.RestoreServerAnswer(data.Time);
                                        break;
                                    }

                                    case AirTempleFunction.AIR_TEMPLE_COMMUNITY_SEARCH:
                                    {
                                        // A null or empty search result is passed as null, not as
                                        // an empty list. Zero matches therefore reach the handler
                                        // as null, and three matches as a three-item list in
                                        // server order.
                                        List<CommunityItem> communities = null;
                                        if (message.CommunityList != null && message.CommunityList.Count > 0)
                                        {
                                            int count = message.CommunityList.Count;
                                            communities = new List<CommunityItem>(count);
                                            for (int i = 0; i < count; i++)
                                            {
                                                communities.Add(new CommunityItem(message.CommunityList[i]));
                                            }
                                        }
                                        airTemple.CommunitySearchServerAnswer(communities);
                                        break;
                                    }

                                    case AirTempleFunction.AIR_TEMPLE_COMMUNITY_CHANGE_MEMBER_ROLE:
                                    {
                                        airTemple.CommunityChangeMemberRoleServerAnswer();
                                        break;
                                    }

                                    case AirTempleFunction.AIR_TEMPLE_COMMUNITY_CREATE:
                                    {
                                        // CREATE, EDIT, JOIN, ACCEPT_INVITE and
                                        // NOTIFY_NEW_COMMUNITY each read only CommunityList[0], so
                                        // the server must send at least one community for them.
                                        airTemple.CommunityCreateServerAnswer(new CommunityItem(message.CommunityList[0]));
                                        break;
                                    }

                                    case AirTempleFunction.AIR_TEMPLE_COMMUNITY_EDIT:
                                    {
                                        airTemple.CommunityEditServerAnswer(new CommunityItem(message.CommunityList[0]));
                                        break;
                                    }

                                    case AirTempleFunction.AIR_TEMPLE_COMMUNITY_EXPEL_MEMBER:
                                    {
                                        // The expelled member's id is read from the first member
                                        // of the first community, as Id.Value.
                                        airTemple.CommunityExpellMemberServerAnswer(message.CommunityList[0].Members[0].Id.Value);
                                        break;
                                    }

                                    case AirTempleFunction.AIR_TEMPLE_COMMUNITY_INFO:
                                    {
                                        // A missing or empty list gives a null community for the
                                        // info handler.
                                        CommunityItem communityItem = null;
                                        if (message.CommunityList != null && message.CommunityList.Count > 0)
                                        {
                                            communityItem = new CommunityItem(message.CommunityList[0]);
                                        }
                                        
                                        airTemple.CommunityInfoServerAnswer(communityItem);
                                        break;
                                    }

                                    case AirTempleFunction.AIR_TEMPLE_COMMUNITY_JOIN:
                                    {
                                        airTemple.CommunityJoinServerAnswer(new CommunityItem(message.CommunityList[0]));
                                        break;
                                    }

                                    case AirTempleFunction.AIR_TEMPLE_COMMUNITY_LEAVE:
                                    {
                                        airTemple.CommunityLeaveServerAnswer();
                                        break;
                                    }

                                    case AirTempleFunction.AIR_TEMPLE_COMMUNITY_LIST:
                                    {
                                        List<CommunityItem> communities = null;
                                        if (message.CommunityList != null && message.CommunityList.Count > 0)
                                        {
                                            int count = message.CommunityList.Count;
                                            communities = new List<CommunityItem>(count);
                                            for (int i = 0; i < count; i++)
                                            {
                                                communities.Add(new CommunityItem(message.CommunityList[i]));
                                            }
                                        }

                                        airTemple.CommunityListServerAnswer(communities);
                                        break;
                                    }

                                    case AirTempleFunction.AIR_TEMPLE_COMMUNITY_LIST_MESSAGES:
                                    {
                                        // Builds a newest-first list. Each message dated at or
                                        // after the current first one is put at the front, and
                                        // each dated at or before the current last one goes at the
                                        // back. For dates 1, 2, 3 sent in that order, the result
                                        // is 3, 2, 1. For dates 3, 2, 1 it is also 3, 2, 1. A
                                        // message whose date falls strictly between the current
                                        // first and last matches neither test, so it is not added.
                                        LinkedList<CommunityMessageItem> communityMessages = null;
                                        if (message.CommunityMessages != null && message.CommunityMessages.Count > 0)
                                        {
                                            int count = message.CommunityMessages.Count;
                                            communityMessages = new LinkedList<CommunityMessageItem>();
                                            // The first message seeds the list, so the loop below
                                            // starts at index 1 and can compare against First and
                                            // Last.
                                            communityMessages.AddFirst(new CommunityMessageItem(message.CommunityMessages[0]));
                                            for (int i = 1; i < count; i++)
                                            {
                                                CommunityMessageItem newCommunityMessage = new CommunityMessageItem(message.CommunityMessages[i]);
                                                if (newCommunityMessage.Date >= communityMessages.First.Value.Date)
                                                {
                                                    communityMessages.AddFirst(newCommunityMessage);
                                                }
                                                else
                                                {
                                                    if (newCommunityMessage.Date <= communityMessages.Last.Value.Date)
                                                    {
                                                        communityMessages.AddLast(newCommunityMessage);
                                                    }
                                                }
                                            }
                                        }

                                        // An absent or empty message list reaches the handler as
                                        // null. Otherwise the linked list is copied into a List,
                                        // keeping its newest-first order.
                                        airTemple.CommunityListMessagesServerAnswer(communityMessages == null ? null : new List<CommunityMessageItem>(communityMessages));
                                        break;
                                    }

                                    case AirTempleFunction.AIR_TEMPLE_COMMUNITY_INVITE:
                                    {
                                        airTemple.CommunityInvitePlayerServerAnswer();
                                        break;
                                    }

                                    case AirTempleFunction.AIR_TEMPLE_COMMUNITY_ACCEPT_INVITE:
                                    {
                                        // Accepting an invitation wraps CommunityList[0]. Refusing
                                        // one passes nothing.
                                        airTemple.CommunityAcceptInvitationToJoinToTheirCommunityServerAnswer(new CommunityItem(message.CommunityList[0]));
                                        break;
                                    }
                                    
                                    case AirTempleFunction.AIR_TEMPLE_COMMUNITY_REFUSE_INVITE:
                                    {
                                        airTemple.CommunityRefuseInvitationToJoinToTheirCommunityServerAnswer();
                                        break;
                                    }
                                    
                                    case AirTempleFunction.AIR_TEMPLE_COMMUNITY_REQUEST_JOIN_CLOSE_COMMUNITY:
                                    {
                                        // The raw proto community is passed here, not a
                                        // CommunityItem wrapper.
                                        airTemple.CommunitySendRequestToJoinTheirCommunityServerAnswer(message.CommunityList[0]);
                                        break;
                                    }
                                    
                                    case AirTempleFunction.AIR_TEMPLE_COMMUNITY_ACCEPT_JOIN_CLOSE_COMMUNITY:
                                    {
                                        // Accepting a join request wraps CommunityMessages[0] as a
                                        // CommunityMessageItem.
                                        airTemple.CommunityAcceptThatPlayerInMyCommunityServerAnswer(new CommunityMessageItem(message.CommunityMessages[0]));
                                        break;
                                    }
                                    
                                    case AirTempleFunction.AIR_TEMPLE_COMMUNITY_REFUSE_JOIN_CLOSE_COMMUNITY:
                                    {
                                        // Refusing a join request is identified only by
                                        // message.MessageId.
                                        airTemple.CommunityRefuseThatPlayerToJoinToMyCommunityServerAnswer(message.MessageId);
                                        break;
                                    }
                                    
                                    case AirTempleFunction.AIR_TEMPLE_COMMUNITY_NOTIFY_NEW_COMMUNITY:
                                    {
                                        airTemple.CommunityIWasAcceptedToTheirCommunityServerAnswer(new CommunityItem(message.CommunityList[0]));
                                        break;
                                    }
                                }

                                
                                break;
                            }
                        }
                        break;
                    }

                // Cinema room replies for the single KinoRoomItem. Only the ad-watch reward has a
                // handler, and results other than ERROR and OK are ignored.
                case MessageModule.KINO_ROOM:
                    {
                        KinoroomMessage_Proto message = (KinoroomMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(KinoroomMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                            {
                                SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                break;
                            }

                            case MessageResult.OK:
                            {
                                if (Toolbox.Instance.DynamicData.KinoRoomItem == null)
                                {
                                    SystemInformationController.Debug("Error in " + data.Module + " " + KinoroomError.KINOROOM_INCORRECT_ID + ": KinoRoom not found", false);
                                }
                                // The room is read once, before the function switch.
                                KinoRoomItem kinoRoom = Toolbox.Instance.DynamicData.KinoRoomItem;

                                switch (message.Function)
                                {
                                    case KinoroomFunction.KINOROOM_LIST:
                                    {
                                        // do nothing
                                        break;
                                    }
    
                                    case KinoroomFunction.KINOROOM_WATCH_ADVERTISING:
                                    {
                                        // The reward answer takes no data from the payload.
                                        kinoRoom.GetRewardServerAnswer();
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    }

                // Kitchen replies for the single KitchenItem. Results other than ERROR and OK are
                // ignored.
                case MessageModule.KITCHEN:
                    {
                        KitchenMessage_Proto message = (KitchenMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(KitchenMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                            {
                                SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                break;
                            }

                            case MessageResult.OK:
                            {
                                if (Toolbox.Instance.DynamicData.KitchenItem == null)
                                {
                                    SystemInformationController.Debug("Error in " + data.Module + " " + KitchenError.KITCHEN_INCORRECT_ID + ": kitchen not found", false);
                                }
                                // The kitchen is read once, and all function cases call it.
                                KitchenItem kitchen = Toolbox.Instance.DynamicData.KitchenItem;

                                switch (message.Function)
                                {
                                    case KitchenFunction.KITCHEN_LIST:
                                    {
                                        // do nothing
                                        break;
                                    }

                                    case KitchenFunction.KITCHEN_EXPERIMENTAL_MAKE:
                                    {
                                        // A missing cell list becomes an empty list. The
                                        // experiment also passes the corrected time and the
                                        // current stage, wrapped as a KitchenStageItem.
                                        List<KitchenRecipeCellType> cells = new List<KitchenRecipeCellType>();
                                        if (message.ExperimentalCells != null)
                                        {
                                            foreach (KitchenRecipeCellType_Proto cellType in message.ExperimentalCells)
                                            {
                                                cells.Add(new KitchenRecipeCellType(cellType));
                                            }
                                        }
                                        
                                        
                                        kitchen.ExperimentMakeDishServerAnswer(data.Time, cells, new KitchenStageItem(message.CurrentStageItem));
                                        break;
                                    }

                                    case KitchenFunction.KITCHEN_EXPERIMENTAL_DISH_CLAIM:
                                    {
                                        kitchen.KitchenExperimentalClaimDishServerAnswer();
                                        break;
                                    }

                                    case KitchenFunction.KITCHEN_EXPERIMENTAL_DISH_READY:
                                    {
                                        // A missing Dish is passed as null rather than wrapped.
                                        // The current stage is always wrapped.
                                        kitchen.KitchenExperimentalDishReadyServerAnswer(message.Dish != null ? new Requirement(message.Dish) : null, new KitchenStageItem(message.CurrentStageItem));
                                        break;
                                    }
                                        
                                    case KitchenFunction.KITCHEN_EXPERIMENTAL_READ_NEW_STAGE_MESSAGE:
                                    {
                                        kitchen.ExperimentMarkStageMessageAsReadServerAnswer(new KitchenStageItem(message.CurrentStageItem));
                                        break;
                                    }

                                    case KitchenFunction.KITCHEN_EXPERIMENTAL_ACCELERATE:
                                    {
                                        // The boost takes message.NewStartTime from the payload,
                                        // which gets no transit correction. Here Dish is wrapped
                                        // without a null test.
                                        kitchen.ExperimentBoostRestoringServerAnswer(message.NewStartTime, new Requirement(message.Dish), new KitchenStageItem(message.CurrentStageItem));
                                        break;
                                    }

                                    case KitchenFunction.KITCHEN_EXPERIMENTAL_NEW_STAGE:
                                    {
                                        kitchen.RefreshCurrentStageServerAnswer(new KitchenStageItem(message.CurrentStageItem));
                                        break;
                                    }

                                    case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_COOK:
                                    {
                                        // The recipe-of-the-day answers pass message.Recipes
                                        // unchanged, and most also pass the RecipeId they concern.
                                        kitchen.MakeRecipeOfTheDayServerAnswer(message.Recipes);
                                        break;
                                    }

                                    case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_CLAIM:
                                    {
                                        // Claiming and cancelling pass both the recipe id and the
                                        // updated recipe list.
                                        kitchen.CollectRecipeOfTheDayServerAnswer(message.RecipeId, message.Recipes);
                                        break;
                                    }
                                    
                                    case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_ACCELERATE:
                                    {
                                        kitchen.BoostRecipeOfTheDayCookingServerAnswer(message.RecipeId);
                                        break;
                                    }

                                    case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_CANCEL:
                                    {
                                        kitchen.RemoveRecipeOfTheDayCardServerAnswer(message.RecipeId, message.Recipes);
                                        break;
                                    }

                                    case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_CLAIM_QUEST:
                                    {
                                        kitchen.CollectBonusQuestServerAnswer(message.Quest);
                                        break;
                                    }

                                    case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_REFRESH:
                                    {
                                        kitchen.RefreshRecipeOfTheDayServerAnswer(message.NewStartTime, message.Recipes);
                                        break;
                                    }

                                    case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_CALL_HELP:
                                    {
                                        kitchen.CallHelpRecipeOfTheDayServerAnswer(message.Recipes);
                                        break;
                                    }

                                    case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_PUT_INGREDIENT_TO_FRIEND_RECIPE_CELL:
                                    {
                                        // Giving an ingredient to a friend passes the friend, the
                                        // recipe id, the cell number within the recipe and the
                                        // updated recipes.
                                        kitchen.GiveIngredientToFriendServerAnswer(message.Friend, message.RecipeId, message.RecipeCellNumber, message.Recipes);
                                        break;
                                    }

                                    case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_HAS_BEEN_PUTTED_INGREDIENT:
                                    {
                                        kitchen.HasBeenPuttedIngredientRecipeOfTheDayServerAnswer(message.Recipes);
                                        break;
                                    }
                                    
                                    case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_THANK_LETTER:
                                    {
                                        kitchen.ThankRecipeOfTheDayServerAnswer(message.Recipes);
                                        break;
                                    }

                                    case KitchenFunction.KITCHEN_WATCH_ADS_EXPERIMENTAL:
                                    {
                                        kitchen.RewardForWatchAdsExperimentalOrderBoostServerAnswer();
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    }

                // Ceremony replies for the single CeremonyItem. Results other than ERROR and OK
                // are ignored.
                case MessageModule.CEREMONY:
                    {
                        CeremonyMessage_Proto message = (CeremonyMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(CeremonyMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                            {
                                SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                break;
                            }

                            case MessageResult.OK:
                            {
                                if (Toolbox.Instance.DynamicData.CeremonyItem == null)
                                {
                                    SystemInformationController.Debug("Error in " + data.Module + " " + CeremonyError.CEREMONY_INCORRECT_ID + ": ceremony not found", false);
                                }
                                // The ceremony is read once, and all function cases call it.
                                CeremonyItem ceremony = Toolbox.Instance.DynamicData.CeremonyItem;

                                switch (message.Function)
                                {
                                    case CeremonyFunction.CEREMONY_LIST:
                                        {
                                            // do nothing
                                            break;
                                        }

                                    case CeremonyFunction.CEREMONY_OPEN_TABLE:
                                        {
                                            // Opening, collecting, changing guests, completing the
                                            // restore and accelerating consumption each wrap
                                            // message.Table in a new CeremonyTableItem.
                                            ceremony.CeremonyOpenTableServerAnswer(new CeremonyTableItem(message.Table));
                                            break;
                                        }
                                    
                                    case CeremonyFunction.CEREMONY_SERVE_TABLE:
                                        {
                                            // Serving a table passes the corrected time and the
                                            // table's message.Id.
                                            ceremony.CeremonyServeTableServerAnswer(data.Time, message.Id);
                                            break;
                                        }
                                    case CeremonyFunction.CEREMONY_COLLECT_REWARD_ON_TABLE:
                                        {
                                            ceremony.CeremonyCollectRewardFromTableServerAnswer(new CeremonyTableItem(message.Table));
                                            break;
                                        }
                                    case CeremonyFunction.CEREMONY_CHANGE_GUESTS_ON_TABLE:
                                        {
                                            ceremony.CeremonyChangeGuestsOnTableServerAswer(new CeremonyTableItem(message.Table));
                                            break;
                                        }

                                    case CeremonyFunction.CEREMONY_START_RESTORE:
                                        {
                                            ceremony.CeremonyRestoringStartedServerAnswer(data.Time);
                                            break;
                                        }

                                    case CeremonyFunction.CEREMONY_ACCELERATE_RESTORE:
                                        {
                                            ceremony.CeremonyBoostRestoringServerAnswer(data.Time);
                                            break;
                                        }

                                    case CeremonyFunction.CEREMONY_COMPLETE_RESTORE:
                                        {
                                            ceremony.CeremonyRestoringCompleteServerAnswer(new CeremonyTableItem(message.Table));
                                            break;
                                        }
                                        
                                    case CeremonyFunction.CEREMONY_ASK_FOR_HELP:
                                    {
                                        // Asking for help passes the corrected time and the slot
                                        // id.
                                        ceremony.CeremonyCallHelpForSlotServerAnswer(data.Time, message.SlotId);
                                        break;
                                    }

                                    case CeremonyFunction.CEREMONY_HELP_RECIEVED:
                                    {
                                        // The help, provide-help and thank-letter answers each
                                        // wrap message.TollSlot in a new CeremonyTableTollSlot.
                                        ceremony.CeremonyHelpRecievedServerAnswer(new CeremonyTableTollSlot(message.TollSlot));
                                        break;
                                    }

                                    case CeremonyFunction.CEREMONY_PROVIDE_HELP:
                                    {
                                        ceremony.CeremonyProvideHelpForSlotServerAnswer(new CeremonyTableTollSlot(message.TollSlot));
                                        break;
                                    }
                                        
                                    case CeremonyFunction.CEREMONY_THANK_LETTER:
                                    {
                                        ceremony.CeremonySendThankLetterForHelpServerAnswer(new CeremonyTableTollSlot(message.TollSlot));
                                        break;
                                    }
                                        
                                    case CeremonyFunction.CEREMONY_ACCELERATE_CONSUMPTION:
                                    {
                                        ceremony.CeremonyAccelerateConsumptionServerAnswer(new CeremonyTableItem(message.Table));
                                        break;
                                    }

                                    case CeremonyFunction.CEREMONY_MOVE:
                                    {
                                        ceremony.FinishMovingServerAnswer();
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    }

                    // Chat replies. Only authorisation has a handler, and results other than ERROR
                    // and OK are ignored.
                    case MessageModule.CHAT:
                    {
                        ChatMessage_Proto message = (ChatMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(ChatMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                            {
                                SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                break;
                            }

                            case MessageResult.OK:
                            {
                                switch (message.Function)
                                {
                                    case ChatFunction.CHAT_GET_CHAT_INFO:
                                    {
                                        // do nothing
                                        break;
                                    }

                                    case ChatFunction.CHAT_AUTHORISE:
                                    {
                                        // The token and app id from the payload go to ChatManager
                                        // unchanged.
                                        Toolbox.Instance.ChatManager.AuthoriseServerAnswer(message.Tocken, message.AppId);
                                        break;
                                    }
                                }

                                break;
                            }
                        }
                        break;
                    }

                // A module value with no case here is reported as an unknown module, and the
                // payload is never decoded.
                default:
                {
                    SystemInformationController.Error(MessageModule.CLIENT_WORKING, SystemInformationController.CommonErrors.UNKNOWN, "Undefind module");
                    break;
                }
            }
        }
    }
#endregion
}
