// Replacement for NGUI's UISpriteData (see NGUITools.cs): one sprite of an atlas, its name and pixel size.
public class UISpriteData
{
    public string name;
    public int width;
    public int height;
}
