/*
 * Shows asset bundle loading progress. The constructor switches the cloud loader view to its
 * progress bar mode and starts a one-second timer that reschedules itself. Each tick reads the
 * finished and total object counts from AssetBundleLoader, updates the bar and the localized
 * percent label, and registers the next tick. Destroy removes the pending timer.
 */
using Assets.Arch.Interop.Timers;
using UnityEngine;

namespace Assets.Entities
{
    public class BundleLoaderController : LoaderWithInteractiveCloudsController
    {
        private TimerListener _progressUpdateTimer;

        public BundleLoaderController()
        {
            if (_view != null)
            {
                _view.SetView(DefaultLoaderView.Mode.WithProgressBar);
            }

            UpdateProgress();
        }

        private void UpdateProgress()
        {
            Update();

            // The previous listener is removed before the new one is added, so only one update
            // timer is ever pending.
            if (_progressUpdateTimer != null)
            {
                MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_progressUpdateTimer);
            }

            _progressUpdateTimer = MonoSingleton<TimerDispatcher>.Instance.AddListner(1, UpdateProgress);
        }

        private void Update()
        {
            float finished = AssetBundleLoader.FinishedObjectsFromBundlesCount;
            float all = AssetBundleLoader.AllObjectsFromBundlesCount;

            // A zero total gives 0 instead of dividing by zero. For example, 3 of 7 finished sets
            // the bar to about 0.43, and the label rounds 42.86 up to 43%.
            _view.CommonProgressBar.value = all != 0 ? finished / all : 0;

            if (_view.CommonProgressBarLabel != null)
            {
                float progress = all != 0 ? Mathf.Ceil(finished / (1f * all) * 100) : 0;
                _view.CommonProgressBarLabel.text = string.Format(Localization.Get("Loader_loading_bundles"), progress + "%");
            }
        }

        protected override void ProgressChanged()
        {

        }

        public override void Destroy()
        {
            MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_progressUpdateTimer);
            base.Destroy();
        }
    }
}
