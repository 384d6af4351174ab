/*
 * Abstract toolbar that loads the "BasicBoostToolbar" prefab and shows a countdown, a progress
 * slider and a boost button whose cost follows the remaining time. Update reschedules itself every
 * second through TimerDispatcher, replacing the previous listener, until less than one second
 * remains. At that point it closes the parent's child toolbar instead. Subclasses supply the
 * remaining time, the full time, and whether an active confirmation should freeze the cost.
 */
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.NGUIUtils;
using UnityEngine;

#pragma warning disable 0168

namespace Assets.Entities
{
    public abstract class BasicBoostToolbarController : ToolbarController
    {
        #region Variables

        /// <summary>
        /// Handle to the pending one-second callback. Update and ClearToolbar remove it, so only
        /// the latest one stays registered.
        /// </summary>
        protected TimerListener _timerListener;

        #endregion

        #region Properties

        protected BasicBoostToolbarView _view { get { return _uniView as BasicBoostToolbarView; } }

        #endregion

        protected BasicBoostToolbarController(Item item, Controller parent) : base(item, parent)
        {
            #region Initializations

            Prefab = Resources.Load<GameObject>("BasicBoostToolbar");
            _openInterfaceSoundName = string.Empty;

            #endregion
        }

        public override bool Instantiate()
        {
            bool instantiate = base.Instantiate();
            if (instantiate)
            {
                SetPositionUsingPivotScripts();

                LinkEvents();
            }

            return instantiate;
        }

        protected void Fill(string titleKey)
        {
            _view.TitleLocalization.SetKey(titleKey);
            // Each fill starts with the button's confirmation state turned off.
            _view.Button.IsConfirmationActive = false;
        }

        public override void Update()
        {
            base.Update();

            int timeToFinish = GetTimeToFinish();
            string time = TimeUtils.FormatTime(timeToFinish);
            _view.TimerLabel.text = time;

            // Progress is the elapsed fraction. For example, a full time of 100 with 25 remaining
            // gives 1 - 0.25 = 0.75.
            _view.ProgressTimerSlider.value = 1 - (float)timeToFinish / GetFullTime();

            // The old listener is removed before any new one is added, so repeated Update calls do
            // not stack callbacks.
            MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_timerListener);
            if (timeToFinish >= 1)
            {
                bool needToCheckConfirmation = GetNeedToCheckConfirmationInUpdate();
                // The cost is recalculated unless the subclass asks for the check and the button's
                // confirmation is active; in that case the shown cost stays unchanged.
                if ((needToCheckConfirmation && !_view.Button.IsConfirmationActive) || !needToCheckConfirmation)
                {
                    // The boost costs 0 during a tutorial stage. Otherwise the cost is calculated
                    // from the remaining seconds.
                    int boostCost = !MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow ? MonoSingleton<Toolbox>.Instance.AdminData.GameConstant.CalculateBoostCost(timeToFinish) : 0;
                    _view.Button.Cost = boostCost;
                }

                _timerListener = MonoSingleton<TimerDispatcher>.Instance.AddListner(1d, Update);
            }
            else
            {
                // When less than one second remains, no new listener is scheduled and the parent's
                // child toolbar is closed.
                MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseChildToolbar(Parent);
            }
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();

            #region Actions

            _view.Button.onClick.Clear();

            #endregion
        }

        protected override void ClearToolbar()
        {
            base.ClearToolbar();

            // Clearing the toolbar also removes the pending per-second Update callback.
            MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_timerListener);
        }

        #region Abstracts

        protected abstract int GetTimeToFinish();
        protected abstract int GetFullTime();
        protected abstract bool GetNeedToCheckConfirmationInUpdate();

        #endregion
    }
}

#pragma warning restore 0168
