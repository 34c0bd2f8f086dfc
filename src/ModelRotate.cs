using UnityEngine;

/// <summary>
/// Turns a model shown in a screen's render texture about its vertical axis while the player
/// drags across that texture; sensitivity is the turn per dragged pixel, in quarter degrees.
/// </summary>
public class ModelRotate : MonoBehaviour
{
    public float sensitivity = 1f;

    /// <summary>The texture that shows the model; drags on it turn the model.</summary>
    public void SetRegionTexture(UITexture texture)
    {
        if (texture != null)
        {
            UIEventListener.Get(texture.gameObject).onDrag = OnDrag;
        }
    }

    private void OnDrag(GameObject go, Vector2 delta)
    {
        if (this != null)
        {
            transform.Rotate(0f, -delta.x * sensitivity * 0.25f, 0f, Space.World);
        }
    }
}
