/*
 * Shows a progress bar over a stall while it is being restored, filling towards 1 as
 * TimeToFinishRestore counts down. UpdateProgressTimer reschedules itself through TimerDispatcher
 * to redraw the bar, and destroys the controller once no restore time remains. Destroy ignores
 * requests while restore time remains, so the bar stays until the restore ends. Clicking the clock
 * button calls the parent stall's MoveToAndInteract.
 */
using UnityEngine;
using Assets.Arch.Mvc;
using Assets.Arch.Interop.Timers;

namespace Assets.Entities
{
    public class StallTimerController : NotVanishingToolbarController
    {
        private NVTOldTimerView _timerWidgets;
        private WindowToControllerPivotPoint _windowPivotScript;
        /// <summary>
        /// Handle to the pending refresh. It is removed before a new one is added, so only one
        /// refresh is pending at a time.
        /// </summary>
        private TimerListener _progressBarTimer;

        public StallTimerController(StallItem item, Controller parent) :
            base(item, parent)
        {
            Prefab = Resources.Load<GameObject>(PrefabForTimerName);
        }

        public override UnityEngine.Vector3 GetPivotPosition()
        {
            if (_windowPivotScript == null)
            {
                return GameObject.transform.position;
            }
            return _windowPivotScript.PivotPoint.position;
        }

        public override void LinkEvents()
        {
            var parent = Parent as StallController;
            // The parent is cast once here and captured by the click lambda.
            if (_timerWidgets.ClockButton != null) _timerWidgets.ClockButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                parent.MoveToAndInteract();
            }));
            StallItem item = (StallItem)Item;
            item.BlockPlaceableController += Block;

            base.LinkEvents();
        }

        public override void InstantiateController()
        {
            StallItem item = Item as StallItem;
            base.InstantiateController();
            StallController parent = Parent as StallController;

            GameObject = Toolbox.Instance.UserInterfacesManagerController.ParentForNVT.AddChild(Prefab);
            _timerWidgets = GameObject.GetComponent<NVTOldTimerView>();

            // May be null, in which case GetPivotPosition falls back to the timer's own position.
            _windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint>();
            RecalculateNVTPosition();
        }

        public override bool Instantiate()
        {
            bool result = base.Instantiate();

            if (result)
            {
                LinkEvents();

                UpdateProgressTimer();
            }

            return result;
        }

        private void UpdateProgressTimer()
        {
            if (GameObject != null)
            {
                StallItem item = Item as StallItem;
                if (_progressBarTimer != null)
                {
                    TimerDispatcher.Instance.RemoveListener(_progressBarTimer);
                }

                bool timerIsOn = item.TimeToFinishRestore > 0;
                if (timerIsOn)
                {
                    // Example: with TimeForRestore 120 and 30 left, the bar shows 1 - 30/120 =
                    // 0.75.
                    _timerWidgets.TimeProgress.value = 1 - (float)item.TimeToFinishRestore / (float)item.StallType.TimeForRestore;

                    // Registers a call back into this method with an interval argument of 1, so
                    // the bar keeps redrawing until the restore time runs out.
                    _progressBarTimer = TimerDispatcher.Instance.AddListner(1, UpdateProgressTimer);
                }
                else
                {
                    // The restore has finished, so Destroy will now go through.
                    Destroy();
                }
            }
        }

        public override void Destroy(Item item = null)
        {
            StallItem stallItem = Item as StallItem;
            // Destroys only once restore time has run out; earlier calls do nothing, whatever item
            // is passed.
            if (stallItem.TimeToFinishRestore <= 0)
            {
                base.Destroy(item);
            }
        }
    }
}
