// Stand-in for NGUI's UIPanel (the NGUI plug-in is a host these machines lack): the region that
// clips its widgets (baseClipRegion: centre and size), moved by clipOffset when it scrolls.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] private float mAlpha = 1f;
    [SerializeField] private int mDepth;
    [SerializeField] private Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] private Vector2 mClipOffset = Vector2.zero;

    public int startingRenderQueue = 3000;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    public float width
    {
        get { return mClipRange.z; }
    }

    public float height
    {
        get { return mClipRange.w; }
    }

    public Vector2 GetViewSize()
    {
        return new Vector2(mClipRange.z, mClipRange.w);
    }

    /// x and y are the region's lower left corner.
    public void SetRect(float x, float y, float width, float height)
    {
        mClipRange = new Vector4(x + width * 0.5f, y + height * 0.5f, width, height);
    }
}
