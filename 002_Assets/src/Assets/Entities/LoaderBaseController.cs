/*
 * Base for loader screens. It owns the root GameObject and clamps progress into 0..1, notifying
 * subclasses on every set. It also moves the camera to its start position on show and on hide when
 * content is loaded. Hide invokes the callback after the camera step, and Destroy removes the root
 * object.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Entities
{
    public abstract class LoaderBaseController
    {
        private const float _timeForShowLoaderZoom = 3f;

        public GameObject GameObject;

        private float _progress;

        public float Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                // Clamping happens before ProgressChanged runs, so 1.3 becomes 1 and -0.2 becomes
                // 0. The hook fires even when the stored value does not change.
                _progress = _progress > 1 ? 1 : _progress;
                _progress = _progress < 0 ? 0 : _progress;
                ProgressChanged();
            }
        }

        protected abstract void ProgressChanged();

        public virtual IEnumerator Show()
        {
            if (MonoSingleton<Toolbox>.Instance.ContentIsLoaded)
            {
                MonoSingleton<Toolbox>.Instance.MoveCameraToStartPosition(true, false);
            }

            yield return null;
        }

        public virtual void Hide(System.Action callback)
        {
            // The hide-time camera move is also skipped while a tutorial stage is active.
            if (MonoSingleton<Toolbox>.Instance.ContentIsLoaded &&
                !MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow)
            {
                MonoSingleton<Toolbox>.Instance.MoveCameraToStartPosition(true, true);
            }
            if (callback != null)
                callback();
        }

        public virtual void Destroy()
        {
            if (GameObject != null)
                Object.Destroy(GameObject);
        }
    }
}
