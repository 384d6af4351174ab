/*
 * Models a chat message: the text as sent with its language, and the translation with its language
 * once one exists. Which of the two texts is shown is kept here and switched by
 * ToggleTranslatedAndOriginal.
 */
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOChatMessageActionImpl : ELVONOActionImpl, IFIZZChatMessageAction
    {
        const string KEY_MESSAGE = "message";
        const string KEY_USER_LANG = "userLang";
        const string KEY_TRANSLATED_MSG = "translatedMsg";
        const string KEY_TRANSLATED_LANGUAGE = "translatedLanguage";
        const string KEY_TRANSLATION_STATE = "translationState";
        const string KEY_TRANSLATION_TEXT_STATE = "translationTextState";

        string message;
        string userLang;
        string translatedMsg;
        string translatedLanguage;
        /// <summary>
        /// Whether a translation exists; it gates switching to the translated text.
        /// </summary>
        ELVONOChatMessageTranslationState translationState;
        /// <summary>
        /// Which text is shown; ToggleTranslatedAndOriginal is the only method that changes it
        /// after Init.
        /// </summary>
        ELVONOChatMessageTranslationTextState translationTextState;

        ELVONOChatMessageActionImpl() {}

        public string Message { get { return this.message; } }

        public string UserLang { get { return this.userLang; } }

        public string TranslatedMsg { get { return this.translatedMsg; } }

        public string TranslatedLanguage { get { return this.translatedLanguage; } }

        public ELVONOChatMessageTranslationState TranslationState { get { return this.translationState; } }

        public ELVONOChatMessageTranslationTextState TranslationTextState { get { return this.translationTextState; } }

        /// <summary>
        /// The translation while it is the shown text, otherwise the message as sent.
        /// </summary>
        public string GetActiveMessage()
        {
            // Both conditions are needed: with the text state Translated but an empty
            // translatedMsg, the original message is returned.
            if (this.translationTextState == ELVONOChatMessageTranslationTextState.ChatMessageTranslationTextStateTranslated
                && !string.IsNullOrEmpty(this.translatedMsg))
            {
                return this.translatedMsg;
            }
            return this.message;
        }

        /// <summary>
        /// Switches the shown text; without a translation the original stays shown.
        /// </summary>
        public void ToggleTranslatedAndOriginal()
        {
            // Translated switches to Original; Original switches to Translated only when
            // translationState is Translated, otherwise it stays unchanged.
            if (this.translationTextState == ELVONOChatMessageTranslationTextState.ChatMessageTranslationTextStateTranslated)
            {
                this.translationTextState = ELVONOChatMessageTranslationTextState.ChatMessageTranslationTextStateOriginal;
            }
            else if (this.translationState == ELVONOChatMessageTranslationState.ChatMessageTranslationStateTranslated)
            {
                this.translationTextState = ELVONOChatMessageTranslationTextState.ChatMessageTranslationTextStateTranslated;
            }
        }

        public bool IsTranslatedToLang(string langCode)
        {
            // The match is an exact, case-sensitive string comparison; a null or empty code, or no
            // translation yet, gives false.
            return this.translationState == ELVONOChatMessageTranslationState.ChatMessageTranslationStateTranslated
                && !string.IsNullOrEmpty(langCode) && langCode.Equals(this.translatedLanguage);
        }

        public static ELVONOChatMessageActionImpl Create(JSONClass dict)
        {
            // Construction and Init are separate because Init is virtual and must run on the
            // finished object.
            ELVONOChatMessageActionImpl result = new ELVONOChatMessageActionImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            this.message = FIZZJSONParser.GetString(dict, KEY_MESSAGE, ClassName);
            this.userLang = FIZZJSONParser.GetString(dict, KEY_USER_LANG, ClassName);
            this.translatedMsg = FIZZJSONParser.GetString(dict, KEY_TRANSLATED_MSG, ClassName);
            this.translatedLanguage = FIZZJSONParser.GetString(dict, KEY_TRANSLATED_LANGUAGE, ClassName);
            // Both states arrive as integers and are cast to their enums, and ToJson writes them
            // back as integers.
            this.translationState = (ELVONOChatMessageTranslationState)FIZZJSONParser.GetInt(dict, KEY_TRANSLATION_STATE, ClassName);
            this.translationTextState = (ELVONOChatMessageTranslationTextState)FIZZJSONParser.GetInt(dict, KEY_TRANSLATION_TEXT_STATE, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass json = base.ToJson();
            json.Add(KEY_MESSAGE, this.Message);
            json.Add(KEY_USER_LANG, this.UserLang);
            json.Add(KEY_TRANSLATED_MSG, this.TranslatedMsg);
            json.Add(KEY_TRANSLATED_LANGUAGE, this.TranslatedLanguage);
            // The current text state is written, so a toggled choice survives a ToJson and Create
            // round trip.
            json.Add(KEY_TRANSLATION_STATE, new JSONData((int)this.TranslationState));
            json.Add(KEY_TRANSLATION_TEXT_STATE, new JSONData((int)this.TranslationTextState));
            return json;
        }
    }
}
