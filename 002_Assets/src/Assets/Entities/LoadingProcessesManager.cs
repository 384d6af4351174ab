/*
 * Runs asset-bundle loading as a tracked LoadingProcess. When that process finishes, it loads the
 * default scene and removes itself from the active list. On first launch, the coroutine also
 * starts an intro. The intro's callback re-shows the active loader only if the bundles process is
 * still unfinished, then destroys the intro. The coroutine waits for both the bundle load and the
 * intro before invoking the caller's callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace Assets.Entities {

    public class LoadingProcessesManager {

        List<LoadingProcess> _activeLoadingProcesses;

        public LoadingProcessesManager() {
            _activeLoadingProcesses = new List<LoadingProcess>();
        }

        public void MakeLoadBundles(Action callback = null) {
            var loadingBundlesProcess = new LoadingProcess(LoadBundlesCoroutine(callback), LoadingProcess.TypeOfProcess.BundlesLoading);
            loadingBundlesProcess.Finished += LoadScene;
            // Handlers run in subscription order, so LoadScene starts before the removal. After
            // the removal, the intro callback's Find no longer sees this process.
            loadingBundlesProcess.Finished += () => _activeLoadingProcesses.Remove(loadingBundlesProcess);
            _activeLoadingProcesses.Add(loadingBundlesProcess);
        }

        IEnumerator LoadBundlesCoroutine(Action callback = null) {
            GameIntroController introController = null;

            if (PlayerPrefsData.IsFirstLaunch) {
                introController = new GameIntroController();
                introController.SetCallback(() => {
                    var loadingProcess = _activeLoadingProcesses.Find(x => x.Type == LoadingProcess.TypeOfProcess.BundlesLoading);
                    if (loadingProcess != null && !loadingProcess.IsFinished) {
                        Toolbox.Instance.StartCoroutine(Toolbox.Instance.LoadersManager.ActiveLoader.Show());
                    }
                    introController.Destroy();
                });
                introController.Instantiate();
            }

            yield return Toolbox.Instance.StartCoroutine(Toolbox.Instance.LoadersManager.ShowLoader(LoadersManager.LoaderType.Bundles, !PlayerPrefsData.IsFirstLaunch, false));
            yield return Toolbox.Instance.StartCoroutine(AssetBundleLoader.LoadAllBundles());

            // introController stays null when it is not the first launch, so this loop is skipped.
            while(introController != null && !introController.IsFinished) { yield return null; }

            if (callback != null) callback();
        }

        void LoadScene() { Toolbox.Instance.LoadScene(LoadersManager.LoaderType.Default); }
    }
}
