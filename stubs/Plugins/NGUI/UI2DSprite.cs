// Stand-in for NGUI's UI2DSprite (the NGUI plug-in is a host these machines lack): a widget
// that draws a Unity sprite. The text render shows the sprite's name.
using UnityEngine;

public class UI2DSprite : UIBasicSprite
{
    [SerializeField] private Sprite mSprite;

    public Sprite sprite2D
    {
        get { return mSprite; }
        set { mSprite = value; }
    }

    public override string HostDescribe()
    {
        return mSprite != null ? mSprite.name : "(no sprite)";
    }
}
