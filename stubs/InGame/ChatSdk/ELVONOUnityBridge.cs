// Stand-in for the chat SDK's native side and its chat server (the Java class
// com.elvono.sdk.engine.unity.bridge.ELVONOUnityBridge and the service behind it), which these
// machines lack. The game's Android chat bridge reaches it the way it reaches the native SDK: the
// engine stand-in's AndroidJavaClass finds this type by the Java class name and calls its methods
// by name; answers go back through the same ack and listener proxies (AndroidJavaProxy.Invoke).
// Users, rooms, members, messages and relationships live in memory for the run. There is no
// avatar, sticker or topic catalogue and no translation service, so those lists are empty and a
// translation request fails with ErrorCodeTranslationDisabled.
using System;
using System.Collections.Generic;
using System.Text;
using ELVONO.ELVONOEnum;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace com.elvono.sdk.engine.unity.bridge
{
    public partial class ELVONOUnityBridge
    {
        /// <summary>
        /// Highest member count of a room in this stand-in's app settings: the group create view
        /// asks for 200 members (its GROUP_MAX_MEMBERS + 1).
        /// </summary>
        private const int RoomUserLimit = 200;

        private static ELVONOUnityBridge s_instance;

        #region State

        private class ChatUser
        {
            public string Id;
            public string Token;
            public string GameUserId;
            public string Nick = string.Empty;
            public string Mood = string.Empty;
            public readonly Dictionary<int, List<string>> Relationships = new Dictionary<int, List<string>>();
        }

        private class RoomMember
        {
            public ELVONORoomUserStatus Status;
            public ELVONORoomUserRole Role = ELVONORoomUserRole.RoleRoomMember;
            public ELVONORoomJoinMethod JoinMethod;
            public string InvitedBy;
        }

        private class ChatRoom
        {
            public string Id;
            public string Name;
            public ELVONORoomType Type;
            public ELVONORoomPrivacySetting Settings;
            public string Password;
            public string OwnerId;
            public int UserLimit;
            public bool IsDeleted;
            public readonly Dictionary<string, RoomMember> Members = new Dictionary<string, RoomMember>();
            public readonly List<JObject> Actions = new List<JObject>();
            public readonly HashSet<string> ReadActionIds = new HashSet<string>();
            /// <summary>
            /// Index of the first action the local user's cache holds; purge empties the cache and
            /// fetching the history fills it again.
            /// </summary>
            public int CachedFrom;
        }

        private readonly Dictionary<string, ChatUser> m_users = new Dictionary<string, ChatUser>();
        private readonly Dictionary<string, ChatRoom> m_rooms = new Dictionary<string, ChatRoom>();
        private readonly Dictionary<string, JObject> m_requests = new Dictionary<string, JObject>();
        private readonly Dictionary<string, List<JObject>> m_searchResults = new Dictionary<string, List<JObject>>();
        private readonly List<AndroidJavaProxy> m_connectionListeners = new List<AndroidJavaProxy>();
        private readonly List<AndroidJavaProxy> m_roomListeners = new List<AndroidJavaProxy>();
        private readonly List<AndroidJavaProxy> m_searchListeners = new List<AndroidJavaProxy>();
        private readonly List<AndroidJavaProxy> m_profileListeners = new List<AndroidJavaProxy>();
        private readonly List<AndroidJavaProxy> m_roomActionListeners = new List<AndroidJavaProxy>();
        private readonly List<AndroidJavaProxy> m_relationshipListeners = new List<AndroidJavaProxy>();

        private ChatUser m_me;
        private string m_gameId;
        private ELVONOInitializationState m_state = ELVONOInitializationState.NotInitialized;
        private bool m_autoTranslation;
        private int m_chatLanguage = (int)ELVONOChatLanguage.ChatLanguageEnglish;
        private int m_logLevel;
        private long m_nextId;

        #endregion

        public static ELVONOUnityBridge getInstance()
        {
            if (s_instance == null)
            {
                s_instance = new ELVONOUnityBridge();
                // A player of the game's other players already on the chat service.
                s_instance.NewUser(s_instance.NewId("token"), "2").Nick = "Neighbour";
            }
            return s_instance;
        }

        #region Listeners

        public void addConnectionListener(AndroidJavaProxy listener) { m_connectionListeners.Add(listener); }
        public void removeConnectionListener(AndroidJavaProxy listener) { m_connectionListeners.Remove(listener); }
        public void addRoomListener(AndroidJavaProxy listener) { m_roomListeners.Add(listener); }
        public void removeRoomListener(AndroidJavaProxy listener) { m_roomListeners.Remove(listener); }
        public void addSearchListener(AndroidJavaProxy listener) { m_searchListeners.Add(listener); }
        public void removeSearchListener(AndroidJavaProxy listener) { m_searchListeners.Remove(listener); }
        public void addProfileListener(AndroidJavaProxy listener) { m_profileListeners.Add(listener); }
        public void removeProfileListener(AndroidJavaProxy listener) { m_profileListeners.Remove(listener); }
        public void addRoomActionListener(AndroidJavaProxy listener) { m_roomActionListeners.Add(listener); }
        public void removeRoomActionListener(AndroidJavaProxy listener) { m_roomActionListeners.Remove(listener); }
        public void addRelationshipListener(AndroidJavaProxy listener) { m_relationshipListeners.Add(listener); }
        public void removeRelationshipListener(AndroidJavaProxy listener) { m_relationshipListeners.Remove(listener); }

        private static void Notify(List<AndroidJavaProxy> listeners, string method, params object[] args)
        {
            foreach (AndroidJavaProxy listener in listeners.ToArray())
            {
                listener.Invoke(method, args);
            }
        }

        private static void Ack(AndroidJavaProxy ack, string result, string error)
        {
            if (ack != null)
            {
                ack.Invoke("onResult", new object[] { result, error });
            }
        }

        private static void AckError(AndroidJavaProxy ack, JObject request, ELVONOErrorCode code)
        {
            JObject error = new JObject();
            error["errorCode"] = (int)code;
            error["errorMessage"] = code.ToString();
            if (request != null)
            {
                request["error"] = error;
            }
            Ack(ack, request != null ? Json(request) : null, Json(error));
        }

        #endregion

        #region Connection and session

        /// <summary>
        /// The config names the user by the token the game server handed out; a token seen for the
        /// first time makes a new user.
        /// </summary>
        public void initialize(object context, string configJson, AndroidJavaProxy ack)
        {
            JObject config = JObject.Parse(configJson);
            string token = (string)config["token"];
            if (string.IsNullOrEmpty(token))
            {
                m_state = ELVONOInitializationState.InitializationFailed;
                AckError(ack, null, ELVONOErrorCode.ErrorCodeTokenMissing);
                return;
            }
            m_gameId = (string)config["gameId"];
            m_me = FindUserByToken(token);
            if (m_me == null)
            {
                m_me = NewUser(token, null);
            }
            m_state = ELVONOInitializationState.Initialized;
            Ack(ack, null, null);
            Notify(m_connectionListeners, "onElvonoConnected");
            Notify(m_relationshipListeners, "onRelationshipsAvailable");
        }

        public void createOrFindUser(string clientSecret, string appId, string gameUserIdBase64, int sdkEnvironment, AndroidJavaProxy ack)
        {
            string gameUserId = FromBase64(gameUserIdBase64);
            ChatUser user = null;
            foreach (ChatUser known in m_users.Values)
            {
                if (known.GameUserId == gameUserId)
                {
                    user = known;
                }
            }
            if (user == null)
            {
                user = NewUser(NewId("token"), gameUserId);
            }
            JObject config = new JObject();
            config["token"] = user.Token;
            config["gameId"] = appId;
            config["sdkEnvironment"] = sdkEnvironment;
            Ack(ack, Json(config), null);
        }

        public int getInitializationState() { return (int)m_state; }

        public void setLogLevel(int logLevel) { m_logLevel = logLevel; }

        public bool disconnect()
        {
            m_state = ELVONOInitializationState.NotInitialized;
            m_me = null;
            Notify(m_connectionListeners, "onElvonoDisconnected");
            return true;
        }

        public bool isConnected() { return m_state == ELVONOInitializationState.Initialized; }

        public void removeElvonoObjectReference(string objectId)
        {
            m_requests.Remove(objectId);
            m_searchResults.Remove(objectId);
        }

        public void fetchElvonoStatus(AndroidJavaProxy ack)
        {
            JObject status = new JObject();
            status["objectId"] = "status";
            Ack(ack, Json(status), null);
        }

        public void showLoginView(object context, string appCallbackUrl) { Debug.Log("Chat: there is no account login view"); }

        public void showRegisterView(object context, string appCallbackUrl) { Debug.Log("Chat: there is no account register view"); }

        #endregion

        #region Local user

        public string getUserId() { return m_me != null ? m_me.Id : null; }
        public string getUserNick() { return m_me != null ? m_me.Nick : null; }
        public string getUserMood() { return m_me != null ? m_me.Mood : null; }
        public bool isAnonymousUser() { return false; }
        public bool isPrivilegedUser() { return m_me != null; }

        public string getAppMeta()
        {
            JObject meta = new JObject();
            meta["objectId"] = "appMeta";
            meta["isTranslationEnabled"] = false;
            meta["roomUserLimit"] = RoomUserLimit;
            return Json(meta);
        }

        public bool isAutoTranslationEnabled() { return m_autoTranslation; }

        public void setAutoTranslation(bool autoTranslate, AndroidJavaProxy ack)
        {
            m_autoTranslation = autoTranslate;
            Ack(ack, null, null);
        }

        public string getChatLanguage() { return Json(Language(m_chatLanguage)); }

        public string getSupportedChatLanguages()
        {
            JArray languages = new JArray();
            foreach (ELVONOChatLanguage language in Enum.GetValues(typeof(ELVONOChatLanguage)))
            {
                if (language != ELVONOChatLanguage.ChatLanguageUnknown)
                {
                    languages.Add(Language((int)language));
                }
            }
            return Json(languages);
        }

        public void updateChatLanguage(int chatLanguage) { m_chatLanguage = chatLanguage; }

        private static JObject Language(int language)
        {
            JObject json = new JObject();
            json["objectId"] = "language" + language;
            json["langType"] = language;
            return json;
        }

        #endregion

        #region Catalogues (none in this stand-in)

        public string getAvatarsList() { return "[]"; }
        public string getStickerPacks() { return "[]"; }
        public string getSticker(string stickerId) { return null; }
        public void fetchStickers(string packId, AndroidJavaProxy ack) { Ack(ack, "[]", null); }
        public string getTopicTitles() { return "[]"; }
        public string getItemsForTopic(string topicTitle) { return "[]"; }

        #endregion

        #region Helpers

        private string NewId(string kind)
        {
            m_nextId++;
            return kind + m_nextId;
        }

        private ChatUser NewUser(string token, string gameUserId)
        {
            ChatUser user = new ChatUser();
            user.Id = NewId("user");
            user.Token = token;
            user.GameUserId = gameUserId;
            m_users[user.Id] = user;
            return user;
        }

        private ChatUser FindUserByToken(string token)
        {
            foreach (ChatUser user in m_users.Values)
            {
                if (user.Token == token)
                {
                    return user;
                }
            }
            return null;
        }

        private ChatUser User(string userId)
        {
            ChatUser user = null;
            if (userId != null)
            {
                m_users.TryGetValue(userId, out user);
            }
            return user;
        }

        private ChatRoom Room(string roomId)
        {
            ChatRoom room = null;
            if (roomId != null)
            {
                m_rooms.TryGetValue(roomId, out room);
            }
            return room;
        }

        private JObject NewRequest(JObject request)
        {
            string id = NewId("request");
            request["objectId"] = id;
            m_requests[id] = request;
            return request;
        }

        private JObject Request(string requestId)
        {
            JObject request = null;
            if (requestId != null)
            {
                m_requests.TryGetValue(requestId, out request);
            }
            return request;
        }

        private static string Json(JToken token)
        {
            return token.ToString(Formatting.None);
        }

        private static string ToBase64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        private static string FromBase64(string base64)
        {
            return string.IsNullOrEmpty(base64) ? string.Empty : Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }

        private static string Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
        }

        #endregion
    }
}
