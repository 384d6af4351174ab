/*
 * Waits for an asset bundle to become available, then starts loading a scene from it, either
 * additively or as a replacement. It counts as done when that load finishes or when the bundle
 * lookup returned an error.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AssetBundles
{
	public class AssetBundleLoadLevelOperation : AssetBundleLoadOperation
	{
		protected string m_AssetBundleName;
		protected string m_LevelName;
		protected string m_DownloadingError;
		protected bool m_IsAdditive;
		protected AsyncOperation m_Request;
		public AssetBundleLoadLevelOperation (string assetbundleName, string levelName, bool isAdditive)
		{
			m_AssetBundleName = assetbundleName;
			m_LevelName = levelName;
			m_IsAdditive = isAdditive;
		}

        /// <summary>
        /// Returns true while the bundle is still unavailable and false once the scene request has
        /// started; after that it does nothing.
        /// </summary>
        public override bool Update ()
		{
			if (m_Request != null)
				return false;
			
			LoadedAssetBundle bundle = AssetBundleManager.GetLoadedAssetBundle (m_AssetBundleName, out m_DownloadingError);
			if (bundle != null)
			{
				if (m_IsAdditive)
				{
					m_Request = SceneManager.LoadSceneAsync(m_LevelName, LoadSceneMode.Additive);
				}
				else
				{
					m_Request = SceneManager.LoadSceneAsync(m_LevelName);
				}
			
				return false;
			}
			else
			{
				return true;
			}
		}

		public override bool IsDone ()
		{
			// An error before any request has started counts as done and is logged on every IsDone
			// call, which includes each MoveNext.
			if (m_Request == null && m_DownloadingError != null) {
						Debug.LogError(m_DownloadingError);				
						return true;
			}

            return m_Request != null && m_Request.isDone;
		}

	    public override bool IsError()
	    {
	        return m_DownloadingError != null;
	    }
	}
}
