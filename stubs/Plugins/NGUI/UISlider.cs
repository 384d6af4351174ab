// Stand-in for NGUI's UISlider (the NGUI plug-in is a host these machines lack): a value from 0
// to 1. The text render shows the value.
using UnityEngine;

[HostPlaceholderInFrame]
public class UISlider : MonoBehaviour
{
    [SerializeField] private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }

    public override string HostDescribe()
    {
        return mValue.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
    }
}
