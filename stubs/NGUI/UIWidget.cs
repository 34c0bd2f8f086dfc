// Replacement for NGUI's UIWidget (see NGUITools.cs): a rectangle of the UI with a colour, size, depth and pivot.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    Color mColor = Color.white;
    protected int mWidth = 100;
    protected int mHeight = 100;
    int mDepth;
    Pivot mPivot = Pivot.Center;

    public Color color { get { return mColor; } set { mColor = value; } }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width { get { return mWidth; } set { mWidth = Mathf.Max(value, 2); } }
    public int height { get { return mHeight; } set { mHeight = Mathf.Max(value, 2); } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    /// <summary>Where the pivot sits in the rectangle: (0,0) bottom left, (1,1) top right.</summary>
    public Vector2 pivotOffset
    {
        get
        {
            int p = (int)mPivot;
            float x = p % 3 == 0 ? 0f : p % 3 == 1 ? 0.5f : 1f;
            float y = p / 3 == 0 ? 1f : p / 3 == 1 ? 0.5f : 0f;
            return new Vector2(x, y);
        }
    }

    /// <summary>The four corners (bottom left, top left, top right, bottom right) in local space.</summary>
    public Vector3[] localCorners
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * mWidth, y0 = -po.y * mHeight;
            float x1 = x0 + mWidth, y1 = y0 + mHeight;
            return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
        }
    }

    public Vector3[] worldCorners
    {
        get
        {
            Vector3[] c = localCorners;
            for (int i = 0; i < 4; ++i) c[i] = transform.TransformPoint(c[i]);
            return c;
        }
    }

    /// <summary>The draw call that renders the widget: none, as nothing is rendered here.</summary>
    public UIDrawCall drawCall { get { return null; } }

    /// <summary>Gives the widget the size of its picture; widgets without one keep their size.</summary>
    public virtual void MakePixelPerfect() { }
}
