// Stand-in for NGUI's TweenColor (the NGUI plug-in is a host these machines lack): gives its
// widget the end colour when the duration has passed.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnFinished()
    {
        UIWidget[] widgets = GetComponents<UIWidget>();
        if (widgets.Length > 0)
        {
            widgets[0].color = to;
        }
    }
}
