/*
 * Maps each supported system language to its display value in the NGUI language picker, a
 * localization key and a flag icon name. Lookups go by SystemLanguage or by picker value, and both
 * fall back to English when nothing matches, so callers always get data for some language.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Common
{
    public static class LanguageCustomSettings
    {
        public const string NGUIValue_English = "English";
        /// <summary>
        /// Picker strings are matched exactly, so these accented forms must equal the picker text.
        /// </summary>
        public const string NGUIValue_Russian = "Русский";
        public const string NGUIValue_Portuguese = "Português";
        public const string NGUIValue_Italian = "Italiano";
        public const string NGUIValue_Spanish = "Español";
        public const string NGUIValue_German = "German";
        public const string NGUIValue_French = "French";

        /// <summary>
        /// Stays null until it is set elsewhere.
        /// </summary>
        public static LanguageData SavedSystemLanguage = null;

        public static Dictionary<SystemLanguage, LanguageData> SystemLanguageLinks = new Dictionary<SystemLanguage, LanguageData>()
        {
            { SystemLanguage.English,  new LanguageData(NGUIValue_English,"Settings_options_lang_english", "English_flag" )},
            { SystemLanguage.Russian,  new LanguageData(NGUIValue_Russian,"Settings_options_lang_russian", "Russian_flag" )},
            { SystemLanguage.Portuguese,  new LanguageData(NGUIValue_Portuguese,"Settings_options_lang_portug", "icon_UI_state_Portuguese" )},
            { SystemLanguage.Italian,  new LanguageData(NGUIValue_Italian,"Settings_options_lang_italian", "icon_UI_state_Italian" )},
            { SystemLanguage.Spanish,  new LanguageData(NGUIValue_Spanish,"Settings_options_lang_espan", "icon_UI_state_Espanol" )},
            { SystemLanguage.German,  new LanguageData(NGUIValue_German,"Settings_options_lang_german", "icon_UI_state_Deutsch" )},
            { SystemLanguage.French,  new LanguageData(NGUIValue_French,"Settings_options_lang_french", "icon_UI_state_Francais" )},
        };
    
        public static LanguageData TryToGetLangData(SystemLanguage systemLang)
        {
            // Languages missing from the table, such as Japanese, get English data.
            return SystemLanguageLinks.ContainsKey(systemLang) ? SystemLanguageLinks[systemLang] : SystemLanguageLinks[SystemLanguage.English];
        }

        public static KeyValuePair<SystemLanguage, LanguageData> TryToGetLangData(string nguiLangValue)
        {
            // No match yields a default pair whose Value is null, which selects English; "Deutsch"
            // finds nothing because German is stored as "German".
            var foundedPair = SystemLanguageLinks.FirstOrDefault(x => x.Value.NGUILangValue == nguiLangValue);
            return foundedPair.Value != null ? foundedPair : SystemLanguageLinks.First(x => x.Key == SystemLanguage.English);
        }

        /// <summary>
        /// Data for one language; its fields are public and can be changed after creation.
        /// </summary>
        public class LanguageData
        {
            public string NGUILangValue;
            public string LocalizationKey;
            public string FlagIconName;

            public LanguageData(string nguiLangValue, string localizationKey, string flagIconName)
            {
                NGUILangValue = nguiLangValue;
                LocalizationKey = localizationKey;
                FlagIconName = flagIconName;
            }
        }
    }
}
