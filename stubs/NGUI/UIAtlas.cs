// Replacement for NGUI's UIAtlas (see NGUITools.cs): the sprite sheet a UISprite names its sprite in,
// with the list of the sprites it holds (empty when the atlas's art is not there).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    /// <summary>The sprite of that name, or null when the atlas does not hold it.</summary>
    public UISpriteData GetSprite(string name)
    {
        foreach (UISpriteData sprite in spriteList)
            if (sprite.name == name) return sprite;
        return null;
    }
}
