/*
 * Builds an avatar model from a JSON object and writes it back to JSON. The private constructor
 * means instances come only from Create, which runs Init. Init lets the base class read its fields
 * first, then reads the two URL strings under their keys. ToJson works the same way: it starts
 * from the base's JSON and adds the same two keys.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONOAvatarInfoImpl : ELVONOAvatarInfo
    {
        private const string KEY_AVATAR_URL = "avatarUrl";
        private const string KEY_AVATAR_THUMB_URL = "avatarThumbUrl";

        private ELVONOAvatarInfoImpl()
        {
        }

        public static ELVONOAvatarInfoImpl Create(JSONClass dict)
        {
            ELVONOAvatarInfoImpl model = new ELVONOAvatarInfoImpl();
            model.Init(dict);
            return model;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            AvatarUrl = FIZZJSONParser.GetString(dict, KEY_AVATAR_URL, ClassName);
            AvatarThumbUrl = FIZZJSONParser.GetString(dict, KEY_AVATAR_THUMB_URL, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass result = base.ToJson();
            result.Add(KEY_AVATAR_URL, AvatarUrl);
            result.Add(KEY_AVATAR_THUMB_URL, AvatarThumbUrl);
            return result;
        }
    }
}
