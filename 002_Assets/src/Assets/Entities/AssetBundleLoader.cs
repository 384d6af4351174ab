/*
 * Downloads a fixed list of asset bundles through coroutines and keeps the wanted assets in a
 * name-keyed dictionary for later lookup. LoadAllBundles initializes the bundle manager and
 * manifest, then calls CheckCacheAndLoadToSequence for each bundle in turn, which adds the
 * download size of uncached bundles to a running total and queues a LoadObjectsFromBundle
 * coroutine. If anything must be downloaded, it waits for user consent, starts the queued
 * coroutines and waits until every one has removed its bundle from the in-process list. Each
 * loader retries failed requests through PauseIfNoInternetConnection, stores matching assets, runs
 * any after-load action and then unloads the bundle.
 */
using AssetBundles;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using static Assets.Entities.AssetBundleLoaderData;

namespace Assets.Entities
{
	public static class AssetBundleLoader
	{
		/// <summary>
		/// Per-bundle lookup: the PI entry supplies the bundle name and the list of asset names to
		/// keep, and the PD entry supplies the download link and the bundle name passed to the
		/// manager.
		/// </summary>
		private static AssetBundleLoaderData _data = new AssetBundleLoaderData();
		/// <summary>
		/// Created by Initialize, so GetAsset called before LoadAllBundles has started would throw
		/// on a null dictionary.
		/// </summary>
		private static Dictionary<string, Object> _loadedAssets;
		/// <summary>
		/// Grows by the length of each queued bundle's asset-name list before anything is loaded,
		/// so it serves as the progress target.
		/// </summary>
		public static int AllObjectsFromBundlesCount { get; private set; }
		/// <summary>
		/// Counts only newly stored assets, so duplicates or names missing from a bundle leave it
		/// below AllObjectsFromBundlesCount.
		/// </summary>
		public static int FinishedObjectsFromBundlesCount { get; private set; }
		/// <summary>
		/// Set from outside; LoadAllBundles polls it once a second while a download is pending, and
		/// nothing here resets it.
		/// </summary>
		public static bool IsUserAgreedToDownloadBundles;

		/// <summary>
		/// Sum of Content-Length values in bytes; LoadAllBundles does not reset it, so repeated
		/// runs add to the earlier total.
		/// </summary>
		private static long _sizeOfRequestedBundles;
		/// <summary>
		/// Converts bytes to megabytes with two decimals, for example 3145728 / 1024 / 1024 = 3
		/// gives "3.00".
		/// </summary>
		public static string SizeOfRequestedBundlesMB => (_sizeOfRequestedBundles / 1024f / 1024f).ToString("N2");

		/// <summary>
		/// Bundles queued but not yet finished; LoadAllBundles keeps yielding until this list is
		/// empty.
		/// </summary>
		private static List<BundleType> _inProcessBundles;

		private static List<IEnumerator> _loadingSequence;

		/// <summary>
		/// Seconds between internet reachability checks while offline.
		/// </summary>
		private const float _retryLoadBundleTime = 5f;

		/// <summary>
		/// Coroutines run after a bundle's assets are stored but before the bundle is unloaded, so
		/// they can read those assets through GetAsset.
		/// </summary>
		private static Dictionary<BundleType, System.Func<BundleType, IEnumerator>> _afterLoadingActions = new Dictionary<BundleType, System.Func<BundleType, IEnumerator>>
		{
			{ BundleType.aab_NGUIAtlases_General_1, LoadNGUIAtlases },
			{ BundleType.aab_NGUIAtlases_General_2, LoadNGUIAtlases },
			{ BundleType.aab_NGUIAtlases_General_3, LoadNGUIAtlases },
			{ BundleType.aab_NGUIAtlases_General_4, LoadNGUIAtlases },
			{ BundleType.aab_NGUIAtlases_General_5, LoadNGUIAtlases },
			{ BundleType.aac_NGUIAtlases_CommunityIcon, LoadNGUIAtlases },
			{ BundleType.aac_NGUIAtlases_Craft_1, LoadNGUIAtlases },
			{ BundleType.aac_NGUIAtlases_Customize, LoadNGUIAtlases },
			{ BundleType.aac_NGUIAtlases_Kitchen, LoadNGUIAtlases },
			{ BundleType.aac_NGUIAtlases_KitchenDish, LoadNGUIAtlases },
			{ BundleType.aac_NGUIAtlases_KitchenIngridients, LoadNGUIAtlases },
			{ BundleType.aac_NGUIAtlases_Quests, LoadNGUIAtlases },
			{ BundleType.aac_NGUIAtlases_Resources_1, LoadNGUIAtlases },
			{ BundleType.aac_NGUIAtlases_Resources_2, LoadNGUIAtlases },
			{ BundleType.aac_NGUIAtlases_ShopItems_1, LoadNGUIAtlases },
			{ BundleType.aac_NGUIAtlases_ShopItems_2, LoadNGUIAtlases },
			{ BundleType.aac_NGUIAtlases_Production_1, LoadNGUIAtlases },
			{ BundleType.aac_NGUIAtlases_Offer_1, LoadNGUIAtlases },
		};

		#region Public

		/// <summary>
		/// Returns null both when the name is unknown and when the stored object is not a T,
		/// because of the as cast.
		/// </summary>
		public static T GetAsset<T>(string assetName) where T : class
		{
			Object retrievedObject;
			if (_loadedAssets.TryGetValue(assetName, out retrievedObject))
			{
				var result = retrievedObject as T;
				return result;
			}
			return null;
		}

		/// <summary>
		/// Returns null if the bundle data table is null.
		/// </summary>
		public static BundleDataPlatformDependent GetBundleData(BundleType type)
		{
			BundleDataPlatformDependent data = null;
			if (_data != null)
			{
				data = _data.GetBundleDataPD(type);
			}
			return data;
		}

		#endregion

		#region GENERAL

		/// <summary>
		/// Each call replaces the asset dictionary. The loop repeats manifest loading while the
		/// request reports an error, and PauseIfNoInternetConnection holds each retry until the
		/// network is back; a null request ends the coroutine without retrying.
		/// </summary>
		private static IEnumerator Initialize()
		{
			AssetBundleManager.SetSourceAssetBundleURL("http://bundles.example/abt/");
			_loadedAssets = new Dictionary<string, Object>();

			AssetBundleLoadManifestOperation request = null;
			do
			{
				request = AssetBundleManager.Initialize();
				if (request == null)
				{
					yield break;
				}

				yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(request);
				yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(PauseIfNoInternetConnection("Main manifest", request));
			} while (request != null && request.IsError());
		}

		/// <summary>
		/// Loads every asset of type T from the bundle but keeps only those whose names appear in
		/// objectsToLoad.
		/// </summary>
		private static IEnumerator LoadObjectsFromBundle<T>(BundleType bundleType, string[] objectsToLoad) where T : Object
		{
			var bundleData = GetBundleData(bundleType);

			if (bundleData != null)
			{
				AssetBundleLoadAssetOperation request = null;
				do
				{
					request = AssetBundleManager.LoadAssetAsync(bundleData, typeof(T));

					if (request == null)
					{
						yield break;
					}

					yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(request);
					yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(PauseIfNoInternetConnection(bundleData.BundleName, request));

				} while (request != null && request.IsError());

				// Reached only once the request is non-null and error-free, because of the retry
				// loop above.
				var loadedObjects = request.GetAllAssets();

				if (loadedObjects != null)
				{
					// Yields one frame per asset to spread the dictionary work over several
					// frames.
					for (int i = 0; i < loadedObjects.Length; i++)
					{
						var currentObject = loadedObjects[i];

						if (objectsToLoad.Contains(currentObject.name))
						{
							if (!_loadedAssets.ContainsKey(currentObject.name))
							{
								_loadedAssets.Add(currentObject.name, currentObject);
								++FinishedObjectsFromBundlesCount;
							}
							else
							{
								// A second asset with an already stored name is logged and
								// skipped, so the first one loaded keeps the name.
								UnityEngine.Debug.LogError("Prefab with name " + currentObject.name + "(bundle: " + bundleData.BundleName +
								               ") already loaded. Seems like you have 2 prefabs with same name");
								yield return null;
								continue;
							}
						}

						yield return null;
					}
				}

				// Runs before the unload and before leaving the in-process list, so LoadAllBundles
				// does not finish until after-load work is done.
				System.Func<BundleType, IEnumerator> afterLoadAction = null;
				if (_afterLoadingActions.TryGetValue(bundleType, out afterLoadAction))
				{
					yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(afterLoadAction.Invoke(bundleType));
				}

				// Removing the type is what lets the final wait in LoadAllBundles end.
				_inProcessBundles.Remove(bundleType);
				AssetBundleManager.UnloadAssetBundle(bundleData.BundleName);
			}
		}

		/// <summary>
		/// Each CheckCacheAndLoadToSequence call is awaited in order, so the size total is complete
		/// before the consent check below.
		/// </summary>
		public static IEnumerator LoadAllBundles()
		{
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(Initialize());
			// Counters are reset only after Initialize has finished.
			AllObjectsFromBundlesCount = 0;
			FinishedObjectsFromBundlesCount = 0;
			_inProcessBundles = new List<BundleType>();
			_loadingSequence = new List<IEnumerator>();


			//UPDATE BUNDLES
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture>(BundleType.aab_NGUIAtlases_General_1));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture>(BundleType.aab_NGUIAtlases_General_2));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture>(BundleType.aab_NGUIAtlases_General_3));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture>(BundleType.aab_NGUIAtlases_General_4));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture>(BundleType.aab_NGUIAtlases_General_5));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture>(BundleType.aac_NGUIAtlases_CommunityIcon));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture>(BundleType.aac_NGUIAtlases_Craft_1));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture>(BundleType.aac_NGUIAtlases_Customize));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture>(BundleType.aac_NGUIAtlases_Kitchen));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture>(BundleType.aac_NGUIAtlases_KitchenDish));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture>(BundleType.aac_NGUIAtlases_KitchenIngridients));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture>(BundleType.aac_NGUIAtlases_Quests));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture>(BundleType.aac_NGUIAtlases_Resources_1));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture>(BundleType.aac_NGUIAtlases_Resources_2));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture>(BundleType.aac_NGUIAtlases_ShopItems_1));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture>(BundleType.aac_NGUIAtlases_ShopItems_2));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture>(BundleType.aac_NGUIAtlases_Production_1));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture>(BundleType.aac_NGUIAtlases_Offer_1));

			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<GameObject>(BundleType.Entity_Plants));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<GameObject>(BundleType.Entity_Manufactures));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<GameObject>(BundleType.Entity_Decorations));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<GameObject>(BundleType.Entity_Beds));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<GameObject>(BundleType.Entity_Garbage));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<GameObject>(BundleType.Entity_Characters));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<GameObject>(BundleType.Entity_Plantations));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<GameObject>(BundleType.Entity_TeaHouses));

			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture2D>(BundleType.Interface_ComingSoonBackground));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Texture2D>(BundleType.Interface_OfferBackground));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<Object>(BundleType.Miscellaneous));
			yield return MonoSingleton<Toolbox>.Instance.StartCoroutine(CheckCacheAndLoadToSequence<GameObject>(BundleType.TutorialPopups));
			
			yield return null;

			// Asks for consent only when at least one bundle needs downloading; fully cached
			// bundles load at once.
			if (_sizeOfRequestedBundles > 0L)
			{
				SystemInformationController.DownloadWarning();
				var wait = new WaitForSeconds(1f);
				while (!IsUserAgreedToDownloadBundles)
				{
					yield return wait;
				}
			}
			
			// Starts queued loaders without waiting for them, so they run at the same time. A
			// frame is yielded whenever starting coroutines has used LoadingTimeBetweenYields
			// milliseconds; with a limit of 10 and about 4 ms per start, the frame is yielded
			// after the third start.
			var timeObserver = Stopwatch.StartNew();
			for (int i = 0; i < _loadingSequence.Count; i++)
			{
				MonoSingleton<Toolbox>.Instance.StartCoroutine(_loadingSequence[i]);
				if (timeObserver.ElapsedMilliseconds >= MonoSingleton<Toolbox>.Instance.LoadingTimeBetweenYields)
				{
					timeObserver.Stop();
					yield return null;
					timeObserver.Reset();
					timeObserver.Start();
				}
			}

			// Waits for every started loader to remove its bundle type.
			while (_inProcessBundles.Count > 0)
			{
				yield return null;
			}
		}

		/// <summary>
		/// Measures the download cost of one bundle and queues its loader; the queued enumerator
		/// does not run until LoadAllBundles starts it.
		/// </summary>
		private static IEnumerator CheckCacheAndLoadToSequence<T>(BundleType bundleType) where T : Object
		{
			var bundlePIData = _data.GetBundleDataPI(bundleType);
			var bundlePDData = _data.GetBundleDataPD(bundleType);

			// Without a manifest no hash is known, so the size check is skipped and the bundle is
			// queued anyway.
			if (AssetBundleManager.AssetBundleManifestObject != null)
			{
				var bundleHashFromManifest = AssetBundleManager.AssetBundleManifestObject.GetAssetBundleHash(bundlePIData.Name);
				// A bundle is counted as a download only when the version matching the manifest
				// hash is not already cached for its link.
				if (!Caching.IsVersionCached(bundlePDData.Link, bundleHashFromManifest))
				{
					// A HEAD request fetches only the headers, so the size is known without
					// downloading the bundle.
					var headRequest = UnityEngine.Networking.UnityWebRequest.Head(_data.GetBundleDataPD(bundleType).Link);
					yield return headRequest.SendWebRequest();

					var headerKey = "Content-Length";
					var hKey = headRequest.GetResponseHeader(headerKey);
					headRequest.Dispose();
					// A missing Content-Length adds nothing to the total and only logs a message.
					if (!string.IsNullOrEmpty(hKey))
					{
						_sizeOfRequestedBundles += System.Convert.ToInt64(hKey);
					}
					else
					{
						SystemInformationController.Debug(bundlePIData.Name + " has no size data!", false);
					}
				}
			}

			// The loader is queued whether or not the bundle is cached.
			AllObjectsFromBundlesCount += bundlePIData.Prefabs.Length;
			_inProcessBundles.Add(bundleType);
			_loadingSequence.Add(LoadObjectsFromBundle<T>(bundleType, bundlePIData.Prefabs));
		}

		/// <summary>
		/// Does nothing when the request succeeded. On failure it logs, then either waits in steps
		/// of _retryLoadBundleTime until the network is reachable or, when online, reports a
		/// broken-bundle error and returns at once, so the caller's loop retries immediately.
		/// </summary>
		private static IEnumerator PauseIfNoInternetConnection(string bundleName, AssetBundleLoadOperation request)
		{
			if (request != null && request.IsError())
			{
				UnityEngine.Debug.LogError("Asset bundle loading failed! Repeat loading " + bundleName);
				if (Application.internetReachability == NetworkReachability.NotReachable)
				{
					SystemInformationController.NoInternet(true);
					do
					{
						yield return new WaitForSeconds(_retryLoadBundleTime);
					} while (Application.internetReachability == NetworkReachability.NotReachable);
					SystemInformationController.NoInternet(false);
				}
				else
				{
					SystemInformationController.Error(Message.MessageModule.SYSTEM_INTERNAL, SystemInformationController.CommonErrors.ASSET_BUNDLE_BROCKEN);
				}
			}
		}

		#endregion

		#region After Load Actions

		/// <summary>
		/// For each listed texture name found among the loaded assets, assigns the texture to the
		/// sprite material of the first atlas entry with the same TextureName and adds that atlas
		/// to AllNGUIAtlases; names not loaded are skipped.
		/// </summary>
		private static IEnumerator LoadNGUIAtlases(BundleType bundleType)
		{
			var atlasesData = _data.GetBundleDataPI(bundleType);
			if (atlasesData != null)
			{
				for (int i = 0; i < atlasesData.Prefabs.Length; i++)
				{
					var atlasFilled = false;
					var currentAtlasTexture = GetAsset<Texture>(atlasesData.Prefabs[i]);
					if (currentAtlasTexture != null)
					{
						// The atlasFilled flag stops the search after the first match, so one
						// texture fills at most one atlas entry.
						for (var aI = 0; aI < MonoSingleton<Toolbox>.Instance.BundlesNGUIAtlases.Count && !atlasFilled; aI++)
						{
							var atlas = MonoSingleton<Toolbox>.Instance.BundlesNGUIAtlases[aI];
							if (atlas.TextureName == currentAtlasTexture.name)
							{
								atlas.Atlas.spriteMaterial.mainTexture = currentAtlasTexture;
								MonoSingleton<Toolbox>.Instance.AllNGUIAtlases.Add(atlas.Atlas);
								atlasFilled = true;
							}
						}
					}
					// Yields a frame per listed texture, whether or not it was found.
					yield return null;
				}
			}

			yield return null;
		}

		#endregion
	}
}
