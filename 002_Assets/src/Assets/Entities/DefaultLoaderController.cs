/*
 * Default loading screen built on the interactive clouds loader. It puts the view into phrase mode
 * and starts random phrases. When the prefab has a progress view with an animated pivot, it also
 * places an animated progress bar under that pivot with a matching depth. Each progress change is
 * written to the progress text, and Destroy removes the bar before the base cleanup runs.
 */
namespace Assets.Entities
{
    using UnityEngine;

    public class DefaultLoaderController : LoaderWithInteractiveCloudsController
    {
        private LoaderProgressView _progressView;

        private LoaderAnimatedProgressBarController _animatedLoaderController;

        public DefaultLoaderController()
        {
            if (_view != null)
            {
                _view.SetView(DefaultLoaderView.Mode.WithPhrases);
                _view.StartRandomPhrases();
            }

            InstantiateProgressBarAnimation();
        }

        protected override void ProgressChanged()
        {
            if (_progressView != null)
            {
                int progress = Mathf.RoundToInt(this.Progress * 100);
                // Non-zero values are padded to two digits, so a progress of 0.05 shows as 05,
                // zero shows as 0 and 1.0 shows as 100.
                _progressView.ProgressText.text = progress != 0 ? progress.ToString("D2") : progress.ToString();
            }
        }

        protected void InstantiateProgressBarAnimation()
        {
            _progressView = GameObject.GetComponent<LoaderProgressView>();

            // All three conditions are checked before creating the bar, so a prefab without a
            // progress view or pivot simply gets no animated bar.
            if (_animatedLoaderController == null && _progressView != null && _progressView.AnimatedLoaderPivot != null)
            {
                _animatedLoaderController = new LoaderAnimatedProgressBarController(_progressView.AnimatedLoaderPivot.gameObject);
                _animatedLoaderController.Instantiate();
                if (_progressView.AnimatedLoaderPivot != null)
                    _animatedLoaderController.AddDepth(_progressView.AnimatedLoaderPivot.depth);
            }
        }

        public override void Destroy()
        {
            if (_animatedLoaderController != null)
                _animatedLoaderController.Destroy();

            base.Destroy();
        }
    }
}
