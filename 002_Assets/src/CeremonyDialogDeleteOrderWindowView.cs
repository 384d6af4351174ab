/*
 * A confirmation window with two buttons: presses become OnCloseButtonClicked or
 * OnConfirmButtonClicked, and the window takes no action of its own, leaving both to subscribers.
 */
using System;
using UnityEngine;

public class CeremonyDialogDeleteOrderWindowView : MonoBehaviour
{
    public event Action OnCloseButtonClicked;
    public event Action OnConfirmButtonClicked;

    [SerializeField]
    private UIButton _closeButton;
    [SerializeField]
    private UIButton _confirmButton;

    private void Awake()
    {
        // Each button's list is cleared first, so each holds only its own handler.
        _closeButton.onClick.Clear();
        _closeButton.onClick.Add(new EventDelegate(HandleOnCloseButtonClicked));
        _confirmButton.onClick.Clear();
        _confirmButton.onClick.Add(new EventDelegate(HandleOnConfirmButtonClicked));
    }

    private void HandleOnCloseButtonClicked()
    {
        if (OnCloseButtonClicked != null)
            OnCloseButtonClicked();
    }

    private void HandleOnConfirmButtonClicked()
    {
        if (OnConfirmButtonClicked != null)
            OnConfirmButtonClicked();
    }
}
