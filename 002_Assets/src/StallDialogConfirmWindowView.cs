/*
 * Confirmation window for sending a stall order. It shows the reward of each of the three lines
 * and forwards the send click as OnSendConfirmedButtonClicked. The close button just deactivates
 * the window. Once all three lines are filled, SetView hides the close button, leaving only send.
 */
using System;
using Assets.Common;
using UnityEngine;
using Assets.Entities;
using Assets.NGUIUtils;

public class StallDialogConfirmWindowView : MonoBehaviour {
  public event Action OnSendConfirmedButtonClicked;

  [SerializeField]
  UIButton _sendButton;
  [SerializeField]
  UIButton _closeButton;
  [SerializeField]
  UIGrid _buttonsGrid;

  [SerializeField]
  StallRewardElementView _reward1;
  [SerializeField]
  StallRewardElementView _reward2;
  [SerializeField]
  StallRewardElementView _reward3;

  /// <summary>
  /// Clearing before adding leaves each button with exactly one handler.
  /// </summary>
  void Awake() {
    _sendButton.onClick.Clear();
    _sendButton.onClick.Add(new EventDelegate(HandleOnSendButtonClicked));

    _closeButton.onClick.Clear();
    _closeButton.onClick.Add(new EventDelegate(HandleOnCloseButtonClicked));
  }

  void HandleOnCloseButtonClicked() {
    gameObject.SetActive(false);
  }

  void HandleOnSendButtonClicked() {
    if (OnSendConfirmedButtonClicked != null) {
      OnSendConfirmedButtonClicked();
    }
  }

  public void SetView(StallOrder order) {
    _reward1.SetView(0, order);
    _reward2.SetView(1, order);
    _reward3.SetView(2, order);
    bool activeClose = order.GetNumberOfFilledLines() != 3;
    _closeButton.gameObject.SetActive(activeClose);
    // Regrids because the close button's visibility may have just changed.
    _buttonsGrid.repositionNow = true;
  }

  /// <summary>
  /// Block(true) disables both buttons, and Block(false) enables them again.
  /// </summary>
  public void Block(bool shouldBeBlocked) {
    _sendButton.EnableButton(shouldBeBlocked == false);
    _closeButton.EnableButton(shouldBeBlocked == false);
  }
}
