// Stand-in for NGUI's UILocalize (the NGUI plug-in is a host these machines lack): puts the
// current language's text for its key into the label beside it when it starts or is enabled.
using UnityEngine;

[HostPlaceholderInFrame]
public class UILocalize : MonoBehaviour
{
    public string key;

    private bool mStarted;

    private void OnEnable()
    {
        if (mStarted)
        {
            OnLocalize();
        }
    }

    private void Start()
    {
        mStarted = true;
        OnLocalize();
    }

    private void OnLocalize()
    {
        if (!string.IsNullOrEmpty(key))
        {
            UILabel label = GetComponent<UILabel>();
            if (label != null)
            {
                label.text = Localization.Get(key);
            }
        }
    }
}
