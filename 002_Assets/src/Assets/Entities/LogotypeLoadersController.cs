/*
 * Shows the logotype intro panel, pauses music while it plays and tears itself down when its
 * animation ends. SetCallback must be called before Instantiate, because Instantiate hands the
 * stored callback to the view's animation. That callback destroys this controller, which unpauses
 * music, and then runs the caller's action.
 */
using System;
using Assets.Arch.Mvc;
using DG.Tweening;

namespace Assets.Entities
{
    public class LogotypeLoadersController : Controller
    {
        private LogotypesLoadersView _view;
        private TweenCallback _callback;

        public LogotypeLoadersController() : base(null, null)
        {
            Prefab = UnityEngine.Resources.Load<UnityEngine.GameObject>("LogotypesLoadersPanel");
        }

        public override bool Instantiate()
        {
            bool success = base.Instantiate();

            if (success)
            {
                InstantiateController();
                // _callback is null here unless SetCallback ran first.
                PlayAnimation(_callback);
                Toolbox.Instance.MusicManager.Pause(true);
            }

            return success;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();
            GameObject = NGUITools.AddChild(Toolbox.Instance.UIRoot.gameObject, Prefab);
            _view = GameObject.GetComponent<LogotypesLoadersView>();
        }

        public void SetCallback(System.Action callback)
        {
           // Destroy runs before the caller's action, so the panel is already gone when that
           // action executes.
           _callback = () =>
            {
                Destroy();
                if (callback != null)
                    callback();
            };
        }

        private void PlayAnimation(TweenCallback callback)
        {
            if (_view != null)
            {
                _view.PlayAnimation(callback);
            }
        }

        public override void Destroy(Item item = null)
        {
            Toolbox.Instance.MusicManager.Pause(false);
            if (GameObject != null)
            {
                NGUITools.Destroy(GameObject);
            }
            base.Destroy(item);
        }
    }
}
