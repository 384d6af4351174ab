/*
 * Shows a restore progress bar above a restoring library and removes itself when the time is up.
 * InstantiateController creates the view under the shared NVT parent and looks up the pivot
 * script. Instantiate then links events and starts UpdateProgressTimer, which reschedules itself
 * every 1.0 timer unit while TimeToFinishRestore stays above zero. Pressing the clock button
 * forwards to the parent LibraryController's Interact.
 */
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Entities;
using UnityEngine;

/// <summary>
/// Конкретный контроллер Таймера для библиотек.
/// </summary>
public class LibraryTimerNVTController : NotVanishingToolbarController
{
    private NVTOldTimerView _timerWidgets;

    private WindowToControllerPivotPoint _windowPivotScript;
    private TimerListener _progressBarTimer;

    public LibraryTimerNVTController(LibraryItem item, Controller parent) : base(item, parent)
    {
        Prefab = Resources.Load<GameObject>(PrefabForTimerName);
    }

    /// <summary>
    /// Тень будет позиционироваться относительно этой позиции.
    /// </summary>
    public override Vector3 GetPivotPosition()
    {
        // Falls back to the NVT's own position when the parent has no pivot script.
        if (_windowPivotScript == null)
        {
            return GameObject.transform.position;
        }

        return _windowPivotScript.PivotPoint.position;
    }

    public override void LinkEvents()
    {
        var library = Parent as LibraryController;

        if (_timerWidgets.ClockButton != null)
        {
            _timerWidgets.ClockButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                library.Interact();
            }));
        }
        var item = (LibraryItem)Item;
        item.Block += Block;

        base.LinkEvents();
    }

    public override void InstantiateController()
    {
        var libraryItem = (LibraryItem)Item;
        base.InstantiateController();
        var library = Parent as LibraryController;

        GameObject = NGUITools.AddChild(Toolbox.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);
        _timerWidgets = GameObject.GetComponent<NVTOldTimerView>();
        _windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint>();
        RecalculateNVTPosition();
    }

    public override bool Instantiate()
    {
        bool result = base.Instantiate();
        if (result)
        {
            // Called only after the view exists, because LinkEvents reads _timerWidgets created in
            // InstantiateController.
            LinkEvents();

            UpdateProgressTimer();
        }
        return result;
    }

    private void UpdateProgressTimer()
    {
        if (GameObject != null)
        {
            LibraryItem library = Item as LibraryItem;

            if (_progressBarTimer != null)
            {
                // The previous listener is removed before a new one is added, so only one tick is
                // pending.
                TimerDispatcher.Instance.RemoveListener(_progressBarTimer);
            }
            // Zero, or -1 when not restoring, both end the timer view.
            bool isTimerWorking = library.TimeToFinishRestore > 0;
            if (isTimerWorking)
            {
                // Fraction elapsed: with TimeForRestore 100 and 25 left, the bar shows 1 - 25/100
                // = 0.75.
                _timerWidgets.TimeProgress.value = 1 - (float) library.TimeToFinishRestore/(float) library.LibraryRoomType.TimeForRestore;
                _progressBarTimer = TimerDispatcher.Instance.AddListner(1.0f, UpdateProgressTimer);
            }
            else
            {
                Destroy();
            }
        }
    }
}
