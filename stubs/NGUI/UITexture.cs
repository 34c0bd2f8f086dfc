// Replacement for NGUI's UITexture (see NGUITools.cs): a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
    public Shader shader;

    /// <summary>Takes the texture's own size.</summary>
    public override void MakePixelPerfect()
    {
        if (mainTexture == null) return;
        width = mainTexture.width;
        height = mainTexture.height;
    }
}
