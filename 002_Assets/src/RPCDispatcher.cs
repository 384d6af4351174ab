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

public class RPCDispatcher
{
    #region Private constants & static & public inner types

    private static RPCDispatcher _instance;

    #endregion

    #region Fields

    private GameObjectSerializer _serializer;

    private WebSocket _socket;

    //===============Reconnection queries-================

    private Coroutine _activeConnection;
    private ulong _lastPendingQueryId;
    private Dictionary<ulong, QueryToServer> _pendingQueriesPool;

    //===============Reconnection queries-================

    //================Normal packet queries===============

    private ulong _lastSentQueryId;
    private Dictionary<ulong, QueryToServer> _sentQueriesPool;

    #endregion

    #region Constructor

    private RPCDispatcher()
    {
        _serializer = new GameObjectSerializer();
        //================Normal packet queries===============
        _lastSentQueryId = 1;
        //================Reconnection queries================
        _lastPendingQueryId = 1;
        _pendingQueriesPool = new Dictionary<ulong, QueryToServer>();
        _sentQueriesPool = new Dictionary<ulong, QueryToServer>();
    }

    #endregion

    #region Static properties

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

    public bool IsConnected
    {
        get { return _socket != null && string.IsNullOrEmpty(_socket.error) && _socket.isConnected && Application.internetReachability != NetworkReachability.NotReachable; }
    }

    #endregion

    #region Public methods

    public void Start(string ip, int port)
    {
        _activeConnection = Toolbox.Instance.StartCoroutine(OpenConnection(ip, port));
    }

    public void Stop()
    {
        if (_activeConnection != null)
        {
            Toolbox.Instance.StopCoroutine(_activeConnection);
        }

        Debug.Log("Socket stopped");

        CloseConnection();
    }

    #endregion

    #region Private methods

    private IEnumerator OpenConnection(string ip, int port)
    {
        if (!IsConnected)
        {
            _socket = new WebSocket(new Uri("ws://" + ip + ":" + port + "?version=" + Toolbox.Instance.InnerServerVersion));
        }

        string pendingModules = string.Empty;
        for (int i = 0; i < _pendingQueriesPool.Count; i++)
        {
            pendingModules += "\n" + new List<KeyValuePair<ulong, QueryToServer>>(_pendingQueriesPool).ElementAt(i).Value.ModuleId;
        }
        SystemInformationController.Debug("There is " + _pendingQueriesPool.Count + " pending queries: " + (!string.IsNullOrEmpty(pendingModules) ? pendingModules : "NO"));

        yield return Toolbox.Instance.StartCoroutine(_socket.Connect());
        yield return Toolbox.Instance.StartCoroutine(ListenServerSocket());
    }

    private void CloseConnection()
    {
        if (_socket != null)
        {
            _socket.Close();
        }

        _socket = null;
    }

    private IEnumerator ListenServerSocket()
    {
        while (true)
        {
            if (_socket != null)
            {
                byte[] reply = _socket.Recv();
                if (_socket.error != null)
                {
                    try
                    {
                        CloseConnection();

                        SystemInformationController.LostConnection();
                        Toolbox.Instance.CloseCurrentConnection();
                    }catch(Exception e)
                    {
                        CatchServerListenerException(e);
                    }

                    break;
                }

                //sending query in pending queries pool while reconnected
                try
                {
                    if (Toolbox.Instance.IsAutorisedOnServer)
                    {
                        for (int i = 0; i < _pendingQueriesPool.Count; i++)
                        {
                            KeyValuePair<ulong, QueryToServer> query = new List<KeyValuePair<ulong, QueryToServer>>(_pendingQueriesPool).ElementAt(i);
                            SystemInformationController.Debug("Resending pending request: (Id: " + query.Key + " Module: " + query.Value.ModuleId + ")");
                            SendDataMessage(query.Value.ModuleId, query.Value.RawData);
                            _pendingQueriesPool.Remove(query.Key);
                        }
                    }
                }
                catch (Exception e)
                {
                    CatchServerListenerException(e);
                }


                yield return null; // wait next frame


                //recieving & parsing queries
                try
                {
                    if (reply != null)
                    {
                        Message_Proto data = (Message_Proto)_serializer.Deserialize(new MemoryStream(reply), null, typeof(Message_Proto));

                        ParsingServerMessage(data);
                    }
                }catch(Exception e)
                {
                    CatchServerListenerException(e);
                }

            }

            yield return null; // wait next frame
        }
    }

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

    public void SendDataMessage(MessageModule moduleId, object rawData)
    {
        QueryToServer pendingQuery = new QueryToServer(moduleId, rawData);

        ulong id = _lastPendingQueryId;
        _pendingQueriesPool.Add(id, pendingQuery);
        _lastPendingQueryId++;

        if (IsConnected)
        {
            _sentQueriesPool.Add(_lastSentQueryId, pendingQuery);

            MemoryStream msRawData = new MemoryStream();
            _serializer.Serialize(msRawData, rawData);

            MemoryStream ms = new MemoryStream();
            Message_Proto data = new Message_Proto();
            data.Module = moduleId;
            data.Data = msRawData.ToArray();
            data.QueryId = _lastSentQueryId;
            _serializer.Serialize(ms, data);
            byte[] bytes = ms.ToArray();

            _socket.Send(bytes);
            Debug.Log("Sent message");

            _lastSentQueryId++;
            _pendingQueriesPool.Remove(id);
        }
    }

    private void ParsingServerMessage(Message_Proto data)
    {
        QueryToServer sendedQuery = null;
        _sentQueriesPool.TryGetValue(data.QueryId, out sendedQuery);
        if(sendedQuery!=null)
        {
            _sentQueriesPool.Remove(data.QueryId);
        }

        if (Toolbox.Instance.IsAutorisedOnServer)
        {
            data.Time -= TimeUtils.CalculateNowTime() - data.DepartureTime;
        }

        Debug.Log("[SERVER ANSWER] " + data.ToStringProtoMessageHeader());
        if (data.Result == MessageResult.SERVER_MAINTENANCE)
        {
            if (sendedQuery != null)
            {
                sendedQuery.SetResendingTimer(data.Time);
            }
        }
        else
        {
            switch (data.Module)
            {
                case MessageModule.CLIENT_WORKING:
                {
                    switch (data.Result)
                    {
                        case MessageResult.ERROR:
                            {
                                if (Toolbox.Instance.IsAutorisedOnServer)
                                {
                                    SystemInformationController.Error(MessageModule.CLIENT_WORKING, SystemInformationController.CommonErrors.INTERNAL);
                                }
                                else
                                {
                                    NoneMessage_Proto message = (NoneMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(NoneMessage_Proto));
                                    switch ((NoneError)message.Error)
                                    {
                                        case NoneError.INTERNAL:
                                            {
                                                SystemInformationController.NewVersion();
                                                break;
                                            }
                                        case NoneError.SERVER_MAINTENANCE:
                                            {
                                                SystemInformationController.ServerMaintenance();
                                                break;
                                            }
                                        case NoneError.UNKNOWN:
                                            {
                                                SystemInformationController.Error(data.Module, (NoneError)message.Error);
                                                break;
                                            }
                                        case NoneError.NEW_VERSION:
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
                        case MessageResult.LOGIN_AUTHORIZE_SERVER:
                            {
                                Toolbox.Instance.UserDataManager.LoginDevice(
                                    (string deviceId, string playfabId, string sessionTicket) =>
                                    {
                                        UserMessage_Proto login = new UserMessage_Proto();
                                        login.Function = UserFunction.LOGIN;
                                        login.ClientVersion = Toolbox.Instance.VersionClientBuild;

                                        UserId_Proto userId = new UserId_Proto();
                                        userId.Type = UserIdType.DEVICE;
                                        userId.Value = playfabId;
                                        login.UserId = userId;

                                        UserLoginAdditionalInformation additionalLoginData = new UserLoginAdditionalInformation();
                                        additionalLoginData.SessionTicket = sessionTicket;
                                        login.AdditionalLoginData = additionalLoginData;

                                        Debug.Log("Start send message LOGIN");

                                        Instance.SendDataMessage(MessageModule.USER, login);
                                    });
                                break;
                            }
                        default:
                            {
                                SystemInformationController.Error(MessageModule.CLIENT_WORKING, SystemInformationController.CommonErrors.SERVER_MESSAGE_BROCKEN, "Unexpected server answer's state!");
                                break;
                            }
                    }
                    break;
                }
                case MessageModule.SYSTEM_INTERNAL:
                {
                    SystemInternalMessage_Proto message = (SystemInternalMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(SystemInternalMessage_Proto));
                    switch (data.Result)
                    {
                        case MessageResult.ERROR:
                            {
                                SystemInformationController.PurchaseFailed(message.Purchase != null ? message.Purchase.ProductIdentifier : null, message.Purchase != null ? message.Purchase.Receipt : null);
                                break;
                            }
                        case MessageResult.CORRECT:
                            {
                                switch (message.Function)
                                {
                                    case SystemInternalFunction.CLOSE_PURCHASE:
                                        {
                                            Toolbox.Instance.PaymentManager.ClosePurchaseServerAnswer();
                                            break;
                                        }

                                    case SystemInternalFunction.COMPLETE_PURCHASE:
                                        {
                                            Toolbox.Instance.PaymentManager.CompletePurchaseServerAnswer(message.IsSuccess, message.Purchase);
                                            break;
                                        }

                                    case SystemInternalFunction.SYSTEM_ALERT:
                                        {
                                                // do nothing
                                                break;
                                            }

                                    default:
                                        {
                                            SystemInformationController.Error(data.Module, SystemInternalError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                            break;
                                        }
                                }
                                break;
                            }
                    }
                    break;
                }
                case MessageModule.BUY_CURRENCY_OFFER:
                    {
                        BuyCurrencyOfferMessage_Proto message = (BuyCurrencyOfferMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(BuyCurrencyOfferMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.CORRECT:
                                {
                                    switch (message.Function)
                                    {
                                        case BuyCurrencyOfferFunction.CLEAR:
                                        {
                                            Toolbox.Instance.PlayerObserverData.BuyCurrencyOffers.RemoveOfferServerAnswer(message.Id);
                                            break;
                                        }
                                        default:
                                        {
                                            SystemInformationController.Error(data.Module, BuyCurrencyOfferError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                            break;
                                        }
                                    }

                                    break;
                                }
                        }
                        break;
                }
                case MessageModule.USER:
                    {
                        UserMessage_Proto message = (UserMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(UserMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    if (message.Error == UserError.NEW_VERSION)
                                    {
                                        SystemInformationController.NewVersion();
                                    }
                                    else
                                    {
                                        SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    }
                                    break;
                                }
                            case MessageResult.CORRECT:
                                {
                                    switch (message.Function)
                                    {
                                        case UserFunction.LOGIN:
                                            {
                                                TimeUtils.SetServerDeltaTime(data.Time);

                                                Toolbox.Instance.IsAutorisedOnServer = true;
                                                break;
                                            }
                                        case UserFunction.ADMIN_DATA:
                                            {
                                                Toolbox.Instance.StartCoroutine(AdminData.GetDataServerAnswer(message.AdminDataInformation));
                                                break;
                                            }
                                        case UserFunction.FETCH_USER:
                                            {
                                                Toolbox.Instance.DynamicData = new DynamicData(message.DynamicData);
                                                break;
                                            }
                                        case UserFunction.SELECT_MAIN_DYNAMIC_DATA:
                                            {
                                                Toolbox.Instance.DynamicData = new DynamicData(message.DynamicData);
                                                break;
                                            }
                                        case UserFunction.CHANGE_YOUR_IDENTITY:
                                            {
                                                Toolbox.Instance.UserDataManager.AuthoriseInSocialServerAnswer(message.UserId, message.IsAuthorising);
                                                break;
                                            }
                                        case UserFunction.REFERAL:
                                            {
                                                Toolbox.Instance.UserDataManager.GetUserIdOfSpecialTypeServerAnswer(message.SpecialIdData, message.QueryId);
                                                break;
                                            }
                                        case UserFunction.GET_LINKED_ACCOUNTS:
                                            {
                                                Toolbox.Instance.UserDataManager.GetLinkedAccountsServerAnswer(message.UserId, message.LinkedAccountData);
                                                break;
                                            }
                                        case UserFunction.SELECT_CHOISED_LINKED_ACCOUNT:
                                            {
                                                Toolbox.Instance.UserDataManager.SelectOneOfLinkedAccountsServerAnswer(message.UserId);
                                                break;
                                            }
                                        case UserFunction.GET_FRIENDS_LIST_CURRENT_SOCIAL:
                                            {
                                                Toolbox.Instance.UserDataManager.GetUsersDataServerAnswer(message.ListOfFriendableData, message.QueryId);
                                                break;
                                            }

                                        case UserFunction.REFRESH_FRIENDS_LIST_IN_CURRENT_SOCIAL:
                                            {
                                                Toolbox.Instance.UserDataManager.RefreshFriendsUsingSocialServerAnswer(message.ListOfFriendableData);
                                                break;
                                            }
                                        case UserFunction.FORCE_CLOSE_SESSION:
                                            {
                                                Toolbox.Instance.UserDataManager.ForceCloseSessionBecauseOfSameIdConnectedServerAnswer();
                                                break;
                                            }
                                        default:
                                            {
                                                SystemInformationController.Error(data.Module, UserError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                                break;
                                            }
                                    }
                                    break;
                                }
                        }
                    break;
                }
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
                            case MessageResult.CORRECT:
                                {
                                    switch (message.Function)
                                    {
                                        case PlayerDataFunction.INCREASE_TUTORIAL_PROGRESS:
                                            {
                                                Toolbox.Instance.TutorialManager.IncreaseStageServerAnswer((TutorialStageName)message.TutorialStageName);
                                                break;
                                            }

                                            case PlayerDataFunction.LEVEL_UP:
                                            {
                                                Toolbox.Instance.OverlayMainPanel.ExpiriencePanel.ServerAnswerLevelUp(message.NewOrders, message.NewOrdersCells);
                                                break;
                                            }

                                            case PlayerDataFunction.CHANGE_NICKNAME:
                                            {
                                                Toolbox.Instance.PlayerObserverData.PlayerData.ChangeNicknameServerAnswer(message.Username);
                                                break;
                                            }

                                        case PlayerDataFunction.CALL_HELP_ATTEMPTS_RESTORE:
                                            {
                                                Toolbox.Instance.PlayerObserverData.PlayerData.RestorePlantCallHelpAttemptsCountServerAnswer(data.Time);
                                                break;
                                            }

                                            case PlayerDataFunction.USE_PROMO_CODE:
                                            {
                                                break;
                                            }

                                        case PlayerDataFunction.SET_AVATAR:
                                        {
                                            Toolbox.Instance.PlayerObserverData.PlayerData.SetAvatarServerAnswer(message.AvatarName);
                                            break;
                                        }

                                        default:
                                            {
                                                SystemInformationController.Error(data.Module, PlayerDataError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                                break;
                                            }
                                    }
                                    break;
                                }
                        }

                        break;
                    }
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
                            case MessageResult.CORRECT:
                                {
                                    switch (message.Function)
                                    {
                                        case CustomizeFunction.SAVE_OUTFIT:
                                            {
                                                Toolbox.Instance.PlayerObserverData.CustomizeManagerItem.SaveOutfitServerAnswer(message.CharacterId, message.SetElementItemIds);
                                                break;
                                            }

                                        case CustomizeFunction.BUY_SET_ELEMENT:
                                            {
                                                Toolbox.Instance.PlayerObserverData.CustomizeManagerItem.BuySetElementServerAnswer(new SetElementItem(message.SetElementItems[0]));
                                                break;
                                            }

                                        case CustomizeFunction.UNLOCK_SET_ELEMENT:
                                            {
                                                Toolbox.Instance.PlayerObserverData.CustomizeManagerItem.UnlockSetElementServerAnswer(new SetElementItem(message.SetElementItems[0]));
                                                break;
                                            }

                                        case CustomizeFunction.VIEWED_NEW_SET_ELEMENT:
                                            {
                                                Toolbox.Instance.PlayerObserverData.CustomizeManagerItem.ViewNewSetElementServerAnswer(message.SetElementItemIds);
                                                break;
                                            }

                                        case CustomizeFunction.COLLECT_REWARD:
                                            {
                                                Toolbox.Instance.PlayerObserverData.CustomizeManagerItem.CollectRewardServerAnswer(new CustomizeSetItem(message.SetItem));
                                                break;
                                            }

                                        case CustomizeFunction.LIST:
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
                            case MessageResult.CORRECT:
                                {
                                    switch (message.Function)
                                    {
                                        case MailboxFunction.RESET_NEW_LETTERS_COUNT:
                                            {
                                                Toolbox.Instance.PlayerObserverData.MailboxItem.ResetNewLettersCountServerAnswer();
                                                break;
                                            }
                                        case MailboxFunction.LETTER_ARRIVED:
                                            {
                                                Toolbox.Instance.PlayerObserverData.MailboxItem.LetterArrivedServerAnswer(new MailboxLetter(message.Letters[0]));
                                                break;
                                            }
                                        case MailboxFunction.INTERACT_LETTER:
                                            {
                                                Toolbox.Instance.PlayerObserverData.MailboxItem.InteractLetterServerAnswer(message.Id);
                                                break;
                                            }
                                        case MailboxFunction.FETCH_LETTERS:
                                            {
                                                List<MailboxLetter> letters = new List<MailboxLetter>(message.Letters.Count);
                                                for (int i = 0; i < message.Letters.Count; i++)
                                                {
                                                    letters.Add(new MailboxLetter(message.Letters[i]));
                                                }
                                                Toolbox.Instance.PlayerObserverData.MailboxItem.FetchLettersServerAnswer(letters);
                                                break;
                                            }
                                        case MailboxFunction.MOVE:
                                            {
                                                Toolbox.Instance.PlayerObserverData.MailboxItem.FinishMovingServerAnswer();
                                                break;
                                            }
                                        default:
                                            {
                                                SystemInformationController.Error(data.Module, MailboxError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                                break;
                                            }
                                    }
                                    break;
                                }
                        }
                        break;
                    }
                case MessageModule.MANUFACTURE:
                    {
                        ManufactureMessage_Proto message = (ManufactureMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(ManufactureMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    if (message.Function == ManufactureFunction.NEW || message.Function == ManufactureFunction.MOVE)
                                    {
                                        SystemInformationController.Information(data.Module, message.Error, "Func: " + message.Function);
                                    }
                                    else
                                    {
                                        SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    }
                                    break;
                                }
                            case MessageResult.CORRECT:
                                {
                                    int manufactureId = message.Id;
                                    if (message.Function == ManufactureFunction.NEW)
                                    {
                                        manufactureId = message.TempId;
                                    }

                                    if (!Toolbox.Instance.DynamicData.ManufactureItems.Rows.ContainsKey(manufactureId))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + ManufactureError.NOT_FOUND + " ID = " + manufactureId + ": Manufacture not found", false);
                                    }
                                    ManufactureItem manufacture = Toolbox.Instance.DynamicData.ManufactureItems.Rows[manufactureId];

                                    switch (message.Function)
                                    {
                                        case ManufactureFunction.BOOST:
                                            {
                                                manufacture.BoostBuildingServerAnswer(data.Time);
                                                break;
                                            }
                                        
                                        case ManufactureFunction.BUY_BOOST:
                                        {
                                            manufacture.BoostProductionServerAnswer(data.Time);
                                            break;
                                        }

                                        case ManufactureFunction.NEW:
                                            {
                                                manufacture.BuyNewItemServerAnswer(message.Id, data.Time);
                                                break;
                                            }

                                        case ManufactureFunction.BUY_ADDITIONAL_PRODUCING_CELL:
                                            {
                                                manufacture.BuyAdditionalProducingCellServerAnswer(data.Time);
                                                break;
                                            }

                                        case ManufactureFunction.BUY_ADDITIONAL_READY_CELL:
                                            {
                                                manufacture.BuyingAdditionalReadyCellServerAnswer(data.Time);
                                                break;
                                            }

                                        case ManufactureFunction.COLLECT:
                                            {
                                                manufacture.CollectManufactureServerAnswer(message.IndexToCollect, data.Time);
                                                break;
                                            }

                                        case ManufactureFunction.FINISH_BUILD:
                                            {
                                                manufacture.FinishBuildingServerAnswer();
                                                break;
                                            }
                                            
                                        case ManufactureFunction.MOVE:
                                        {
                                            manufacture.FinishMovingServerAnswer();
                                            break;
                                        }
                                            
                                        case ManufactureFunction.START_PRODUCE:
                                        {
                                            
                                                manufacture.StartProduceServerAnswer(message.Producible, data.Time);
                                            break;
                                        }

                                        default:
                                            {
                                                // Do nothing
                                                break;
                                            }
                                    }

                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, ManufactureError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }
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
                            case MessageResult.CORRECT:
                                {
                                    MarketItem marketItem = Toolbox.Instance.DynamicData.MarketItem;
                                    switch (message.Function)
                                    {
                                        case MarketFunction.NEW:
                                            {
                                                // do nothing
                                                break;
                                            }
                                        case MarketFunction.LIST:
                                            {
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

                                        case MarketFunction.BOOST:
                                            {
                                                marketItem.BoostUpdateServerAnswer(data.Time);
                                                break;
                                            }
                                        
                                        case MarketFunction.BOOST_WATCH_ADS:
                                        {
                                            marketItem.BoostUpdateWatchAdsServerAnswer(data.Time);
                                            break;
                                        }
                                    }

                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, MarketError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }
                case MessageModule.RESOURCE_STORAGE:
                    {
                        ResourceStorageMessage_Proto message = (ResourceStorageMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(ResourceStorageMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    if (message.Function == ResourceStorageFunction.FINISH_MOVING)
                                    {
                                        SystemInformationController.Information(data.Module, message.Error, "Func: " + message.Function);
                                    }
                                    else
                                    {
                                        SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    }
                                    break;
                                }
                            case MessageResult.CORRECT:
                                {
                                    ResourceStorageItem resourceStorage = null;
                                    if (message.Function != ResourceStorageFunction.LIST)
                                    {
                                        if (!Toolbox.Instance.PlayerObserverData.ResourceStorageItems.Rows.ContainsKey(message.Id))
                                        {
                                            SystemInformationController.Debug("Error in " + data.Module + " " + ResourceStorageError.NOT_FOUND + " ID = " + message.Id + ": ResourceStorage not found", false);
                                        }
                                        else
                                        {
                                            resourceStorage = Toolbox.Instance.PlayerObserverData.ResourceStorageItems.Rows[message.Id];
                                        }
                                    }
                                    
                                    switch (message.Function)
                                    {
                                        case ResourceStorageFunction.FINISH_MOVING:
                                        {
                                            resourceStorage.FinishMovingServerAnswer();
                                            break;
                                        }

                                        case ResourceStorageFunction.NEW:
                                            {
                                                // do nothing
                                                break;
                                            }

                                        case ResourceStorageFunction.START_UPGRADE:
                                            {
                                                resourceStorage.UpgradeStorageServerAnswer();
                                                break;
                                            }

                                        case ResourceStorageFunction.FINISH_UPGRADING:
                                            {
                                                resourceStorage.UpgradeStorageServerAnswer();
                                                break;
                                            }

                                        case ResourceStorageFunction.LIST:
                                        {
                                            break;
                                        }
                                    }
                                    break;


                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, ResourceStorageError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }
                case MessageModule.BED:
                    {
                        BedMessage_Proto message = (BedMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(BedMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    if (message.Function == BedFunction.NEW || message.Function == BedFunction.MOVE)
                                    {
                                        SystemInformationController.Information(data.Module, message.Error, "Func: " + message.Function);
                                    }
                                    else
                                    {
                                        SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    }
                                    break;
                                }
                            case MessageResult.CORRECT:
                                {
                                    int bedId = message.Function == BedFunction.NEW ? message.TempId : message.Id;

                                    if (!Toolbox.Instance.DynamicData.BedItems.Rows.ContainsKey(bedId))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + BedError.NOT_FOUND + " ID = " + bedId + ": Bed not found", false);
                                    }
                                    BedItem bed = Toolbox.Instance.DynamicData.BedItems.Rows[bedId];

                                    switch (message.Function)
                                    {
                                        case BedFunction.BOOST:
                                            {
                                                bed.BedAccelerateServerAnswer(data.Time);
                                                break;
                                            }
                                        case BedFunction.NEW:
                                            {
                                                bed.BuyNewItemServerAnswer(message.Id);
                                                break;
                                            }
                                        case BedFunction.COLLECT:
                                            {
                                                bed.CollectServerAnswer();
                                                break;
                                            }
                                        case BedFunction.MOVE:
                                            {
                                                bed.FinishMovingServerAnswer();
                                                break;
                                            }
                                        case BedFunction.PLANT:
                                            {
                                                PlanterableType plantersble = bed.BedType.PlanterableTypes.Find(elem => elem.Id == message.Planterable);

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
                                    SystemInformationController.Error(data.Module, BedError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }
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
                                case MessageResult.CORRECT:
                                {
                                    PlayerData playerData = Toolbox.Instance.PlayerObserverData.PlayerData;

                                    switch (message.Function)
                                    {
                                            case BotFunction.BOUGHT_YOUR_ITEM:
                                            {
                                                playerData.Timers.BotBuysUsersRoadsideshopItemServerAnswer(data.Time);
                                                break;
                                            }
                                        case BotFunction.RESTORE_FRIEND_TREE:
                                            {
                                                playerData.Timers.BotRestoresUsersPlantServerAnswer(data.Time);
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
                        }
                        break;
                    }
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
                            case MessageResult.CORRECT:
                                {
                                    if (!Toolbox.Instance.DynamicData.ZoneItems.Rows.ContainsKey(message.Id))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + ZoneError.NOT_FOUND + " ID = " + message.Id + ": Zone not found", false);
                                    }
                                    ZoneItem zone = Toolbox.Instance.DynamicData.ZoneItems.Rows[message.Id];

                                    switch (message.Function)
                                    {
                                        case ZoneFunction.BUY_LEVEL_PERMISSION:
                                            {
                                                zone.BuyLevelPermissionServerAnswer();
                                                break;
                                            }
                                        case ZoneFunction.LIST:
                                            {
                                                //do nothing
                                                break;
                                            }
                                        case ZoneFunction.OPEN:
                                            {
                                                List<ChestItem> chests = null;
                                                if (message.Chests != null)
                                                {
                                                    chests = new List<ChestItem>();
                                                    for (int i = 0; i < message.Chests.Count; i++)
                                                    {
                                                        chests.Add(new ChestItem(message.Chests[i]));
                                                    }
                                                }

                                                List<GarbageItem> garbages = null;
                                                if (message.Garbage != null)
                                                {
                                                    garbages = new List<GarbageItem>();
                                                    for (int i = 0; i < message.Garbage.Count; i++)
                                                    {
                                                        garbages.Add(new GarbageItem(message.Garbage[i]));
                                                    }
                                                    
                                                }
                                                
                                                zone.OpenZoneServerAnswer(chests, garbages);
                                                break;
                                            }
                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, ZoneError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }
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
                            case MessageResult.CORRECT:
                                {
                                    if (!Toolbox.Instance.DynamicData.PlantationItems.Rows.ContainsKey(message.Id))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + PlantationError.NOT_FOUND + " ID = " + message.Id + ": Plantation not found", false);
                                    }
                                    PlantationItem plantation = Toolbox.Instance.DynamicData.PlantationItems.Rows[message.Id];

                                    switch (message.Function)
                                    {
                                        case PlantationFunction.RESTORE_PLANTATION:
                                            {
                                                plantation.StartRestoringServerAnswer(data.Time);
                                                break;
                                            }

                                        case PlantationFunction.RESTORE_PLANTATION_ACCELERATION:
                                            {
                                                plantation.BoostRestoringServerAnswer(data.Time);
                                                break;
                                            }

                                        case PlantationFunction.RESTORE_PLANTATION_FINISH:
                                            {
                                                plantation.FinishRestoringServerAnswer();
                                                break;
                                            }

                                        case PlantationFunction.PLANT_PLANTABLE:
                                            {
                                                plantation.PlantServerAnswer(data.Time);
                                                break;
                                            }

                                        case PlantationFunction.ACCELERATE_PLANTABLE_GROW:
                                            {
                                                plantation.BoostGrowingServerAnswer(data.Time);
                                                break;
                                            }

                                        case PlantationFunction.COLLECT_PLANTABLE:
                                            {
                                                plantation.CollectServerAnswer(message.Fruit);
                                                break;
                                            }
                                        case PlantationFunction.LIST:
                                            {
                                                //do nothing
                                                break;
                                            }
                                    }

                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, PlantationError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }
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
                            case MessageResult.CORRECT:
                                {
                                    OrderItem order = Toolbox.Instance.DynamicData.OrderItems.Find(message.Id);
                                    OrderCellItem orderCell = order.Cell;

                                    switch (message.Function)
                                    {
                                        case OrderFunction.LIST:
                                            {
                                                // do nothing
                                                break;
                                            }
                                        case OrderFunction.COMPLETE_ORDER:
                                            {
                                                orderCell.CompleteOrderServerAnswer(new OrderItem(message.Order));
                                                break;
                                            }

                                        case OrderFunction.REJECT_ORDER:
                                            {
                                                orderCell.RejectOrderServerAnswer(new OrderItem(message.Order), data.Time);
                                                break;
                                            }

                                        case OrderFunction.BOOST_COOLDOWN:
                                            {
                                                orderCell.BoostOrderServerAnswer(data.Time);
                                                break;
                                            }
                                        
                                        case OrderFunction.BOOST_COOLDOWN_AFTER_ADS:
                                        {
                                            orderCell.BoostOrderAfterAdsServerAnswer(data.Time);
                                            break;
                                        }
                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, OrderError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }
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
                            case MessageResult.CORRECT:
                                {
                                    QuestItems quests = Toolbox.Instance.PlayerObserverData.QuestItems;
                                    switch (message.Function)
                                    {
                                        case QuestFunction.WATCH_QUEST:
                                            {
                                                QuestItem quest = quests.TryGetQuestById(message.QuestId);
                                                quest.WatchQuestServerAnswer();
                                                break;
                                            }

                                        case QuestFunction.FETCH_QUESTS:
                                            {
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

                                        case QuestFunction.CLAIM_QUEST_REWARD:
                                            {
                                                QuestItem quest = Toolbox.Instance.PlayerObserverData.QuestItems.TryGetQuestById(message.QuestId);
                                                if (quest != null)
                                                {
                                                    quest.CompleteQuestServerAnswer();
                                                }
                                                
                                                break;
                                            }

                                        case QuestFunction.GIVE_RESOURCE_TASK:
                                            {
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
                                    SystemInformationController.Error(data.Module, QuestError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }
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
                            case MessageResult.CORRECT:
                                {
                                    if (message.Function != ChestFunction.ADD_CHEST && !Toolbox.Instance.DynamicData.ChestItems.Rows.ContainsKey(message.Id))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + ChestError.NOT_FOUND + " ID = " + message.Id + ": Chest not found", false);
                                    }
                                    switch (message.Function)
                                    {
                                        case ChestFunction.ADD_CHEST:
                                            {
                                                Toolbox.Instance.DynamicData.ChestItems.AnswerFromServerAddChest(new ChestItem(message.Chest));
                                                break;
                                            }

                                        case ChestFunction.LIST:
                                            {
                                                //Do nothing
                                                break;
                                            }

                                        case ChestFunction.OPEN:
                                            {
                                                ChestItem chest = Toolbox.Instance.DynamicData.ChestItems.Rows[message.Id];
                                                chest.OpenServerAnswer();
                                                break;
                                            }

                                    }
                                    break;
                                }

                            default:
                                {
                                    SystemInformationController.Error(data.Module, ChestError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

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
                            case MessageResult.CORRECT:
                                {
                                    LibraryItem library = Toolbox.Instance.DynamicData.LibraryItem;

                                    switch (message.Function)
                                    {
                                        case LibraryFunction.ASSEMBLE_TEA:
                                            {
                                                library.AssembleTeaServerAnswer(Toolbox.Instance.DynamicData.TeaItems.Rows[message.TeaId]);
                                                break;
                                            }

                                        case LibraryFunction.LIST:
                                            {
                                                //do nothing
                                                break;
                                            }

                                        case LibraryFunction.PLACE_CHIP:
                                            {
                                                library.PlaceTeaChipServerAnswer(message.ChipId);
                                                break;
                                            }

                                        case LibraryFunction.RESTORE_START:
                                            {
                                                library.RestoringStartedServerAnswer(data.Time);
                                                break;
                                            }

                                        case LibraryFunction.RESTORE_BOOST:
                                            {
                                                library.BoostRestoringServerAnswer(data.Time);
                                                break;
                                            }

                                        case LibraryFunction.RESTORE_FINISH:
                                            {
                                                library.RestoreServerAnswer(data.Time);
                                                break;
                                            }

                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, LibraryError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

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
                            case MessageResult.CORRECT:
                                {
                                    if (Toolbox.Instance.DynamicData.TarsiHouseItem == null)
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " Tarsi house not found", false);
                                    }
                                    TarsiHouseItem tarsiHouse = Toolbox.Instance.DynamicData.TarsiHouseItem;

                                    switch (message.Function)
                                    {
                                        case TarsiHouseFunction.LIST:
                                        {
                                            // do nothing
                                            break;
                                        }
                                        case TarsiHouseFunction.BEGIN_BURN:
                                        {
                                            tarsiHouse.StartBurnChestServerAnswer(message.ChestId, data.Time);
                                            break;
                                        }

                                        case TarsiHouseFunction.END_BURN:
                                        {
                                            tarsiHouse.FinishBurnChestServerAnswer(message.ChestId);
                                            break;
                                        }

                                            case TarsiHouseFunction.TAKE_FROM_QUEUE:
                                            {
                                                tarsiHouse.TakeFromQueueChestServerAnswer(message.ChestId, message.SlotId);
                                                break;
                                            }

                                        case TarsiHouseFunction.BEGIN_OPEN:
                                        {
                                            tarsiHouse.StartOpenChestServerAnswer(message.ChestId, data.Time);
                                            break;
                                        }

                                        case TarsiHouseFunction.BOOST_OPEN:
                                        {
                                            tarsiHouse.BoostOpenChestServerAnswer(message.ChestId, data.Time);
                                            break;
                                        }

                                        case TarsiHouseFunction.END_OPEN:
                                        {
                                            tarsiHouse.FinishOpenChestServerAnswer(message.ChestId, message.SlotId, message.Reward);
                                            break;
                                        }
                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, TotemError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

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
                            case MessageResult.CORRECT:
                                {
                                    if (!Toolbox.Instance.DynamicData.TotemItems.Rows.ContainsKey(message.Id))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + TotemError.NOT_FOUND + " ID = " + message.Id + ": Totem not found", false);
                                    }
                                    TotemItem totem = Toolbox.Instance.DynamicData.TotemItems.Rows[message.Id];

                                    switch (message.Function)
                                    {
                                        case TotemFunction.LIST:
                                            {
                                                // do nothing
                                                break;
                                            }

                                        case TotemFunction.BOOST:
                                            {
                                                totem.BoostServerAnswer(data.Time);
                                                break;
                                            }

                                        case TotemFunction.COLLECT:
                                            {
                                                totem.CollectServerAnswer(data.Time);
                                                break;
                                            }

                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, TotemError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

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
                            case MessageResult.CORRECT:
                                {
                                    if (!Toolbox.Instance.DynamicData.TeaHouseItems.Rows.ContainsKey(message.Id))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + TeaHouseError.NOT_FOUND + " ID = " + message.Id + ": TeaHouse not found", false);
                                    }
                                    TeaHouseItem teaHouse = Toolbox.Instance.DynamicData.TeaHouseItems.Rows[message.Id];

                                    switch (message.Function)
                                    {
                                        case TeaHouseFunction.RESTORE_START:
                                            {
                                                teaHouse.RestoringStartedServerAnswer(data.Time);
                                                break;
                                            }
                                        case TeaHouseFunction.RESTORE_BOOST:
                                            {
                                                teaHouse.BoostRestoringServerAnswer(data.Time);
                                                break;
                                            }
                                        case TeaHouseFunction.RESTORE_FINISH:
                                            {
                                                teaHouse.RestoringCompleteServerAnswer();
                                                break;
                                            }

                                        case TeaHouseFunction.BUY_ADDITIONAL_CELL:
                                            {
                                                teaHouse.BuyAdditionalCellServerAnswer();
                                                break;
                                            }

                                        case TeaHouseFunction.LIST:
                                            {
                                                // do nothing
                                                break;
                                            }
                                        case TeaHouseFunction.PRODUCE_START:
                                            {
                                                teaHouse.StartProducingServerAnswer(message.Tea, data.Time);
                                                break;
                                            }

                                        case TeaHouseFunction.PRODUCE_BOOST:
                                            {
                                                teaHouse.BoostTeahouseProducingServerAnswer(data.Time);
                                                break;
                                            }

                                        case TeaHouseFunction.COLLECT:
                                            {
                                                teaHouse.CollectServerAnswer();
                                                break;
                                            }
                                        
                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, TeaHouseError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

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
                            case MessageResult.CORRECT:
                                {
                                    if (!Toolbox.Instance.DynamicData.LocationPointItems.Rows.ContainsKey(message.PointId))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + LocationError.NOT_FOUND + " ID = " + message.PointId + ": Location point not found", false);
                                    }
                                    LocationPointItem location = Toolbox.Instance.DynamicData.LocationPointItems.Rows[message.PointId];

                                    switch (message.Function)
                                    {
                                        case LocationFunction.LIST:
                                            {
                                                // do nothing
                                                break;
                                            }

                                        case LocationFunction.START_RESTORE_POINT:
                                            {
                                                location.StartRestorePointServerAnswer();
                                                break;
                                            }

                                        case LocationFunction.UP_SPEED_RESTORE_POINT:
                                            {
                                                location.BoostRestorePointServerAnswer(data.Time);
                                                break;
                                            }

                                        case LocationFunction.COMPLETE_RESTORE_POINT:
                                            {
                                                location.CompleteRestorePointServerAnswer();
                                                break;
                                            }

                                        case LocationFunction.START_RESEARCH:
                                            {
                                                location.StartResearchServerAnswer(message.RewardForResearch, message.CharaterIds, data.Time);
                                                break;
                                            }

                                        case LocationFunction.UP_SPEED_RESEARCH:
                                            {
                                                location.BoostResearchServerAnswer(data.Time);
                                                break;
                                            }

                                        case LocationFunction.COLLECT_REWARDS:
                                            {
                                                location.CollectRewardsServerAnswer();
                                                break;
                                            }
                                        
                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, LocationError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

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
                            case MessageResult.CORRECT:
                                {
                                    LaboratoryItem library = Toolbox.Instance.DynamicData.LaboratoryItem;

                                    switch (message.Function)
                                    {
                                        case LaboratoryFunction.ASSEMBLE_CRAFT:
                                            {
                                                library.AssemblyCraftServerAnswer(message.CraftId);
                                                break;
                                            }

                                        case LaboratoryFunction.EXPEL:
                                            {
                                                library.TakeOffCraftServerAnswer(message.CharacterId);
                                                break;
                                            }

                                        case LaboratoryFunction.LIST:
                                            {
                                                //do nothing
                                                break;
                                            }


                                        case LaboratoryFunction.RESTORE:
                                            {
                                                library.RestoreServerAnswer(data.Time);
                                                break;
                                            }

                                        case LaboratoryFunction.WEAR_CRAFT:
                                            {
                                                library.WearCraftServerAnswer(message.CraftId, message.CharacterId);
                                                break;
                                            }

                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, LaboratoryError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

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
                            case MessageResult.CORRECT:
                                {
                                    LeaderboardItem leaderboard = Toolbox.Instance.DynamicData.LeaderboardItem;

                                    switch (message.Function)
                                    {
                                        case LeaderboardFunction.LIST:
                                            {
                                                // do nothing
                                                break;
                                            }
                                        case LeaderboardFunction.MOVE:
                                        {
                                            leaderboard.FinishMovingServerAnswer();
                                            break;
                                        }
                                        case LeaderboardFunction.EXPEL:
                                        {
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
                                    SystemInformationController.Error(data.Module, LeaderboardError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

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
                            case MessageResult.CORRECT:
                                {
                                    RoadsideShopItem roadsideShop = Toolbox.Instance.DynamicData.RoadsideShopItem;

                                    switch (message.Function)
                                    {
                                        case RoadSideShopFunction.NEW:
                                            {
                                                roadsideShop.BuyAdditionalCell(message.CellId);
                                                break;
                                            }


                                        case RoadSideShopFunction.CANCEL:
                                            {
                                                roadsideShop.CancelItemSellingServerAnswer(message.CellId);
                                                break;
                                            }

                                        case RoadSideShopFunction.COLLECT:
                                            {
                                                roadsideShop.CollectCoinsServerAnswer(message.CellId);
                                                break;
                                            }

                                        case RoadSideShopFunction.LIST:
                                            {
                                                // do nothing
                                                break;
                                            }


                                        case RoadSideShopFunction.SELL:
                                            {
                                                roadsideShop.SellItemServerAnswer(message.CellId);
                                                break;
                                            }

                                        case RoadSideShopFunction.BUY_FROM_FRIEND:
                                            {
                                                roadsideShop.BuyFriendItemServerAnswer(message.CellId);
                                                break;

                                            }
                                            
                                        case RoadSideShopFunction.BUY_FROM_BOT:
                                        {
                                            roadsideShop.BuyBotItemServerAnswer(message.CellId);
                                            break;

                                        }

                                        case RoadSideShopFunction.SOME_ITEM_HAS_BEEN_BOUGHT:
                                            {
                                                roadsideShop.SomeItemHasBeenBoughtServerAnswer(message.CellId, message.FriendId);
                                                break;
                                            }

                                        case RoadSideShopFunction.ADVERTISE:
                                            {
                                                roadsideShop.AdvertiseItemServerAnswer(message.CellId, data.Time);
                                                break;
                                            }

                                        case RoadSideShopFunction.BOOST:
                                            {
                                                roadsideShop.AccelerateAdvertiseCooldownServerAnswer(data.Time);
                                                break;
                                            }

                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, RoadSideShopError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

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
                            case MessageResult.CORRECT:
                                {
                                    StallItem stall = Toolbox.Instance.DynamicData.StallItem;

                                    switch (message.Function)
                                    {

                                        case StallFunction.RESTORE_START:
                                            {
                                                stall.StallRestoringStartedServerAnswer(data.Time);
                                                break;
                                            }
                                        case StallFunction.RESTORE_BOOST:
                                            {
                                                stall.StallBoostRestoringServerAnswer(data.Time);
                                                break;
                                            }
                                        case StallFunction.RESTORE_FINISH:
                                            {
                                                stall.StallRestoringCompleteServerAnswer(new StallOrder(message.Order));
                                                break;
                                            }

                                        
                                        case StallFunction.INCREASE_DEPARTURE_TIME_REQUEST:
                                        {
                                            stall.StallIncreaseDepartureTimeServerAnswer(message.Time);
                                            break;
                                        }
                                        
                                        case StallFunction.LOAD_SLOT:
                                            {
                                                stall.StallLoadSlotServerAnswer(message.SlotId);
                                                break;
                                            }

                                        case StallFunction.CALL_HELP_FOR_SLOT:
                                            {
                                                stall.StallCallHelpForSlotServerAnswer(message.SlotId);
                                                break;
                                            }

                                        case StallFunction.PROVIDE_HELP_FOR_SLOT:
                                            {
                                                stall.StallProvideHelpForSlotServerAnswer(message.Slot == null ? null : new StallSlot(message.Slot), message.Order == null ? null : new StallOrder(message.Order));
                                                break;
                                            }
                                        
                                        case StallFunction.FETCH_ORDER:
                                        {
                                            stall.StallFetchOrderServerAnswer(new StallOrder(message.Order));
                                            break;
                                        }
                                        case StallFunction.SUMMON_MERCHANT_NOW:
                                        {
                                            stall.StallSummonMerchantNowServerAnswer(message.Time);
                                            break;
                                        }

                                        case StallFunction.COMPLETE_ORDER_WITH_CHOISE:
                                        {
                                            stall.StallSendMerchantAwayServerAnswer(new StallOrder(message.Order));
                                            break;
                                        }
                                        case StallFunction.HELP_WAS_PROVIDED:
                                        {
                                            stall.StallHelpWasProvidedServerAnswer(new StallSlot(message.Slot));
                                            break;
                                        }
                                        

                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, StallError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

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
                            case MessageResult.CORRECT:
                                {
                                    AltarItem altar = Toolbox.Instance.DynamicData.AltarItem;

                                    switch (message.Function)
                                    {
                                        case AltarFunction.RESTORE:
                                        {
                                            altar.RestoreServerAnswer();
                                            break;
                                        }
                                        case AltarFunction.LIST:
                                        {
                                            //do nothing
                                            break;
                                        }
                                        case AltarFunction.GO_TO_OWNER:
                                            {
                                                altar.OwnerMakesGiftServerAnswer(message.ProgressPercents);
                                                break;
                                            }

                                        case AltarFunction.MINIGAME_GET_DATA:
                                            {
                                                altar.MinigameGetDataServerAnswer(message.MinigameData, message.MinigameCellId);
                                                break;
                                            }

                                        case AltarFunction.MINIGAME_CONFIRM_POSITION:
                                            {
                                                altar.MinigameConfirmPositionServerAnswer();
                                                break;
                                            }

                                        case AltarFunction.MINIGAME_FINISH_GAME:
                                            {
                                                altar.MinigameFinishGameServerAnswer();
                                                break;
                                            }

                                        case AltarFunction.MINIGAME_REMOVE_OBSTACLE:
                                            {
                                                altar.MinigameRemoveObstacleServerAnswer(message.MinigameCellId);
                                                break;
                                            }

                                        case AltarFunction.MINIGAME_BUY_ENERGY:
                                            {
                                                altar.MinigameBuyEnergyServerAnswer();
                                                break;
                                            }

                                        case AltarFunction.MINIGAME_GET_ENERGY_BY_ADS:
                                            {
                                                altar.MinigameGetEnergyByAdsServerAnswer();
                                                break;
                                            }
                                    }

                                    break;

                                }

                            default:
                                {
                                    SystemInformationController.Error(data.Module, AltarError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }

                        break;
                    }

                case MessageModule.GARBAGE_ZONE:
                    {

                        GarbageMessage_Proto message = (GarbageMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(GarbageMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.CORRECT:
                                {
                                    GarbageItem garbage = null;
                                    if (message.Function != GarbageFunction.ADD_GARBAGE)
                                    {
                                        if (!Toolbox.Instance.DynamicData.GarbageItems.Rows.ContainsKey(message.Id))
                                        {
                                            SystemInformationController.Debug("Error in " + data.Module + " " + GarbageError.NOT_FOUND + " ID = " + message.Id + ": Garbage not found", false);
                                        }
                                        else
                                        {
                                            garbage = Toolbox.Instance.DynamicData.GarbageItems.Rows[message.Id];
                                        }
                                    }

                                    switch (message.Function)
                                    {
                                        case GarbageFunction.BOOST:
                                            {
                                                garbage.BoostBurningServerAnswer(data.Time);
                                                break;
                                            }

                                        case GarbageFunction.COLLECT:
                                            {
                                                garbage.GatherAshServerAnswer();
                                                break;
                                            }
                                        case GarbageFunction.LIST:
                                            {
                                                // do nothing
                                                break;
                                            }
                                        case GarbageFunction.NEW:
                                            {
                                                garbage.StartBurningServerAnswer(data.Time);
                                                break;
                                            }
                                        case GarbageFunction.ADD_GARBAGE:
                                            {
                                                Toolbox.Instance.DynamicData.GarbageItems.AddGeneratedGarbage(new GarbageItem(message.Garbage));
                                                break;
                                            }
                                    }

                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, GarbageError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }

                        break;
                    }

                case MessageModule.DECORATION:
                    {

                        DecorationMessage_Proto message = (DecorationMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(DecorationMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    if (message.Function == DecorationFunction.BUY_NEW || message.Function == DecorationFunction.MOVE)
                                    {
                                        SystemInformationController.Information(data.Module, message.Error, "Func: "+ message.Function);
                                    }
                                    else
                                    {
                                        SystemInformationController.Error(data.Module, message.Error, "Func: "+ message.Function);
                                    }
                                    break;
                                }

                            case MessageResult.CORRECT:
                                {
                                    int decorationId = message.Function == DecorationFunction.BUY_NEW ? message.TempId : message.Id;

                                    if (!Toolbox.Instance.PlayerObserverData.DecorationItems.Rows.ContainsKey(decorationId))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + DecorationError.NOT_FOUND + " ID = " + decorationId + ": Decoration not found", false);
                                    }
                                    DecorationItem decoration = Toolbox.Instance.PlayerObserverData.DecorationItems.Rows[decorationId];

                                    switch (message.Function)
                                    {
                                        case DecorationFunction.BUY_NEW:
                                            {
                                                decoration.BuyNewItemServerAnswer(message.Id);
                                                break;
                                            }
                                        case DecorationFunction.LIST:
                                            {
                                                // do nothing
                                                break;
                                            }
                                        case DecorationFunction.MOVE:
                                            {
                                                decoration.MoveItemServerAnswer();
                                                break;
                                            }
                                        default:
                                            {
                                                break;
                                            }
                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, DecorationError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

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

                            case MessageResult.CORRECT:
                            {
                                switch(message.Function)
                                {
                                    case FriendFunction.SEND_INVITATION:
                                    {
                                        Toolbox.Instance.FriendsManager.SendInvitationServerAnswer(message.UserId);
                                        break;
                                    }
                                    
                                    case FriendFunction.AUTO_ACCEPT_INVITATION:
                                    {
                                        Toolbox.Instance.FriendsManager.AcceptInvitationServerAnswer(message.UserId);
                                        break;
                                    }

                                    case FriendFunction.AUTO_REJECT_INVITATION:
                                    {
                                        Toolbox.Instance.FriendsManager.RejectInvitationServerAnswer(message.UserId);
                                        break;
                                    }

                                    case FriendFunction.REMOVE:
                                    {
                                        Toolbox.Instance.FriendsManager.RemoveFriendServerAnswer(message.UserId);
                                        break;
                                    }

                                    case FriendFunction.GET_FRIENDS_LIST:
                                    {
                                        Toolbox.Instance.FriendsManager.GetAllFriendsServerAnswer(message.ListOfFriendableData);
                                        break;
                                    }

                                    case FriendFunction.GET_PLAYERS_LIST_TO_WHOM_I_SENDED_INVITATION:
                                    {
                                        Toolbox.Instance.FriendsManager.GetAllInvitationsServerAnswer(message.ListOfFriendableData);
                                        break;
                                    }

                                    case FriendFunction.GET_PLAYERS_LIST_COMMUNITY_MEMBERS:
                                    {
                                        Toolbox.Instance.FriendsManager.GetCommunityMembersServerAnswer(message.ListOfFriendableData);
                                        break;
                                    }

                                    case FriendFunction.GET_SUJESTED_FRIENDS:
                                    {
                                        Toolbox.Instance.FriendsManager.GetSujestingFriendsServerAnswer(message.ListOfFriendableData, data.Time);
                                        break;
                                    }

                                    case FriendFunction.GET_RECENT_HELPERS:
                                    {
                                        Toolbox.Instance.FriendsManager.GetRecentHelpersServerAnswer(message.ListOfExtendedHelpFriendableData);
                                        break;
                                    }

                                    case FriendFunction.HAS_BEEN_SENDED_TO_SOMEONE_INVITATION:
                                    {
                                        if (message.ListOfFriendableData.Count == 1)
                                        {
                                            Toolbox.Instance.FriendsManager.InvitationHasBeenSent(message.ListOfFriendableData[0]);
                                        }
                                        break;
                                    }

                                    case FriendFunction.HAS_BEEN_ACCEPTED_INVITATION:
                                    {
                                        Toolbox.Instance.FriendsManager.InvitationHasBeenAccepted(message.UserId);
                                        break;
                                    }

                                    case FriendFunction.HAS_BEEN_REJECTED_INVITATION:
                                    {
                                        Toolbox.Instance.FriendsManager.InvitationHasBeenRejected(message.UserId);
                                        break;
                                    }

                                    case FriendFunction.HAS_BEEN_REMOVED_FROM_FRIENDS:
                                    {
                                        Toolbox.Instance.FriendsManager.HasBeenRemovedFromFriends(message.UserId);
                                        break;
                                    }

                                    case FriendFunction.SEARCH_BY_NICKNAME:
                                    {
                                        Toolbox.Instance.FriendsManager.SearchByNicknameServerAnswer(message.ListOfFriendableData);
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
                                SystemInformationController.Error(data.Module, FriendError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                break;
                            }
                        }

                        break;
                    }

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
                            case MessageResult.CORRECT:
                                {
                                    switch (message.Function)
                                    {
                                        case AchievementFunction.WATCH_IN_WORK:
                                            {
                                                //do nothing
                                                break;
                                            }

                                        case AchievementFunction.TAKE_REWARD:
                                            {
                                                Toolbox.Instance.PlayerObserverData.AchievementItems.CompleteAchievementAnswerFromServer(message.Id);
                                                break;

                                            }

                                        case AchievementFunction.LIST:
                                            {
                                                // do nothing
                                                break;
                                            }
                                    }
                                    break;
                                }
                            default:
                                {
                                    SystemInformationController.Error(data.Module, AchievementError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                                    break;
                                }
                        }
                        break;
                    }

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

                        case MessageResult.CORRECT:
                        {

                            WheelOfFortuneItem wheelOfFortune = Toolbox.Instance.DynamicData.WheelOfFortuneItem;
                            if (wheelOfFortune == null)
                            {
                                SystemInformationController.Debug("Error in " + data.Module + " " + WheelOfFortuneError.None + ": Decoration not found", false);
                            }
                                
                            switch (message.Function)
                            {
                                case WheelOfFortuneFunction.LIST:
                                {
                                    // do nothing
                                    break;
                                }
                                case WheelOfFortuneFunction.NEW_WHEEL_COME:
                                {
                                    wheelOfFortune.NewWheelHasBeenComeServerAnswer(message.Cells);
                                    break;
                                }
                                case WheelOfFortuneFunction.ASK_REWARD:
                                {
                                    wheelOfFortune.AskForRewardServerAnswer(Toolbox.Instance.DynamicData.WheelOfFortuneItem.Cells.FindIndex(elem => elem.Id == message.CellId), data.Time);
                                    break;
                                }

                                case WheelOfFortuneFunction.BOOST_ARRIVAL:
                                {
                                    wheelOfFortune.BoostArrivalServerAnswer(data.Time);
                                    break;
                                }

                                case WheelOfFortuneFunction.BOOST_ARRIVAL_WATCH_ADS:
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
                            SystemInformationController.Error(data.Module, AchievementError.UNDEFINED_FUNCTION, "Func: " + message.Function);
                            break;
                        }
                    }
                    break;
                }
                case MessageModule.PLANT:
                    {
                        PlantMessage_Proto message = (PlantMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(PlantMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    if (message.Function == PlantFunction.NEW || message.Function == PlantFunction.MOVE)
                                    {
                                        SystemInformationController.Information(data.Module, message.Error, "Func: " + message.Function);
                                    }
                                    else
                                    {
                                        SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    }
                                    break;
                                }
                            case MessageResult.CORRECT:
                                {
                                    int plantId = message.Function == PlantFunction.NEW ? message.TempId : message.Id;
                                    if (!Toolbox.Instance.DynamicData.PlantItems.Rows.ContainsKey(plantId))
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + PlantError.NOT_FOUND + " ID = " + plantId + ": Plant not found", false);
                                    }
                                    PlantItem plant = Toolbox.Instance.DynamicData.PlantItems.Rows[plantId];

                                    switch (message.Function)
                                    {
                                        case PlantFunction.BOOST:
                                            {
                                                plant.BoostServerAnswer(data.Time);
                                                break;
                                            }
                                        case PlantFunction.NEW:
                                            {
                                                plant.BuyNewItemServerAnswer(message.Id, data.Time);
                                                break;
                                            }
                                        case PlantFunction.CALL_HELP:
                                            {
                                                plant.CallHelpServerAnswer();
                                                break;
                                            }
                                        case PlantFunction.COLLECT:
                                        {
                                            plant.CollectServerAnswer(message.Fruit, data.Time);
                                            break;
                                        }
                                        case PlantFunction.CUT:
                                            {
                                                plant.CutServerAnswer();
                                                break;
                                            }
                                        case PlantFunction.DONATE:
                                            {
                                                plant.RestoreFriendTreeServerAnswer(data.Time);
                                                break;
                                            }
                                        case PlantFunction.BOT_DONATE:
                                            {
                                                plant.RestoreBotTreeServerAnswer(data.Time);
                                                break;
                                            }
                                        case PlantFunction.MOVE:
                                            {
                                                plant.FinishMovingServerAnswer();
                                                break;
                                            }
                                        case PlantFunction.BOT_COMPLETE:
                                            {
                                                plant.SayThanksToFriendServerAnswer();
                                                break;
                                            }
                                        case PlantFunction.HELP:
                                            {
                                                plant.HasBeenRestoredServerAnswer(message.Friend, data.Time);
                                                break;
                                            }
                                            
                                    }
                                    break;
                                }
                        }
                                break;
                    }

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
                            case MessageResult.CORRECT:
                                {
                                    if (Toolbox.Instance.DynamicData.LightTempleItem == null)
                                    {
                                        SystemInformationController.Debug("Error in " + data.Module + " " + LightTempleError.NOT_FOUND + ": LightTemple not found", false);
                                    }
                                    LightTempleItem lightTemple = Toolbox.Instance.DynamicData.LightTempleItem;

                                    switch (message.Function)
                                    {
                                        case LightTempleFunction.LIST:
                                            {
                                                // do nothing
                                                break;
                                            }

                                        case LightTempleFunction.RESTORE:
                                            {
                                                lightTemple.RestoreServerAnswer(data.Time);
                                                break;
                                            }

                                        case LightTempleFunction.PIECE_PUT:
                                            {
                                                lightTemple.PiecePastedServerAnswer(message.Id);
                                                break;
                                            }

                                        case LightTempleFunction.COLLECT_PUZZLE_REWARD:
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

                case MessageModule.PLAYER_LIKES_DATA:
                    {
                        PlayerLikesDataMessage_Proto message = (PlayerLikesDataMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(PlayerLikesDataMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                                {
                                    SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                    break;
                                }
                            case MessageResult.CORRECT:
                                {
                                    switch (message.Function)
                                    {
                                        case PlayerLikesDataFunction.LIST:
                                            {
                                                // do nothing
                                                break;
                                            }

                                        case PlayerLikesDataFunction.LIKE_PLAYER:
                                            {
                                                PlayerLikesManager.LikeTargetPlayerServerAnswer(message.TargetPlayerId, message.LikesCount);
                                                break;
                                            }

                                        case PlayerLikesDataFunction.GET_PLAYERS_LIST_THAT_LIKED_TARGET:
                                            {
                                                PlayerLikesManager.FetchPlayersThatLikedTargetPlayerServerAnswer(message.TargetPlayerId, message.PlayerIds);
                                                break;
                                            }

                                        case PlayerLikesDataFunction.GET_COUNT_OF_LIKES_FROM_TARGET:
                                            {
                                                PlayerLikesManager.GetTargetPlayerLikesCountServerAnswer(message.TargetPlayerId, message.LikesCount);
                                                break;
                                            }

                                        case PlayerLikesDataFunction.GET_IF_MY_LIKE_FROM_TARGET:
                                            {
                                                PlayerLikesManager.GetIfILikedTargetPlayerServerAnswer(message.TargetPlayerId, message.LikesCount > 0);
                                                break;
                                            }
                                    }
                                            break;
                                }
                        }
                        break;
                    }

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

                            case MessageResult.CORRECT:
                            {
                                if (Toolbox.Instance.DynamicData.AirTempleItem == null)
                                {
                                    SystemInformationController.Debug("Error in " + data.Module + " " + AirTempleError.NOT_FOUND + ": AirTemple not found", false);
                                }
                                AirTempleItem airTemple = Toolbox.Instance.DynamicData.AirTempleItem;

                                switch (message.Function)
                                {
                                    case AirTempleFunction.LIST:
                                    {
                                        // do nothing
                                        break;
                                    }

                                    case AirTempleFunction.RESTORE:
                                    {
                                        airTemple.RestoreServerAnswer(data.Time);
                                        break;
                                    }

                                    case AirTempleFunction.COMMUNITY_FIND:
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
                                        airTemple.CommunitySearchServerAnswer(communities);
                                        break;
                                    }

                                    case AirTempleFunction.COMMUNITY_CHANGE_MEMBER_ROLE:
                                    {
                                        airTemple.CommunityChangeMemberRoleServerAnswer();
                                        break;
                                    }

                                    case AirTempleFunction.COMMUNITY_CREATE:
                                    {
                                        airTemple.CommunityCreateServerAnswer(new CommunityItem(message.CommunityList[0]));
                                        break;
                                    }

                                    case AirTempleFunction.COMMUNITY_EDIT:
                                    {
                                        airTemple.CommunityEditServerAnswer(new CommunityItem(message.CommunityList[0]));
                                        break;
                                    }

                                    case AirTempleFunction.COMMUNITY_EXPELL_MEMBER:
                                    {
                                        airTemple.CommunityExpellMemberServerAnswer(message.CommunityList[0].Members[0].Id.Value);
                                        break;
                                    }

                                    case AirTempleFunction.COMMUNITY_INFO:
                                    {
                                        CommunityItem communityItem = null;
                                        if (message.CommunityList != null && message.CommunityList.Count > 0)
                                        {
                                            communityItem = new CommunityItem(message.CommunityList[0]);
                                        }
                                        
                                        airTemple.CommunityInfoServerAnswer(communityItem);
                                        break;
                                    }

                                    case AirTempleFunction.COMMUNITY_JOIN:
                                    {
                                        airTemple.CommunityJoinServerAnswer(new CommunityItem(message.CommunityList[0]));
                                        break;
                                    }

                                    case AirTempleFunction.COMMUNITY_LEAVE:
                                    {
                                        airTemple.CommunityLeaveServerAnswer();
                                        break;
                                    }

                                    case AirTempleFunction.COMMUNITY_LIST:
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

                                    case AirTempleFunction.COMMUNITY_MESSAGE_LIST:
                                    {
                                        LinkedList<CommunityMessageItem> communityMessages = null;
                                        if (message.CommunityMessages != null && message.CommunityMessages.Count > 0)
                                        {
                                            int count = message.CommunityMessages.Count;
                                            communityMessages = new LinkedList<CommunityMessageItem>();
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

                                        airTemple.CommunityListMessagesServerAnswer(communityMessages == null ? null : new List<CommunityMessageItem>(communityMessages));
                                        break;
                                    }

                                    case AirTempleFunction.COMMUNITY_INVITE_PLAYER:
                                    {
                                        airTemple.CommunityInvitePlayerServerAnswer();
                                        break;
                                    }

                                    case AirTempleFunction.COMMUNITY_ACCEPT_INVITATION:
                                    {
                                        airTemple.CommunityAcceptInvitationToJoinToTheirCommunityServerAnswer(new CommunityItem(message.CommunityList[0]));
                                        break;
                                    }
                                    
                                    case AirTempleFunction.COMMUNITY_REFUSE_INVITATION:
                                    {
                                        airTemple.CommunityRefuseInvitationToJoinToTheirCommunityServerAnswer();
                                        break;
                                    }
                                    
                                    case AirTempleFunction.COMMUNITY_REQUEST_TO_JOIN:
                                    {
                                        airTemple.CommunitySendRequestToJoinTheirCommunityServerAnswer(message.CommunityList[0]);
                                        break;
                                    }
                                    
                                    case AirTempleFunction.COMMUNITY_ACCEPT_REQUEST_TO_JOIN_APPLICANT:
                                    {
                                        airTemple.CommunityAcceptThatPlayerInMyCommunityServerAnswer(new CommunityMessageItem(message.CommunityMessages[0]));
                                        break;
                                    }
                                    
                                    case AirTempleFunction.COMMUNITY_REFUSE_REQUEST_TO_JOIN_APPLICANT:
                                    {
                                        airTemple.CommunityRefuseThatPlayerToJoinToMyCommunityServerAnswer(message.MessageId);
                                        break;
                                    }
                                    
                                    case AirTempleFunction.COMMUNITY_I_WAS_ACCEPTED_TO_TOWN:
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

                case MessageModule.KINOROOM:
                    {
                        KinoroomMessage_Proto message = (KinoroomMessage_Proto)_serializer.Deserialize(new MemoryStream(data.Data), null, typeof(KinoroomMessage_Proto));
                        switch (data.Result)
                        {
                            case MessageResult.ERROR:
                            {
                                SystemInformationController.Error(data.Module, message.Error, "Func: " + message.Function);
                                break;
                            }

                            case MessageResult.CORRECT:
                            {
                                if (Toolbox.Instance.DynamicData.KinoRoomItem == null)
                                {
                                    SystemInformationController.Debug("Error in " + data.Module + " " + KinoroomError.NOT_FOUND + ": KinoRoom not found", false);
                                }
                                KinoRoomItem kinoRoom = Toolbox.Instance.DynamicData.KinoRoomItem;

                                switch (message.Function)
                                {
                                    case KinoroomFunction.LIST:
                                    {
                                        // do nothing
                                        break;
                                    }
    
                                    case KinoroomFunction.GET_REWARD:
                                    {
                                        kinoRoom.GetRewardServerAnswer();
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    }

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

                            case MessageResult.CORRECT:
                            {
                                if (Toolbox.Instance.DynamicData.KitchenItem == null)
                                {
                                    SystemInformationController.Debug("Error in " + data.Module + " " + KitchenError.NOT_FOUND + ": kitchen not found", false);
                                }
                                KitchenItem kitchen = Toolbox.Instance.DynamicData.KitchenItem;

                                switch (message.Function)
                                {
                                    case KitchenFunction.LIST:
                                    {
                                        // do nothing
                                        break;
                                    }

                                    case KitchenFunction.EXPERIMENT_MAKE_DISH:
                                    {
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

                                    case KitchenFunction.EXPERIMENT_CLAIM_DISH:
                                    {
                                        kitchen.KitchenExperimentalClaimDishServerAnswer();
                                        break;
                                    }

                                    case KitchenFunction.EXPERIMENT_DISH_READY:
                                    {
                                        kitchen.KitchenExperimentalDishReadyServerAnswer(message.Dish != null ? new Requirement(message.Dish) : null, new KitchenStageItem(message.CurrentStageItem));
                                        break;
                                    }
                                        
                                    case KitchenFunction.KITCHEN_MARK_STAGE_MESSAGE_AS_READ:
                                    {
                                        kitchen.ExperimentMarkStageMessageAsReadServerAnswer(new KitchenStageItem(message.CurrentStageItem));
                                        break;
                                    }

                                    case KitchenFunction.KITCHEN_BOOST_COOKING:
                                    {
                                        kitchen.ExperimentBoostRestoringServerAnswer(message.NewStartTime, new Requirement(message.Dish), new KitchenStageItem(message.CurrentStageItem));
                                        break;
                                    }

                                    case KitchenFunction.KITCHEN_CURRENT_STAGE_VIEWED:
                                    {
                                        kitchen.RefreshCurrentStageServerAnswer(new KitchenStageItem(message.CurrentStageItem));
                                        break;
                                    }

                                    case KitchenFunction.RECIPE_OF_THE_DAY_MAKE:
                                    {
                                        kitchen.MakeRecipeOfTheDayServerAnswer(message.Recipes);
                                        break;
                                    }

                                    case KitchenFunction.RECIPE_OF_THE_DAY_COLLECT:
                                    {
                                        kitchen.CollectRecipeOfTheDayServerAnswer(message.RecipeId, message.Recipes);
                                        break;
                                    }
                                    
                                    case KitchenFunction.RECIPE_OF_THE_DAY_SPEED_UP:
                                    {
                                        kitchen.BoostRecipeOfTheDayCookingServerAnswer(message.RecipeId);
                                        break;
                                    }

                                    case KitchenFunction.RECIPE_OF_THE_DAY_REMOVE:
                                    {
                                        kitchen.RemoveRecipeOfTheDayCardServerAnswer(message.RecipeId, message.Recipes);
                                        break;
                                    }

                                    case KitchenFunction.RECIPE_OF_THE_DAY_COLLECT_BONUS:
                                    {
                                        kitchen.CollectBonusQuestServerAnswer(message.Quest);
                                        break;
                                    }

                                    case KitchenFunction.RECIPE_OF_THE_DAY_REFRESH:
                                    {
                                        kitchen.RefreshRecipeOfTheDayServerAnswer(message.NewStartTime, message.Recipes);
                                        break;
                                    }

                                    case KitchenFunction.RECIPE_OF_THE_DAY_CALL_HELP:
                                    {
                                        kitchen.CallHelpRecipeOfTheDayServerAnswer(message.Recipes);
                                        break;
                                    }

                                    case KitchenFunction.RECIPE_OF_THE_DAY_SHARE:
                                    {
                                        kitchen.GiveIngredientToFriendServerAnswer(message.Friend, message.RecipeId, message.RecipeCellNumber, message.Recipes);
                                        break;
                                    }

                                    case KitchenFunction.HAS_BEEN_PUTTED_INGREDIENT_ROTD:
                                    {
                                        kitchen.HasBeenPuttedIngredientRecipeOfTheDayServerAnswer(message.Recipes);
                                        break;
                                    }
                                    
                                    case KitchenFunction.THANK_ROTD:
                                    {
                                        kitchen.ThankRecipeOfTheDayServerAnswer(message.Recipes);
                                        break;
                                    }

                                    case KitchenFunction.REWARD_FOR_WATCH_ADS_ORDER_BOOST:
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

                            case MessageResult.CORRECT:
                            {
                                if (Toolbox.Instance.DynamicData.CeremonyItem == null)
                                {
                                    SystemInformationController.Debug("Error in " + data.Module + " " + CeremonyError.NOT_FOUND + ": ceremony not found", false);
                                }
                                CeremonyItem ceremony = Toolbox.Instance.DynamicData.CeremonyItem;

                                switch (message.Function)
                                {
                                    case CeremonyFunction.LIST:
                                        {
                                            // do nothing
                                            break;
                                        }

                                    case CeremonyFunction.OPEN_TABLE:
                                        {
                                            ceremony.CeremonyOpenTableServerAnswer(new CeremonyTableItem(message.Table));
                                            break;
                                        }
                                    
                                    case CeremonyFunction.SERVE_TABLE:
                                        {
                                            ceremony.CeremonyServeTableServerAnswer(data.Time, message.Id);
                                            break;
                                        }
                                    case CeremonyFunction.COLLECT_REWARD_FROM_TABLE:
                                        {
                                            ceremony.CeremonyCollectRewardFromTableServerAnswer(new CeremonyTableItem(message.Table));
                                            break;
                                        }
                                    case CeremonyFunction.CHANGE_GUESTS_ON_TABLE:
                                        {
                                            ceremony.CeremonyChangeGuestsOnTableServerAswer(new CeremonyTableItem(message.Table));
                                            break;
                                        }

                                    case CeremonyFunction.RESTORE_START:
                                        {
                                            ceremony.CeremonyRestoringStartedServerAnswer(data.Time);
                                            break;
                                        }

                                    case CeremonyFunction.RESTORE_BOOST:
                                        {
                                            ceremony.CeremonyBoostRestoringServerAnswer(data.Time);
                                            break;
                                        }

                                    case CeremonyFunction.RESTORE_FINISH:
                                        {
                                            ceremony.CeremonyRestoringCompleteServerAnswer(new CeremonyTableItem(message.Table));
                                            break;
                                        }
                                        
                                    case CeremonyFunction.REQUEST_HELP:
                                    {
                                        ceremony.CeremonyCallHelpForSlotServerAnswer(data.Time, message.SlotId);
                                        break;
                                    }

                                    case CeremonyFunction.CALL_HELP_FOR_SLOT:
                                    {
                                        ceremony.CeremonyHelpRecievedServerAnswer(new CeremonyTableTollSlot(message.TollSlot));
                                        break;
                                    }

                                    case CeremonyFunction.PROVIDE_HELP_FOR_SLOT:
                                    {
                                        ceremony.CeremonyProvideHelpForSlotServerAnswer(new CeremonyTableTollSlot(message.TollSlot));
                                        break;
                                    }
                                        
                                    case CeremonyFunction.SEND_THANK_LETTER:
                                    {
                                        ceremony.CeremonySendThankLetterForHelpServerAnswer(new CeremonyTableTollSlot(message.TollSlot));
                                        break;
                                    }
                                        
                                    case CeremonyFunction.ACCELERATE_CONSUMPTION:
                                    {
                                        ceremony.CeremonyAccelerateConsumptionServerAnswer(new CeremonyTableItem(message.Table));
                                        break;
                                    }

                                    case CeremonyFunction.MOVE:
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

                            case MessageResult.CORRECT:
                            {
                                switch (message.Function)
                                {
                                    case ChatFunction.GET_CHAT_INFO:
                                    {
                                        // do nothing
                                        break;
                                    }

                                    case ChatFunction.AUTHORIZATE_GET_CHAT_INFO:
                                    {
                                        Toolbox.Instance.ChatManager.AuthoriseServerAnswer(message.Tocken, message.AppId);
                                        break;
                                    }
                                }

                                break;
                            }
                        }
                        break;
                    }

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
