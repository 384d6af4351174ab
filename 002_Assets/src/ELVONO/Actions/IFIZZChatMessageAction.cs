/*
 * Chat message action holding the original text and its language and a translation with its
 * language. Translation progress and shown-text states use the two translation enums. Its methods
 * return the active text, switch between original and translated, and test whether it is
 * translated to a given language code.
 */
using ELVONO.Models;
using ELVONO.ELVONOEnum;

namespace ELVONO.Actions
{
    public interface IFIZZChatMessageAction : IFIZZAction
    {
        string Message { get; }
        string GetActiveMessage();
        string UserLang { get; }
        string TranslatedMsg { get; }
        string TranslatedLanguage { get; }

        ELVONOChatMessageTranslationState TranslationState { get; }
        ELVONOChatMessageTranslationTextState TranslationTextState { get; }

        void ToggleTranslatedAndOriginal();
        bool IsTranslatedToLang(string langCode);
    }
}
