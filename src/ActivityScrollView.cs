/*
 * Drives a carousel-style scroll list. It hooks the UICenterOnChild on the same object and its
 * scroll view, rescales and re-layers Items as the panel's clip moves, and rotates decorative
 * objects with the drag. Once centering finishes, it reports the centered item's index through
 * m_callBack. Start must run first, because every handler reads m_CenteronChild. updateCacl shares
 * the index field between its two passes, and Update and onFinishHandle keep m_isEasing in step
 * with the scroll view's m_bIsStopUpdate flag.
 */
using UnityEngine;
using System;

public class ActivityScrollView : MonoBehaviour {

	public GameObject[] Items;
	private UICenterOnChild m_CenteronChild;
	private int[] m_depths;
	public Action<int> m_callBack;
	public bool m_isEasing = false;
    /// <summary>
    /// Index of the item nearest the view center; it starts at 3 and keeps its last value when no
    /// item is close enough in updateCacl.
    /// </summary>
    private int index = 3;
    private Vector2 lastTouchPos = Vector2.zero;
    public GameObject m_rotationGo;
    public GameObject m_rotationGo1;
    public GameObject m_rotationGo2;
    public GameObject m_rotationMiddleGo;
    private float zPos = 0.0f;
    private float zPos1 = 0.0f;
    private float zPos2 = 0.0f;

	// Use this for initialization
	void Start () {

		m_CenteronChild = this.gameObject.GetComponent<UICenterOnChild>();
		// Handlers are wired before Recenter is called, and updateCacl runs once so item sizes and
		// depths are set before any movement.
		m_CenteronChild.onFinished = onFinishHandle;
		m_CenteronChild.onCenter = onCenterHandle;
		m_CenteronChild.Recenter();
		m_CenteronChild.GetScrollView.onDragStarted = onDragStartHandle;
		m_CenteronChild.GetScrollView.onMomentumMove = onMomentumMoveHandle;		
        m_CenteronChild.GetScrollView.onStoppedMoving = onStoppedMovingHandle;		
        m_CenteronChild.GetScrollView.panel.onClipMove = onMovingHandle;
        updateCacl();
	}

	private void onFinishHandle()
	{
        m_CenteronChild.GetScrollView.m_bIsStopUpdate = false;
		m_isEasing = false;
		for(int i = 0; i < Items.Length; i++)
		{
			// Matches by name, so the first Items entry sharing the centered object's name wins;
			// no callback is made when none matches or m_callBack is null.
			if(Items[i].name == m_CenteronChild.centeredObject.name)
			{
				if(m_callBack!=null)
				{
					m_callBack(i);
				}	
				break;
			}
		}
	}

	private void onDragStartHandle()
	{
        lastTouchPos = UICamera.currentTouch.pos;
	}

	private void onMovingHandle(UIPanel panel)
	{
        if (UICamera.currentTouch != null)
        {
            // A drag of 20 to the left gives vector.x = 20, so m_rotationGo turns +20°,
            // m_rotationGo1 turns −10°, and m_rotationGo2 and the middle object both turn +2°.
            Vector2 vector = lastTouchPos - UICamera.currentTouch.pos;
            this.zPos += vector.x;
            this.m_rotationGo.transform.rotation = Quaternion.Euler(0.0f, 0.0f, this.zPos);
            this.zPos1 -= vector.x * 0.5f;
            this.m_rotationGo1.transform.rotation = Quaternion.Euler(0.0f, 0.0f, this.zPos1);
            this.zPos2 += vector.x * 0.1f;
            this.m_rotationGo2.transform.rotation = Quaternion.Euler(0.0f, 0.0f, this.zPos2);
            this.m_rotationMiddleGo.transform.rotation = Quaternion.Euler(0.0f, 0.0f, this.zPos2);
            lastTouchPos = UICamera.currentTouch.pos;	
        }
        updateCacl();
	}

	private void onMomentumMoveHandle()
	{
        
    }

    private void onStoppedMovingHandle()
    {
        Debuger.Log("mouse stop move once....");
    }

	public void SetOpenState()
	{
		for (int i = 0; i < Items.Length; i++) {
			
		}
	}

	private void onCenterHandle(GameObject go)
	{
       
	}

    private void UpdateItemsState(GameObject go, float scale,int depth)
    {
        // The z scale is set to 0, and the depth goes to the UITexture that each item must carry.
        go.transform.localScale = new Vector3(scale, scale, 0);
        go.GetComponent<UITexture>().depth = depth;
    }

	// Update is called once per frame
	void Update () {
        // m_isEasing is set here while the scroll view stops updates, and it is cleared only in
        // onFinishHandle.
        if (m_CenteronChild.GetScrollView.m_bIsStopUpdate)
        {
            m_isEasing = true;
        }
	}

    private void updateCacl()
    {
        var bounds = m_CenteronChild.GetScrollView.panel.worldCorners;
        // Corners 0 and 2 are opposite, so their midpoint is the clip center; it is then shifted
        // against the damped momentum, scaled by 0.01.
        Vector3 center = (bounds[2] + bounds[0]) * 0.5f;
        float m_dampStrength = 9f;
        Vector3 offset = m_CenteronChild.GetScrollView.currentMomentum * m_CenteronChild.GetScrollView.momentumAmount;
        // offset is a local Vector3 copy, so dampening it by ref leaves the scroll view's own
        // momentum unchanged.
        Vector3 momentum = NGUIMath.SpringDampen(ref offset, m_dampStrength, 2f);
        Vector3 worldPos = center - momentum * 0.01f;
        float MaxWidthIndex = 0.3164064f;//最大距离下的放大比例
        for (int i = 0,max = Items.Length; i < max; i++)
        {
            Transform t = Items[i].transform;
            if (!t.gameObject.activeInHierarchy)
            {
                continue;
            }
            // Distances are squared; the first active item within MaxWidthIndex + 0.02 of worldPos
            // becomes index.
            float distance = (t.position - worldPos).sqrMagnitude;
            if (distance <= MaxWidthIndex + 0.02f)
            {
                this.index = i;
                break;
            }
        }
        
        for (int i = 0, max = Items.Length, num = 0; i < max; i++)
        {
            Transform t = Items[i].transform;
            if (!t.gameObject.activeInHierarchy)
            {
                continue;
            }
            float distance = (t.position - worldPos).sqrMagnitude;
            // Scale drops by half a unit per unit of squared distance beyond MaxWidthIndex and is
            // floored at 0.8: distance 0.3164064 gives 1.0, 0.8164064 gives 0.75, which is raised
            // to 0.8, and 0 gives about 1.16.
            float scale = (2f - (distance - MaxWidthIndex)) / 2f;
            scale = scale < 0.8f ? 0.8f : scale;
            // Items in the near band get depth 15; the others get 15 minus their gap to index, so
            // with index 3, items 1 and 5 both get 13 and the centered item stays on top.
            if (distance <= MaxWidthIndex + 0.02f)
            {
                this.UpdateItemsState(t.gameObject, scale,15);
            }
            else if (distance > MaxWidthIndex)
            {
                if (i < index)
                {
                    this.UpdateItemsState(t.gameObject, scale, 15 - (index - i));
                }
                else
                {
                    this.UpdateItemsState(t.gameObject, scale, 15 - (i - index));
                }
            }
            num++;
        }
    }

}
