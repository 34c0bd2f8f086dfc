/*
 * Drives the great-route sea map panel: it builds the island and ship items, keeps the daily
 * counters and cooldown labels current, and routes taps on islands, ships and buttons into server
 * requests through the shared seaway data object. Initimp wires every widget and callback once,
 * onShow subscribes to boat additions and requests map and boat data, and onHide undoes that
 * subscription and stops the repeating cooldown ticker. Many actions subscribe a method to
 * mData.MsgBackDo and then send a message, so the next server reply opens the matching panel or
 * camera flight. The per-frame update repositions every ship and island item against the screen
 * rect and runs a three-second lockout on the refresh button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Common;
using Net;
using Net.Data;

namespace UI
{
    public class UIGreatRoutePanel : PanelBase
    {
        private const PanelID id=PanelID.GreatRoute;
        private GameObject closeButton;
        private GameObject myIslandsBtn;
        private GameObject husongBtn;
        private GameObject PlunderShipTimeBtn;
        private GameObject IslandTimeBtn;
        private GameObject refAllShipBtn;
        private GameObject shipItemPab;
        private GameObject WarRewardBtn;
        private GameObject ShopBtn;
        private GameObject doubleOpenTips;
        private GameObject getEffect;

        private UILabel robbingTimeLab;//抢船冷却
        private UILabel occupyTimeLab;//抢岛冷却
        private UILabel husongTimeDay;//送航每天次数
        private UILabel robTimeDay;//抢夺每天次数
        private UILabel robBoatCDLab;
        private UILabel robIslandCDLab;
        private UILabel husongBtnLab;
        private UILabel doubleKaiqi;
        public UILabel miao;
        public UILabel arrTimeLab;
        private UISprite bg;

        /// <summary>
        /// One slot per island; Initimp fills the first GREATSEAWAY_ISLAND_ID_MAX entries from
        /// prefabs[2], and update, IslandBoxColliderController and CaemeraMove all index into this
        /// array.
        /// </summary>
        public IslandsItem[] islandItems = new IslandsItem[15];
        /// <summary>
        /// Grows in AddShip each time the seaway data raises OnBoatAdd; nothing in this panel
        /// removes entries, so Show and Hide are applied to every ship ever added.
        /// </summary>
        public List<ShipItem> shipItems = new List<ShipItem>();
        public Dictionary<int, List<Vector3>> wayPoints = new Dictionary<int, List<Vector3>>();

        /// <summary>
        /// True until the first onShow, which sends the initial roll-boats and island-changed
        /// requests instead of a boat update.
        /// </summary>
        private bool isFirst = true;
        /// <summary>
        /// Guards against subscribing AddShip twice: onShow subscribes and sets it, and onHide
        /// unsubscribes and clears it.
        /// </summary>
        private bool isEvent = false;
        private int boatIndex = 1;//页面固定显示的11个船
        private Color color;
        private SeawayData mData;
        /// <summary>
        /// Full-screen rect rebuilt on each onShow from the current screen size and passed to every
        /// item's UpdateTransform each frame.
        /// </summary>
        private Rect m_Scene;
        private GameObject mSceneObj;
        private GameObject rule;
        private UILabel maxRobTimes;
        /// <summary>
        /// Offset added to the chosen island model's position to place the end control point of the
        /// camera path.
        /// </summary>
        private Vector3 endPos = new Vector3(0, 60, -60);
        private Vector3 lookpos = new Vector3(0, -9, 0);
        private UILabel robIslandTimes;
        private UILabel robIslandMaxTimes;
        private GameObject objIslandItemPre;

        /// <summary>
        /// One-based island id parsed from a model click; island data is read at islandID - 1.
        /// </summary>
        private int islandID = -1;
        /// <summary>
        /// Cleared when the refresh-all-ships button is used; update sets it back after net reaches
        /// three seconds.
        /// </summary>
        private bool isCanClick = true;
        private int needDiaNum;
        private SceneTouch touchScene;
        /// <summary>
        /// Seconds left on each cooldown, recomputed on every tick; once a tick finds the cooldown
        /// over, its handler unsubscribes and the last value stays.
        /// </summary>
        private int mRobBoatCD;
        private int mRobIslandCD;
        private int arrTime;
        private float net = 0;

        private CameraPathBezier cpBez;
        private CameraPathBezierAnimator cpBezAnima;

        private GameObject mCameraPath;

        public override PanelID GetPanelID()
        {
            return PanelID.GreatRoute;
        }

        /// <summary>
        /// Runs once to look up widgets under Root by path and bind their click and press handlers.
        /// It needs at least three prefabs: index 1 is the ship item and index 2 the island item.
        /// Root is deactivated at the end, so the panel stays hidden until it is shown.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
           
            doubleOpenTips = PanelTools.Find(Root, "CdQu/Tips");
            doubleOpenTips.SetActive(false);
            doubleKaiqi = PanelTools.Find<UILabel>(Root, "CdQu/KaiQi");
            doubleKaiqi.color = Color.white;
            getEffect = PanelTools.Find(Root, "YunSongButton/Effect");
            getEffect.SetActive(false);
            bg = PanelTools.Find<UISprite>(Root, "Sprite");
            WarRewardBtn = PanelTools.Find(Root, "JiLuButton");
            UIEventListener.Get(WarRewardBtn).onClick = OnWarRewardBtnClick;
            robBoatCDLab = PanelTools.Find<UILabel>(Root, "CdQu/QiangChuan/Time");
            robIslandCDLab = PanelTools.Find<UILabel>(Root, "CdQu/HaiDao/Time");
            // The cooldown labels turn green when a cooldown ends, so the starting colour is
            // stored here to put back while a countdown runs.
            color = this.robBoatCDLab.color;
            IslandTimeBtn = PanelTools.Find(Root, "CdQu/HaiDao/Button");
            UIEventListener.Get(IslandTimeBtn).onClick = UpdateIslandCD;
            PlunderShipTimeBtn = PanelTools.Find(Root, "CdQu/QiangChuan/Button");
            UIEventListener.Get(PlunderShipTimeBtn).onClick = UpdateRobBoatCD;
            husongTimeDay = PanelTools.Find<UILabel>(Root, "CdQu/HuSong/CiShu");
            robTimeDay = PanelTools.Find<UILabel>(Root, "CdQu/QiangDuo/CiShu");
            maxRobTimes = PanelTools.Find<UILabel>(Root, "CdQu/QiangDuo/ShuZi");
            husongBtnLab = PanelTools.Find<UILabel>(Root, "YunSongButton/Label");
            miao = PanelTools.Find<UILabel>(Root, "HuanYiPiButton/miao");
            refAllShipBtn = PanelTools.Find(Root, "HuanYiPiButton");
            husongBtn = PanelTools.Find(Root, "YunSongButton");

            UIEventListener.Get(refAllShipBtn).onClick = HuanYiPiButtonClick;
            shipItemPab = prefabs[1];
  
            myIslandsBtn = PanelTools.Find(Root, "HaiDaoButton");
            UIEventListener.Get(myIslandsBtn).onClick = OnMyIslandsClick;
            arrTimeLab = PanelTools.Find<UILabel>(Root, "YunSongButton/Time");
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack"); 

            ShopBtn = PanelTools.Find(Root, "ShopButton");
            UIEventListener.Get(ShopBtn).onClick = OnSeawayShopClick;

            UIEventListener.Get(PanelTools.Find(Root, "CdQu/Bg")).onPress = OnDoublePress;

            objIslandItemPre = PanelTools.Find(Root, "IslandItemPre");
            // Creates one island item per island id under the IslandItemPre node; Init is called
            // later in onShow, not here.
            for (int i = 0; i < (int)GREATSEAWAY_ISLAND_ID.GREATSEAWAY_ISLAND_ID_MAX; i++)
            {
                GameObject islandItemObj = PanelTools.AddChild(objIslandItemPre, prefabs[2]);
                islandItems[i] = islandItemObj.GetComponent<IslandsItem>();
            }

            // The camera path is created up front and its components cached; CaemeraMove checks
            // both again and creates them if they are null.
            mCameraPath = Singleton<ResourcesPoolMgr>.me.InstantiateSeaObjectFromPathName("Model/", "GreatCameraPath");
            if (cpBez == null)
            {
                cpBez = mCameraPath.GetComponent<CameraPathBezier>();
                cpBezAnima = mCameraPath.GetComponent<CameraPathBezierAnimator>();
            }
           
            rule = PanelTools.Find(Root, "Rule");
            UIEventListener.Get(PanelTools.Find(Root, "BangZhu")).onClick = OnClickRule;
            UIEventListener.Get(PanelTools.Find(Root, "Rule/ButtonClose")).onClick = OnClickCloseRule;

            Root.SetActive(false);
            UIEventListener.Get(PanelTools.Find(Root, "CdQu/QiangDuo/Button")).onClick = OnBuyRobBoatTimes;
            robIslandTimes = PanelTools.Find<UILabel>(Root, "CdQu/QiangDao/CiShu");
            robIslandMaxTimes =  PanelTools.Find<UILabel>(Root, "CdQu/QiangDao/ShuZi");
        }

        /// <summary>
        /// Price lookup for buying extra rob attempts: the count already bought indexes the cost
        /// table. For example, with a three-entry table, a player who has bought twice pays
        /// NeedMoney[2], and a fourth try shows the limit tip and stops. needDiaNum is kept for the
        /// confirm callback.
        /// </summary>
        private void OnBuyRobBoatTimes(GameObject go)
        {
            needDiaNum = 0;
            SystemRefreshCostData data = Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.SeawayRobBoatIsland);
            if (Singleton<UserData>.me.player.Seaway.RobBoatBuyTimes >= data.NeedMoney.Length)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById((int)StringIndex.Name609), ErrorID.Def);
                return;
            }
            needDiaNum = data.NeedMoney[Singleton<UserData>.me.player.Seaway.RobBoatBuyTimes];
            string content = string.Format(Singleton<StringManager>.me.GetById((int)StringIndex.Name1113), needDiaNum);
            PanelManage.me.ShowCommonTips_3(content, ErrorID.Def, SendBuyRobTimes, null, true);  
        }

        /// <summary>
        /// Called from the confirm dialog; it compares the stored price with the current diamond
        /// count before sending, and the server reply refreshes the counters through
        /// UpdateRobTimes.
        /// </summary>
        private void SendBuyRobTimes()
        {
            if (needDiaNum > Singleton<UserData>.me.player.Diamond)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById((int)StringIndex.Name17), ErrorID.Def);
                return;
            }
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("seaway/buyrobboattimes", UpdateRobTimes, false);
        }

        private void UpdateRobTimes(List<MsgData> datalist)
        {
          UpdateDalityTimes();  
        }

        /// <summary>
        /// The rule popup and its scroll view both get their panel depth raised so they draw above
        /// the map.
        /// </summary>
        private void OnClickRule(GameObject go)
        {
            rule.SetActive(true);
            Singleton<GameUIManager>.me.SetUIPanelDepth(rule);
            Singleton<GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(rule, "ScrollViewBody/ScrollView"));
        }

        private void OnClickCloseRule(GameObject go)
        {
            rule.SetActive(false);
        }

        public override string GetResPath()
        {
            return "UiSeawayMain.prefab";
        }

        /// <summary>
        /// Press-and-hold on the cooldown background shows the tips node, and releasing hides it.
        /// </summary>
        private void OnDoublePress(GameObject go,bool ispress)
        {
            if (ispress)
            {
                if (doubleOpenTips.activeSelf == false)
                {
                    doubleOpenTips.SetActive(true);                
                }
            }
            else
            {
                doubleOpenTips.SetActive(false);               
            }
        }

        /// <summary>
        /// Order matters: mData must be fetched before the subscription block and the map requests,
        /// and touchScene must be found before its camera reset. The subscription block runs only
        /// when isEvent is false, so showing the panel again without hiding it does not add AddShip
        /// twice.
        /// </summary>
        protected override void onShow()
        {
            Game.Ins.SetMainSceneShow(true);
            m_Scene = new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height);
            base.onShow();
            mData = DataMgr.DataManager.getSeawayData();
            mData.showPanelID = PanelID.GreatRoute;
            if (!isEvent)
            {
                mData.OnBoatAdd += AddShip;
                UpdateDalityTimes();
                for (int i = 0; i < (int)GREATSEAWAY_ISLAND_ID.GREATSEAWAY_ISLAND_ID_MAX; i++)
                {
                    islandItems[i].Init(i);
                }
                for (int i = 0; i < shipItems.Count; i++)
                {
                    shipItems[i].Show();
                }
                isEvent = true;
            }
            // The SceneTouch component lives on this panel's root and is reset here so the sea
            // camera starts from its default transform on each show.
            touchScene = Utils.getComponentSingleton<SceneTouch>(PanelManage.me.getPanelById(PanelID.GreatRoute).Root);
            touchScene.resetSeawayCameraTransform();
            touchScene.boolen = true;
            touchScene.Reset();
            mData.SendOpenIslandMapMsg();
            if (isFirst == true)
            {
                mData.isRollBoats = true;
                mData.SendRollBoatsMsg();
                mData.SendGetIslandChanged();
                isFirst = false;
            }
            else
            {
                // On later shows only the boats already known are refreshed, and no request is
                // sent when the boat list string is empty.
                if (mData.StrBoatList() != string.Empty)
                    mData.SendUpdateBoatsMsg(mData.StrBoatList());
            }
            
            Singleton<GuideManager>.me.ActivityTextTips();
            // Restarts both cooldown tickers, since each one unsubscribes itself when its cooldown
            // ends.
            UpdateCDTimeEvent();
            // Colliders are switched off by CaemeraMove during a camera flight, so they are turned
            // back on whenever the panel is shown.
            IslandBoxColliderController(true);
        }

        /// <summary>
        /// Removing each handler before adding it keeps a single subscription when this is called
        /// again while a cooldown is still running.
        /// </summary>
        public void UpdateCDTimeEvent()
        {
            Game.Ins.UpdateCDTimeDo -= UpdateRobIslandCDTime;
            Game.Ins.UpdateCDTimeDo -= UpdateRobBoatCDTime;
            Game.Ins.UpdateCDTimeDo += UpdateRobIslandCDTime;
            Game.Ins.UpdateCDTimeDo += UpdateRobBoatCDTime;
            Game.Ins.InvokeRepet();
        }

        /// <summary>
        /// The rob limit shown is three plus purchased attempts, so after two purchases the label
        /// reads "/5". The island rob limit is written as a fixed "/6".
        /// </summary>
        public void UpdateDalityTimes()
        {
            husongTimeDay.text = Singleton<UserData>.me.player.Seaway.SailTimes.ToString();
            robTimeDay.text = Singleton<UserData>.me.player.Seaway.RobBoatTimes.ToString();
            maxRobTimes.text = "/" + (3 + Singleton<UserData>.me.player.Seaway.RobBoatBuyTimes);
            robIslandTimes.text = Singleton<UserData>.me.player.Seaway.RobIslandTimes.ToString();
            robIslandMaxTimes.text = "/" + (6).ToString();
        }

        /// <summary>
        /// Reset cost grows with the number of resets already made and clamps to the last table
        /// entry once past the end. With four entries and six resets, the price is NeedMoney[3].
        /// Confirming calls the seaway data's reset message directly.
        /// </summary>
        private void UpdateRobBoatCD(GameObject go)
        {
            SystemRefreshCostData data = Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.RobBoatCD);
            int curIndex = Singleton<UserData>.me.player.Seaway.ResetRobCDTimes;
            int diaNum = curIndex >= data.NeedMoney.Length ? data.NeedMoney[(data.NeedMoney.Length-1)] : data.NeedMoney[curIndex];
            string content = Singleton<StringManager>.me.GetById((int)StringIndex.Name527) + diaNum + Singleton<StringManager>.me.GetById((int)StringIndex.Name528);
            PanelManage.me.ShowCommonTips_3(content, ErrorID.Def, mData.SendResetRobCDMsg, null, true);       
        }

        public void ChangOpenShow(bool isOpen)
        {
            doubleKaiqi.text = isOpen ? Singleton<StringManager>.me.GetById((int)StringIndex.Name738) : Singleton<StringManager>.me.GetById((int)StringIndex.Name739);
        }

        /// <summary>
        /// Same pricing rule as the boat cooldown reset, using the island cooldown table and reset
        /// count.
        /// </summary>
        private void UpdateIslandCD(GameObject go)
        {
            SystemRefreshCostData data = Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.RobIslandCD);
            int curIndex = Singleton<UserData>.me.player.Seaway.ResetAttackIslandCDTimes;
            int diaNum = curIndex >= data.NeedMoney.Length ? data.NeedMoney[(data.NeedMoney.Length - 1)] : data.NeedMoney[curIndex];
            string content = Singleton<StringManager>.me.GetById((int)StringIndex.Name527) + diaNum + Singleton<StringManager>.me.GetById((int)StringIndex.Name528);
            PanelManage.me.ShowCommonTips_3(content, ErrorID.Def, mData.SendResetattackIslandCDMsg, null, true);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            Root.SetActive(false);
            Game.Ins.SetMainSceneShow(false);
        }

        /// <summary>
        /// Each new ship item gets a draw depth from boatIndex, which cycles 1 through 11: after
        /// the eleventh ship the counter reaches 12 and wraps back to 1.
        /// </summary>
        public void AddShip(Boat newboat)
        {
            Debuger.Log(newboat.PID);
            GameObject temp = PanelTools.AddChild(Root, shipItemPab);
            ShipItem newShip = temp.GetComponent<ShipItem>();
            newShip.Init();
            newShip.SetDepth(boatIndex);
            newShip.mShipData.CheckBoat(newboat);
            shipItems.Add(newShip);
            boatIndex++;
            if (boatIndex == 12)
                boatIndex = 1;
        }

        /// <summary>
        /// Stops the repeating cooldown invoke and clears the selected boat. Items are hidden and
        /// AddShip unsubscribed only if onShow set isEvent, so a hide without a show is harmless.
        /// </summary>
        protected override void onHide()
        {
            base.onHide();
            Game.Ins.CancleInvokeDo();
            touchScene.boat = null;
            if (isEvent == true)
            {
                for (int i = 0; i < (int)GREATSEAWAY_ISLAND_ID.GREATSEAWAY_ISLAND_ID_MAX; i++)
                {
                    islandItems[i].Hide();
                }
                for (int i = 0; i < shipItems.Count; i++)
                {
                    shipItems[i].Hide();
                }
                mData.OnBoatAdd -= AddShip;
                isEvent = false;
            }

        }

        /// <summary>
        /// The my-islands button and background width are changed only when ownership no longer
        /// matches the button's visibility, so SetBg runs once per change rather than every frame.
        /// </summary>
        public override void update()
        {
            base.update();
            if (mData.ishaveMyIsland && myIslandsBtn.activeSelf == false)
            {
                myIslandsBtn.SetActive(true);
                SetBg(true);
            }
            if (!mData.ishaveMyIsland && myIslandsBtn.activeSelf == true)
            {
                myIslandsBtn.SetActive(false);
                SetBg(false);
            }

            // Refresh lockout countdown: net adds frame time and the label shows 3 minus its whole
            // seconds. At net 0.5 it reads "(3)", at 1.2 "(2)", at 2.9 "(1)", and at 3 or more the
            // button is usable again and net returns to zero.
            if (isCanClick == false)
            {
                net +=  Time.deltaTime;

                if (miao.gameObject.activeSelf == false)
                {
                    miao.gameObject.SetActive(true);
                }
                miao.text = "(" + (3 - (int)net).ToString() + ")";
                if (net >= 3)
                {
                    isCanClick = true;
                    net = 0;
                }
            }
            else
            {
                if (miao.gameObject.activeSelf == true)
                {
                    miao.gameObject.SetActive(false);
                }
            }

            for (int i = 0; i < shipItems.Count; i++)
			{
                 shipItems[i].UpdateTransform(m_Scene);
			}
            
            for (int i = 0; i < islandItems.Length; i++)
            {
                islandItems[i].UpdateTransform(m_Scene);
            }
        }

        /// <summary>
        /// Ticker handler while the player's boat is under way: remaining time is 900 minus seconds
        /// since SailTime, so a boat that sailed 300 seconds ago shows 600. The label text changes
        /// only while the value is positive. Once the state is no longer GOING, the label is hidden
        /// and the handler unsubscribes itself.
        /// </summary>
        private void UpdateBoatArriveTime()
        {
            if (mData.myBoat.boat.State ==(int)BoatState.GOING)
            {
                arrTime = System.Convert.ToInt32(900 - (Singleton<ServerTime>.me.serverTime - mData.myBoat.boat.SailTime));
                if (arrTimeLab.gameObject.activeSelf == false)
                {
                    arrTimeLab.gameObject.SetActive(true);
                }
                if (arrTime > 0)
                {
                    arrTimeLab.text = string.Format(Singleton<StringManager>.me.GetById((int)StringIndex.Name740), Utils.GetTimeSeawayTime(arrTime));
                }
            }
            else
            {
                if (arrTimeLab.gameObject.activeSelf == true)
                {
                    arrTimeLab.gameObject.SetActive(false);                  
                }
                Game.Ins.UpdateCDTimeDo -= UpdateBoatArriveTime;
            }
        }

        /// <summary>
        /// Remaining island cooldown is 600 minus seconds since RobIslandCD; a cooldown started 100
        /// seconds ago gives 500. A value of exactly zero still counts as running here, and only a
        /// negative value switches to the ready text, hides the reset button and unsubscribes.
        /// </summary>
        private void UpdateRobIslandCDTime()
        {
            mRobIslandCD = System.Convert.ToInt32(600 - (Singleton<ServerTime>.me.serverTime - Singleton<UserData>.me.player.Seaway.RobIslandCD));
            if (mRobIslandCD >= 0)
            {
                if (IslandTimeBtn.activeSelf == false) IslandTimeBtn.SetActive(true);
                robIslandCDLab.text = Utils.GetTimeSeawayTime(mRobIslandCD);
                robIslandCDLab.color = color;
            }
            else
            {
                robIslandCDLab.text = Singleton<StringManager>.me.GetById((int)StringIndex.Name93);
                robIslandCDLab.color = Color.green;
                if (IslandTimeBtn.activeSelf == true) IslandTimeBtn.SetActive(false);
                Game.Ins.UpdateCDTimeDo -= UpdateRobIslandCDTime;
            }
        }

        /// <summary>
        /// Same 600-second rule for the boat cooldown, except zero already counts as finished, so
        /// at zero the ready text shows and the handler unsubscribes.
        /// </summary>
        private void UpdateRobBoatCDTime()
        {
            mRobBoatCD = System.Convert.ToInt32(600 - (Singleton<ServerTime>.me.serverTime - Singleton<UserData>.me.player.Seaway.RobBoatCD));
            if (mRobBoatCD > 0)
            {
                if (PlunderShipTimeBtn.activeSelf == false) PlunderShipTimeBtn.SetActive(true);
                robBoatCDLab.text = Utils.GetTimeSeawayTime(mRobBoatCD);
                robBoatCDLab.color = color;
            }
            else
            {
                robBoatCDLab.text = Singleton<StringManager>.me.GetById((int)StringIndex.Name93);
                robBoatCDLab.color = Color.green;
                if (PlunderShipTimeBtn.activeSelf == true) PlunderShipTimeBtn.SetActive(false);
                Game.Ins.UpdateCDTimeDo -= UpdateRobBoatCDTime;
            }
        }

        /// <summary>
        /// With the my-islands button visible the background is 522 wide at x 197; without it, 424
        /// wide at x 246.
        /// </summary>
        private void SetBg(bool b)
        {
			if (b)
			{
                bg.width = 522;
                bg.transform.localPosition = new Vector3(197, -256, 0);
			}
			else
			{
                bg.width = 424;
                bg.transform.localPosition = new Vector3(246, -256, 0);
			}
        }

        private void OnWarRewardBtnClick(GameObject go)
        {
            mData.SendBattleLogMsg();
        }

        /// <summary>
        /// The panel opens from the server reply: OpenMyIslandPanel is subscribed to MsgBackDo
        /// before the request is sent. Without an island of their own, the player only sees a tip.
        /// </summary>
        private void OnMyIslandsClick(GameObject go = null)
        {
            if (mData.ishaveMyIsland)
            {
                mData.MsgBackDo += OpenMyIslandPanel;
                mData.SendMyIslandMsg();
            }
            else
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById((int)StringIndex.Name529),ErrorID.Def);
            }
        }

        private void OpenMyIslandPanel()
        {
            mData.showPanelID=PanelID.GreatMyIsland;
            camerago();
        }

        /// <summary>
        /// Turns off scene touch handling and hides this panel before the camera flight starts.
        /// </summary>
        private void camerago()
        {
            touchScene.boolen = false;
            SetVisible(false);
            CaemeraMove();
        }

        /// <summary>
        /// Flies the main camera from its current position to a point offset by endPos from the
        /// island at mData.mIslandIndex, which must be a valid index into islandItems. The field of
        /// view is set to 20 first. Island colliders are disabled so the models stop taking taps
        /// during the flight, and ShowMyIsland runs when the animation finishes.
        /// </summary>
        private void CaemeraMove()
        {
            Camera.main.fieldOfView = 20;
            if (mCameraPath == null)
            {
                mCameraPath = Singleton<ResourcesPoolMgr>.me.InstantiateSeaObjectFromPathName("Model/", "GreatCameraPath");
            }
            if (cpBez == null)
            {
                cpBez = mCameraPath.GetComponent<CameraPathBezier>();
                cpBezAnima = mCameraPath.GetComponent<CameraPathBezierAnimator>();
            }
            cpBezAnima.Stop();
            cpBez.controlPoints[0].transform.position = Camera.main.transform.position;
            cpBez.controlPoints[1].transform.position = islandItems[mData.mIslandIndex].islandModel.transform.position + endPos;
            cpBez.target = islandItems[mData.mIslandIndex].islandModel.transform;
            cpBezAnima.animationTarget = Camera.main.gameObject.transform;
            IslandBoxColliderController(false);
            cpBezAnima.Play();
            // ShowMyIsland is removed before it is added, so it stays subscribed once.
            cpBezAnima.AnimationFinished -= ShowMyIsland;
            cpBezAnima.AnimationFinished += ShowMyIsland;
        }

        /// <summary>
        /// Items whose island model is not yet present are skipped.
        /// </summary>
        private void IslandBoxColliderController(bool isopen)
        {
            for (int i = 0; i < islandItems.Length; i++)
            {
                if (islandItems[i].islandModel != null)
                {
                    islandItems[i].islandModel.GetComponent<BoxCollider>().enabled = isopen;                  
                }
            }
        }

        private void ShowMyIsland()
        {
            mData.showPanelID = PanelID.GreatMyIsland;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GreatMyIsland, null, true);
        }

        /// <summary>
        /// At two or more sails, only a tip is shown. Otherwise OpenMyBoatBack is subscribed before
        /// the open-boat request so that it handles the reply.
        /// </summary>
        private void OnHuSongBtnClick(GameObject go)
        {
            if (Singleton<UserData>.me.player.Seaway.SailTimes >= 2)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById((int)StringIndex.Name530), ErrorID.Def);
                return;
            }
            DataMgr.DataManager.getSeawayData().MsgBackDo += OpenMyBoatBack;
            DataMgr.DataManager.getSeawayData().SendOpenBoatMsg(Singleton<UserData>.me.player.User.Pid);
        }

        /// <summary>
        /// Switches to the my-ship panel, loads that panel's boat view with the player's boat data,
        /// then hides this panel and the main scene.
        /// </summary>
        private void OpenMyBoatBack()
        {
            mData.showPanelID = PanelID.GreatMyShip;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GreatMyShip, null, true);
            ClientBoat boat = PanelManage.me.GetPanel<UIGreatMyShipPanel>(PanelID.GreatMyShip).mboat;
            boat.CheckBoat(DataMgr.DataManager.getSeawayData().myBoat.boat);
            SetVisible(false);
            Game.Ins.SetMainSceneShow(false);
        }

        /// <summary>
        /// Points the scene touch at the player's own ship model, with its highlight effect, and
        /// shows a tip; the boat becomes null if the ship is not in the list.
        /// </summary>
        public void OnYunSongZhongBtnClick(GameObject go)
        {
            touchScene.boat = GetShipModel(Singleton<UserData>.me.player.User.Pid, true);
            PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById((int)StringIndex.Name531),ErrorID.Def);
        }

        /// <summary>
        /// Linear search of the ship items for the first one whose boat PID matches, skipping items
        /// with no boat. It returns null when none match, and highlights the match only when
        /// isMyBoat is true.
        /// </summary>
        public GameObject GetShipModel(long pid, bool isMyBoat)
        {
            GameObject go = null;
            for (int i = 0; i < shipItems.Count; i++)
            {
                if (shipItems[i].mShipData.boat ==null)
                {
                    continue;
                }
                if (shipItems[i].mShipData.boat.PID == pid)
                {
                    go = shipItems[i].shipModel;
                    if (isMyBoat)
                    {
                        shipItems[i].ShowChoseEffect();
                    }
                    break;
                }
            }
            return go;
        }

        /// <summary>
        /// If the reward flag is set, it is only cleared; otherwise the request path is stored in
        /// mData.req and the reward panel is opened.
        /// </summary>
        public void GetBoatReward(GameObject go)
        {
            if (mData.isCanGetReward)
            {
                mData.isCanGetReward = false;
            }
            else
            {
                mData.req = "seaway/getboatreward";
                ShowReward();
            }
            
        }

        private void ShowReward()
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GreatGetBoatReward, null, true);
        }

        /// <summary>
        /// Rebinds the sail button's click handler and label to the boat state: FREE starts a sail,
        /// GOING shows the under-way tip and starts the arrival countdown, and BACK collects the
        /// reward and shows the effect. The effect is hidden first so only BACK leaves it on, and
        /// any other state changes only that.
        /// </summary>
        public void OnMyBoatStateChanged(int state)
        {
            getEffect.SetActive(false);
            switch (state)
            {
                case (int)BoatState.FREE:
                    husongBtnLab.text = Singleton<StringManager>.me.GetById((int)StringIndex.Name534);
                    UIEventListener.Get(husongBtn).onClick = OnHuSongBtnClick;
                    break;
                case (int)BoatState.GOING:
                    husongBtnLab.text = Singleton<StringManager>.me.GetById((int)StringIndex.Name533);
                    UIEventListener.Get(husongBtn).onClick = OnYunSongZhongBtnClick;
                    Game.Ins.UpdateCDTimeDo -= UpdateBoatArriveTime;
                    Game.Ins.UpdateCDTimeDo += UpdateBoatArriveTime;
                    // The repeating invoke is started only if it is not already running, so an
                    // active cooldown ticker is not restarted.
                    if (Game.Ins.isDoing==false)
                    {
                        Game.Ins.InvokeRepet();
                    }
                    break;
                case (int)BoatState.BACK:
                    husongBtnLab.text = Singleton<StringManager>.me.GetById((int)StringIndex.Name532);
                    UIEventListener.Get(husongBtn).onClick = GetBoatReward;
                    getEffect.SetActive(true);
                    break;
            }
        }

        private long cdTimeSceonds;
        /// <summary>
        /// While the boat is in the YUYUE state, shows seconds from the current server time to
        /// cdTimeSceonds and updates the label only while that is positive. In any other state it
        /// hides the label and unsubscribes itself.
        /// </summary>
        private void UpdateYuyueTime()
        {
            if (mData.myBoat.boat.State == (int)BoatState.YUYUE)
            {
                long time = System.Convert.ToInt64(cdTimeSceonds-Singleton<ServerTime>.me.serverTime);
                if (arrTimeLab.gameObject.activeSelf == false) arrTimeLab.gameObject.SetActive(true);
                if (time > 0)
                {
                    arrTimeLab.text = Utils.GetTimeDiffFormatString(time);
                }
                
            }
            else
            {
                if (arrTimeLab.gameObject.activeSelf == true) arrTimeLab.gameObject.SetActive(false);
                Game.Ins.UpdateCDTimeDo -= UpdateYuyueTime;
            }
        }

        /// <summary>
        /// Model names carry one-based island ids, and int.Parse throws on a non-numeric id. An
        /// owner PID of 0 means unowned and leads to a capture confirmation; the player's own PID
        /// opens their island; any other owner leads to the rob-island flow.
        /// </summary>
        public void OnIslandModelClick(string id)
        {
            touchScene.boat = null;
            islandID = int.Parse(id);
            ClientIslandInfo idata = mData.Islands[islandID-1];
            if (idata.info.PID == 0)
            {
                if (mData.ishaveMyIsland)
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById((int)StringIndex.Name524), ErrorID.Def);
                    return;
                }
                // The threshold works out to 21600; at or above it, the capture is refused with a
                // tip.
                if (Singleton<UserData>.me.player.Seaway.CaptureIslandTime >= (86400 / 4))
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById((int)StringIndex.Name525), ErrorID.Def);
                    return;
                }
                string payStr = string.Empty;
                // The price wording depends on IslandCoinOrDio for this island, with separate text
                // for the LONG_SHAN island or for ids above XING_HAI.
                if (DataMgr.DataManager.getSeawayData().IslandCoinOrDio(islandID-1) == true)
                {
                    payStr = islandID == (int)GREATSEAWAY_ISLAND_ID.GREATSEAWAY_ISLAND_ID_LONG_SHAN ? "(" + Singleton<StringManager>.me.GetById((int)StringIndex.Name1112) + ")?" : Singleton<StringManager>.me.GetById((int)StringIndex.Name741);
                }
                else {
                    payStr = islandID > (int)GREATSEAWAY_ISLAND_ID.GREATSEAWAY_ISLAND_ID_XING_HAI ? "(" + Singleton<StringManager>.me.GetById((int)StringIndex.Name1111) + ")?" : Singleton<StringManager>.me.GetById((int)StringIndex.Name742);
                
                }
                
                string content = Singleton<StringManager>.me.GetById((int)StringIndex.Name535) + payStr;
                PanelManage.me.ShowCommonTips_3(content, ErrorID.Def, OpenNoPersonIsland,null,true);
            }
            else if (idata.info.PID == Singleton<UserData>.me.player.User.Pid)
            {
                OnMyIslandsClick(null);
            }
            else
            {
                SendResolveBack();
            }
        }

        /// <summary>
        /// Confirm callback for an unowned island. mRobIslandCD holds the value from the last
        /// cooldown tick, so a positive value blocks the attack and shows the time left.
        /// Openmyisland is removed before it is added so a repeated confirm subscribes it once
        /// before the attack-start message goes out.
        /// </summary>
        private void OpenNoPersonIsland()
        {
            if (mRobIslandCD > 0)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById((int)StringIndex.Name743)+string.Format(Singleton<StringManager>.me.GetById((int)StringIndex.Name744), Utils.GetTimeSeawayTime1(mRobIslandCD)), ErrorID.Def);
                return;
            }
            mData.MsgBackDo -= Openmyisland;
            mData.MsgBackDo += Openmyisland;
            mData.SendAttackIslandStartMsg(islandID, (int)RobResultType.INVALIDTYPE, null);
        }

        /// <summary>
        /// Plays the UI sound, then runs the same camera flight used for the player's own island.
        /// </summary>
        private void Openmyisland()
        {
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0035", AudioManager.ChannelName.Sound, false, false);
            mData.showPanelID = PanelID.GreatMyIsland;
            camerago();
        }

        private void SendResolveBack()
        {
            OpenGridIslandAttack();
        }

        /// <summary>
        /// OpenRobIsland is subscribed before the island-info request, so the reply opens the rob
        /// panel with that island's data.
        /// </summary>
        private void OpenGridIslandAttack()
        {
            mData.MsgBackDo += OpenRobIsland;
            mData.SendGetIslandInfoMsg(islandID);
        }

        private void OpenRobIsland()
        {
            mData.showPanelID=PanelID.GreatRobIsland;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GreatRobIsland, null, true);
            PanelManage.me.GetPanel<UIGreatRobIslandPanel>(PanelID.GreatRobIsland).CheckData(mData.Islands[islandID - 1].info);
        }

        /// <summary>
        /// The id is parsed as a boat PID. The detail panel index, the ship model and updatePid are
        /// all set from it, and the detail panel opens when the open-boat reply arrives through
        /// OpenRobPanel.
        /// </summary>
        public void OnShipModelClick(string id)
        {
            touchScene.boat = null;
            mData.MsgBackDo += OpenRobPanel;
            PanelManage.me.GetPanel<UIGreatBoatDetail>(PanelID.GreatBoatDetail).index = long.Parse(id);
            mData.shipmodel = GetShipModel(long.Parse(id), false);
            mData.SendOpenBoatMsg(long.Parse(id));
            mData.updatePid = long.Parse(id);
            
        }

        private void OpenRobPanel()
        {         
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GreatBoatDetail, null, true);
        }

        /// <summary>
        /// Requests a new set of boats and clears the current selection; taps during the
        /// three-second lockout that update counts down are ignored.
        /// </summary>
        private void HuanYiPiButtonClick(GameObject go)
        {
            if (isCanClick)
            {
                touchScene.boat = null;
                mData.shipmodel = null;
                mData.isRollBoats = true;
                mData.SendRollBoatsMsg();
                isCanClick = false;
            }
          
        }

        /// <summary>
        /// Hides the main scene and this panel before opening the seaway shop.
        /// </summary>
        private void OnSeawayShopClick(GameObject go)
        {
            Game.Ins.SetMainSceneShow(false);
            DataMgr.DataManager.getShopDataManager().OpenShop(NewShopType.SEAWAYSHOP);
            this.SetVisible(false);
        }
    }
}
