/*
 * View of a friend's stall order. It draws each shelf for the order and counts down the merchant's
 * time until departure. Clicking a shelf slot opens the provide-help panel, whose click is
 * forwarded as OnProvideHelpButtonClicked. OnSetCharacter lets another component fill the
 * character texture.
 */
using System;
using Assets.Common;
using Assets.Entities;
using RPTest;
using UnityEngine;

public class StallDialogFriendView : MonoBehaviour {
  public event Action<StallSlot> OnProvideHelpButtonClicked;
  public event Action<UITexture> OnSetCharacter;

  [SerializeField]
  StallDialogProvideHelpView _provideHelpView;
  [SerializeField]
  UILabel _merchTimeLeftLabel;
  [SerializeField]
  StallDialogShelfView[] _shelves;
  [SerializeField]
  UITexture _otterTex;
  
  TimerMonoRoutine _timer;
  StallOrder _order;

  void Awake() {
    _provideHelpView.OnProvideHelpButtonClicked -= HandleOnProvideHelpButtonClicked;
    _provideHelpView.OnProvideHelpButtonClicked += HandleOnProvideHelpButtonClicked;
  }

  /// <summary>
  /// Stops the countdown while hidden; the next SetView starts a fresh one.
  /// </summary>
  void OnDisable() {
    if (_timer != null) {
      _timer.Stop();
      _timer = null;
    }
  }

  public void SetView(StallOrder order) {
    _order = order;
    _provideHelpView.gameObject.SetActive(false);

    var stallType = Toolbox.Instance.AdminData.StallType;

    for (int i = 0; i < _shelves.Length; i++) {
      _shelves[i].SetView(i, order);
      // SetView can run many times, so unsubscribing first keeps each shelf from collecting
      // duplicate handlers.
      _shelves[i].OnSlotClicked -= HandleOnSlotClicked;
      _shelves[i].OnSlotClicked += HandleOnSlotClicked;
    }

    // Stops any earlier countdown so only one timer writes the label.
    if (_timer != null) {
      _timer.Stop();
      _timer = null;
    }
    // Refreshes the label every second and stops once the departure time is reached or passed.
    _timer = new TimerMonoRoutine(1f, () => {
      _merchTimeLeftLabel.text = TimeUtils.FormatTime(order.TimeLeftUntilDeparture, ShowElementsForTime.Minutes, true, " ");
    }, this, () => order.TimeLeftUntilDeparture <= 0);
    _timer.Start();

    if (OnSetCharacter != null) {
      OnSetCharacter(_otterTex);
    }
  }

  private void HandleOnProvideHelpButtonClicked(StallSlot slot) {
    if (OnProvideHelpButtonClicked != null) {
      OnProvideHelpButtonClicked(slot);
    }
  }

  void HandleOnSlotClicked(StallSlot slot) {
    _provideHelpView.gameObject.SetActive(true);
    _provideHelpView.SetView(slot);
  }

  public void Block(bool shouldBeBlocked) {
    _provideHelpView.Block(shouldBeBlocked);
  }
}
