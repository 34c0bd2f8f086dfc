// Replacement for NGUI's UIScrollView (see NGUITools.cs): scrolls the widgets under it inside the clip
// of its panel, by moving the panel one way and its clip the other. Drags come from UIDragScrollView.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public bool restrictWithinPanel = true;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public float momentumAmount = 35f;
    public Vector3 currentMomentum = Vector3.zero;
    /// <summary>Set by the game while it eases the view itself.</summary>
    public bool m_bIsStopUpdate;

    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    public OnDragNotification onMomentumMove;
    public OnDragNotification onStoppedMoving;

    UIPanel mPanel;
    bool mDragStarted;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }
    bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

    /// <summary>The box round the content, in the scroll view's local space.</summary>
    public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

    /// <summary>Moves the content by offset (and the clip by -offset, so the view stays put).</summary>
    void MoveRelative(Vector3 offset)
    {
        transform.localPosition += offset;
        UIPanel p = panel;
        if (p != null) p.clipOffset -= new Vector2(offset.x, offset.y);
    }

    /// <summary>
    /// Scrolls so that the view shows the content at x (0 left .. 1 right) and y (0 top .. 1 bottom).
    /// </summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel p = panel;
        if (p == null) return;
        DisableSpring();
        Bounds b = bounds;
        if (b.size == Vector3.zero) return;
        Vector4 clip = p.finalClipRegion;
        float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
        float left = b.min.x + hx, right = b.max.x - hx;
        float bottom = b.min.y + hy, top = b.max.y - hy;
        if (left > right) left = right = (left + right) * 0.5f;
        if (bottom > top) bottom = top = (bottom + top) * 0.5f;
        float cx = Mathf.Lerp(left, right, x);
        float cy = Mathf.Lerp(top, bottom, y);
        Vector3 offset = new Vector3(canMoveHorizontally ? clip.x - cx : 0f, canMoveVertically ? clip.y - cy : 0f, 0f);
        MoveRelative(offset);
    }

    /// <summary>Scrolls back to the start the content pivot names.</summary>
    public void ResetPosition()
    {
        int p = (int)contentPivot;
        float x = p % 3 == 0 ? 0f : p % 3 == 1 ? 0.5f : 1f;
        float y = p / 3 == 0 ? 0f : p / 3 == 1 ? 0.5f : 1f;
        SetDragAmount(x, y, false);
    }

    /// <summary>Brings content that left the view back inside it: at once, or sprung over the frames.</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        UIPanel p = panel;
        if (p == null) return false;
        Bounds b = bounds;
        if (b.size == Vector3.zero) return false;
        Vector4 clip = p.finalClipRegion;
        float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
        Vector3 offset = Vector3.zero;
        if (canMoveHorizontally) offset.x = Constrain(b.min.x, b.max.x, clip.x - hx, clip.x + hx, true);
        if (canMoveVertically) offset.y = Constrain(b.min.y, b.max.y, clip.y - hy, clip.y + hy, false);
        if (offset.sqrMagnitude < 0.01f) return false;
        if (instant) MoveRelative(offset);
        else SpringPanel.Begin(gameObject, transform.localPosition + offset, 13f);
        return true;
    }

    /// <summary>How far content (min..max) must move to fill the view (viewMin..viewMax) on one axis.</summary>
    static float Constrain(float min, float max, float viewMin, float viewMax, bool alignMin)
    {
        if (max - min <= viewMax - viewMin) return alignMin ? viewMin - min : viewMax - max;
        if (min > viewMin) return viewMin - min;
        if (max < viewMax) return viewMax - max;
        return 0f;
    }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }

    /// <summary>A press on the view (true) or its release (false); a view turned off takes none.</summary>
    public void Press(bool pressed)
    {
        if (!enabled) return;
        if (pressed)
        {
            DisableSpring();
            mDragStarted = false;
            currentMomentum = Vector3.zero;
            return;
        }
        if (restrictWithinPanel && panel.hasClipping) RestrictWithinBounds(false);
        if (mDragStarted && onDragFinished != null) onDragFinished();
        mDragStarted = false;
    }

    /// <summary>A drag by delta (local units) while pressed; a view turned off takes none.</summary>
    public void Drag(Vector2 delta)
    {
        if (!enabled) return;
        if (!mDragStarted)
        {
            mDragStarted = true;
            if (onDragStarted != null) onDragStarted();
        }
        MoveRelative(new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f));
    }
}
