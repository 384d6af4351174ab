/*
 * Reads and writes a chat language model as JSON. Create runs Init, which reads the base fields
 * and then reads langType as an integer cast to ELVONOChatLanguage. ToJson adds it back as an
 * integer under the same key.
 */
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONOLanguageImpl : ELVONOLanguage
    {
        private const string KEY_LANG_TYPE = "langType";

        private ELVONOLanguageImpl()
        {
        }

        public static ELVONOLanguageImpl Create(JSONClass dict)
        {
            ELVONOLanguageImpl model = new ELVONOLanguageImpl();
            model.Init(dict);
            return model;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            LangType = (ELVONOChatLanguage)FIZZJSONParser.GetInt(dict, KEY_LANG_TYPE, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass result = base.ToJson();
            result.Add(KEY_LANG_TYPE, new JSONData((int)LangType));
            return result;
        }
    }
}
