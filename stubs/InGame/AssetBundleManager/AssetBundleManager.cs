// Stand-in for the AssetBundleManager of Unity's asset-bundle sample (a plug-in; the bundle host
// the code names is not on this machine). Bundles download from the bundle base URL of the
// client's settings (Resources/ServerSettings, key BundlesBaseUrl: the game server stand-in's HTTP
// server), below the platform's folder; the source URL the code sets is recorded but not reached.
// A loaded bundle holds a blank placeholder for each asset the game's bundle table
// (AssetBundleLoaderData) lists for it; the platform's manifest bundle holds no manifest.
using System.Collections.Generic;
using Assets.Entities;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;

namespace AssetBundles
{
    /// <summary>
    /// Bundles are fetched with UnityWebRequest and kept with a reference count per name, and no
    /// dependency of a bundle is ever loaded, checked or unloaded, unlike the sample, whose manager
    /// reads each bundle's dependencies from the manifest, loads and unloads them with it and
    /// treats a bundle as loaded only once they are.
    /// </summary>
    public class AssetBundleManager : MonoBehaviour
    {
        private static AssetBundleManager _instance;
        private static string _bundlesBaseUrl;
        private static Dictionary<string, string[]> _assetNamesOfBundles;
        private static readonly Dictionary<string, LoadedAssetBundle> _loadedAssetBundles = new Dictionary<string, LoadedAssetBundle>();
        private static readonly Dictionary<string, UnityWebRequest> _downloadingBundles = new Dictionary<string, UnityWebRequest>();
        private static readonly Dictionary<string, string> _downloadingErrors = new Dictionary<string, string>();
        private static readonly List<AssetBundleLoadOperation> _inProgressOperations = new List<AssetBundleLoadOperation>();

        public static string BaseDownloadingURL { get; private set; }

        public static AssetBundleManifest AssetBundleManifestObject { get; set; }

        public static void SetSourceAssetBundleURL(string absolutePath)
        {
            BaseDownloadingURL = absolutePath + Utility.GetPlatformName() + "/";
        }

        public static AssetBundleLoadManifestOperation Initialize()
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("AssetBundleManager", typeof(AssetBundleManager));
                DontDestroyOnLoad(go);
                _instance = go.GetComponent<AssetBundleManager>();
            }

            string manifestBundleName = Utility.GetPlatformName();
            LoadAssetBundle(manifestBundleName);
            AssetBundleLoadManifestOperation operation = new AssetBundleLoadManifestOperation(manifestBundleName, typeof(AssetBundleManifest));
            _inProgressOperations.Add(operation);
            return operation;
        }

        /// <summary>
        /// Unlike the sample, which takes a bundle name and one asset name, this takes the bundle
        /// table's entry and starts an operation that loads every asset the table lists for that
        /// bundle.
        /// </summary>
        public static AssetBundleLoadAssetOperation LoadAssetAsync(AssetBundleLoaderData.BundleDataPlatformDependent bundleData, System.Type type)
        {
            LoadAssetBundle(bundleData.BundleName);
            AssetBundleLoadAssetOperation operation = new AssetBundleLoadAssetOperationFull(bundleData.BundleName, type);
            _inProgressOperations.Add(operation);
            return operation;
        }

        public static LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
        {
            if (_downloadingErrors.TryGetValue(assetBundleName, out error))
            {
                return null;
            }

            LoadedAssetBundle bundle;
            _loadedAssetBundles.TryGetValue(assetBundleName, out bundle);
            return bundle;
        }

        public static void UnloadAssetBundle(string assetBundleName)
        {
            LoadedAssetBundle bundle;
            if (_loadedAssetBundles.TryGetValue(assetBundleName, out bundle) && --bundle.m_ReferencedCount == 0)
            {
                bundle.m_AssetBundle.Unload(false);
                _loadedAssetBundles.Remove(assetBundleName);
            }
        }

        /// <summary>
        /// The names of the assets the game's bundle table lists for a bundle; none for a bundle it
        /// doesn't list (the platform's manifest bundle).
        /// </summary>
        public static string[] AssetNamesOf(string assetBundleName)
        {
            if (_assetNamesOfBundles == null)
            {
                _assetNamesOfBundles = new Dictionary<string, string[]>();
                AssetBundleLoaderData data = new AssetBundleLoaderData();
                foreach (AssetBundleLoaderData.BundleType type in System.Enum.GetValues(typeof(AssetBundleLoaderData.BundleType)))
                {
                    if (type != AssetBundleLoaderData.BundleType.aaa_Internal_Main)
                    {
                        AssetBundleLoaderData.BundleDataPlatformIndependent bundle = data.GetBundleDataPI(type);
                        _assetNamesOfBundles[bundle.Name] = bundle.Prefabs;
                    }
                }
            }

            string[] names;
            return _assetNamesOfBundles.TryGetValue(assetBundleName, out names) ? names : new string[0];
        }

        private static void LoadAssetBundle(string assetBundleName)
        {
            LoadedAssetBundle bundle;
            if (_loadedAssetBundles.TryGetValue(assetBundleName, out bundle))
            {
                bundle.m_ReferencedCount++;
                return;
            }

            if (_downloadingBundles.ContainsKey(assetBundleName))
            {
                return;
            }

            _downloadingErrors.Remove(assetBundleName);
            string baseUrl = BundlesBaseUrl();
            // A missing BundlesBaseUrl is recorded as this bundle's download error, so its
            // operations end as errors at once instead of waiting.
            if (baseUrl == null)
            {
                _downloadingErrors[assetBundleName] = "No bundle server is set (BundlesBaseUrl in Resources/ServerSettings)";
                return;
            }

            UnityWebRequest download = UnityWebRequest.Get(baseUrl + Utility.GetPlatformName() + "/" + assetBundleName);
            download.SendWebRequest();
            _downloadingBundles.Add(assetBundleName, download);
        }

        private static string BundlesBaseUrl()
        {
            if (_bundlesBaseUrl == null)
            {
                TextAsset settings = Resources.Load<TextAsset>("ServerSettings");
                if (settings != null)
                {
                    _bundlesBaseUrl = (string)JObject.Parse(settings.text)["BundlesBaseUrl"];
                }
            }

            return _bundlesBaseUrl;
        }

        private void Update()
        {
            List<string> finished = new List<string>();
            foreach (KeyValuePair<string, UnityWebRequest> download in _downloadingBundles)
            {
                if (!download.Value.isDone)
                {
                    continue;
                }

                if (!string.IsNullOrEmpty(download.Value.error))
                {
                    _downloadingErrors[download.Key] = "Failed downloading bundle " + download.Key + " from " + download.Value.url + ": " + download.Value.error;
                }
                else
                {
                    _loadedAssetBundles[download.Key] = new LoadedAssetBundle(AssetBundle.LoadFromMemory(download.Value.downloadHandler.data));
                }
                finished.Add(download.Key);
            }

            for (int i = 0; i < finished.Count; i++)
            {
                _downloadingBundles[finished[i]].Dispose();
                _downloadingBundles.Remove(finished[i]);
            }

            for (int i = 0; i < _inProgressOperations.Count;)
            {
                if (!_inProgressOperations[i].Update())
                {
                    _inProgressOperations.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }
    }
}
