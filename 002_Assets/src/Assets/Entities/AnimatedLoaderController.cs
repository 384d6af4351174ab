/*
 * Builds a loading screen from the AnimatedBushesLoaderScreen prefab and shows, as its background,
 * a render texture driven by a BushesLoaderRenderToTexture, with an animated progress bar placed
 * under the view's pivot. Show binds the render texture and then waits for as long as the start
 * animation reports. Hide runs the base camera logic, starts the finish animation and schedules
 * Destroy through the timer dispatcher for after that animation's returned length. Destroy removes
 * the progress bar, the renderer and any running screenshot coroutine before the base removes the
 * root object.
 */
using System.Collections;
using Assets.Arch.Interop.Timers;

namespace Assets.Entities
{
    using UnityEngine;

    public class AnimatedLoaderController : LoaderBaseController
    {
        private LoaderProgressView _progressView;
        private LoaderAnimatedProgressBarController _animatedLoaderController;

        private BushesLoaderRenderToTexture _rendererObject;
        private LoaderAnimatedView _view;

        private Coroutine _screenshotCoroutine;

        public AnimatedLoaderController()
        {
            // Adding the instance under the UI root and then clearing its parent on the next line
            // leaves it at the scene root.
            GameObject = NGUITools.AddChild(MonoSingleton<Toolbox>.Instance.UIRoot.gameObject,
                Resources.Load<GameObject>("AnimatedBushesLoaderScreen"));
            GameObject.transform.parent = null;
            _view = GameObject.GetComponent<LoaderAnimatedView>();

            _rendererObject = new BushesLoaderRenderToTexture();

            InstantiateProgressBarAnimation();
        }

        public override IEnumerator Show()
        {
            _view.BackgroundTexture.mainTexture = _rendererObject.RenderTexture;
            float timeToShowAnimation = _rendererObject.AnimateStart();
            
            // The coroutine yields for exactly the duration AnimateStart returned, so a caller
            // waiting on Show resumes once the start animation has had that time.
            yield return new WaitForSeconds(timeToShowAnimation);
        }

        protected override void ProgressChanged()
        {
        }

        protected void InstantiateProgressBarAnimation()
        {
            _progressView = GameObject.GetComponent<LoaderProgressView>();

            if (_animatedLoaderController == null)
            {
                _animatedLoaderController =
                    new LoaderAnimatedProgressBarController(_progressView.AnimatedLoaderPivot.gameObject);
                _animatedLoaderController.Instantiate();
                if (_progressView.AnimatedLoaderPivot != null)
                    _animatedLoaderController.AddDepth(_progressView.AnimatedLoaderPivot.depth);
            }
        }

        public override void Hide(System.Action callback)
        {
            base.Hide(callback);
            _view.FarmScreenshotTexture = null;
            
            float timeToHideAnimation = _rendererObject.AnimateFinish();
            // Destroy is deferred by the finish animation's length, so the screen and its render
            // texture stay alive while the hide animation plays.
            MonoSingleton<TimerDispatcher>.Instance.AddListner(timeToHideAnimation, Destroy);
            if (callback != null)
                callback();
        }

        public override void Destroy()
        {
            if (_animatedLoaderController != null)
                _animatedLoaderController.Destroy();

            _view.BackgroundTexture = null;

            if (_rendererObject != null)
                _rendererObject.Destroy();

            if (_screenshotCoroutine != null)
                MonoSingleton<Toolbox>.Instance.StopCoroutine(_screenshotCoroutine);

            base.Destroy();
        }
    }
}
