/*
 * Pairs a loaded Unity AssetBundle with a reference count that starts at 1 when the wrapper is
 * constructed.
 */
using UnityEngine;

namespace AssetBundles
{
    // Loaded assetBundle contains the references count which can be used to unload dependent assetBundles automatically.
    public class LoadedAssetBundle
    {
        public UnityEngine.AssetBundle m_AssetBundle;
        public int m_ReferencedCount;

        public LoadedAssetBundle(UnityEngine.AssetBundle assetBundle)
        {
            m_AssetBundle = assetBundle;
            m_ReferencedCount = 1;
        }
    }
}
