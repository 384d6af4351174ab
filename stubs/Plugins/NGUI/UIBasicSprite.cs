// Stand-in for NGUI's UIBasicSprite (the NGUI plug-in is a host these machines lack): the
// filled part of a sprite or texture.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    [SerializeField] protected float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}
