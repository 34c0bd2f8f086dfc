/*
 * One entry on an instance map. Awake caches child objects and positions that the later calls rely
 * on. The public methods toggle the head, lock, number and dialog, and rebuild the star children.
 * Update runs the time-based effects: whole-item bobbing, dialog blinking and head/dialog shaking.
 * All three effects share one startTime, which advances while any of their flags is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiInstanceItem : MonoBehaviour 
{
	/// <summary>
	/// When true, Update bobs the item around the position it had in Awake.
	/// </summary>
	[HideInInspector]
	public bool m_isMove= false;
	public GameObject BackGround;
	public GameObject OpenState;
	public GameObject mUnOpenState;
	public GameObject StarPrefab;
	public GameObject StarParent;
    public GameObject pDiTu;

	private UILabel labelDialog;
	private GameObject mPassIndex;
	private GameObject mHead;
	private GameObject box;
	private GameObject lockGo;
    public bool isClick;
    private bool isShowDialog = false;
    private bool isShake = false;

	private List<GameObject> StarList;
	/// <summary>
	/// Captured once in Awake, so moving the item afterwards does not change the bobbing centre.
	/// </summary>
	private Vector3 originPosition;
	private float headpositionY;	
	private float dialogpositionY;
	private float startTime;

	private void Awake()
	{
        isClick = true;
        isShowDialog = false;
        isShake = false;

		lockGo = UI.PanelTools.Find(gameObject, "Bg/Suo");
		mHead = transform.FindChild("TouXiang").gameObject;
		mPassIndex =  UI.PanelTools.Find(gameObject,"Bg/ShuZi");
        labelDialog = UI.PanelTools.FindChild<UILabel>(gameObject, "Dialog");
		originPosition = transform.localPosition;
		headpositionY = mHead.transform.localPosition.y;	
		// The dialog label is optional; a null label skips the blinking and dialog shaking below.
		if(labelDialog != null)
		{
			dialogpositionY = labelDialog.transform.localPosition.y;
		}
		StarList = new List<GameObject>();
		StarParent.GetComponent<UIGrid>().repositionNow = true;
	}	

	public void UpdateStar(int starNum)
	{
		// Old stars are destroyed before new ones are made, so the count always equals starNum. A
		// starNum of 0 or less leaves none.
		for(int i = 0;i<StarList.Count;i++)
		{
			Destroy(StarList[i]);
		}
		StarList.Clear();
		for(int i = 0;i<starNum;i++)
		{
			GameObject star = Instantiate(StarPrefab);
			StarList.Add(star);
			star.transform.parent = StarParent.transform;
			star.transform.localPosition = Vector3.zero;			
			star.transform.rotation = Quaternion.identity;
			star.transform.localScale = Vector3.one;			
			star.name = "star"+i;
		}
		// Flags the grid to lay out the new stars.
		StarParent.GetComponent<UIGrid>().repositionNow = true;		
	}

    public void InitHead(string head)
    {
        // The string "0" hides the head. Any other value is used as the background's sprite name.
        if(head=="0")
        {
            mHead.SetActive(false);
        }
        else
        {
            mHead.SetActive(true);
            this.BackGround.GetComponent<UISprite>().spriteName = head;
        }
    }

    public void ShowPassIndex(int index)
    {
        // Zero-based index: index 0 shows sprite "FuBen/Num/fuben1".
        mPassIndex.GetComponent<UISprite>().spriteName = "FuBen/Num/fuben" + (index + 1);
    }

    public void SetLock(bool b)
    {
        isClick = b;
        lockGo.SetActive(b);
    }

    public void SetShuZi(bool b)
    {
         mPassIndex.SetActive(b);
    }

	public void SetDialogShow(string strdialog)
	{
        // Set before the null check, so the head still shakes when there is no dialog label.
        isShake = true;
        if (labelDialog == null)
        {
            return;
        }
		// "0" hides the label and leaves blinking off.
		if(strdialog == "0")
		{
            labelDialog.gameObject.SetActive(false);
		}
		else
		{
            isShowDialog = true;
			labelDialog.text = strdialog;
		}
	}
		
	private void Update()
	{
        if(m_isMove||isShowDialog||isShake)
		{
			startTime+=Time.deltaTime;
		}
         
		if(m_isMove)
		{
			Vector3 position = new Vector3(originPosition.x, originPosition.y,originPosition.z);
			// Sine of PI*t gives a 2-second cycle with a 10-unit amplitude. For example, t = 0.5
			// gives +10.
			position.y = originPosition.y + Mathf.Sin(Mathf.PI*startTime)*10;
			transform.localPosition = position;			
		}
        if(isShowDialog)
        {
            // Visible for the first 5 of every 7 seconds. For example, t = 6 hides it.
            labelDialog.gameObject.SetActive(startTime%7<5);
        }
        if(isShake)
        {
            if(mHead.activeSelf)
            {
                // headpositionY is incremented by the sine term every frame, so the stored base
                // moves and the head follows the running sum of these steps.
                mHead.transform.localPosition = new Vector3(mHead.transform.localPosition.x, headpositionY+=Mathf.Sin(Mathf.PI * startTime) * 0.5f, mHead.transform.localPosition.z);
            }
            if(labelDialog!=null&&labelDialog.gameObject.activeSelf)
            {
                labelDialog.transform.localPosition = new Vector3(labelDialog.transform.localPosition.x, dialogpositionY += Mathf.Sin(Mathf.PI * startTime) * 0.5f, labelDialog.transform.localPosition.z);
            }
        }
	}
}
