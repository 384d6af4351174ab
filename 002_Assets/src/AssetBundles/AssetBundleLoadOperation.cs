/*
 * Base for bundle loading steps that a Unity coroutine can yield: MoveNext returns the negation of
 * IsDone, so the coroutine resumes each frame until the subclass reports done.
 */
using UnityEngine;
using System.Collections;

namespace AssetBundles
{
	public abstract class AssetBundleLoadOperation : IEnumerator
	{
		public abstract bool Update ();
		
		public abstract bool IsDone ();

		public abstract bool IsError ();

		#region Implement IEnumerator interface

		public object Current {
			get {
				return null;
			}
		}
		
		public bool MoveNext () {
			return !IsDone ();
		}
		
		public void Reset () {
		}

		#endregion
	}	
	
	public abstract class  AssetBundleLoadAssetOperation : AssetBundleLoadOperation
	{
		public abstract T GetAsset<T>() where T : UnityEngine.Object;

		public abstract UnityEngine.Object[] GetAllAssets();
	}	
}
