/*
 * Round countdown widget that fills a progress sprite as a timed action nears completion.
 * Subclasses supply the full duration, the time left and the requirement icon. Instantiate builds
 * the view under the shared NVT parent and then calls Update. Update redraws the widget and, while
 * time remains, schedules itself again one second later through TimerDispatcher. At most one
 * pending timer is held at a time, and Destroy cancels it.
 */
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
    public abstract class NVTRoundTimerController : NotVanishingToolbarController
    {
        protected NVTRoundTimerView _view;
        private TimerListener _updateTimer;
        private WindowToControllerPivotPoint _windowPivotScript;

        protected abstract int GetTimeToFinish();
        protected abstract int GetFullTime();
        protected abstract string GetRequirementIcon();

        public NVTRoundTimerController(Item item, Controller parent) : base(item, parent) { }


        public override Vector3 GetPivotPosition()
        {
            // The parent's pivot component is looked up on the first call and cached for later
            // repositioning.
            if (_windowPivotScript == null)
            {
                _windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint>();
            }
            return _windowPivotScript.PivotPoint.position;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();
            GameObject = NGUITools.AddChild(Toolbox.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);
            _view = GameObject.GetComponent<NVTRoundTimerView>();
            _view.RequirementIcon.SetSprite(GetRequirementIcon());
            RecalculateNVTPosition(null);
        }

        public override bool Instantiate()
        {
            bool rez = base.Instantiate();
            if (rez)
            {
                Update();
            }
            return rez;
        }

        public override void Update()
        {
            base.Update();
            if (_view != null)
            {
                // Any pending tick is cancelled first, so repeated or outside calls never leave
                // two timers registered.
                if (_updateTimer != null)
                {
                    TimerDispatcher.Instance.RemoveListener(_updateTimer);
                    _updateTimer = null;
                }
                int fullTime = GetFullTime();
                int timeToFinish = GetTimeToFinish();
                bool isReady = timeToFinish <= 0;
                _view.ProgressSprite.color = isReady ? UnityColorExt.ReadyActionColor : UnityColorExt.InProcessActionColor;
                // Fill is the share of time already elapsed: with a full time of 60 and 15 left,
                // (60 - 15) / 60 = 0.75.
                _view.ProgressSprite.fillAmount = ((fullTime - timeToFinish) * 1f) / fullTime;
                _view.ReadyObject.SetActive(isReady);
                _view.InProcessObject.SetActive(!isReady);
                // Once the action is ready, no new timer is added, so redraws stop until something
                // calls Update again.
                if (!isReady)
                {
                    _updateTimer = TimerDispatcher.Instance.AddListner(1.0, Update);
                }
            }
        }

        public override void Destroy(Item item = null)
        {
            if(_updateTimer != null)
            {
                TimerDispatcher.Instance.RemoveListener(_updateTimer);
                _updateTimer = null;
            }
            base.Destroy(item);
        }
    }
}
