/*
 * Not-vanishing toolbar that shows a ceremony item's restore progress. It loads a timer prefab,
 * adds it under the NVT parent, and recomputes the progress bar every second from the remaining
 * restore time. When no restore time remains, it destroys itself, and Destroy does nothing while
 * time remains. The clock button plays a click and calls MoveToAndInteract on the parent ceremony
 * controller. The item's BlockPlaceableController event is hooked to Block.
 */
using Assets.Entities;
using Assets.Arch.Mvc;
using Assets.Arch.Interop.Timers;

public class CeremonyTimerController : NotVanishingToolbarController
{
    NVTOldTimerView _timerWidgets;
    WindowToControllerPivotPoint _windowPivotScript;
    TimerListener _progressBarTimer;

    public CeremonyTimerController(CeremonyItem item, Controller parent) : base(item, parent) 
    {
        Prefab = UnityEngine.Resources.Load<UnityEngine.GameObject>(PrefabForTimerName);
    }

    public override UnityEngine.Vector3 GetPivotPosition()
    {
        // Falls back to this toolbar's own position when the parent object has no
        // WindowToControllerPivotPoint.
        if (_windowPivotScript == null)
        {
            return GameObject.transform.position;
        }

        return _windowPivotScript.PivotPoint.position;
    }

    public override void LinkEvents()
    {
        CeremonyController parent = Parent as CeremonyController;

        if (_timerWidgets.ClockButton != null)
        {
            _timerWidgets.ClockButton.onClick.Add(new EventDelegate((() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");

                parent.MoveToAndInteract();
            })));
        }

        CeremonyItem item = (CeremonyItem)Item;
        item.BlockPlaceableController += Block;

        base.LinkEvents();
    }

    public override void InstantiateController()
    {
        base.InstantiateController();

        GameObject = NGUITools.AddChild(Toolbox.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);
        _timerWidgets = GameObject.GetComponent<NVTOldTimerView>();

        _windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint>();

        RecalculateNVTPosition();
    }

    public override bool Instantiate()
    {
        var res = base.Instantiate();
        if (res)
        {
            LinkEvents();

            UpdateProgressTimer();
        }
        return res;
    }

    void UpdateProgressTimer()
    {
        if (GameObject != null)
        {
            CeremonyItem item = Item as CeremonyItem;

            // Removes the previous one-second listener before adding a new one, so repeated ticks
            // never stack timers.
            if (_progressBarTimer != null)
            {
                MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_progressBarTimer);
            }

            var isRestoring = item.TimeToFinishRestore > 0;

            if (isRestoring)
            {
                // Example: RestoreTime 100 with 25 left gives 1 - 25/100 = 0.75.
                _timerWidgets.TimeProgress.value = 1f - ((float)item.TimeToFinishRestore / (float)item.CeremonyType.RestoreTime);
                _progressBarTimer = MonoSingleton<TimerDispatcher>.Instance.AddListner(1, UpdateProgressTimer);
            }
            else
            {
                Destroy();
            }
        }
    }

    public override void Destroy(Item item = null)
    {
        CeremonyItem bankItem = Item as CeremonyItem;

        // Destroy is skipped while restore time remains, so the toolbar stays until the countdown
        // reaches zero.
        if (bankItem.TimeToFinishRestore <= 0)
        {
            base.Destroy(item);
        }
    }
}
