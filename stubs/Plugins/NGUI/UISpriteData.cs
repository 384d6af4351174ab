// Stand-in for NGUI's UISpriteData (the NGUI plug-in is a host these machines lack): where a
// sprite stands in its atlas texture, and its borders.
using System;

[Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int x;
    public int y;
    public int width;
    public int height;
    public int borderLeft;
    public int borderRight;
    public int borderTop;
    public int borderBottom;
}
