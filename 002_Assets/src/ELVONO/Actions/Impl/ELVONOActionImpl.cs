/*
 * Base of every room action model: the fields IFIZZAction declares, read from and written to the
 * keys below. GetActionType reads only the type key, so a factory can pick the model to build.
 */
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Managers;
using ELVONO.Models;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    /// <summary>
    /// Each subclass calls base.Init before reading its own keys and base.ToJson before adding
    /// them, so the common fields come first on both read and write.
    /// </summary>
    internal abstract class ELVONOActionImpl : ELVONOObject, IFIZZAction
    {
        /// <summary>
        /// Init and ToJson use the same constants, which keeps a written action readable by Init.
        /// </summary>
        private const string KEY_ACTION_TYPE = "actionType";
        private const string KEY_NICK = "nick";
        private const string KEY_UNIX_TIME_STAMP = "unixTimeStamp";
        private const string KEY_ROOM_ID = "roomId";
        private const string KEY_USER_ID = "userId";
        private const string KEY_ELVONO_USER_ID = "elvonoUserId";
        private const string KEY_CLIENT_ACTION_ID = "clientActionId";
        private const string KEY_ACTION_ID = "actionId";
        private const string KEY_DELIVERY_STATE = "deliveryState";

        /// <summary>
        /// Protected, so instances come only from the subclasses' Create methods.
        /// </summary>
        protected ELVONOActionImpl()
        {
        }

        public ELVONOActionType ActionType { get; protected set; }

        public string Nick { get; protected set; }

        public string UnixTimeStamp { get; protected set; }

        public string RoomId { get; protected set; }

        public string UserId { get; protected set; }

        public string ElvonoUserId { get; protected set; }

        public string ClientActionId { get; protected set; }

        public string ActionId { get; protected set; }

        public ELVONOActionState DeliveryState { get; protected set; }

        /// <summary>
        /// True when the action was sent by the local user.
        /// </summary>
        public bool IsSelfAction
        {
            get
            {
                // Compares UserId, not ElvonoUserId, with the bridge's id; a null or empty UserId
                // always gives false.
                string myUserId = ELVONOBridgeManager.GetUserId();
                return !string.IsNullOrEmpty(UserId) && UserId.Equals(myUserId);
            }
        }

        public static ELVONOActionType GetActionType(JSONClass dict)
        {
            // Static so the type can be read from raw JSON before any model exists; the class name
            // is passed to the parser as context.
            return (ELVONOActionType)FIZZJSONParser.GetInt(dict, KEY_ACTION_TYPE, typeof(ELVONOActionImpl).Name);
        }

        protected override void Init(JSONClass dict)
        {
            // The base object is initialized before this class's keys are read.
            base.Init(dict);
            ActionType = GetActionType(dict);
            Nick = FIZZJSONParser.GetString(dict, KEY_NICK, ClassName);
            UnixTimeStamp = FIZZJSONParser.GetString(dict, KEY_UNIX_TIME_STAMP, ClassName);
            RoomId = FIZZJSONParser.GetString(dict, KEY_ROOM_ID, ClassName);
            UserId = FIZZJSONParser.GetString(dict, KEY_USER_ID, ClassName);
            ElvonoUserId = FIZZJSONParser.GetString(dict, KEY_ELVONO_USER_ID, ClassName);
            ClientActionId = FIZZJSONParser.GetString(dict, KEY_CLIENT_ACTION_ID, ClassName);
            ActionId = FIZZJSONParser.GetString(dict, KEY_ACTION_ID, ClassName);
            DeliveryState = (ELVONOActionState)FIZZJSONParser.GetInt(dict, KEY_DELIVERY_STATE, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass json = base.ToJson();
            // Enums are written as their integer values, matching the GetInt casts in Init.
            json.Add(KEY_ACTION_TYPE, new JSONData((int)ActionType));
            json.Add(KEY_NICK, Nick);
            json.Add(KEY_UNIX_TIME_STAMP, UnixTimeStamp);
            json.Add(KEY_ROOM_ID, RoomId);
            json.Add(KEY_USER_ID, UserId);
            json.Add(KEY_ELVONO_USER_ID, ElvonoUserId);
            json.Add(KEY_CLIENT_ACTION_ID, ClientActionId);
            json.Add(KEY_ACTION_ID, ActionId);
            json.Add(KEY_DELIVERY_STATE, new JSONData((int)DeliveryState));
            return json;
        }
    }
}
