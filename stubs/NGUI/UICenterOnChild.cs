// Replacement for NGUI's UICenterOnChild (see NGUITools.cs): springs the scroll view above it so that the
// child nearest the view's centre sits in the centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;
    public OnCenterCallback onCenter;
    UIScrollView mScrollView;
    GameObject mCenteredObject;

    public GameObject centeredObject { get { return mCenteredObject; } }

    /// <summary>The scroll view this centres.</summary>
    public UIScrollView GetScrollView
    {
        get
        {
            if (mScrollView == null)
            {
                mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
                if (mScrollView != null) mScrollView.onDragFinished += Recenter;
            }
            return mScrollView;
        }
    }

    void Start() { Recenter(); }

    /// <summary>Centres the active child nearest the centre of the view.</summary>
    public void Recenter()
    {
        UIScrollView sv = GetScrollView;
        if (sv == null || sv.panel == null) return;
        Vector3[] corners = sv.panel.worldCorners;
        Vector3 center = (corners[2] + corners[0]) * 0.5f;
        Transform closest = null;
        // The nearest active child is always the one centred, unlike NGUI, whose nextPageThreshold
        // lets a long drag move on one page.
        float best = float.MaxValue;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            float d = (t.position - center).sqrMagnitude;
            if (d < best) { best = d; closest = t; }
        }
        if (closest == null) return;
        Transform panelTrans = sv.panel.transform;
        Vector3 offset = panelTrans.InverseTransformPoint(closest.position) - panelTrans.InverseTransformPoint(center);
        if (sv.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
        if (sv.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
        offset.z = 0f;
        mCenteredObject = closest.gameObject;
        // The scroll view's momentum is left as it is here, unlike NGUI, which zeroes it and
        // cancels the drag before springing.
        SpringPanel.Begin(panelTrans.gameObject, panelTrans.localPosition - offset, springStrength).onFinished = onFinished;
        if (onCenter != null) onCenter(mCenteredObject);
    }
}
