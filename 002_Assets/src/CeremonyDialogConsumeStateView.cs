/*
 * Shows a ceremony table's sprite and the consumption time left, as text and as a progress bar,
 * and raises OnBoostButtonClicked on boost presses. SetView stores the table and starts a routine
 * that refreshes the timer each second until no time is left; disabling stops that routine. The
 * animation methods slide the panel between anchors.
 */
using System;
using System.Collections;
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;
using DG.Tweening;
using UnityEngine;

public class CeremonyDialogConsumeStateView : MonoBehaviour, ICeremonyShowHideAnimation
{
    public event Action OnBoostButtonClicked;

    [SerializeField]
    private Transform _animationPartParent;
    [SerializeField]
    private Transform _inAnchor;
    [SerializeField]
    private Transform _outAnchor;

    [SerializeField]
    private UISprite _tableSprite;
    [SerializeField]
    private UILabel _timerLabel;
    [SerializeField]
    private UISlider _timeSlider;
    [SerializeField]
    private UIButton _boostButton;

    private CeremonyTableItem _table;
    private Coroutine _timerRoutine;

    private void Awake()
    {
        _boostButton.onClick.Clear();
        _boostButton.onClick.Add(new EventDelegate(HandleOnBoostButtonClicked));
    }

    /// <summary>
    /// Clears the handle too, so a later SetView does not stop a routine that is gone; the timer
    /// stays still until SetView is called again.
    /// </summary>
    private void OnDisable()
    {
        if (_timerRoutine != null)
        {
            StopCoroutine(_timerRoutine);
            _timerRoutine = null;
        }
    }

    public void SetView(CeremonyTableItem table)
    {
        _table = table;
        _tableSprite.SetSprite(table.GetMainTeaDialogSprite());
        // Updates once at once so the labels are right before the first one-second wait; any
        // running routine is stopped so only one refreshes the view.
        UpdateTimer();
        if (_timerRoutine != null)
        {
            StopCoroutine(_timerRoutine);
        }
        _timerRoutine = StartCoroutine(TimerRoutine());
    }

    public void Block(bool shouldBeBlocked)
    {
        _boostButton.EnableButton(!shouldBeBlocked);
    }

    private IEnumerator TimerRoutine()
    {
        WaitForSeconds delay = new WaitForSeconds(1.0f);
        // The check comes before the wait, so a table with no time left ends at once; otherwise
        // the last update runs after time reaches 0 and shows a full bar.
        while (_table != null && _table.ConsumptionTimeLeft > 0)
        {
            yield return delay;
            UpdateTimer();
        }
        _timerRoutine = null;
    }

    private void UpdateTimer()
    {
        // Negative time left is shown as 0.
        int timeLeft = Mathf.Max(0, _table.ConsumptionTimeLeft);
        _timerLabel.text = TimeUtils.FormatTime(timeLeft, 2, true, " ");
        // Progress is the share of the duration already used: 150 of 600 seconds left gives 1 -
        // 150/600 = 0.75; a zero duration shows a full bar.
        _timeSlider.value = _table.ConsumingDuration > 0 ? 1.0f - (float)timeLeft / _table.ConsumingDuration : 1.0f;
    }

    private void HandleOnBoostButtonClicked()
    {
        if (OnBoostButtonClicked != null)
            OnBoostButtonClicked();
    }

    void ICeremonyShowHideAnimation.PlayShowInAnimation(float duration, Action callback)
    {
        Slide(_outAnchor, _inAnchor, duration, callback);
    }

    void ICeremonyShowHideAnimation.PlayHideOutAnimation(float duration, Action callback)
    {
        Slide(_inAnchor, _outAnchor, duration, callback);
    }

    private void Slide(Transform from, Transform to, float duration, Action callback)
    {
        _animationPartParent.position = from.position;
        var t1 = DOTween.To(() => _animationPartParent.position, pSetValue => _animationPartParent.position = pSetValue, to.position, duration);
        if (callback != null)
            t1.OnComplete(() => callback());
        t1.Play();
    }
}
