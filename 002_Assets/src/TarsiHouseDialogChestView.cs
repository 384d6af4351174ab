/*
 * Shows one house slot. Each Fill lazily spawns a chest view under ChestPivot, sorts the slot into
 * one of four states by OpeningTimeLeft, and toggles the tip, timer and play, open and boost
 * buttons to match. A chest ready to collect also starts a shake driven by the timer dispatcher.
 */
using UnityEngine;
using Assets.Common;
using Assets.Entities;
using Assets.Arch.Interop;
using Assets.Arch.Interop.Timers;

public class TarsiHouseDialogChestView : MonoBehaviour
{
    public TarsiChestDialogView Chest { get; private set; }

    [Header("General")]
    public GameObject ChestPivot;
    public GameObject Tip;

    public GameObject TimerObject;
    public UILabel TimerLabel;

    [Header("Buttons")]
    public ButtonWithConfirmationAndCost BoostButton;
    public UIButton PlayButton;
    public UIButton OpenButton;

    /// <summary>
    /// Chest is created on the first call and reused afterwards; the dialog controller relies on it
    /// existing after the first Fill.
    /// </summary>
    public void Fill(TarsiChestItem chestItem)
    {
        if (Chest == null)
        {
            var chestGo = Resources.Load<GameObject>("TarsiChestView");
            var chestViewGo = NGUITools.AddChild(ChestPivot, chestGo);
            Chest = chestViewGo.GetComponent<TarsiChestDialogView>();
        }


        CellState state;

        if (chestItem == null)
        {
            state = CellState.HaveNoChest;
        }
        else
        {
            // Negative time left means opening has not started, positive means opening is under
            // way, and exactly zero means ready; -1 shows the open button, 0 starts the shake.
            if (chestItem.OpeningTimeLeft < 0)
            {
                state = CellState.CanBeOpened;
            }
            else if (chestItem.OpeningTimeLeft > 0)
            {
                state = CellState.OpeningNow;
            }
            else
            {
                state = CellState.ReadyToCollect;
            }
        }

        if (state != CellState.HaveNoChest)
        {
            Chest.Fill(chestItem.Type.SpriteBase, chestItem.Type.SpriteOpened, chestItem.Type.SpriteClosed);
        }

        Chest.gameObject.SetActive(state != CellState.HaveNoChest);
        Tip.SetActive(state == CellState.HaveNoChest);
        TimerObject.SetActive(state == CellState.OpeningNow);

        if (state != CellState.HaveNoChest)
        {
            // Closed look while opening or openable, opened look when ready; the second argument
            // is true only for a ready chest.
            Chest.SetState(state == CellState.OpeningNow || state == CellState.CanBeOpened
                               ? TarsiChestDialogView.State.ClosedHot
                               : TarsiChestDialogView.State.OpenedHot, state == CellState.ReadyToCollect);
            TimerLabel.text = TimeUtils.FormatTime(chestItem.OpeningTimeLeft, 2, true);
        }

        PlayButton.gameObject.SetActive(state == CellState.HaveNoChest);
        OpenButton.gameObject.SetActive(state == CellState.CanBeOpened);
        BoostButton.gameObject.SetActive(state == CellState.OpeningNow);

        if (state == CellState.OpeningNow)
        {
            // Recomputed on every Fill from the remaining time, using the same formula
            // BoostOpenChest charges.
            BoostButton.Cost = MonoSingleton<Toolbox>.Instance.AdminData.GameConstant.CalculateBoostCost(chestItem.OpeningTimeLeft);
        }

        if (state == CellState.ReadyToCollect)
        {
            StartShakeTimer();
        }
    }

    private enum CellState
    {
        HaveNoChest,
        CanBeOpened,
        OpeningNow,
        ReadyToCollect
    }

    #region BonusReady

    /// <summary>
    /// Null when no shake is pending, which stops a second loop from starting.
    /// </summary>
    private TimerListener _shakeReadyTimer = null;

    /// <summary>
    /// Shakes the chest and schedules a call after an interval of 3. Inside that callback the field
    /// is still set, so the nested call returns at once and the field is then cleared; the next
    /// shake starts when Fill runs again for a ready chest.
    /// </summary>
    private void StartShakeTimer()
    {
        if (_shakeReadyTimer == null)
        {
            if (Chest != null)
            {
                Chest.SetState(TarsiChestDialogView.State.ClosedColledDown, true);
                Chest.PlayShakeAnimation(null);
            }

            _shakeReadyTimer = MonoSingleton<TimerDispatcher>.Instance.AddListner(3, () =>
            {
                StartShakeTimer();
                _shakeReadyTimer = null;
            });
        }
    }

    #endregion
}
