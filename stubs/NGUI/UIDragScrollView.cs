// Replacement for NGUI's UIDragScrollView (see NGUITools.cs): hands the presses and drags its object
// gets to the scroll view above it (the nearest one held by it or a parent, as GetComponentInParent finds it).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void Start()
    {
        if (scrollView == null) scrollView = GetComponentInParent<UIScrollView>();
    }

    void OnPress(bool pressed)
    {
        if (enabled && scrollView != null) scrollView.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && scrollView != null) scrollView.Drag(delta);
    }
}
