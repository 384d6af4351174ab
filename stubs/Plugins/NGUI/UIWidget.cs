// Stand-in for NGUI's UIWidget (the NGUI plug-in is a host these machines lack): a drawn
// rectangle with a colour, an alpha, a depth and a size in pixels.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public enum AspectRatioSource
    {
        Free,
        BasedOnWidth,
        BasedOnHeight,
    }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;

    public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = Mathf.Max(value, 2); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(value, 2); }
    }

    public virtual Texture mainTexture
    {
        get { return null; }
        set { }
    }

    public virtual Material material
    {
        get { return null; }
        set { }
    }

    public virtual void MarkAsChanged()
    {
    }

    public void SetDirty()
    {
    }

    /// A widget that draws nothing of its own keeps its size.
    public virtual void MakePixelPerfect()
    {
    }
}
