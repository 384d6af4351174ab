/*
 * A two-state switch. SetState stores the value, shows the yes or no label, moves the optional
 * slider to 1 or 0, and raises OnTumblerStateChanged. Each tumbler click inverts the stored state
 * through SetState.
 */
using System;
using UnityEngine;

public class RoadsideShopEnableAdvertSliderButtonView : MonoBehaviour
{
    public event Action<bool> OnTumblerStateChanged;

    [SerializeField]
    private GameObject _yesLabel;
    [SerializeField]
    private GameObject _noLabel;
    [SerializeField]
    private UIButton _tumblerButton;
    [SerializeField]
    private UISlider _slider;

    /// <summary>
    /// The labels and slider stay as the scene left them until SetState is first called.
    /// </summary>
    private bool _isOn = true;

    public void SetState(bool isOn)
    {
        _isOn = isOn;
        _yesLabel.SetActive(isOn);
        if (_noLabel != null)
        {
            _noLabel.SetActive(!isOn);
        }

        if (_slider != null)
        {
            _slider.value = _isOn ? 1f : 0f;
        }

        // The event is raised on every call, even when the state has not changed.
        if (OnTumblerStateChanged != null)
        {
            OnTumblerStateChanged(isOn);
        }
    }

    public bool GetState()
    {
        return _isOn;
    }

    private void OnButtonClickedHandler()
    {
        SetState(!GetState());
    }

    private void Awake()
    {
        // Clearing first drops any click handlers set in the inspector, so the toggle is the
        // button's only click action.
        _tumblerButton.onClick.Clear();
        _tumblerButton.onClick.Add(new EventDelegate(OnButtonClickedHandler));
    }
}
