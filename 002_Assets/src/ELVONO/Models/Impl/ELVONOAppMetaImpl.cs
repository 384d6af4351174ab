/*
 * Builds the app settings model from a JSON object and writes it back under the same keys, so
 * ToJson output can be read again by Create.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONOAppMetaImpl : ELVONOAppMeta
    {
        private const string KEY_IS_TRANSLATION_ENABLED = "isTranslationEnabled";
        private const string KEY_ROOM_USER_LIMIT = "roomUserLimit";

        private ELVONOAppMetaImpl()
        {
        }

        /// <summary>
        /// Create is the only way to build one, because the constructor is private; a null dict
        /// leaves every field at its default.
        /// </summary>
        public static ELVONOAppMetaImpl Create(JSONClass dict)
        {
            ELVONOAppMetaImpl model = new ELVONOAppMetaImpl();
            model.Init(dict);
            return model;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            IsTranslationEnabled = FIZZJSONParser.GetBool(dict, KEY_IS_TRANSLATION_ENABLED, ClassName);
            RoomUserLimit = FIZZJSONParser.GetInt(dict, KEY_ROOM_USER_LIMIT, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass result = base.ToJson();
            // Typed JSONData nodes keep the flag and the number unquoted in the written JSON.
            result.Add(KEY_IS_TRANSLATION_ENABLED, new JSONData(IsTranslationEnabled));
            result.Add(KEY_ROOM_USER_LIMIT, new JSONData(RoomUserLimit));
            return result;
        }
    }
}
