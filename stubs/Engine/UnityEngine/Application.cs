// Stand-in for the Unity engine's Application, Debug, PlayerPrefs, SystemInfo and the platform
// enums (the engine is a host these machines lack). Data lives in a folder of this machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string s_PersistentDataPath;

        // A folder of this machine: env GAME_PERSISTENT_DATA, else "persistent" beside the program.
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    var path = Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA");
                    if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "persistent");
                    Directory.CreateDirectory(path);
                    s_PersistentDataPath = path;
                }
                return s_PersistentDataPath;
            }
            // Unity's persistentDataPath has no setter; here any code may repoint it, and a value
            // set before the first read skips the environment lookup and the folder creation.
            set { s_PersistentDataPath = value; }
        }

        public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "cache"); } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string streamingAssetsPath { get { return HostAssets.ResourcesFolder ?? AppContext.BaseDirectory; } }
        /// <summary>
        /// Unlike Unity, where these are read-only and report the real device and build, here
        /// platform, internetReachability, systemLanguage, version, identifier and productName keep
        /// whatever is set.
        /// </summary>
        public static RuntimePlatform platform { get; set; }
        public static NetworkReachability internetReachability { get; set; }
        public static SystemLanguage systemLanguage { get; set; }
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static string version { get; set; }
        public static string identifier { get; set; }
        public static string productName { get; set; }
        /// <summary>
        /// Only stored; unlike Unity, no frame rate is limited.
        /// </summary>
        public static int targetFrameRate { get; set; }
        public static bool runInBackground { get; set; }

        static Application()
        {
            platform = RuntimePlatform.LinuxPlayer;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            systemLanguage = SystemLanguage.English;
            version = "1.0";
            identifier = "";
            productName = "";
        }

        public static event Action<string, string, LogType> logMessageReceived;

        internal static void SendLog(string message, string stackTrace, LogType type)
        {
            var handler = logMessageReceived;
            // stackTrace is always empty here (see Debug.Write), whereas Unity passes the trace of
            // the logging call.
            if (handler != null) handler(message, stackTrace, type);
        }

        public static event Action quitting;

        public static void Quit()
        {
            var handler = quitting;
            if (handler != null) handler();
            HostQuitRequested = true;
        }

        // Set once the game asked to quit; the host ends its loop.
        public static bool HostQuitRequested { get; private set; }

        /// <summary>
        /// Only logs the address; Unity opens it in the platform's browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        // Where the log goes; the host may point it elsewhere.
        public static TextWriter HostWriter = Console.Out;

        /// <summary>
        /// Fixed true; Unity returns whether the player is a development build.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        static void Write(LogType type, string text)
        {
            var prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ";
            lock (HostWriter) HostWriter.WriteLine(prefix + text);
            Application.SendLog(text, "", type);
        }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { Write(LogType.Log, Text(message)); }
        /// <summary>
        /// The context object is ignored; in Unity it lets the editor highlight that object.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, Text(message)); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, Text(message)); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, Text(message)); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, Text(message)); }
        public static void LogError(object message, Object context) { Write(LogType.Error, Text(message)); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.ToString()); }
        public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception.ToString()); }

        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, Text(message)); }

        // Lines are drawn in the editor's scene view only.
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    // Player preferences in a file ("prefs.txt" in the persistent data folder), one key=value a line.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                {
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var eq = line.IndexOf('=');
                        if (eq > 0) s_Values[Unescape(line.Substring(0, eq))] = Unescape(line.Substring(eq + 1));
                    }
                }
                return s_Values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("=", "\\e"); }

        static string Unescape(string s) { return s.Replace("\\e", "=").Replace("\\n", "\n").Replace("\\\\", "\\"); }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        /// <summary>
        /// Each Set call, DeleteKey and DeleteAll rewrites the whole file at once; Unity keeps
        /// changes in memory until Save is called or the application quits.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
            Save();
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return int.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static void SetFloat(string key, float value) { SetString(key, value.ToString("R", CultureInfo.InvariantCulture)); }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static float GetFloat(string key, float defaultValue)
        {
            float v;
            return float.TryParse(GetString(key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Values) lines.Add(Escape(pair.Key) + "=" + Escape(pair.Value));
            File.WriteAllLines(FilePath, lines.ToArray());
        }
    }

    public static class SystemInfo
    {
        public static OperatingSystemFamily operatingSystemFamily { get { return OperatingSystemFamily.Linux; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        /// <summary>
        /// Unity reports the device's real identifier and memory size in MB; here the machine name
        /// and a fixed 4096 are returned.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
        public static string deviceModel { get { return "host"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static int systemMemorySize { get { return 4096; } }
    }

    public enum DeviceType
    {
        Unknown = 0,
        Handheld = 1,
        Console = 2,
        Desktop = 3
    }

    public enum OperatingSystemFamily
    {
        Other = 0,
        MacOSX = 1,
        Windows = 2,
        Linux = 3
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum DeviceOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        FaceUp = 5,
        FaceDown = 6
    }

    public enum SystemLanguage
    {
        Afrikaans = 0,
        Arabic = 1,
        Basque = 2,
        Belarusian = 3,
        Bulgarian = 4,
        Catalan = 5,
        Chinese = 6,
        Czech = 7,
        Danish = 8,
        Dutch = 9,
        English = 10,
        Estonian = 11,
        Faroese = 12,
        Finnish = 13,
        French = 14,
        German = 15,
        Greek = 16,
        Hebrew = 17,
        Icelandic = 19,
        Indonesian = 20,
        Italian = 21,
        Japanese = 22,
        Korean = 23,
        Latvian = 24,
        Lithuanian = 25,
        Norwegian = 26,
        Polish = 27,
        Portuguese = 28,
        Romanian = 29,
        Russian = 30,
        SerboCroatian = 31,
        Slovak = 32,
        Slovenian = 33,
        Spanish = 34,
        Swedish = 35,
        Thai = 36,
        Turkish = 37,
        Ukrainian = 38,
        Vietnamese = 39,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42,
        Hungarian = 18
    }

    public struct LayerMask
    {
        static readonly List<string> s_Layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

        // Layers are named by the project's settings, not written here: a new name gets the next free layer.
        public static int NameToLayer(string layerName)
        {
            // Unity gives -1 for a name absent from the project's layer settings; this stub gives
            // -1 only for an empty name or once 32 names are held.
            if (string.IsNullOrEmpty(layerName)) return -1;
            var i = s_Layers.IndexOf(layerName);
            if (i >= 0) return i;
            if (s_Layers.Count >= 32) return -1;
            s_Layers.Add(layerName);
            return s_Layers.Count - 1;
        }

        public static string LayerToName(int layer) { return layer >= 0 && layer < s_Layers.Count ? s_Layers[layer] : ""; }

        public static int GetMask(params string[] layerNames)
        {
            var mask = 0;
            foreach (var n in layerNames)
            {
                var layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }

    public static class QualitySettings
    {
        public static int masterTextureLimit { get; set; }
        public static int vSyncCount { get; set; }
    }

    public class TouchScreenKeyboard
    {
        /// <summary>
        /// visible is fixed false and done fixed true here; in Unity they follow the on-screen
        /// keyboard, and done turns true only once the user finishes typing.
        /// </summary>
        public static bool visible { get { return false; } }
        public static bool hideInput { get; set; }
        public bool active { get; set; }
        public string text { get; set; }
        public bool done { get { return true; } }

        // The keyboard opened last, which the host types on.
        static TouchScreenKeyboard s_Shown;

        /// <summary>
        /// keyboardType, autocorrection, multiline and secure are ignored here.
        /// </summary>
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false)
        {
            return s_Shown = new TouchScreenKeyboard { text = text };
        }

        // The host's typing: the shown keyboard's text becomes the text typed (it is done at once).
        public static void HostType(string typed)
        {
            if (s_Shown != null) s_Shown.text = typed;
        }
    }

    public enum TouchScreenKeyboardType
    {
        Default = 0,
        ASCIICapable = 1,
        NumbersAndPunctuation = 2,
        URL = 3,
        NumberPad = 4,
        PhonePad = 5,
        NamePhonePad = 6,
        EmailAddress = 7
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }
}
