/*
 * Drives a horizontally scrolling arena camera over fifteen role slots and keeps UI items pinned
 * to those slots. Each Update, while the arena data allows movement, a drag inside the touch
 * region starts a decelerating glide in ProcessChange. ProcessOffsetUpdate advances that glide,
 * clamps it to ±setLength and, after release beyond the bound, eases it back. Every camera move
 * calls UpdateItemPos, which projects each role into UI space and hands the positions to the
 * static updatapos delegate. Role models and refresh effects come from ArenaOnlineModelPoolMgr,
 * and SetCameraPos lays out the roles and computes the scroll bound.
 */
using DataMgr;

using Net;
using UI;
using UnityEngine;
using System.Collections.Generic;

public class ArenaScreenManager : MonoBehaviour
{
    //Const defines.
    /// <summary>
    /// 触屏区域
    /// </summary>
    Rect m_rectMouseCtrl = new Rect();

    /// <summary>
    /// 是否可操作
    /// </summary>
    bool m_bStart = false;

    /// <summary>
    /// 鼠标滑动偏移倍数
    /// </summary>
    public float m_fSensitivity = 5.0f;

    /// <summary>
    /// 偏移长度
    /// </summary>
    private const float OFFSET_LENGTH = 16.0f;
    private const float OFFSET_ADDITION_LENGTH = 0.0f;
    /// <summary>
    /// Length in seconds of each glide; the speed falls linearly to zero over it.
    /// </summary>
    private const float OFFSET_FINISH_TIME = 1.0f;
    /// <summary>
    /// Divides the overshoot distance to get the rebound duration, so the camera returns at one
    /// world unit per second.
    /// </summary>
    private const float OFFSET_REBOUND_TIME = 1.0f;

    /// <summary>
    /// 初始偏移
    /// </summary>
    public float m_fInitOffset = 0.0f;

    /// <summary>
    /// 偏移速度
    /// </summary>
    float m_fOffsetSpeed = 0.0f;

    /// <summary>
    /// 是否偏移
    /// </summary>
    bool m_bOffsetStart = false;

    /// <summary>
    /// 已逝去的时间
    /// </summary>
    float m_fFinishElapseTime = 0.0f;

    /// <summary>
    /// 总计的偏移量
    /// </summary>
    public float m_fTotalOffset = 0.0f;

    /// <summary>
    /// 摄像机初始位置
    /// </summary>
    Vector3 m_vecInitPos = Vector3.zero;

    /// <summary>
    /// 初始方向
    /// </summary>
    Vector3 m_vecInitDir = Vector3.zero;

    /// <summary>
    /// 是否已进入复原阶段
    /// </summary>
    bool m_bReboundStart = false;

    /// <summary>
    /// 复原阶段已逝去的时间
    /// </summary>
    float m_fReboundElapseTime = 0.0f;

    /// <summary>
    /// 复原阶段总时间
    /// </summary>
    float m_fReboundTotalTime = 0.0f;

    /// <summary>
    /// Distance still to cover in the current rebound: how far |m_fTotalOffset| exceeded setLength
    /// when it started.
    /// </summary>
    float m_fReboundLength = 0.0f;

    /// <summary>
    /// Bound of the scroll range: ProcessOffsetUpdate keeps m_fTotalOffset within ±setLength during
    /// a glide, and SetCameraPos recomputes it from the role layout.
    /// </summary>
    public float setLength = 0.0f;

    private const int BASE_WIDTH = 1280;

    public Camera mCamera;
    public Transform parent;
    private static ArenaScreenManager arenaM;

    public GameObject modelPoolParent;

    /// <summary>
    /// Receives the fifteen UI-space positions from UpdateItemPos whenever the camera moves; when
    /// null, nothing is notified.
    /// </summary>
    public static UpdatePos updatapos;

    /// <summary>
    /// One buffer reused on every call, so listeners see its contents overwritten on the next
    /// update.
    /// </summary>
    Vector3[] vecs = new Vector3[15];
    /// <summary>
    /// 15个角色的节点
    /// </summary>
    public Transform[] roles = new Transform[15];

    /// <summary>
    /// 特效
    /// </summary>
    private GameObject effect;
    /// <summary>
    /// 偏移
    /// </summary>
    Vector3 mvector = new Vector3(0,30, 0);

    /// <summary>
    /// 得到ScreenManger类
    /// </summary>
    public static ArenaScreenManager Ins
    {
        // Found by name on first access, so a GameObject called ArenaScreenCamera carrying this
        // component must exist in the scene.
        get
        {
            if (arenaM == null)
            {
                arenaM = GameObject.Find("ArenaScreenCamera").GetComponent<ArenaScreenManager>();
            }
            return arenaM;
        }
    }
   
    void Awake()
    {
        

        Init();
    }
  

    void Update()
    {
        // Touch devices read the first touch's horizontal delta in pixels; other platforms read
        // the Mouse X axis while Fire1 is held, and in both cases only inside m_rectMouseCtrl. The
        // offset update runs every frame regardless of input.
        if (m_bStart && DataMgr.DataManager.getArenaOnlineData().isCanMove)
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (Input.touchCount > 0)
                {
                    Touch touch = Input.GetTouch(0);
                    if (m_rectMouseCtrl.Contains(touch.position))
                    {
                        ProcessChange(touch.deltaPosition.x);
                    }
                }
            }
            else
            {
                if (Input.GetButton("Fire1") && m_rectMouseCtrl.Contains(Input.mousePosition) )
                {
                    ProcessChange(Input.GetAxis("Mouse X"));
                }
            }

            ProcessOffsetUpdate();
        }
    }
    /// <summary>
    /// 滑动处理
    /// </summary>
    /// <param name="fDeltaX">滑动距离</param>
    void ProcessChange(float fDeltaX)
    {
        //滑动的敏感度
        float tempX = fDeltaX * m_fSensitivity;
        tempX = fDeltaX * m_fSensitivity;
        // A delta of at most 0.001 returns early and leaves any running glide untouched instead of
        // restarting it.
        if (Mathf.Abs(fDeltaX) <= 0.001f)
        {
            return;
        }

        // The new glide starts from the camera's current offset and cancels any rebound in
        // progress.
        m_fInitOffset = m_fTotalOffset;
        m_bOffsetStart = true;
        m_fOffsetSpeed = tempX;
        m_fFinishElapseTime = 0.0f;

        m_bReboundStart = false;
        m_fReboundTotalTime = 0.0f;
    }

    void OnGUI()
    {
        //是否用GUI区域显示可点击的区域
        bool bShowBtn = false;
        if (bShowBtn != true)
        {
            return;
        }

        // GUI coordinates run top-down while screen coordinates run bottom-up, so the top edge is
        // flipped as Screen.height minus max.y.
        Rect guiRect = new Rect(m_rectMouseCtrl.min.x, Screen.height - m_rectMouseCtrl.max.y, m_rectMouseCtrl.width, m_rectMouseCtrl.height);
        GUI.Box(guiRect, ".");
    }

    /// <summary>
    /// 计算位移范围
    /// </summary>
    public void SetLength()
    {
    }

    public void Init()
    {
        Debuger.Log("初始化跨服竞技场");
        // Touch area spans the full width and the middle 60% of the height, from 20% to 80%.
        m_rectMouseCtrl = new Rect(0.0f, Screen.height * 0.2f, Screen.width, Screen.height * 0.6f);
        m_bStart = true;
		m_fInitOffset = 0.0f;
		m_fTotalOffset = 0.0f;
		Transform cameraUIPCTransform = mCamera.transform;
		m_vecInitPos = cameraUIPCTransform.position;
		m_vecInitDir = cameraUIPCTransform.right;
		m_bOffsetStart = false;
		m_bReboundStart = false;
		m_fReboundTotalTime = 0.0f;
		// With the total offset just zeroed, the camera sits 0.6 units along its right vector from
		// where it started.
		cameraUIPCTransform.position = m_vecInitPos + (m_fTotalOffset +0.6f)* m_vecInitDir;
        for (int i = 0; i < 15; ++i)
        {
            roles[i] = parent.FindChild("Role" + i);
        }
        
        // Scales drag input by screen width: 1280 pixels gives 6, 1920 gives 4.
        m_fSensitivity = 7680f / Screen.width;
        setLength = OFFSET_LENGTH;
        ScreenRect = new Rect(0f, 0f, Screen.width, Screen.height);
        //更新位置
        UiArenaOnlinePanel panel = PanelManage.me.GetPanel<UiArenaOnlinePanel>(PanelID.ArenaOnline);
        panel.Updatelist();
        for (int i = 0; i < 15; i++)
        {
            roles[i] = parent.FindChild("Role" + i);
        }
       
    }

    /// <summary>
    /// 设置摄像机的位置
    /// </summary>
    public void SetCameraPos(int count)
    {
        // Places the first count roles symmetrically around zero, 3.2 units apart: for count 5,
        // tempX is -6.4 and roles 0 to 4 land at -6.4, -3.2, 0, 3.2, 6.4; later roles continue to
        // the right.
        float tempX =-(count-1) * OFFSET_LENGTH /10;
        for (int i = 0; i < 15; i++)
        {
            roles[i].localPosition = new Vector3((tempX+ i * OFFSET_LENGTH/5),0,0);
        }
     
        m_bOffsetStart = false;
        m_bReboundStart = false;
        // setLength becomes |x of role 0 minus 2.5| less half the width the camera sees between
        // the screen's two bottom corners, floored at zero when that is negative.
        Vector3 tempDistance = roles[0].transform.position - Vector3.right * 2.5f;
        float TempCameDiatance = (mCamera.ScreenToWorldPoint(Vector3.zero).x - mCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x) / 2;

        setLength = Mathf.Abs(tempDistance.x) - Mathf.Abs(TempCameDiatance);
        if (setLength <= 0)
        {
            setLength = 0;
        }
        m_fInitOffset = setLength;
        m_fTotalOffset = setLength;

        // Puts the camera at the positive bound, matching the offsets just stored, as an absolute
        // position rather than relative to m_vecInitPos.
        mCamera.transform.position = new Vector3(setLength,1,-10);
    }

    public void UpdateItemPos()
    {
        for (int i = 0; i < 15; ++i)
        {
            vecs[i] = getUICameraPos(roles[i]);
        }
        if(updatapos!=null)
            updatapos(vecs);
    }

    Vector3 getUICameraPos(Transform tran)
    {
        // Projects through the scene camera to pixels, drops depth, moves 30 pixels down, then
        // converts back to world space with the UI camera currently in use.
        Vector3 temPos = mCamera.WorldToScreenPoint(tran.position);
        temPos.z = 0;
        temPos -= mvector;
        return UICamera.currentCamera.ScreenToWorldPoint(temPos);
    }

    public void ResetEffectActive()
    {
        if (effect != null)
        {
            effect.SetActive(false);
        }
    }

    /// <summary>
    /// 设置特效
    /// </summary>
    /// <param name="index"></param>
    public void SetEffect(int index)
    {
        // Created once, then moved from role to role; its name Effect is what InitRoleModel and
        // RestModel skip.
        if (effect == null)
        {
            GameObject cardObject = Resources.Load<GameObject>("UIPrefab/Effect/UI_Effect/UI_Effect_JiFangXuanZhong");
            effect = GameObject.Instantiate(cardObject) as GameObject;
            effect.name = "Effect";
        }
        effect.transform.parent = roles[index].transform;
		effect.transform.localPosition = Vector3.zero;
        effect.SetActive(true);
    }

    /// <summary>
    /// 初始化角色
    /// </summary>
    /// <param name="index"></param>
    /// <param name="modelName"></param>
    public void InitRoleModel(int index, string modelName)
    {
        // When a child already carries modelName the method returns. Non-effect children met
        // earlier in the backward walk have already gone to the pool by then.
        if (roles[index].childCount > 0)
        {  
            // Reparenting in the pool call removes the child, so the loop walks children from the
            // end.
            for (int i = roles[index].childCount - 1; i >= 0; i--)
            {
                if (roles[index].GetChild(i).name != "Effect")
                {
                    GameObject tempObj =roles[index].GetChild(i).gameObject;
                    if (tempObj.name == modelName)
                    {
                        return;
                    }
                    else
                    {
                        ArenaOnlineModelPoolMgr.Ins.ProcessInstantiateObjectDead(tempObj);
                    }
                }
            }


        }

        // Pooled by name; when the pool has none, the prefab is loaded from Actor/ plus modelName.
        GameObject role = ArenaOnlineModelPoolMgr.Ins.ResourceModelPool("Actor/",modelName);
  
        role.transform.parent = roles[index].transform;
        role.transform.localPosition = Vector3.zero;
        role.transform.localRotation = Quaternion.identity;
        // A reused pooled model keeps its GotoPlay, so one is added only when missing.
        role.transform.localScale = Vector3.one * 2.0f;
        if (role.GetComponent<GotoPlay>() == null)
            role.AddComponent<GotoPlay>();
        
    }

    /// <summary>
    /// 检查刷新特效的播放
    /// </summary>
    public void CheckEffectPlay()
    {
        // Refresh effects from the previous call are destroyed first, so only one set exists at a
        // time.
        DesRefEffect();
        for (int i = 0; i < roles.Length; i++)
        {
            Vector3 tempVec = mCamera.WorldToScreenPoint(roles[i].transform.position);
            // Rect.Contains uses only x and y of the projected point, so a role counts when its
            // screen position lies inside the screen rectangle.
            if (ScreenRect.Contains(tempVec))
            {
                Debuger.Log("播放刷新特效  index" + i);

                GameObject refEffect = ArenaOnlineModelPoolMgr.Ins.ResourceModelPool("UIPrefab/Effect/UI_Effect/","UI_Effect_JiFangXuanZhong_ShuaXin");
                // Placed one unit along -Z from the role.
                refEffect.transform.position = roles[i].transform.position - Vector3.forward;
                refEffectObjs.Add(refEffect);
            }
        }
    }

    /// <summary>
    /// Refresh effects currently spawned; DesRefEffect destroys them rather than returning them to
    /// the pool.
    /// </summary>
    private List<GameObject> refEffectObjs = new List<GameObject>();
    public void DesRefEffect()
    {
        for (int i = 0; i < refEffectObjs.Count;i++ )
        {
            if (refEffectObjs[i] != null)
            {
                GameObject.Destroy(refEffectObjs[i]);
            }
        }
        refEffectObjs.Clear();
    }

    public void RestModel()
    {
        // Returns the model children of each role to the pool; the highlight effect stays on its
        // role.
        for (int i = 0; i < roles.Length; i++)
        {
            if (roles[i].childCount > 0)
            {
                for (int j = roles[i].childCount - 1; j >= 0; j--)
                {
                    GameObject roleChild = roles[i].GetChild(j).gameObject;
                    if (roleChild.name != "Effect")
                        ArenaOnlineModelPoolMgr.Ins.ProcessInstantiateObjectDead(roleChild);
                }
            }
        }
    }
    public void resetSeawayCameraTransform() { }

    public bool IsCanShow()
    {
        return true;
    }



    /// <summary>
    /// 偏移处理
    /// </summary>
    void ProcessOffsetUpdate()
    {
        if (m_bOffsetStart)
        {
            m_fFinishElapseTime += Time.deltaTime;
            // Elapsed time is capped at the glide length, so the last frame lands exactly on the
            // end distance.
            if (m_fFinishElapseTime >= OFFSET_FINISH_TIME)
            {
                m_fFinishElapseTime = OFFSET_FINISH_TIME;
                m_bOffsetStart = false;
            }

            //减速度
            float fAcceleratedSpeed = m_fOffsetSpeed / OFFSET_FINISH_TIME;
            //当前速度
            float fCurSpeed = (m_fOffsetSpeed - fAcceleratedSpeed * m_fFinishElapseTime);
            // Speed falls from m_fOffsetSpeed to zero, and (v² − v0²)/(2a) has the opposite sign
            // of the speed. With speed 6 over one second, a is 6; at 0.5 s v is 3 and fCurLength
            // is (9 − 36)/12 = −2.25, ending at −3. So the camera moves against the drag
            // direction.
            float fCurLength = (fCurSpeed * fCurSpeed - m_fOffsetSpeed * m_fOffsetSpeed) / (2 * fAcceleratedSpeed);

            m_fTotalOffset = m_fInitOffset + fCurLength;
            // Reaching ±setLength pins the offset to the bound and ends the glide.
            if (Mathf.Abs(m_fTotalOffset) > setLength)
            {
                if (m_fTotalOffset > 0)
                {
                    m_fTotalOffset = setLength;
                }
                else
                {
                    m_fTotalOffset = -setLength;
                }
                m_bOffsetStart = false;
            }

            Transform cameraUIPCTransform = mCamera.transform;
            cameraUIPCTransform.position = m_vecInitPos + m_fTotalOffset * m_vecInitDir;

            UpdateItemPos();
            if (m_bOffsetStart == false)
            {
                // The resting offset becomes the base for the next glide or rebound.
                m_fInitOffset = m_fTotalOffset;
            }
        }
        else
        {
            if (!IsMouseDown())
            {
                // Starts at most one rebound per overshoot, after release. Its duration equals the
                // overshoot in units: offset 18 with setLength 16 gives 2 units over 2 seconds.
                if (m_bReboundStart == false && m_fReboundTotalTime <= 0 && Mathf.Abs(m_fTotalOffset) > setLength)
                {
                    m_bReboundStart = true;
                    m_fReboundElapseTime = 0;
                    m_fReboundLength = Mathf.Abs(m_fTotalOffset) - setLength;
                    m_fReboundTotalTime = m_fReboundLength / OFFSET_REBOUND_TIME;
                }

                if (m_bReboundStart && m_fReboundTotalTime > 0)
                {
                    m_fReboundElapseTime += Time.deltaTime;
                    if (m_fReboundElapseTime >= m_fReboundTotalTime)
                    {
                        m_bReboundStart = false;
                        m_fReboundElapseTime = m_fReboundTotalTime;
                    }

                    // Covers the overshoot linearly in time, reaching the full length when the
                    // elapsed time hits the total.
                    float fReboundAccDis = m_fReboundLength * m_fReboundElapseTime / m_fReboundTotalTime;
                    float fReboundSign = 1.0f;
                    // Moves toward zero: down from a positive base, up from a zero or negative
                    // one.
                    if (m_fInitOffset > 0)
                    {
                        fReboundSign = -1.0f;
                    }

                    m_fTotalOffset = m_fInitOffset + fReboundAccDis * fReboundSign;

                    Transform cameraUIPCTransform = mCamera.transform;
                    cameraUIPCTransform.position = m_vecInitPos + m_fTotalOffset * m_vecInitDir;

                    UpdateItemPos();
                    if (m_bReboundStart == false)
                    {
                        m_fInitOffset = m_fTotalOffset;
                    }
                }
            }
        }
    }

    bool IsMouseDown()
    {
        bool bRes = false;
        // Any touch counts on Android and iPhone, Fire1 elsewhere; while held, no rebound runs.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0)
            {
                bRes = true;
            }
        }
        else
        {
            if (Input.GetButton("Fire1"))
            {
                bRes = true;
            }
        }
        return bRes;
    }
    public delegate void UpdatePos(Vector3[] v);

    void OnDisable()
    {
        Debuger.Log("ArenaScreenManager is Disable");
        // Drops the pool's references and count without destroying objects, and resets the arena
        // panel's items when that panel exists.
        ArenaOnlineModelPoolMgr.Ins.RemoveAll();
        UiArenaOnlinePanel panel = PanelManage.me.GetPanel<UiArenaOnlinePanel>(PanelID.ArenaOnline);
        if(panel!=null)
            panel.ResetItem();
    }

    /// <summary>
    /// Full-screen rectangle in pixels, set by Init and used by CheckEffectPlay.
    /// </summary>
    Rect ScreenRect;
}
