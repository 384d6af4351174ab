// Stand-in for the Unity engine's assets: Resources, asset bundles, TextAsset, Sprite, textures,
// materials, meshes, clips and ScriptableObject (the engine is a host these machines lack). Art and
// prefabs are not written: loads give blank placeholders named after what was asked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    // The host's part: where shipped files are found, and the blank assets that stand for art.
    public static class HostAssets
    {
        static string s_ResourcesFolder;
        static bool s_Searched;
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        // env GAME_RESOURCES, else the first "Resources" folder (or the project's 002_Assets/src/Resources)
        // found walking up from the program.
        public static string ResourcesFolder
        {
            get
            {
                if (s_Searched) return s_ResourcesFolder;
                s_Searched = true;
                var env = Environment.GetEnvironmentVariable("GAME_RESOURCES");
                if (!string.IsNullOrEmpty(env) && Directory.Exists(env)) return s_ResourcesFolder = env;
                for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                {
                    foreach (var sub in new[] { "Resources", Path.Combine("002_Assets", "src", "Resources") })
                    {
                        var candidate = Path.Combine(dir.FullName, sub);
                        if (Directory.Exists(candidate)) return s_ResourcesFolder = candidate;
                    }
                }
                return null;
            }
            set
            {
                s_ResourcesFolder = value;
                s_Searched = true;
            }
        }

        // The shipped file for a resource path (any extension), or null.
        public static string FindFile(string path)
        {
            var folder = ResourcesFolder;
            if (folder == null || string.IsNullOrEmpty(path)) return null;
            var full = Path.Combine(folder, path.Replace('/', Path.DirectorySeparatorChar));
            if (File.Exists(full)) return full;
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (var f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*")) return f;
            return null;
        }

        // A blank asset of the asked type with the asked name (the same one for the same request).
        public static T Blank<T>(string name) where T : Object { return (T)Blank(typeof(T), name); }

        public static Object Blank(Type type, string name)
        {
            if (type == null || type == typeof(Object)) type = typeof(GameObject);
            var key = type.FullName + "|" + name;
            Object found;
            if (s_Loaded.TryGetValue(key, out found) && !Object.IsNull(found)) return found;
            Object made;
            if (type == typeof(TextAsset))
            {
                var file = FindFile(name);
                made = file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(name) };
            }
            else if (type == typeof(GameObject))
            {
                made = Placeholders.Template(ShortName(name));
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                var template = Placeholders.Template(ShortName(name));
                made = template.GetComponent(type);
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                made = ScriptableObject.CreateInstance(type);
                if (made != null) made.name = ShortName(name);
            }
            else if (!type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                made = (Object)Activator.CreateInstance(type);
                made.name = ShortName(name);
            }
            else
            {
                made = null;
            }
            if (made != null) s_Loaded[key] = made;
            return made;
        }

        static string ShortName(string path)
        {
            if (path == null) return "";
            var slash = path.LastIndexOf('/');
            return slash < 0 ? path : path.Substring(slash + 1);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Unity gives null when nothing is at the path. This stub gives a blank placeholder of the
        /// asked type instead, and gives null only for a TextAsset with no shipped file or for a
        /// type it cannot make.
        /// </summary>
        public static T Load<T>(string path) where T : Object { return (T)HostAssets.Blank(typeof(T), path); }

        public static Object Load(string path, Type systemTypeInstance) { return HostAssets.Blank(systemTypeInstance, path); }

        // A shipped file is a TextAsset; anything else is a prefab placeholder.
        public static Object Load(string path)
        {
            return HostAssets.FindFile(path) != null ? HostAssets.Blank(typeof(TextAsset), path) : HostAssets.Blank(typeof(GameObject), path);
        }

        /// <summary>
        /// Unity returns every asset of the type under the folder. This stub always returns an
        /// empty array.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }

        public static Object[] LoadAll(string path) { return new Object[0]; }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            // The request is finished at once: the asset is loaded synchronously and isDone is
            // already true. In Unity the request completes on a later frame.
            return new ResourceRequest { asset = Load<T>(path), isDone = true };
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

        /// <summary>
        /// Does nothing in this stub. Unity frees the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset() : this("") { }

        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }

        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }

        public byte[] bytes { get { return m_Bytes; } }

        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            SerializedFields.ApplyDefaults(so);
            return so;
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        // Image decoding is not done here: the bytes are kept, the size stays as it was.
        public byte[] HostBytes { get; private set; }

        public bool LoadImage(byte[] data)
        {
            HostBytes = data;
            return data != null && data.Length > 0;
        }

        public void Apply() { }

        /// <summary>
        /// No pixels are kept in this stub: SetPixel and Apply do nothing and GetPixel gives
        /// Color.clear. Unity stores the colour and reads it back.
        /// </summary>
        public void SetPixel(int x, int y, Color color) { }

        public Color GetPixel(int x, int y) { return Color.clear; }

        /// <summary>
        /// Gives back the bytes last passed to LoadImage, or an empty array. Unity encodes the
        /// texture's pixels instead.
        /// </summary>
        public byte[] EncodeToPNG() { return HostBytes ?? new byte[0]; }
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { format_ = format; }

        RenderTextureFormat format_;

        public int depth { get; set; }
        public RenderTextureFormat format { get { return format_; } set { format_ = value; } }
        public bool IsCreated() { return m_Created; }
        public bool Create() { m_Created = true; return true; }
        public void Release() { m_Created = false; }
        public static RenderTexture active { get; set; }

        bool m_Created;
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        ARGBHalf = 2,
        Default = 7
    }

    public class Shader : Object
    {
        /// <summary>
        /// Unity returns null for a shader name it does not know. This stub always returns a new
        /// Shader with that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }

        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
            color = Color.white;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
            renderQueue = source.renderQueue;
            foreach (var pair in source.m_Properties) m_Properties[pair.Key] = pair.Value;
        }

        public Material() : this((Shader)null) { }

        public Shader shader { get; set; }
        public Color color { get; set; }
        public Texture mainTexture { get; set; }
        public int renderQueue { get; set; }

        public void SetFloat(string propertyName, float value) { m_Properties[propertyName] = value; }
        public float GetFloat(string propertyName) { object v; return m_Properties.TryGetValue(propertyName, out v) && v is float ? (float)v : 0f; }
        public void SetColor(string propertyName, Color value) { m_Properties[propertyName] = value; }
        public Color GetColor(string propertyName) { object v; return m_Properties.TryGetValue(propertyName, out v) && v is Color ? (Color)v : Color.white; }
        public void SetTexture(string propertyName, Texture value) { m_Properties[propertyName] = value; }
        public Texture GetTexture(string propertyName) { object v; return m_Properties.TryGetValue(propertyName, out v) ? v as Texture : null; }
        public void SetInt(string propertyName, int value) { m_Properties[propertyName] = value; }
        public bool HasProperty(string propertyName) { return m_Properties.ContainsKey(propertyName); }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
        public Rect textureRect { get { return rect; } }
        public Bounds bounds { get; set; }
        public Vector2 pivot { get; set; }
        public float pixelsPerUnit { get; set; }

        // A blank sprite has no outline.
        public Vector2[] vertices { get { return new Vector2[0]; } }
        public ushort[] triangles { get { return new ushort[0]; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            var s = new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
            s.name = texture == null ? "" : texture.name;
            s.bounds = new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
            return s;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public int[] triangles { get; set; }
        public Vector3[] normals { get; set; }
        public Vector2[] uv { get; set; }
        public Color[] colors { get; set; }
        public Bounds bounds { get; set; }

        public Mesh()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
        }

        public void RecalculateNormals()
        {
            var n = new Vector3[vertices.Length];
            // Every normal is Vector3.back here. Unity computes each normal from the triangles
            // around its vertex.
            for (var i = 0; i < n.Length; i++) n[i] = Vector3.back;
            normals = n;
        }

        public void RecalculateBounds()
        {
            if (vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (var v in vertices) b.Encapsulate(v);
            bounds = b;
        }

        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; }
        public int frequency { get; set; }
    }

    #region Asset bundles

    // A bundle holds no written art here: each asset asked of it is a blank placeholder.
    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();

        internal byte[] m_Data;

        public bool isStreamedSceneAssetBundle { get; internal set; }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            // Any bytes, even null, give a bundle here. Unity reads the data and returns null when
            // it is not a valid bundle.
            var bundle = new AssetBundle { m_Data = binary };
            s_Loaded.Add(bundle);
            return bundle;
        }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            return new AssetBundleCreateRequest { assetBundle = LoadFromMemory(binary), isDone = true };
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) return null;
            var bundle = LoadFromMemory(File.ReadAllBytes(path));
            bundle.name = Path.GetFileName(path);
            return bundle;
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            return new AssetBundleCreateRequest { assetBundle = LoadFromFile(path), isDone = true };
        }

        public static AssetBundle[] GetAllLoadedAssetBundles() { return s_Loaded.ToArray(); }

        /// <summary>
        /// Always true in this stub. Unity answers true only for an asset the bundle holds.
        /// </summary>
        public bool Contains(string name) { return true; }

        public Object LoadAsset(string name) { return HostAssets.Blank(typeof(GameObject), name); }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }

        public Object LoadAsset(string name, Type type)
        {
            if (type == typeof(AssetBundleManifest)) return new AssetBundleManifest { name = name };
            return HostAssets.Blank(type, name);
        }

        public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(GameObject)); }

        public AssetBundleRequest LoadAssetAsync<T>(string name) { return LoadAssetAsync(name, typeof(T)); }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return new AssetBundleRequest { asset = LoadAsset(name, type), isDone = true };
        }

        public Object[] LoadAllAssets() { return new Object[0]; }

        public T[] LoadAllAssets<T>() where T : Object { return new T[0]; }

        public Object[] LoadAllAssets(Type type) { return new Object[0]; }

        public AssetBundleRequest LoadAllAssetsAsync() { return new AssetBundleRequest { isDone = true, allAssets = new Object[0] }; }

        public AssetBundleRequest LoadAllAssetsAsync<T>() { return LoadAllAssetsAsync(); }

        public AssetBundleRequest LoadAllAssetsAsync(Type type) { return LoadAllAssetsAsync(); }

        public string[] GetAllAssetNames() { return new string[0]; }

        public string[] GetAllScenePaths() { return new string[0]; }

        public void Unload(bool unloadAllLoadedObjects)
        {
            // The argument is ignored, and the bundle only leaves the loaded list. Unity, when
            // given true, also destroys the objects loaded from the bundle.
            s_Loaded.Remove(this);
            m_Destroyed = true;
        }

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            foreach (var b in s_Loaded.ToArray()) b.Unload(unloadAllObjects);
        }
    }

    public class AssetBundleRequest : ResourceRequest
    {
        public Object[] allAssets { get; internal set; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    // The manifest of the bundles: no bundle depends on another here.
    public class AssetBundleManifest : Object
    {
        public string[] GetAllAssetBundles() { return new string[0]; }

        public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }

        public string[] GetDirectDependencies(string assetBundleName) { return new string[0]; }

        public Hash128 GetAssetBundleHash(string assetBundleName) { return Hash128.Compute(assetBundleName ?? ""); }

        public string[] GetAllAssetBundlesWithVariant() { return new string[0]; }
    }

    public struct Hash128
    {
        string m_Text;

        public bool isValid { get { return !string.IsNullOrEmpty(m_Text); } }

        public static Hash128 Parse(string hashString) { return new Hash128 { m_Text = hashString }; }

        public static Hash128 Compute(string data)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                var bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(data));
                return new Hash128 { m_Text = BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant() };
            }
        }

        public override string ToString() { return m_Text ?? "00000000000000000000000000000000"; }
    }

    // Downloaded bundles kept by url and version, in a folder of this machine.
    public static class Caching
    {
        static readonly HashSet<string> s_Cached = new HashSet<string>();

        /// <summary>
        /// Only url and version pairs passed to MarkCached in this process count as cached. The set
        /// lives in memory, unlike Unity's cache, which is kept on disk.
        /// </summary>
        public static bool IsVersionCached(string url, Hash128 hash) { return s_Cached.Contains(url + "|" + hash); }

        public static bool IsVersionCached(string url, int version) { return s_Cached.Contains(url + "|" + version); }

        internal static void MarkCached(string url, string version) { s_Cached.Add(url + "|" + version); }

        public static bool ClearCache() { s_Cached.Clear(); return true; }

        public static bool ready { get { return true; } }
    }

    #endregion
}
