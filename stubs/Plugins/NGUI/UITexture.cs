// Stand-in for NGUI's UITexture (the NGUI plug-in is a host these machines lack): a widget that
// draws a whole texture. The text render shows the texture's name.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] private Texture mTexture;

    public override Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    public override string HostDescribe()
    {
        return mTexture != null ? "texture " + mTexture.name : "(no texture)";
    }
}
