/*
 * Drives one ship marker on the seaway view: a UI widget with level, name and head icon, plus a
 * pooled 3D boat model and path that carry the boat. Init creates a ClientBoat, registers it in
 * the seaway data and calls Show, which subscribes the handlers here to its events; Hide removes
 * them. Data updates on the ClientBoat drive the model, path, icons and path animation; when that
 * animation ends the boat is cleared and its pooled objects go back to the pool. UpdateTransform
 * keeps the widget over the model on screen and hides it outside a given rectangle.
 */
using UnityEngine;
using Net.Data;
using Client.Data;
using DataMgr;
using UI;
public class ShipItem : MonoBehaviour {

	public int index;
	string id;
	public ClientBoat mShipData;
	public UILabel levelLab;
	public UILabel nameLab;
	public UISprite icon;
    public UISprite m_frameHead;
    public GameObject shipModel;
    public GameObject seawaypath;
    public GameObject baiqi;
    public GameObject baohu;
    private UIGreatRoutePanel greatPanel;

    /// <summary>
    /// True from the first PID event until OnClearBoat; UpdateTransform, IsShow and OnClearBoat do
    /// nothing while it is false.
    /// </summary>
    private bool isActivy;

    public GameObject effectChose;

    //相对shipmodel的偏移量
    Vector3 pos3 = new Vector3(-0.1f, -0.2f, 0);

    Vector3 pos;
    Vector3 pos2;

    CameraPathBezierAnimator cpBez;
    public bool CanPlunder = true;

    /// <summary>
    /// Cleared by IsShow when the model leaves the rectangle, which stops UpdateTransform from
    /// moving the widget; IsShow and OnSailTimeChanged set it again.
    /// </summary>
    private bool isUpdateUI = true;

    /// <summary>
    /// Adds i * 6 to each widget's depth, so repeated calls add up; example: i = 2 raises a depth
    /// of 5 to 17.
    /// </summary>
    public void SetDepth(int i)
    {
        levelLab.depth = levelLab.depth + i * 6;
        nameLab.depth = nameLab.depth + i * 6;
        icon.depth = icon.depth + i * 6;
        m_frameHead.depth = m_frameHead.depth + i * 6;

        UISprite sd= UI.PanelTools.Find<UISprite>(this.gameObject, "Bg");
        sd.depth = sd.depth + i * 6;

    }

	public void Init ()
	{
          mShipData = new ClientBoat();

          // The seaway data keeps this ClientBoat in its Boats list.
          DataManager.getSeawayData().Boats.Add(mShipData);
	      Show();
	}
    /// <summary>
    /// Subscribes with +=, so calling Show twice without Hide in between makes each handler run
    /// twice per event.
    /// </summary>
    public void Show()
    {

        if (isActivy )
        {
            if (seawaypath != null)
            {
                seawaypath.SetActive(true);
            }
            if (shipModel != null )
            {
                shipModel.SetActive(true);
            }
        }

        mShipData.OnPidChanged += OnPidChanged;
        mShipData.OnNickChanged += OnNickChanged;
        mShipData.OnHeadIconChanged += OnHeadIconChanged;
        mShipData.OnSeawayChanged += OnSeawayChanged;
        mShipData.OnTeamLevelChanged += OnTeamLevelChanged;
        mShipData.OnSailTimeChanged += OnSailTimeChanged;
        mShipData.OnQualityChanged += OnQualityChanged;
        mShipData.OnClearBoat += OnClearBoat;
        mShipData.ShowInfo += ShowInfo;
        UIEventListener.Get(this.gameObject).onClick = OpenPanel; 

    }

    void OpenPanel(GameObject go)
    {
        PanelManage.me.GetPanel<UIGreatRoutePanel>(PanelID.GreatRoute).OnShipModelClick(mShipData.boat.PID.ToString());
    }
    public void Hide()
    {
        mShipData.OnPidChanged -= OnPidChanged;
        mShipData.OnHeadIconChanged -= OnHeadIconChanged;
        mShipData.OnNickChanged -= OnNickChanged;
        mShipData.OnSeawayChanged -= OnSeawayChanged;
        mShipData.OnTeamLevelChanged -= OnTeamLevelChanged;
        mShipData.OnSailTimeChanged -= OnSailTimeChanged;
        mShipData.OnQualityChanged -= OnQualityChanged;
        mShipData.OnClearBoat -= OnClearBoat;
        mShipData.ShowInfo -= ShowInfo;
       if (seawaypath != null )
       {
           seawaypath.SetActive(false);
       }
       if (shipModel != null )
       {
           shipModel.SetActive(false);
       }
        
    }

    /// <summary>
    /// Projects the model's world position to screen space, lets IsShow toggle visibility against
    /// _rect, then, if still updating, converts that screen point through the UI camera and
    /// subtracts pos3. Example: pos3 is (-0.1, -0.2, 0), so the widget lands 0.1 right and 0.2 up
    /// from the converted point.
    /// </summary>
    public void UpdateTransform(Rect _rect)
    {
        if (!isActivy)
        {
            return;
        }
        if (shipModel == null || Camera.main == null)
        {
            return;
        }

        pos = Camera.main.WorldToScreenPoint(shipModel.transform.position);
        pos.z = 0;
        IsShow(_rect, pos);
        if (!isUpdateUI)
        {
            return;
        }

        if (UICamera.currentCamera == null )
        {

            // Falls back to an object named Camera when no current UI camera is set.
            UICamera.currentCamera = GameObject.Find("Camera").GetComponent<Camera>();
        }
       pos2 = UICamera.currentCamera.ScreenToWorldPoint(pos);
        pos2 -= pos3;
        this.transform.position = pos2;

    }

    public void OnHeadIconChanged(Boat newboat)
    {
        // A HeadPort of 0 leaves the icon unchanged.
        if (newboat.HeadPort == 0)
        {
            return;
        }
        // Both branches build the name the same way: C00 plus the digits from the third on;
        // example: 12345 gives C00345.
        if (newboat.HeadPort / 10000000 > 0)
        {

            icon.spriteName = "C00" + newboat.HeadPort.ToString().Substring(2);
        }
        else
        {
            icon.spriteName = "C00" + newboat.HeadPort.ToString().Substring(2);
        }
        Debuger.Log("船只头像id：" + newboat.HeadPort + "------");
        m_frameHead.spriteName =  Singleton<UserData>.me.GetFrameHead(newboat.Frame);
    }

	 public void OnPidChanged(Boat newboat)
	 {
	     // Marks the item active and shows it; the first CheckBoat after a clear always fires
	     // this, since PID goes first.
	     isActivy = true;
         if (!gameObject.activeSelf)
         {

             gameObject.SetActive(true);
         }
         
    }

     public void OnClearBoat()
     {
         if (!isActivy )
         {
             return;
         }
         // Releases the seaway data's shared model reference only if it points at this model.
         if (DataManager.getSeawayData().shipmodel == shipModel)
         {
             DataManager.getSeawayData().shipmodel = null;
         }
         // With the boat null, the ClientBoat's next CheckBoat treats the incoming boat as new and
         // fires every event.
         mShipData.boat = null;
            // Cuts the PID suffix added in OnQualityChanged before the model goes back to the
            // pool.
            shipModel.name=shipModel.name.Substring(0,6);
            Singleton<ResourcesPoolMgr>.me.SeawayProcessInstantiateObjectDead(shipModel, "Model/");
         Singleton<ResourcesPoolMgr>.me.SeawayProcessInstantiateObjectDead(seawaypath, "Model/");
         gameObject.SetActive(false);
         // cpBez must have been set by OnSailTimeChanged before this runs.
         cpBez.Stop();
         cpBez = null;
         shipModel = null;
         seawaypath = null;
         isActivy = false;
     }

     public void OnNickChanged(Boat newboat)
     {
         nameLab.text = newboat.Nick;
     }

     public void OnTeamLevelChanged(Boat newboat)
     {
         levelLab.text = newboat.TeamLevel.ToString();
     }

     public void OnQualityChanged(Boat newboat)
     {
         // Reuses the model when its first six characters already match the wanted quality's name,
         // only renaming it to carry the PID; otherwise it goes back to the pool and a new one is
         // fetched.
         if (shipModel != null )
         {
             if (shipModel.name.Substring(0, 6) == ("Boat0" + newboat.Quality))
             {
                 if (!shipModel.activeSelf)
                 {
                     shipModel.SetActive(true);
                 }
                 shipModel.name = shipModel.name.Substring(0, 6) + newboat.PID;
                 return;
             }
                shipModel.name = shipModel.name.Substring(0, 6);
                Singleton<ResourcesPoolMgr>.me.SeawayProcessInstantiateObjectDead(shipModel, "Model/");
         } 
         // Quality 0 falls back to the Boat01 model. Example: Quality 3 and PID 42 yield a model
         // named Boat0342.
         if (newboat.Quality == 0)
         {

             shipModel = Singleton<ResourcesPoolMgr>.me.InstantiateSeaObjectFromPathName("Model/", "Boat01" );
         }
         else
         {
             shipModel = Singleton<ResourcesPoolMgr>.me.InstantiateSeaObjectFromPathName("Model/", "Boat0" + newboat.Quality);
         } 
         shipModel.name = shipModel.name.Substring(0, 6) + newboat.PID;
     }

     public void OnSailTimeChanged(Boat newboat)
     {

         // Needs both seawaypath and shipModel set, which the Seaway and Quality events earlier in
         // CheckBoat provide.
         cpBez = seawaypath.GetComponent<CameraPathBezierAnimator>();
         cpBez.Stop();
         cpBez.animationTarget = shipModel.transform;
         cpBez.pathTime = 900f;
         // Starts the path at the point given by server time minus SailTime, so a boat that sailed
         // earlier appears part-way along.
         cpBez.SetPercent(Singleton<ServerTime>.me.serverTime - newboat.SailTime);
         // Clearing old handlers first keeps SendMsgUpdate from being attached once more on every
         // sail-time event.
         cpBez.ClearAnimationFinished();
         cpBez.AnimationFinished += SendMsgUpdate;
         cpBez.Play();

          isUpdateUI = true;
     }
     /// <summary>
     /// Runs when the path animation ends; only the player's own boat sends the open-boat message,
     /// then the boat clears itself through its ClientBoat.
     /// </summary>
     void SendMsgUpdate()
     {
         if (mShipData.boat.PID == Singleton<UserData>.me.player.User.Pid)
         {
             DataManager.getSeawayData().SendOpenBoatMsg(Singleton<UserData>.me.player.User.Pid ); 
         }
         mShipData.ClearBoat();
     }
     public void OnSeawayChanged(Boat newboat)
     {
        // The path name is BoatPath, the seaway number and the value from RandomSeaway; example:
        // seaway 2 and 1 give BoatPath21, and a path already named so is kept.
        int isNext = DataManager.getSeawayData().RandomSeaway(newboat.Seaway);
        if (seawaypath != null)
        {
            if (seawaypath.name == ("BoatPath" + newboat.Seaway.ToString()+isNext))
            {
                return;
            }
        }
        Singleton<ResourcesPoolMgr>.me.SeawayProcessInstantiateObjectDead(seawaypath, "Model/");
        seawaypath = Singleton<ResourcesPoolMgr>.me.InstantiateSeaObjectFromPathName("Model/", "BoatPath" + newboat.Seaway.ToString() + isNext);
     }

     public void OnStateChanged(Boat newboat)
     {

     }

     /// <summary>
     /// pos arrives as a Vector2, so its z is dropped before the rectangle test; visibility changes
     /// only while the item is active.
     /// </summary>
     public void IsShow(Rect _rect, Vector2 pos)
     {
         if (_rect.Contains(pos))
         {
            
             if (isActivy && !this.gameObject.activeSelf )
             {
                 this.gameObject.SetActive(true );
                 shipModel.SetActive(true);
                 isUpdateUI = true;
             }
             
         }
         else
         {
             if (isActivy && this.gameObject.activeSelf )
             {
                 this.gameObject.SetActive(false);
                 shipModel.SetActive(false);
                 isUpdateUI = false;
             }
             
         }
     }

     public void OnRobTimeChanged(Boat newboat)
     {

     }
     public void OnContentChanged(Boat newboat)
     {

     }

     /// <summary>
     /// Hides both flags, then stops at the first match: two or more robberies show baiqi; a much
     /// lower level or the player's own named labour show baohu; otherwise baiqi shows if the
     /// player robbed a boat that is not the player's.
     /// </summary>
     public void ShowInfo(Boat newboat)
     {

         baiqi.SetActive(false);
         baohu.SetActive(false);
         if (newboat.RobTimes >= 2)
         {
             baiqi.SetActive(true);
             return;
         }
             
         // Example: boat level 20 and player level 35 give -15, below -10, so baohu shows.
         if (newboat.TeamLevel - Singleton<UserData>.me.player.TeamLevel < -10)
         {
             baohu.SetActive(true);
             return; 
         }
         if (newboat.LabourID == Singleton<UserData>.me.player.Labour.Id && Singleton<UserData>.me.player.Labour.Name != string.Empty)
         {
             baohu.SetActive(true);
             return; 
         }
         if (newboat.RobbedBy == null)
         {
             return;
         }
         for (int i = 0; i < newboat.RobbedBy.Length; i++)
         {
             if (newboat.RobbedBy[i] == Singleton<UserData>.me.player.User.Pid && newboat.PID != Singleton<UserData>.me.player.User.Pid)
             {
                 baiqi.SetActive(true);
             }
         }
         
     }

     /// <summary>
     /// Reuses an existing hidden effect, returns if it is already showing, and creates one only
     /// when none exists; it is then parented to the model and scaled by quality.
     /// </summary>
     public void ShowChoseEffect()
     {
         if (effectChose == null)
         {
             effectChose = Singleton<ResourcesPoolMgr>.me.InstantiateSeaObjectFromPathName("Model/", "UI_Effect_Seaway_ChuanQuan");

         }
         else
         {
             if ( effectChose.activeSelf)
             {
                 return; 
             }
         }
            
         
         effectChose.SetActive(true);
         effectChose.transform.parent = shipModel.transform;
         effectChose.transform.localPosition = Vector3.zero;
         float scale = ScaleValue();
         effectChose.transform.GetChild(0).transform.localScale = new Vector3(scale,scale,scale);
         // Invoke calls SetEffectState by name after 3 seconds, so renaming that method breaks the
         // call.
         base.Invoke("SetEffectState", 3);
     }

     /// <summary>
     /// Maps quality 1 to 5 onto scales 12, 14, 17, 21 and 25; any other quality gives 0, which
     /// shrinks the effect to nothing.
     /// </summary>
     private int ScaleValue()
     {
         int scale = 0;
         switch (mShipData.boat.Quality)
         {
             case 1:
                 scale = 12;
                 break;
             case 2:
                 scale = 14;
                 break;
             case 3:
                 scale = 17;
                 break;
             case 4:
                 scale = 21;
                 break;
             case 5:
                  scale = 25 ;
                 break;
             default:
                 break;
         }
         return scale;
     }

     /// <summary>
     /// Returns the effect to the pool and drops the reference, so the next ShowChoseEffect creates
     /// a new one.
     /// </summary>
     private void SetEffectState()
     {
         Singleton<ResourcesPoolMgr>.me.SeawayProcessInstantiateObjectDead(effectChose, "Model/");
         effectChose = null;
     }
}
