// Replacement for NGUI's UISprite (see NGUITools.cs): a widget showing a named sprite of an atlas.
public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;

    /// <summary>Pixel-perfect size scaled by proportion.</summary>
    public void MakePixelPerfectAsProportion(float proportion)
    {
        MakePixelPerfect();
        width = (int)(width * proportion);
        height = (int)(height * proportion);
    }
}
