// Stand-in for NGUI's TweenScale (the NGUI plug-in is a host these machines lack): scales its
// object to the end scale when the duration has passed.
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = null;
        TweenScale[] found = go.GetComponents<TweenScale>();
        tween = found.Length > 0 ? found[0] : go.AddComponent<TweenScale>();
        tween.from = go.transform.localScale;
        tween.to = scale;
        tween.duration = duration;
        tween.ResetToBeginning();
        if (duration <= 0f)
        {
            go.transform.localScale = scale;
            tween.enabled = false;
        }
        return tween;
    }

    protected override void OnFinished()
    {
        transform.localScale = to;
    }
}
