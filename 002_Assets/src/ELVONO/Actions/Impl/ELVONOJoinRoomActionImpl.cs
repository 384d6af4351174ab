/*
 * Models the server-generated action for users joining a room, listing them as room user data.
 */
using System.Collections.Generic;
using ELVONO.FIZZJSON;
using ELVONO.Models;
using ELVONO.Models.Impl;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    /// <summary>
    /// Built only through Create, which runs the full Init chain before returning.
    /// </summary>
    internal class ELVONOJoinRoomActionImpl : ELVONOActionImpl, IFIZZJoinRoomAction
    {
        const string KEY_ADDED_USERS = "addedUsers";

        /// <summary>
        /// Created with the object, so AddedUsers is never null and stays empty when the key is
        /// missing.
        /// </summary>
        List<ELVONORoomUserData> addedUsers = new List<ELVONORoomUserData>();

        ELVONOJoinRoomActionImpl() {}

        public List<ELVONORoomUserData> AddedUsers { get { return this.addedUsers; } }

        public static ELVONOJoinRoomActionImpl Create(JSONClass dict)
        {
            ELVONOJoinRoomActionImpl result = new ELVONOJoinRoomActionImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            JSONArray users = FIZZJSONParser.GetJSONArray(dict, KEY_ADDED_USERS, ClassName);
            // A missing array leaves the list empty rather than failing.
            if (users != null)
            {
                foreach (JSONNode user in users)
                {
                    // Each array element is read as an object and turned into room user data.
                    this.addedUsers.Add(ELVONORoomUserDataImpl.Create(user.AsObject));
                }
            }
        }

        public override JSONClass ToJson()
        {
            JSONClass json = base.ToJson();
            // The array is always written, empty when no users were listed.
            JSONArray users = new JSONArray();
            foreach (ELVONORoomUserData user in this.addedUsers)
            {
                users.Add(user.ToJson());
            }
            json.Add(KEY_ADDED_USERS, users);
            return json;
        }
    }
}
