/*
 * Slides the main camera along its initial right axis from horizontal touch or mouse drags in the
 * middle band of the screen, gliding to a stop after each input and rebounding from the drag
 * limits. SetLength picks the limit and sensitivity per panel, and Init reads that limit, captures
 * the camera's start position and axis, and enables input. Each frame Update passes a delta to
 * ProcessChange, which restarts the glide, and then ProcessOffsetUpdate advances the glide or
 * rebound and moves the camera. On GreatRoute, a set boat pulls the camera toward it while there
 * is no input.
 */
using UnityEngine;
using UI;

public class SceneTouch : MonoBehaviour
{
    Rect m_rectMouseCtrl;
    /// <summary>
    /// Turns each input delta into the glide's starting speed. SetLength replaces it with a
    /// width-scaled value: 7680 / 1280 = 6 on MainPanel at BASE_WIDTH, or 64000 / 1280 = 50 on
    /// GreatRoute.
    /// </summary>
    public float m_fSensitivity = 6f;
    bool m_bStart = false;
    private const float OFFSET_LENGTH	= 4.3f;         //总拖动区域的大小，左右各拖动OFFSET_LENGTH距离
    private const float OFFSET_ADDITION_LENGTH = 0.5f;  //超出总拖动区域后反弹的偏移值
    private const float OFFSET_FINISH_TIME = 1f;        //拖动刹车的总时间
    private const float OFFSET_REBOUND_TIME = 1f;       //拖动反弹的总时间
    private const float OFFSET_GREAT_LENGTH = 130f;		
    private const float SEAWAY_CAMERA_MOVE  = 2f;

    Vector3 m_vecInitPos    = Vector3.zero;
    Vector3 m_vecInitDir    = Vector3.zero;
    public float m_fInitOffset      = 0f;
    float m_fOffsetSpeed            = 0f;
    bool m_bOffsetStart             = false;
    float m_fFinishElapseTime       = 0f;
    public float m_fTotalOffset     = 0f;
    bool m_bReboundStart            = false;
    float m_fReboundElapseTime      = 0f;
    float m_fReboundTotalTime       = 0f;
    float m_fReboundLength          = 0f;
    /// <summary>
    /// Current drag limit, so offsets are clamped to plus or minus this value; it stays 0 until
    /// SetLength runs.
    /// </summary>
    float setLength 	= 0;
    public bool boolen				= true;
	/// <summary>
	/// GreatRoute target whose x distance from the camera is fed in like a drag while there is no
	/// input; a real drag or the start of a rebound sets it to null.
	/// </summary>
	public GameObject boat;
	public PanelID id;
	private const int BASE_WIDTH = 1280;

    void Start()
    {

    }

    void Update()
    {
        // IsCanShow returns true, so input is handled only after Init has set m_bStart and while
        // boolen is true.
        if (m_bStart && this.IsCanShow() && boolen)
        {
            if (!UICamera.isOverUI)
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
                {
                    if (Input.touchCount > 0)
                    {
                        Touch touch = Input.GetTouch(0);
                        if (m_rectMouseCtrl.Contains(touch.position))
                        {
                            ProcessChange(touch.deltaPosition.x);
                            if (touch.phase == TouchPhase.Moved)
                            {
                                boat = null;
                            }
                        }
					}else{
						if(boat != null && id == PanelID.GreatRoute
							&& GameData.Ins.m_mainCamera != null){

							// Positive when the camera's x is greater than the boat's; clamped to
							// plus or minus SEAWAY_CAMERA_MOVE before it is used as a drag delta.
							float length = GameData.Ins.m_mainCamera.transform.position.x-boat.transform.position.x;
							if(length > SEAWAY_CAMERA_MOVE){
								length = SEAWAY_CAMERA_MOVE;
							}
							if(length < -SEAWAY_CAMERA_MOVE){
								length = -SEAWAY_CAMERA_MOVE;
							}

							ProcessChange(length);
							if(Mathf.Abs(length) <= 3f){
								boat = null;
							}
						}
					}
                }
                else
                {
                    if (Input.GetButton("Fire1"))
                    {
                        if (m_rectMouseCtrl.Contains(Input.mousePosition))
                        {
                            // Mouse X is this frame's axis delta, so a held button with no
                            // movement falls under ProcessChange's 0.001 cutoff and changes
                            // nothing.
                            ProcessChange(Input.GetAxis("Mouse X"));
                            if (Mathf.Abs(Input.GetAxis("Mouse X")) > 0.001f)
                            {
                                boat = null;
                            }
                        }
					}else{
						if(boat != null && id == PanelID.GreatRoute
							&& GameData.Ins.m_mainCamera != null){

							float length = GameData.Ins.m_mainCamera.transform.position.x-boat.transform.position.x;
							if(length > SEAWAY_CAMERA_MOVE){
								length = SEAWAY_CAMERA_MOVE;
							}
							if(length < -SEAWAY_CAMERA_MOVE){
								length = -SEAWAY_CAMERA_MOVE;
							}

							ProcessChange(length);
							if(Mathf.Abs(length) <= 3f){
								boat = null;
							}
						}
					}
                }

                ProcessOffsetUpdate();
            }else{
				// Over UI, input is ignored but the boat pull still runs, with a wider clamp of
				// plus or minus 5.
				if(boat != null && id == PanelID.GreatRoute
					&& GameData.Ins.m_mainCamera != null){

					float length = GameData.Ins.m_mainCamera.transform.position.x-boat.transform.position.x;
					if(length > 5f){
						length = 5f;
					}
					if(length < -5f){
						length = -5f;
					}

					ProcessChange(length);
					ProcessOffsetUpdate();
				}
			}
        }
    }

    void ProcessChange(float fDeltaX)
    {
		float fDeltaXWithScreenScale = fDeltaX * m_fSensitivity;
		fDeltaXWithScreenScale = fDeltaX * m_fSensitivity;
        if (Mathf.Abs(fDeltaX) <= 0.001f)
        {
            return;
        }

        if (PanelManage.me.IsVisiblePanelById(UI.PanelID.MainPanel))
        {
            PanelManage.me.GetPanel<UiMain>(UI.PanelID.MainPanel).HideAirBubble();
        }

        // Each accepted delta restarts the glide from the current offset with the new speed,
        // replacing the old speed rather than adding to it, and cancels any rebound. Zeroing
        // m_fReboundTotalTime re-arms the rebound check.
        m_fInitOffset           = m_fTotalOffset;
        m_bOffsetStart          = true;
        m_fOffsetSpeed          = fDeltaXWithScreenScale;
        m_fFinishElapseTime     = 0f;
        m_bReboundStart         = false;
        m_fReboundTotalTime     = 0f;
    }

    void OnGUI()
    {
        bool bGUIShow = false;
        if (!bGUIShow)
        {
            return;
        }

        Rect rectMouseGUI = new Rect(m_rectMouseCtrl.min.x, Screen.height - m_rectMouseCtrl.max.y, m_rectMouseCtrl.width, m_rectMouseCtrl.height);
        GUI.Box(rectMouseGUI, ".");
    }

	public void SetLength(UI.PanelID panelid){
		if(PanelID.GreatRoute == panelid){
			m_fSensitivity = 64000f / (float)Screen.width;
			setLength = OFFSET_GREAT_LENGTH;
		}
		if(PanelID.MainPanel == panelid){
			setLength = OFFSET_LENGTH;
			m_fSensitivity = 7680f / (float)Screen.width;
		}
	}

    public void Init(UI.PanelID panelid)
    {
        // Input band in screen pixels with a bottom-left origin: full width, from 20% to 80% of
        // the height.
        m_rectMouseCtrl     = new Rect(0, Screen.height * 0.2f, Screen.width, Screen.height * 0.6f);
        m_bStart = true;

		if(PanelID.MainPanel == panelid){
			id = PanelID.MainPanel;
			
			m_fInitOffset = 0;
			m_fTotalOffset = 0;
		}
		if(PanelID.GreatRoute == panelid){
			// The route-map view is applied before the camera position and right axis are captured
			// below, so offsets are measured from that view.
			resetSeawayCameraTransform();
			
			this.id = PanelID.GreatRoute;
			m_fInitOffset       = -setLength;
			m_fTotalOffset      = -setLength;
		}
		
        Transform transCamera   = GameData.Ins.m_mainCamera.transform;
        m_vecInitPos            = transCamera.position;
        m_vecInitDir            = transCamera.right;

        m_bOffsetStart          = false;
        m_bReboundStart         = false;
        m_fReboundTotalTime     = 0f;

        // The camera starts 0.6 units further along the axis than the stored offset;
        // ProcessOffsetUpdate later places it at exactly the offset.
        transCamera.position    = m_vecInitPos + (m_fTotalOffset + 0.6f) * m_vecInitDir;
    }

    //重置到航线大地图的视角
    public void resetSeawayCameraTransform(){
		if (GameData.Ins.m_mainCamera == null)
		{
			return;
		}
		GameData.Ins.m_mainCamera.fieldOfView = 42f;
		GameData.Ins.m_mainCamera.transform.localPosition = new Vector3(-301.45f,65.2f,15f);
		GameData.Ins.m_mainCamera.transform.localEulerAngles = new Vector3(41.1f,180f,0f);
	}

    public bool IsCanShow()
    {
		return true;
    }

    public void Reset()
    {
        if (GameData.Ins.m_mainCamera == null)
        {
            m_bStart = false;
        }

        if (m_bStart)
        {
			m_fReboundTotalTime = 0;
            m_bOffsetStart      = false;
            m_bReboundStart     = false;
		
			m_fInitOffset       = -setLength;
			m_fTotalOffset      = -setLength;
        }
    }

	public void Reset(UI.PanelID panelid)
	{
		if (GameData.Ins.m_mainCamera == null)
		{
			m_bStart = false;
		}

		if (m_bStart)
		{
			// Puts the camera back at the captured start without Init's 0.6 shift, and sets the
			// offset to 0 or to the negative limit depending on the panel.
			Transform transCamera   = GameData.Ins.m_mainCamera.transform;			
			transCamera.position = m_vecInitPos;
            m_fReboundTotalTime = 0;
			m_bOffsetStart					 = false;
			m_bReboundStart					 = false;
			if(PanelID.MainPanel == panelid){
				m_fInitOffset = 0;
				m_fTotalOffset = 0;
			}
			if(PanelID.GreatRoute == panelid){
				m_fInitOffset       = -setLength;
				m_fTotalOffset      = -setLength;
			}
		}
	}

    void ProcessOffsetUpdate()
    {
        if (m_bOffsetStart)
        {
            m_fFinishElapseTime += Time.deltaTime;
            if (m_fFinishElapseTime >= OFFSET_FINISH_TIME)
            {
                m_fFinishElapseTime = OFFSET_FINISH_TIME;
                m_bOffsetStart      = false;
            }

            // With OFFSET_FINISH_TIME of 1, the speed falls linearly to 0, and addition is the
            // distance covered, with its sign opposite to the speed. For a speed of 6, after one
            // second: (0 - 36) / 12 = -3.
            float a         = m_fOffsetSpeed / OFFSET_FINISH_TIME;
            float new_v     = m_fOffsetSpeed - a * m_fFinishElapseTime;
            float addition  = (new_v * new_v - m_fOffsetSpeed * m_fOffsetSpeed) / (2f * a);

            m_fTotalOffset  = m_fInitOffset + addition;
			// Passing the limit ends the glide at the edge; with a limit of 4.3, an offset of 5
			// becomes 4.3.
			if(Mathf.Abs(m_fTotalOffset) > setLength){
				if(m_fTotalOffset > 0f){
					m_fTotalOffset = setLength;
				}else{
					m_fTotalOffset = -setLength;
				}
                m_bOffsetStart = false;
            }

            if (GameData.Ins.m_mainCamera == null)
            {
                return;
            }

            Transform transCamera       = GameData.Ins.m_mainCamera.transform;
            transCamera.position        = m_vecInitPos + m_fTotalOffset * m_vecInitDir;

            if (!m_bOffsetStart)
            {
                m_fInitOffset = m_fTotalOffset;
            }
        }
        else if (!this.IsMouseDown())
        {
            // A rebound starts only when nothing is pressed and the offset is within
            // OFFSET_ADDITION_LENGTH of the limit or beyond it. m_fReboundTotalTime stays positive
            // afterwards, so no new rebound starts until ProcessChange, Init or Reset clears it.
            if (!m_bReboundStart && m_fReboundTotalTime <= 0f && Mathf.Abs(m_fTotalOffset) > setLength - OFFSET_ADDITION_LENGTH)
            {
                m_bReboundStart = true;
                m_fReboundElapseTime = 0f;
                // With a limit of 4.3 and an offset of 4.3, the length is 0.5; at
                // OFFSET_REBOUND_TIME of 1 the rebound lasts 0.5 seconds and ends at 3.8.
                m_fReboundLength        = Mathf.Abs(m_fTotalOffset) - (setLength - OFFSET_ADDITION_LENGTH);
                m_fReboundTotalTime     = m_fReboundLength / OFFSET_REBOUND_TIME;
            
                boat = null;
				
            }

            if (m_bReboundStart && m_fReboundTotalTime > 0f)
            {
                m_fReboundElapseTime += Time.deltaTime;
                if (m_fReboundElapseTime >= m_fReboundTotalTime)
                {
                    m_bReboundStart                 = false;
                    m_fReboundElapseTime            = m_fReboundTotalTime;
                }

                // Moves linearly toward zero: down from a positive base, up from a zero or
                // negative one.
                float offset = m_fReboundLength * m_fReboundElapseTime / m_fReboundTotalTime;
                float direction = 1f;
                if (m_fInitOffset > 0f)
                {
                    direction = -1f;
                }
                m_fTotalOffset = m_fInitOffset + offset * direction;

                if (GameData.Ins.m_mainCamera == null)
                {
                    return;
                }

                Transform transCamera = GameData.Ins.m_mainCamera.transform;
                transCamera.position = m_vecInitPos + m_fTotalOffset * m_vecInitDir;

                if (!m_bReboundStart)
                {
                    m_fInitOffset = m_fTotalOffset;
                }
            }
        }
    }

    bool IsMouseDown()
    {
        // Any touch on mobile, or Fire1 held elsewhere, counts as pressed wherever it is on
        // screen.
        bool bResult = false;
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0)
            {
                bResult = true;
            }
        }
        else
        {
            if (Input.GetButton("Fire1"))
            {
                bResult = true;
            }
        }
        return bResult;
    }
}
