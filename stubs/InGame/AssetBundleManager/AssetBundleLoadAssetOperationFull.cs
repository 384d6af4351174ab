// Stand-in for the asset-loading step of Unity's asset-bundle sample (a plug-in): once its bundle
// is loaded it takes from it every asset the bundle holds, as the type asked for.
using Assets.Entities;
using UnityEngine;

namespace AssetBundles
{
    public class AssetBundleLoadAssetOperationFull : AssetBundleLoadAssetOperation
    {
        protected string m_AssetBundleName;
        protected System.Type m_Type;
        protected string m_DownloadingError;
        protected LoadedAssetsRequest m_Request;

        public AssetBundleLoadAssetOperationFull(string bundleName, System.Type type)
        {
            m_AssetBundleName = bundleName;
            m_Type = type;
        }

        public override T GetAsset<T>()
        {
            if (m_Request == null)
            {
                return null;
            }

            for (int i = 0; i < m_Request.allAssets.Length; i++)
            {
                T asset = m_Request.allAssets[i] as T;
                if (asset != null)
                {
                    return asset;
                }
            }
            return null;
        }

        public override Object[] GetAllAssets()
        {
            return m_Request != null ? m_Request.allAssets : null;
        }

        /// <summary>
        /// True while the bundle is still on its way; false once its assets are taken or the
        /// download failed.
        /// </summary>
        public override bool Update()
        {
            if (m_Request != null)
            {
                return false;
            }

            LoadedAssetBundle bundle = AssetBundleManager.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
            if (bundle != null)
            {
                string[] names = AssetBundleManager.AssetNamesOf(m_AssetBundleName);
                Object[] assets = new Object[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    assets[i] = bundle.m_AssetBundle.LoadAsset(names[i], AssetType(names[i]));
                }
                m_Request = new LoadedAssetsRequest(assets);
                return false;
            }

            return m_DownloadingError == null;
        }

        // A bundle asked for as Object holds each asset as its own type: the players' avatars are
        // textures, the rest prefabs.
        private System.Type AssetType(string name)
        {
            if (m_Type != typeof(Object))
            {
                return m_Type;
            }
            return name == FriendableItem.AvatarInnerDefault || name == FriendableItem.AvatarInnerBot_001_001 ? typeof(Texture2D) : typeof(GameObject);
        }

        public override bool IsDone()
        {
            if (m_Request == null && m_DownloadingError != null)
            {
                Debug.LogError(m_DownloadingError);
                return true;
            }

            return m_Request != null && m_Request.isDone;
        }

        public override bool IsError()
        {
            return m_DownloadingError != null;
        }

        /// <summary>
        /// The assets taken from a loaded bundle; taking them finishes at once.
        /// </summary>
        protected class LoadedAssetsRequest
        {
            public LoadedAssetsRequest(Object[] assets)
            {
                allAssets = assets;
            }

            public Object[] allAssets { get; private set; }

            public bool isDone
            {
                get { return true; }
            }
        }
    }
}
