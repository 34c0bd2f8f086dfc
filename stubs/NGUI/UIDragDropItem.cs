// Replacement for NGUI's UIDragDropItem (see NGUITools.cs): an object that can be dragged (or a copy of
// it, with cloneOnDrag) and dropped on another; subclasses decide what a drop does.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
    public enum Restriction { None, Horizontal, Vertical, PressAndHold }

    public Restriction restriction = Restriction.None;
    public bool cloneOnDrag;
    /// <summary>Seconds the press must last before a PressAndHold drag starts.</summary>
    public float pressAndHoldDelay = 1f;

    protected Transform mTrans;
    protected Transform mParent;
    protected UICamera.MouseOrTouch mTouch;
    protected bool mPressed;
    protected bool mDragging;
    protected float mPressTime;

    protected virtual void Start()
    {
        mTrans = transform;
    }

    protected virtual void OnPress(bool isPressed)
    {
        mPressed = isPressed;
        if (isPressed)
        {
            mTouch = UICamera.currentTouch;
            mPressTime = RealTime.time;
        }
    }

    protected virtual void OnClick() { }

    protected virtual void OnDragStart()
    {
        if (!enabled) return;
        if (restriction == Restriction.PressAndHold && mPressTime + pressAndHoldDelay > RealTime.time) return;
        if (UICamera.currentTouch != null && restriction != Restriction.None && restriction != Restriction.PressAndHold)
        {
            Vector2 d = UICamera.currentTouch.totalDelta;
            if (restriction == Restriction.Horizontal && Mathf.Abs(d.x) < Mathf.Abs(d.y)) return;
            if (restriction == Restriction.Vertical && Mathf.Abs(d.x) > Mathf.Abs(d.y)) return;
        }

        if (cloneOnDrag)
        {
            GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clone.transform.localScale = transform.localScale;
            if (UICamera.currentTouch != null) UICamera.currentTouch.dragged = clone;
            UIDragDropItem item = clone.GetComponent<UIDragDropItem>();
            item.mTouch = mTouch;
            item.mPressed = true;
            item.mDragging = true;
            item.Start();
            item.OnDragDropStart();
            mTouch = null;
            UICamera.Notify(gameObject, "OnPress", false);
        }
        else OnDragDropStart();
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (mDragging && enabled) OnDragDropMove(delta);
    }

    protected virtual void OnDragEnd()
    {
        if (mDragging && enabled) OnDragDropRelease(UICamera.hoveredObject);
    }

    /// <summary>The drag starts: the item leaves its place in the grid until it is dropped.</summary>
    protected virtual void OnDragDropStart()
    {
        if (mTrans == null) mTrans = transform;
        mDragging = true;
        mParent = mTrans.parent;
    }

    protected virtual void OnDragDropMove(Vector2 delta)
    {
        mTrans.localPosition += new Vector3(delta.x, delta.y, 0f);
    }

    /// <summary>
    /// The item is dropped on surface (which may be null): a clone goes away, the item itself goes back
    /// to its grid, which places it again.
    /// </summary>
    protected virtual void OnDragDropRelease(GameObject surface)
    {
        mDragging = false;
        mPressed = false;
        if (cloneOnDrag)
        {
            NGUITools.Destroy(gameObject);
            return;
        }
        UIGrid grid = mParent != null ? NGUITools.FindInParents<UIGrid>(mParent) : null;
        if (grid != null) grid.repositionNow = true;
    }
}
