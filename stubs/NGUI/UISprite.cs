// Replacement for NGUI's UISprite (see NGUITools.cs): a widget showing a named sprite of an atlas.
public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;

    /// <summary>Takes the pixel size of its sprite, when the atlas holds it.</summary>
    public override void MakePixelPerfect()
    {
        UISpriteData sprite = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (sprite == null) return;
        width = sprite.width;
        height = sprite.height;
    }

    /// <summary>Pixel-perfect size scaled by proportion.</summary>
    public void MakePixelPerfectAsProportion(float proportion)
    {
        MakePixelPerfect();
        width = (int)(width * proportion);
        height = (int)(height * proportion);
    }
}
