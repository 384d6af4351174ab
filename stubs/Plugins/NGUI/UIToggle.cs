// Stand-in for NGUI's UIToggle (the NGUI plug-in is a host these machines lack): an on/off
// control; a click flips it, and a change of state is told to onValueChanged's listeners.
using UnityEngine;
using UnityEngine.Events;

public class UIToggle : MonoBehaviour
{
    [System.Serializable]
    public class ToggleEvent : UnityEvent<bool>
    {
    }

    public ToggleEvent onValueChanged = new ToggleEvent();

    [SerializeField] private bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        set
        {
            if (mIsActive != value)
            {
                mIsActive = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public bool isOn
    {
        get { return value; }
        set { this.value = value; }
    }

    private void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }

    public override string HostDescribe()
    {
        return mIsActive ? "on" : "off";
    }
}
