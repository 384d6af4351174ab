/*
 * Shows a progress bar over a tea house while it is being restored and keeps it up until the
 * restore ends. UpdateProgressTimer refreshes the bar and re-registers itself with the timer
 * dispatcher on each tick. Once TimeToFinishRestore reaches zero, it destroys the toolbar. The
 * Destroy override ignores calls while restoring is still under way.
 */
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Entities;
using UnityEngine;

public class TeaHouseTimerController : NotVanishingToolbarController
{
    private NVTOldTimerView _timerWidgets;
    private WindowToControllerPivotPoint _windowPivotScript;
    private TimerListener _progressBarTimer;

    public TeaHouseTimerController (TeaHouseItem item, Assets.Arch.Mvc.Controller parent) : base(item, parent)
    {
        Prefab = Resources.Load<GameObject>(PrefabForTimerName);
    }

    /// <summary>
    /// Uses the parent's pivot point component when present, else the toolbar's own position.
    /// </summary>
    public override Vector3 GetPivotPosition()
    {
        if (_windowPivotScript == null)
            return GameObject.transform.position;
        else
            return _windowPivotScript.PivotPoint.position;
    }

    public override void LinkEvents()
    {
        TeaHouseController parent = Parent as TeaHouseController;

        if (_timerWidgets.ClockButton != null)
        {
            _timerWidgets.ClockButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                // Clicking the clock forwards to the tea house controller's Interact with no
                // argument.
                parent.Interact(null);
            }));
        }

        var teaHouse = (TeaHouseItem) Item;
        teaHouse.BlockPlaceableController += Block;
        
        base.LinkEvents();
    }

    public override void InstantiateController()
    {
        var teaHouse = (TeaHouseItem) Item;
        base.InstantiateController();
        var teaHouseParent = Parent as TeaHouseController;
        GameObject = Toolbox.Instance.UserInterfacesManagerController.ParentForNVT.AddChild(Prefab);
        _timerWidgets = GameObject.GetComponent<NVTOldTimerView>();
        _windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint>();
        RecalculateNVTPosition();
    }

    public override bool Instantiate()
    {
        bool result = base.Instantiate();
        if (result)
        {
            // Events are linked here, only after a successful base Instantiate.
            LinkEvents();
            UpdateProgressTimer();
        }

        return result;
    }

    private void UpdateProgressTimer()
    {
        if (GameObject != null)
        {
            var teaHouse = Item as TeaHouseItem;
            // The previous listener is removed before a new one is added, so only one stays
            // registered.
            if (_progressBarTimer != null)
                MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_progressBarTimer);

            bool isRestoringNow = teaHouse.TimeToFinishRestore > 0;
            if (isRestoringNow)
            {
                // Fraction done; e.g. RestoreTime 60 with 15 left gives 1 - 15/60 = 0.75.
                _timerWidgets.TimeProgress.value =
                    1f - (float)teaHouse.TimeToFinishRestore / teaHouse.TeaHouseType.RestoreTime;
                _progressBarTimer = MonoSingleton<TimerDispatcher>.Instance.AddListner(1, UpdateProgressTimer);
            }
            else
            {
                Destroy();
            }
        }
    }

    public override void Destroy(Assets.Arch.Mvc.Item item = null)
    {
        var teaHouse = Item as TeaHouseItem;

        // Destroy requests while the restore still has time left are ignored.
        if (teaHouse.TimeToFinishRestore <= 0)
            base.Destroy(item);
    }
}
