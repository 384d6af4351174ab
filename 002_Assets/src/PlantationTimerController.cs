/*
 * Shows a progress bar over a plantation while it grows or restores, and lets the clock button
 * open the ripening toolbar through the parent. Instantiate starts UpdateProgressTimer, which sets
 * the bar and re-registers itself with the TimerDispatcher after removing its previous listener,
 * so only one refresh listener is active at a time. When neither process is running, the timer
 * destroys this toolbar and stops rescheduling.
 */
using Assets.Common;
using Assets.Arch.Mvc;
using UnityEngine;
using Assets.Arch.Interop.Timers;
using Vector3 = UnityEngine.Vector3;

public class PlantationTimerController : NotVanishingToolbarController
{
    private NVTOldTimerView _timerWidgets;
    private Assets.Entities.WindowToControllerPivotPoint _windowPivotScript;

    private TimerListener _progressBarTimer;

    public PlantationTimerController(Assets.Entities.PlantationItem item, Controller parent)
        : base(item, parent)
    {
        Prefab = Resources.Load<GameObject>(PrefabForTimerName);
    }

    public override Vector3 GetPivotPosition()
    {
        if (_windowPivotScript == null)
        {
            return GameObject.transform.position;
        }
        return _windowPivotScript.PivotPoint.position;
    }

    public override void LinkEvents()
    {
        var currentParent = (Assets.Entities.PlantationController)Parent;
        // The handler is added only when the view has a clock button; the Block subscription is
        // made either way.
        if (_timerWidgets.ClockButton != null)
        {
            _timerWidgets.ClockButton.onClick.Add(new EventDelegate(() =>
            {
                Assets.Entities.MonoSingleton<Assets.Entities.Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
                currentParent.MoveToAndShowRipeningTimer();
            }));
        }
       
        var currentItem = (Assets.Entities.PlantationItem)Item;
        currentItem.Block += Block;

        base.LinkEvents();
    }

    public override void InstantiateController()
    {
        base.InstantiateController();
        var currentParent = (Assets.Entities.PlantationController)Parent;
        GameObject = NGUITools.AddChild(Assets.Entities.MonoSingleton<Assets.Entities.Toolbox>.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);
        _timerWidgets = GameObject.GetComponent<NVTOldTimerView>();
        // Not checked for null; GetPivotPosition falls back to this object's own position when it
        // is missing.
        _windowPivotScript = Parent.GameObject.GetComponent<Assets.Entities.WindowToControllerPivotPoint>();
        
        RecalculateNVTPosition();
    }

    public override bool Instantiate()
    {
        var ans = base.Instantiate();
        if (ans)
        {
            UpdateProgressTimer();
        }
        return ans;
    }

    private void UpdateProgressTimer()
    {
        if (GameObject != null)
        {
            var currentItem = (Assets.Entities.PlantationItem)Item;
            // Drops the previous listener before deciding whether to schedule a new one.
            if (_progressBarTimer != null)
            {
                Assets.Entities.MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_progressBarTimer);
            }
            if (currentItem.CurrentState == StructureState.RESTORING && currentItem.TimeToFinishRestoring != 0)
            {
                // The bar fills as the remaining time drops; e.g. 30 left of a 120 recovery time
                // gives 1 - 0.25 = 0.75.
                _timerWidgets.TimeProgress.value = 1 - (float)currentItem.TimeToFinishRestoring / (float)currentItem.PlantationType.RecoveryTime;
            }
            else if (currentItem.CurrentState == StructureState.PRODUCING && currentItem.TimeToFinishGrowing > 0)
            {
                // Same fill rule for growing, measured against the producing time.
                _timerWidgets.TimeProgress.value = 1 - (float)currentItem.TimeToFinishGrowing / (float)currentItem.PlantationType.ProducingGatherable.ProducingTime;
            }
            else
            {
                // With nothing left to track, the toolbar is destroyed and no new listener is
                // added.
                Destroy();
                return;
            }
            // Schedules the next refresh through the dispatcher and keeps the listener so that the
            // next call can remove it.
            _progressBarTimer = Assets.Entities.MonoSingleton<TimerDispatcher>.Instance.AddListner(1, UpdateProgressTimer);
        }
    }
}
