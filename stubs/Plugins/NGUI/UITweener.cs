// Stand-in for NGUI's UITweener (the NGUI plug-in is a host these machines lack): after its
// duration it sets its end value and stops (no curve in between).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;

    private float mStartTime = -1f;

    /// Starts the tween again from now.
    public void ResetToBeginning()
    {
        mStartTime = Time.time;
        enabled = true;
    }

    protected virtual void Update()
    {
        if (mStartTime < 0f)
        {
            mStartTime = Time.time;
        }
        if (Time.time - mStartTime >= delay + duration)
        {
            OnFinished();
            enabled = false;
        }
    }

    /// Sets the end value.
    protected abstract void OnFinished();
}
