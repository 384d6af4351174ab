// Stand-in for NGUI's Localization (the NGUI plug-in is a host these machines lack): texts by
// key and language, read from the project's "Localization" text asset, a CSV whose first row is
// "KEY,<language>,<language>..." and each further row a key and its texts. A key without a text
// gives the key itself.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    private const string LanguagePrefsKey = "Language";

    private static bool mLoaded;
    private static string[] mLanguages = new string[0];
    private static Dictionary<string, string[]> mDictionary = new Dictionary<string, string[]>();
    private static string mLanguage;
    private static int mLanguageIndex = -1;

    /// Texts by key; each array holds one text for each language, in the order of the header.
    public static Dictionary<string, string[]> dictionary
    {
        get
        {
            LoadIfNeeded();
            return mDictionary;
        }
    }

    /// The current language: the one last chosen (kept in PlayerPrefs), else the first one the
    /// file names, else "English".
    public static string language
    {
        get
        {
            LoadIfNeeded();
            if (string.IsNullOrEmpty(mLanguage))
            {
                string saved = PlayerPrefs.GetString(LanguagePrefsKey, string.Empty);
                SelectLanguage(IndexOfLanguage(saved) >= 0 ? saved : (mLanguages.Length > 0 ? mLanguages[0] : "English"));
            }
            return mLanguage;
        }
        set
        {
            LoadIfNeeded();
            if (!string.IsNullOrEmpty(value) && value != mLanguage)
            {
                SelectLanguage(value);
                PlayerPrefs.SetString(LanguagePrefsKey, value);
            }
        }
    }

    /// warnIfMissing: a key the shipped file lacks is logged.
    public static string Get(string key, bool warnIfMissing = false)
    {
        if (key == null)
        {
            return null;
        }
        string current = language;
        string[] texts;
        if (mLanguageIndex >= 0 && mDictionary.TryGetValue(key, out texts) && mLanguageIndex < texts.Length
            && !string.IsNullOrEmpty(texts[mLanguageIndex]))
        {
            return texts[mLanguageIndex];
        }
        if (warnIfMissing && mLanguages.Length > 0)
        {
            Debug.LogWarning("Localization key not found: '" + key + "' for language " + current);
        }
        return key;
    }

    /// The entry of the named language, whatever language is selected; else the key.
    public static string Get(string key, string inLanguage)
    {
        LoadIfNeeded();
        int index = System.Array.IndexOf(mLanguages, inLanguage);
        string[] texts;
        if (key != null && index >= 0 && mDictionary.TryGetValue(key, out texts) && index < texts.Length
            && !string.IsNullOrEmpty(texts[index]))
        {
            return texts[index];
        }
        return key;
    }

    public static string Format(string key, params object[] parameters)
    {
        return string.Format(Get(key), parameters);
    }

    private static void SelectLanguage(string lang)
    {
        mLanguage = lang;
        mLanguageIndex = IndexOfLanguage(lang);
        if (mLanguageIndex < 0 && mLanguages.Length > 0)
        {
            // A language the file lacks shows the first one's texts.
            mLanguageIndex = 0;
        }
    }

    private static int IndexOfLanguage(string lang)
    {
        for (int i = 0; i < mLanguages.Length; ++i)
        {
            if (mLanguages[i] == lang)
            {
                return i;
            }
        }
        return -1;
    }

    private static void LoadIfNeeded()
    {
        if (mLoaded)
        {
            return;
        }
        mLoaded = true;
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        if (asset == null)
        {
            return;
        }
        List<List<string>> rows = ReadCsv(asset.text);
        if (rows.Count == 0)
        {
            return;
        }
        List<string> header = rows[0];
        mLanguages = header.GetRange(1, header.Count - 1).ToArray();
        for (int r = 1; r < rows.Count; ++r)
        {
            List<string> row = rows[r];
            if (row.Count == 0 || string.IsNullOrEmpty(row[0]))
            {
                continue;
            }
            var texts = new string[mLanguages.Length];
            for (int i = 0; i < texts.Length; ++i)
            {
                texts[i] = i + 1 < row.Count ? row[i + 1] : string.Empty;
            }
            mDictionary[row[0]] = texts;
        }
    }

    /// Plain CSV: fields split by commas, a field in double quotes may hold commas, line breaks
    /// and doubled quotes; "\n" in a field stands for a line break.
    private static List<List<string>> ReadCsv(string text)
    {
        var rows = new List<List<string>>();
        var row = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; ++i)
        {
            char c = text[i];
            if (quoted)
            {
                if (c == '"')
                {
                    if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        ++i;
                    }
                    else
                    {
                        quoted = false;
                    }
                }
                else
                {
                    field.Append(c);
                }
            }
            else if (c == '"')
            {
                quoted = true;
            }
            else if (c == ',')
            {
                row.Add(field.ToString().Replace("\\n", "\n"));
                field.Length = 0;
            }
            else if (c == '\n' || c == '\r')
            {
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                {
                    ++i;
                }
                row.Add(field.ToString().Replace("\\n", "\n"));
                field.Length = 0;
                rows.Add(row);
                row = new List<string>();
            }
            else
            {
                field.Append(c);
            }
        }
        if (field.Length > 0 || row.Count > 0)
        {
            row.Add(field.ToString().Replace("\\n", "\n"));
            rows.Add(row);
        }
        return rows;
    }
}
