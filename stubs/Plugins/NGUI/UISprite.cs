// Stand-in for NGUI's UISprite (the NGUI plug-in is a host these machines lack): a sprite
// named in an atlas. The text render shows its name.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField] private UIAtlas mAtlas;
    [SerializeField] private string mSpriteName = string.Empty;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? string.Empty; }
    }

    public override Material material
    {
        get { return mAtlas != null ? mAtlas.spriteMaterial : null; }
        set { }
    }

    public override Texture mainTexture
    {
        get { return material != null ? material.mainTexture : null; }
        set { }
    }

    /// Takes the size the atlas gives the sprite, where the atlas has it.
    public override void MakePixelPerfect()
    {
        UISpriteData data = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
        if (data != null && data.width > 0 && data.height > 0)
        {
            width = data.width;
            height = data.height;
        }
    }

    public override string HostDescribe()
    {
        return string.IsNullOrEmpty(mSpriteName) ? "(no sprite)" : mSpriteName;
    }
}
