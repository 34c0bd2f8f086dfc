// Replacement for NGUI's UIStretch (see NGUITools.cs): sizes the widget of its object to the screen (in
// UI units) times relativeSize, in the directions its style names (none by default).
using UnityEngine;

public class UIStretch : MonoBehaviour
{
    public enum Style { None, Horizontal, Vertical, Both }

    public Style style = Style.None;
    public Vector2 relativeSize = Vector2.one;

    void Update()
    {
        if (style == Style.None) return;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget == null) return;
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        float adjust = root != null ? root.pixelSizeAdjustment : 1f;
        if (style != Style.Vertical) widget.width = Mathf.RoundToInt(Screen.width * adjust * relativeSize.x);
        if (style != Style.Horizontal) widget.height = Mathf.RoundToInt(Screen.height * adjust * relativeSize.y);
    }
}
