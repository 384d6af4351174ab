/*
 * Models the app removing users from a room, listing them as room user data.
 */
using System.Collections.Generic;
using ELVONO.FIZZJSON;
using ELVONO.Models;
using ELVONO.Models.Impl;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOAppRemovedUserActionImpl : ELVONOActionImpl, IFIZZAppRemovedUserAction
    {
        const string KEY_REMOVED_USERS = "removedUsers";

        /// <summary>
        /// Created with the object, so RemovedUsers is never null and stays empty when the key is
        /// missing.
        /// </summary>
        List<ELVONORoomUserData> removedUsers = new List<ELVONORoomUserData>();

        ELVONOAppRemovedUserActionImpl() {}

        public List<ELVONORoomUserData> RemovedUsers { get { return this.removedUsers; } }

        public static ELVONOAppRemovedUserActionImpl Create(JSONClass dict)
        {
            ELVONOAppRemovedUserActionImpl result = new ELVONOAppRemovedUserActionImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            JSONArray users = FIZZJSONParser.GetJSONArray(dict, KEY_REMOVED_USERS, ClassName);
            // A missing array leaves the list empty rather than failing.
            if (users != null)
            {
                foreach (JSONNode user in users)
                {
                    // Each array element is read as an object and turned into room user data.
                    this.removedUsers.Add(ELVONORoomUserDataImpl.Create(user.AsObject));
                }
            }
        }

        public override JSONClass ToJson()
        {
            JSONClass json = base.ToJson();
            // The array is always written, empty when no users were listed.
            JSONArray users = new JSONArray();
            foreach (ELVONORoomUserData user in this.removedUsers)
            {
                users.Add(user.ToJson());
            }
            json.Add(KEY_REMOVED_USERS, users);
            return json;
        }
    }
}
