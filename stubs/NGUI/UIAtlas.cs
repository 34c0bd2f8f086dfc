// Replacement for NGUI's UIAtlas (see NGUITools.cs): the sprite sheet a UISprite names its sprite in.
// The game only hands atlases around, so it holds nothing here.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
