/*
 * Fills an ELVONORoom from a JSON object and serializes it back. Fields such as name, id, owner,
 * limit, flags, role, type, status and privacy setting are read once in Init; the nested avatar
 * and invitedBy objects are built with their own Create factories. Members, actions, the latest
 * action, the unread flag and Purge are not stored here: each access forwards RoomId to
 * ELVONOBridgeManager, so they depend on Init having set RoomId.
 */
using System.Collections.Generic;
using ELVONO.Actions;
using ELVONO.FIZZJSON;
using ELVONO.Utils;
using ELVONO.Managers;
using ELVONO.ELVONOEnum;

namespace ELVONO.Models.Impl
{
    internal class ELVONORoomImpl : ELVONORoom
    {
        private const string KEY_NAME = "name";
        private const string KEY_ROOM_ID = "roomId";
        private const string KEY_AVATAR = "avatar";
        private const string KEY_OWNER_ID = "ownerId";
        private const string KEY_USER_LIMIT = "userLimit";
        private const string KEY_IS_DELETED = "isDeleted";
        private const string KEY_IS_ENABLED = "isEnabled";
        private const string KEY_USER_ROLE = "userRole";
        private const string KEY_TYPE = "type";
        private const string KEY_USER_STATUS = "userStatus";
        private const string KEY_ROOM_SETTINGS = "roomSettings";
        private const string KEY_INVITED_BY = "invitedBy";
        private const string KEY_ACTION_LIST = "actionList";

        /// <summary>
        /// Each read repeats the bridge lookup for this RoomId; nothing is cached in this object.
        /// </summary>
        public override List<ELVONOUserInRoom> MembersList
        {
            get { return ELVONOBridgeManager.GetMemberList(RoomId); }
        }

        public override List<IFIZZAction> ActionList
        {
            get { return ELVONOBridgeManager.GetActionsList(RoomId); }
        }

        public override IFIZZAction LatestAction
        {
            get { return ELVONOBridgeManager.GetLatestAction(RoomId); }
        }

        public override bool IsUnreadActionsExist
        {
            get { return ELVONOBridgeManager.IsUnreadActionsExist(RoomId); }
        }

        /// <summary>
        /// Purge only forwards to the bridge by RoomId; the fields of this object are left
        /// unchanged.
        /// </summary>
        public override void Purge()
        {
            ELVONOBridgeManager.Purge(RoomId);
        }

        /// <summary>
        /// Private constructor: instances come only from Create, which runs Init.
        /// </summary>
        private ELVONORoomImpl()
        {
        }

        public static ELVONORoomImpl Create(JSONClass dict)
        {
            ELVONORoomImpl model = new ELVONORoomImpl();
            model.Init(dict);
            return model;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            Name = FIZZJSONParser.GetString(dict, KEY_NAME, ClassName);
            RoomId = FIZZJSONParser.GetString(dict, KEY_ROOM_ID, ClassName);
            JSONClass avatarDict = FIZZJSONParser.GetJSONClass(dict, KEY_AVATAR, ClassName);
            // Avatar and InvitedBy stay null when their keys yield no object.
            if (avatarDict != null)
            {
                Avatar = ELVONOAvatarInfoImpl.Create(avatarDict);
            }
            OwnerId = FIZZJSONParser.GetString(dict, KEY_OWNER_ID, ClassName);
            UserLimit = FIZZJSONParser.GetInt(dict, KEY_USER_LIMIT, ClassName);
            IsDeleted = FIZZJSONParser.GetBool(dict, KEY_IS_DELETED, ClassName);
            JSONClass invitedByDict = FIZZJSONParser.GetJSONClass(dict, KEY_INVITED_BY, ClassName);
            if (invitedByDict != null)
            {
                InvitedBy = ELVONOInvitedByUserImpl.Create(invitedByDict);
            }
            IsEnabled = FIZZJSONParser.GetBool(dict, KEY_IS_ENABLED, ClassName);
            // The four enum fields are stored as integers in JSON and cast without validation;
            // ToJson writes them back with (int) casts.
            UserRole = (ELVONORoomUserRole)FIZZJSONParser.GetInt(dict, KEY_USER_ROLE, ClassName);
            Type = (ELVONORoomType)FIZZJSONParser.GetInt(dict, KEY_TYPE, ClassName);
            UserStatus = (ELVONORoomUserStatus)FIZZJSONParser.GetInt(dict, KEY_USER_STATUS, ClassName);
            RoomSettings = (ELVONORoomPrivacySetting)FIZZJSONParser.GetInt(dict, KEY_ROOM_SETTINGS, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass result = base.ToJson();
            // Name goes through the getter, which passes the stored value to Localization.Get, so
            // the written name is the localized one rather than the raw value Init stored.
            result.Add(KEY_NAME, Name);
            result.Add(KEY_ROOM_ID, RoomId);
            // Missing avatar and invitedBy objects are written as empty strings, not omitted.
            result.Add(KEY_AVATAR, Avatar != null ? Avatar.ToJson() : string.Empty);
            result.Add(KEY_OWNER_ID, OwnerId);
            result.Add(KEY_USER_LIMIT, new JSONData(UserLimit));
            result.Add(KEY_IS_DELETED, new JSONData(IsDeleted));
            result.Add(KEY_IS_ENABLED, new JSONData(IsEnabled));
            result.Add(KEY_USER_ROLE, new JSONData((int)UserRole));
            result.Add(KEY_TYPE, new JSONData((int)Type));
            result.Add(KEY_USER_STATUS, new JSONData((int)UserStatus));
            result.Add(KEY_ROOM_SETTINGS, new JSONData((int)RoomSettings));
            result.Add(KEY_INVITED_BY, InvitedBy != null ? InvitedBy.ToJson() : string.Empty);
            // MembersList is read twice here, each read going to ELVONOBridgeManager; a null list
            // leaves arr empty.
            JSONArray arr = new JSONArray();
            if (MembersList != null)
            {
                foreach (ELVONOUserInRoom actor in MembersList)
                {
                    arr.Add(actor.ToJson());
                }
            }
            return result;
        }
    }
}
