/*
 * Models a user's profile update inside a room. It wraps a nested user profile object parsed from
 * the userProfile key after the base fields. Create builds the instance through Init. ToJson nests
 * the profile's own JSON back under that same key.
 */
using ELVONO.FIZZJSON;
using ELVONO.Models;
using ELVONO.Models.Impl;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOUpdateProfileActionImpl : ELVONOActionImpl, IFIZZUpdateProfileAction
    {
        const string KEY_USER_PROFILE = "userProfile";

        ELVONOUpdateProfileActionImpl() {}
        
        ELVONOUserProfile userProfile;

        public ELVONOUserProfile UserProfile { get { return this.userProfile; } }

        public static ELVONOUpdateProfileActionImpl Create(JSONClass dict)
        {
			ELVONOUpdateProfileActionImpl result = new ELVONOUpdateProfileActionImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
			base.Init(dict);

            // The profile is optional. When the parser returns null, userProfile stays null and
            // UserProfile returns null.
            JSONClass userProfileInfo = FIZZJSONParser.GetJSONClass(dict, KEY_USER_PROFILE, ClassName);
            if(userProfileInfo != null){
                this.userProfile = ELVONOUserProfileImpl.Create(userProfileInfo);
            }       
        }

        public override JSONClass ToJson()
        {
			JSONClass json = base.ToJson();
            if(this.UserProfile != null){
                json.Add(KEY_USER_PROFILE, this.UserProfile.ToJson());
            }
			return json;
        }
    }
}
