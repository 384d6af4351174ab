/*
 * Loads a bundle manifest through the base asset loading step and, once that request finishes,
 * stores it in AssetBundleManager.AssetBundleManifestObject; Update returns true until then.
 */
using UnityEngine;
using System;

namespace AssetBundles
{
    public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperationFull
    {
        public AssetBundleLoadManifestOperation(string bundleName, System.Type type)
			: base (bundleName, type)
        {
        }

        public override bool Update()
        {
            base.Update();
			
			if (m_Request != null && m_Request.isDone) 
            {
				AssetBundleManager.AssetBundleManifestObject = GetAsset<AssetBundleManifest> ();
		        return false;
			}
			else
			{
                return true;
			}
        }
    }
}
