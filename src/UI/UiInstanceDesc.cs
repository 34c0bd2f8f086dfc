/*
 * Shows the detail panel for one instance: its title, description, vigour cost, monster heads,
 * drop items, earned stars, a difficulty hint and the sweep controls. Initimp looks up the widgets
 * once and stores templates, and onShow refreshes the cached counts, the extra-drop list and the
 * labels before OnTweenComHandle fills the pooled heads, rewards and stars. The start button and
 * both sweep buttons first go through PanelManage's bag-overflow check. The matching handler then
 * checks the daily attempt limit, vigour and VIP level before switching to the grid, sweep, reset
 * or vigour panels. Shared state lives mostly in the singleton instance-desc data and GameData.
 */
using UnityEngine;
using System.Collections.Generic;

using Client.Data;
using System;
using EnumType;
using Object = UnityEngine.Object;

namespace UI
{
    /// <summary>
    /// Panel class registered under PanelID.InstanceDescPanel; its widgets are bound in Initimp and
    /// its content is rebuilt on every onShow.
    /// </summary>
    public class UiInstanceDesc : PanelBase
    {
        /// <summary>
        /// Star objects created in OnTweenComHandle, kept so the next refresh can destroy them
        /// before adding new ones.
        /// </summary>
        private List<GameObject> mStartArr;
        private UILabel mTitle;
        private UILabel mDesc;
        private UILabel mCostVigour;
        private GameObject mRewardGrid;
        private UIScrollView mScrollView;
        private GameObject mStartParent;
        /// <summary>
        /// Star template taken from prefabs in Initimp and cloned under starParents, one per earned
        /// star.
        /// </summary>
        private GameObject mStart;      
        private GameObject mItem;
        private GameObject mHead;
        private GameObject mHeadParent;
        /// <summary>
        /// Holds both sweep buttons; SetShowSaoDang and onShow turn it on or off as a whole.
        /// </summary>
        private GameObject mDoS;
        private GameObject mJingYing;
        private UILabel mCount;
        private UIButton mBuyBtn;
        private UILabel mSaoDangTime;
        private GameObject mAwardPanel;
        /// <summary>
        /// Three fixed star anchors ("Stars/Texture1" to "Texture3"), so at most three stars can be
        /// placed.
        /// </summary>
        private GameObject[] starParents = new GameObject[3];
        private BoxCollider m_colliderButtonSaoDang;
        /// <summary>
        /// Both counters start at 10, so the "== 0" checks in the single-sweep handler cannot
        /// trigger until OtherInstanceSweeep has set them from real data.
        /// </summary>
        private int godCout = 10;
        private int yongzheCount = 10;
        /// <summary>
        /// Filled in Initimp in the order Easy, Medium, Hard; setDifficultyLevel uses the cast
        /// difficulty value as an index into this list.
        /// </summary>
        private List<GameObject> m_difficultyShow;
        private UILabel m_recommondPower;
        private GameObject m_recommondGo;

        public GameObject m_battleStartBtn;
        private const PanelID id = PanelID.InstanceDescPanel;
      
        public UiInstanceDesc()
        {
        }

        public override string GetResPath()
        {
            return "UiInstanceDesc.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }
        /// <summary>
        /// Cached by UpdateDataCount: the player's vigour and the current instance's per-run cost;
        /// the multi-sweep vigour check reads these cached values, not live data.
        /// </summary>
        private int currentVigourValue;
        private int needValueCurrendId;
        /// <summary>
        /// Number of runs a multi-sweep would do, set by UpdateDataCount and shown by UpdateReset.
        /// </summary>
        public int count;
        /// <summary>
        /// Binds every widget and click handler once; prefabs[1] to prefabs[3] are kept as the
        /// item, star and head templates that OnTweenComHandle later instantiates or pulls from the
        /// pool.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            mStartArr = new List<GameObject>();

            m_tex = PanelTools.Find<UITexture>(Root, "BgPic");
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Mission/BgMission", "BgMission");

            mItem = prefabs[1];
            mStart = prefabs[2];
            mHead = prefabs[3];

            GameObject close = PanelTools.Find(Root, "AnchorTopLeft/Button_Back");
            UIEventListener.Get(close).onClick = OnClose;


            m_battleStartBtn = PanelTools.FindChild(Root, "StartBattle");
            UIEventListener.Get(m_battleStartBtn).onClick = NextClick; 


            mDoS = PanelTools.FindChild(Root, "SaoDang");
            GameObject SaoDang = PanelTools.Find(Root, "SaoDang/ButtonSaoDang");
            m_colliderButtonSaoDang = SaoDang.GetComponent<BoxCollider>();
            UIEventListener.Get(SaoDang).onClick = OnSweepHandle;
             
            UIEventListener.Get(PanelTools.Find(Root, "SaoDang/ButtonDuoCiSaoDang")).onClick = OnMultSweepHandle;

            mTitle = PanelTools.FindChild(Root, "Title").GetComponent<UILabel>(); ;
            mDesc = PanelTools.FindChild(Root, "DescLbl").GetComponent<UILabel>(); ;
            mCostVigour = PanelTools.FindChild(Root, "VigourLbl").GetComponent<UILabel>(); ;

            mCount = PanelTools.Find(Root, "JingYing/CiShu").GetComponent<UILabel>();

            mRewardGrid = PanelTools.Find(Root, "UiRewards/grid");

            mScrollView = PanelTools.FindChild<UIScrollView>(Root, "UiRewards");

            mStartParent = PanelTools.FindChild(Root, "Stars");
            mHeadParent = PanelTools.FindChild(Root, "HeadItem");

            m_recommondGo = PanelTools.FindChild(Root, "Difficulty");
            m_recommondPower = PanelTools.FindChild<UILabel>(m_recommondGo, "ZhanLi");

            m_difficultyShow = new List<GameObject>();
            m_difficultyShow.Add(PanelTools.Find(m_recommondGo, "NanDu/Easy"));
            m_difficultyShow.Add(PanelTools.Find(m_recommondGo, "NanDu/Medium"));
            m_difficultyShow.Add(PanelTools.Find(m_recommondGo, "NanDu/Hard"));
        
            // Builds "Stars/Texture1" to "Stars/Texture3" to fill the three star anchors.
            for (int i = 0; i < 3; i++)
            {
                starParents[i] = PanelTools.Find(Root, "Stars/Texture" + (i + 1));
            }

            mBuyBtn = PanelTools.Find<UIButton>(Root, "JingYing/GouMaiButton");
            mJingYing = PanelTools.FindChild(Root, "JingYing");

            mSaoDangTime = PanelTools.Find<UILabel>(Root, "SaoDang/ButtonDuoCiSaoDang/Label");

            mAwardPanel = PanelTools.FindChild(Root, "UiRewards");
            // The panel starts hidden; onShow does the first real fill of its content.
            SetVisible(false);//默认
        }


        /// <summary>
        /// 设置扫荡按钮显示
        /// </summary>
        /// <param name="isRt"></param>
        void SetShowSaoDang(bool isRt){
            mDoS.SetActive(isRt);
        }


        /// <summary>
        /// 点击单次扫荡按钮
        /// </summary>
        /// <param name="go"></param>
        public void OnSweepHandle(GameObject go)
        {
            // When OpenBagOverflow returns false the sweep handler runs at once; otherwise the
            // handler is passed to it as the callback.
            if (!PanelManage.me.OpenBagOverflow(OnBagOverFlowSweepOneHandle))
            {
                OnBagOverFlowSweepOneHandle();
            }

        }

        /// <summary>
        /// 判断背包溢出处理事件
        /// </summary>
        private void OnBagOverFlowSweepOneHandle()
        {

            OtherInstanceSweeep();

            UIActivityTrian ts = PanelManage.me.GetPanel<UIActivityTrian>(PanelID.ActivityTrainPanel);
            UIActivityShenShou shenShouPanel = PanelManage.me.GetPanel<UIActivityShenShou>(PanelID.ActivityGodAnimalPanel);
            UIActivityTrial trial = PanelManage.me.GetPanel<UIActivityTrial>(PanelID.ActivityTrialPanel);
          
            // For the god-animal activity, a zero count hides the sweep panel; OtherInstanceSweeep
            // has already shown the buy flow.
            if (shenShouPanel.Root.activeSelf)
            {
                if(godCout == 0){
                    PanelManage.me.GetPanel<UIInstanceSweep>(PanelID.InstanceSweepPanel).SetVisible(false);
                }
                return ;
            }
            else if (ts.Root.activeSelf)
            {
                return;
            }
            else if (trial.Root.activeSelf && yongzheCount == 0)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name75));
                trial.m_refreshTimes = 0;
                PanelManage.me.GetPanel<UIInstanceSweep>(PanelID.InstanceSweepPanel).SetVisible(false);
                return;
            }
            else
            {
                // A normal sweep needs three stars unless VIP is 8 or higher; this matches the
                // rule onShow uses to show the buttons.
                if (DataMgr.DataManager.getInstaceDescData().starNum != 3 && Singleton<Client.Data.UserData>.me.player.Vip < 8)
                {
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name329));
                    return ;
                }

                //副本挑战次数
                if (DataMgr.DataManager.getInstaceDescData().getInstanceDailyTime() != 0 &&
                    Singleton<Client.Data.UserData>.me.GetRelationRefTimes(GameData.Ins.currentInsanceId) == DataMgr.DataManager.getInstaceDescData().getInstanceDailyTime()
                 +  Singleton<Client.Data.UserData>.me.GetRelationRefTimes(Client.Data.ExternalTimesType.VIP))
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name330), ErrorID.Def);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.InstanceResetPanel);
                    PanelManage.me.GetPanel<UIInstanceSweep>(PanelID.InstanceSweepPanel).SetVisible(false);
                }
                //副本需求体力
                else if (Singleton<Client.Data.UserData>.me.player.Vigour.Value < Singleton<Table<BattleClient.InstanceData>>.me.GetById(DataMgr.DataManager.getInstaceDescData().curretInstanceId).ConsumeVigour)
                {
                    if (PanelManage.me.GetPanel<UIInstanceSweep>(PanelID.InstanceSweepPanel).Root.activeSelf)
                    {
                        PanelManage.me.GetPanel<UIInstanceSweep>(PanelID.InstanceSweepPanel).Root.SetActive(false);
                    }
                    // If the bag holds a vigour item, the goods-buy panel opens; otherwise the
                    // general vigour panel opens.
                    if (Singleton<Client.Data.BagList>.me.isHaveVigour())
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VigourGoodsBuy, null, true);
                    }
                    else
                    {
                        GameData.Ins.ShowVigourPanel();
                    }
                }
                else
                {
                    GameData.Ins.currentInstanceSweepCount = 1;
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.InstanceSweepPanel);
                    // The single-sweep button's collider is disabled for one second, and
                    // DelayEnableButton turns it back on, so quick repeat clicks cannot open the
                    // sweep twice.
                    m_colliderButtonSaoDang.enabled = false;
                    Game.Ins.InvokeFun(DelayEnableButton, 1.0f);

                }
            }

            // Reached only on paths that did not return early, and marks the request as a single
            // sweep for later readers of the shared data.
            DataMgr.DataManager.getInstaceDescData().isMultiTImes = false;
        }


        /// <summary>
        /// Updates the remaining-count state of whichever activity panel is open: god-animal, train
        /// or trial, checked in that order. Only the first active one is handled.
        /// </summary>
        public void OtherInstanceSweeep()
        {
            UIActivityShenShou shenShouPanel = PanelManage.me.GetPanel<UIActivityShenShou>(PanelID.ActivityGodAnimalPanel);
            UIActivityTrian ts = PanelManage.me.GetPanel<UIActivityTrian>(PanelID.ActivityTrainPanel);
            UIActivityTrial trial = PanelManage.me.GetPanel<UIActivityTrial>(PanelID.ActivityTrialPanel);

            if (shenShouPanel.Root.activeSelf)
            {
                // Remaining = base god times + VIP-bought extra times − times already used; e.g. 5
                // + 2 − 7 = 0, which triggers the buy flow below.
                godCout = (GameData.m_GodTimes + Singleton<Client.Data.UserData>.me.GetRelationExtTimes(Client.Data.ExternalTimesType.VIP_BUY_JINGYUANSHENSHOU) - Singleton<Client.Data.UserData>.me.GetRelationRefTimes(BattleClient.InstanceTimesType.INSTANCE_TIMES_TYPE_GOD_ANIMAL));
                shenShouPanel.challageTimesLbl.text = Singleton<StringManager>.me.GetById(StringIndex.Name71) + godCout;

                if (godCout == 0)
                {
                    shenShouPanel.OnBuyClickHandle(null);
                    PanelManage.me.GetPanel<UIInstanceSweep>(PanelID.InstanceSweepPanel).SetVisible(false);
                    return;
                }
            }
            else if (ts.Root.activeSelf)
            {
                // The train activity runs its own sweep with the stored button object, and this
                // panel does nothing more for it.
                ts.OnSweepInstanceHandle(GameData.xiuxingBtnGo);
                
                return;
            }
            else if (trial.Root.activeSelf)
            {
                yongzheCount =  (GetAllCountById(0) + Singleton<Client.Data.UserData>.me.GetRelationExtTimes(Client.Data.ExternalTimesType.VIP_BUY_YONGZHEZHITA) - Singleton<Client.Data.UserData>.me.GetRelationRefTimes(BattleClient.InstanceTimesType.INSTANCE_TIMES_TYPE_YONGZHE));
                // The label shows one fewer than the remaining count, floored at 0; e.g. a
                // yongzheCount of 3 displays 2.
                trial.m_refreshTime.text = Singleton<StringManager>.me.GetById(StringIndex.Name71) + (yongzheCount != 0 ? yongzheCount - 1 : 0).ToString();
            }
        }

        /// <summary>
        /// Reads DailyTimes from the instance table for an id built from TaMapID; e.g. index 0
        /// gives TaMapID + 100 + 10 + 1 = TaMapID + 111.
        /// </summary>
        private int GetAllCountById(int index)
        {

            int id = InstanceDescPanelDefine.TaMapID + ((index + 1) * 100) + 10 + 1;
            BattleClient.InstanceData insData = Singleton<Table<BattleClient.InstanceData>>.me.GetById(id);
            return insData.DailyTimes;
        }

        /// <summary>
        /// 重置副本
        /// </summary>
        /// <param name="go"></param>
        void OnInstanceResetClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.InstanceResetPanel);
        }



        /// <summary>
        /// 点击多次扫荡
        /// </summary>
        /// <param name="go"></param>
        public void OnMultSweepHandle(GameObject go)
        {
            MultSeep();
        }

        /// <summary>
        /// Refreshes the cached vigour and count and the labels before the bag check, because the
        /// multi-sweep handler compares against those cached fields.
        /// </summary>
        public void MultSeep()
        {
            UpdateDataCount();
            UpdateReset();
            DataMgr.DataManager.getInstaceDescData().isMultiTImes = true;

            if (!PanelManage.me.OpenBagOverflow(OnBagOverFlowSweepTenHandle))
            {
                OnBagOverFlowSweepTenHandle();
            }
        }
  
        /// <summary>
        /// Multi-sweep after the bag check. The daily-limit check runs first and returns to the
        /// reset panel when no runs remain. Then vigour must cover cost × count (cost 6, count 10
        /// needs 60). VIP 0 or 1 gets an error instead. Only the final branch opens the sweep
        /// panel, with count runs.
        /// </summary>
        private void OnBagOverFlowSweepTenHandle()
        {
            DataMgr.DataManager.getInstaceDescData().isMultiTImes = true;
            //副本挑战次数
            if (DataMgr.DataManager.getInstaceDescData().getInstanceDailyTime() != 0)
            {
                // Remaining runs are the daily limit minus the runs used for the current instance;
                // only exactly 0 is treated as exhausted.
                int sweepTime = DataMgr.DataManager.getInstaceDescData().getInstanceDailyTime()
               - Singleton<Client.Data.UserData>.me.GetRelationRefTimes(GameData.Ins.currentInsanceId);
                if (sweepTime == 0)
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name330), ErrorID.Def);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.InstanceResetPanel);
                    PanelManage.me.GetPanel<UIInstanceSweep>(PanelID.InstanceSweepPanel).SetVisible(false);
                    return;

                }
            }
            if (currentVigourValue < needValueCurrendId * count)
            {
                if (Singleton<Client.Data.BagList>.me.isHaveVigour())
                {
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VigourGoodsBuy, null, true);
                    return;
                }
                else
                {
                    GameData.Ins.ShowVigourPanel();
                }
            }
            else if (Singleton<Client.Data.UserData>.me.player.Vip == 0 || Singleton<Client.Data.UserData>.me.player.Vip == 1)
            {
                PanelManage.me.ShowCommonError(Singleton<StringManager>.me.GetById(StringIndex.Name331), true);
            }
            else
            {
                GameData.Ins.currentInstanceSweepCount = count;
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.InstanceSweepPanel);
                return;
            }

        }

        /// <summary>
        /// Clears the pending item id, closes through the base class, and disables sweeping in the
        /// shared data. If the gain data marks a source panel that matches the current panel id, it
        /// switches back to the gain panel in the main scene.
        /// </summary>
        void OnClose(GameObject go)
        {
            GameData.Ins.mGetItemId = 0;

            base.OnCloseBtnClick(go);
            DataMgr.DataManager.getInstaceDescData().isCanSweep = false;

            if (DataMgr.DataManager.getGainData().m_panelType != PanelFromType.Null && GameData.m_curPanelId == DataMgr.DataManager.getGainData().m_panelId)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.GainPanel, GameData.MainSceneName);
            }
        }
      
        /// <summary>
        /// Returns the pooled bag and head items taken in OnTweenComHandle, so the next show starts
        /// from the pool again.
        /// </summary>
        protected override void onHide()
        {
            base.onHide();
            Singleton<ObjectsPoolMgr>.me.RecoverTopool();
            Singleton<ObjectsPoolMgr>.me.RecoverToHeadpool();
        }

        /// <summary>
        /// 下一步按钮
        /// </summary>
        /// <param name="go"></param>
        public void NextClick(GameObject go)
        {
            CheckNextClick();
            if (!PanelManage.me.OpenBagOverflow(OnBagOverFlowHandle))
            {
                OnBagOverFlowHandle();
            }
           
           
        }

        /// <summary>
        /// Maps a few specific instance ids to guide step values; all other ids do nothing.
        /// </summary>
        private void CheckNextClick()
        {
            switch (DataMgr.DataManager.getInstaceDescData().curretInstanceId)
            {
                case 10104:
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V42);
                    break;
                case 10106:
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V61);
                    break;
                case 10107:
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V70);
                    break;
                case 10108:
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V75);
                    break;
                case 10109:
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V85);
                    break;
                case 10110:
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V91);
                    break;
                default:
                    break;

            }
        }

     

        /// <summary>
        /// 快速战斗方面逻辑
        /// </summary>
        private void OnBagOverFlowHandle()
        {
            if (DataMgr.DataManager.getGridData().m_gridType == GridType.InstanceGrid)
            {
                //副本挑战次数
                if (Singleton<Client.Data.UserData>.me.GetRelationRefTimes(GameData.Ins.currentInsanceId) == DataMgr.DataManager.getInstaceDescData().getInstanceDailyTime() &&
                    DataMgr.DataManager.getInstaceDescData().getInstanceDailyTime() != 0)
                {

                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name330), ErrorID.Def);
                    SetVisible(true);

                    return;

                }
                //副本需求体力
                else if (Singleton<Client.Data.UserData>.me.player.Vigour.Value < Singleton<Table<BattleClient.InstanceData>>.me.GetById(DataMgr.DataManager.getInstaceDescData().curretInstanceId).ConsumeVigour)
                {

                    if (Singleton<Client.Data.BagList>.me.isHaveVigour())
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VigourGoodsBuy, null, true);
                        return;
                    }
                    else
                    {
                        GameData.Ins.ShowVigourPanel();
                    }


                }
                else
                {
                   
                    SetVisible(false);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridInstancePanel, null, true);
                }
            }
            else if (DataMgr.DataManager.getGridData().m_gridType == GridType.TrialGrid)
            {
                SetVisible(false);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridTrialPanel, null, true);
            }
            else if (DataMgr.DataManager.getGridData().m_gridType == GridType.TrainGrid)
            {
                SetVisible(false);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridTrainPanel, null, true);
            }
            else if (DataMgr.DataManager.getGridData().m_gridType == GridType.GodAnimalGrid)
            {
                SetVisible(false);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridGodAnimalPanel, null, true);
            }
            else if (DataMgr.DataManager.getGridData().m_gridType == GridType.HeroTrain)
            {
                SetVisible(false);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridHeroTrain, null, true);
            }
        }

        /// <summary>
        /// Re-enables the sweep collider in case a delayed enable from the last sweep is still
        /// pending. It then raises the depth counter and reapplies the reward panel's depth. The
        /// data refresh must come before the label and content updates that read it.
        /// </summary>
        protected override void onShow()
        {

            base.onShow();
            m_colliderButtonSaoDang.enabled = true;
            mDepthCount++;
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(mAwardPanel);

            UpdateDataCount();
            UpdateExtDrop ();
            
            //数据

            mJingYing.SetActive(false);

            // Returning from trial, train or god-animal battle results hides both the sweep
            // buttons and the stars.
            if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_Trial)
            {
                mDoS.SetActive(false);
                mStartParent.SetActive(false);
            }
            else if(GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_Trian)
            {
                mDoS.SetActive(false);
                mStartParent.SetActive(false);
            }
            else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_GodAnimal)
            {
                mDoS.SetActive(false);
                mStartParent.SetActive(false);
            }
            else
            {
                mStartParent.SetActive(true);
                //关卡没有的数据处理
                if (DataMgr.DataManager.getInstaceDescData().starNum == 3 || (Singleton<Client.Data.UserData>.me.player.Vip >= 8 && DataMgr.DataManager.getInstaceDescData().starNum < 3 && DataMgr.DataManager.getInstaceDescData().starNum >= 1))
                {
                    SetShowSaoDang(true);
                }
                else
                {
                    SetShowSaoDang(false);
                }
            }
            setDifficultyLevel();
            UpdateReset();
          
            OnTweenComHandle(null);

            // The nested ifs try each guide type in turn and stop at the first one whose
            // StartGuide returns true.
            if (!Singleton<GuideManager>.me.StartGuide(GuideType.InstanceDesc))
            if (!Singleton<GuideManager>.me.StartGuide(GuideType.InstanceDesc2))
            if (!Singleton<GuideManager>.me.StartGuide(GuideType.InstanceDesc3))
            if (!Singleton<GuideManager>.me.StartGuide(GuideType.GuideStepInstance4Desc))
            if (!Singleton<GuideManager>.me.StartGuide(GuideType.InstanceDesc4))
            if (!Singleton<GuideManager>.me.StartGuide(GuideType.Instance6_75))
            {
            }
               
        }

      

        /// <summary>
        /// Hides the recommendation when the player already has a record for this instance or its
        /// NeedFP is 0. Otherwise it shows NeedFP and picks one of three markers by comparing the
        /// player's power with the two thresholds; e.g. EasyFP 5000, HardFP 3000 and power 4000
        /// gives Medium.
        /// </summary>
        private void setDifficultyLevel()
        {
            BattleClient.InstanceData Instance = Singleton<Table<BattleClient.InstanceData>>.me.GetById(DataMgr.DataManager.getInstaceDescData().curretInstanceId);
            if (Singleton<Client.Data.UserData>.me.player.Instance.Instances.ContainsKey(DataMgr.DataManager.getInstaceDescData().curretInstanceId) || Instance.NeedFP == 0)
            {//小于等于打过的副本  找不到关卡 和副本为0时隐藏
                m_recommondGo.SetActive(false);
                return;
            }
            
            m_recommondGo.SetActive(true);

            int ItemidPower = 0;
            ItemidPower = Singleton<Client.Data.UserData>.me.GetPower();
            m_recommondPower.text = Client.Data.UserData.getPowerStr(Instance.NeedFP);

            int curDifficultyLv = 0;
            if (ItemidPower > Instance.EasyFP)
            {
                curDifficultyLv = (int)InstanceDifficultyType.Easy;
            }
            else if (ItemidPower < Instance.HardFP)
            {
                curDifficultyLv = (int)InstanceDifficultyType.Hard;
            }
            else
            {
                curDifficultyLv = (int)InstanceDifficultyType.Medium;
            }
           
            for (int i = 0; i < m_difficultyShow.Count; i++)
            {
                if (i == curDifficultyLv)
                {
                    m_difficultyShow[i].SetActive(true);
                }
                else
                {
                    m_difficultyShow[i].SetActive(false);
                }
            }

        }



        /// <summary>
        /// Caches vigour and cost and sets count. For instance type 0 it is runs the player can
        /// afford, capped at 10, and 10 when that remainder is 0: vigour 55 and cost 6 gives 9,
        /// vigour 130 gives 10, vigour 5 gives 10. For other types it is daily limit minus used
        /// runs.
        /// </summary>
        public void UpdateDataCount()
        {
            currentVigourValue = Singleton<Client.Data.UserData>.me.player.Vigour.Value;
            needValueCurrendId = Singleton<Table<BattleClient.InstanceData>>.me.GetById(DataMgr.DataManager.getInstaceDescData().curretInstanceId).ConsumeVigour;
            count = GameData.Ins.mCurrentInstanceType == 0 ? (currentVigourValue / needValueCurrendId / 10 > 0 ? 10 : (currentVigourValue / needValueCurrendId % 10 == 0 ? 10 : currentVigourValue / needValueCurrendId % 10)) : (DataMgr.DataManager.getInstaceDescData().getInstanceDailyTime() - Singleton<Client.Data.UserData>.me.GetRelationRefTimes(GameData.Ins.currentInsanceId));
        }


        // 取得额外掉落列表

        public void UpdateExtDrop()
        {
            UiNewActivityData expActivity = DataMgr.DataManager.getNewActivityData() ;
            if (expActivity != null && expActivity.dropExtConf != null)
            {
                DataMgr.DataManager.getInstaceDescData().extDropInstanceList.Clear();
                foreach (var pair in expActivity.dropExtConf)
                {
                    int key = pair.Key;
                    Net.Data.ExtDropController value = pair.Value;

                    // Splits the key into its upper part and middle two digits; e.g. key 30200
                    // gives back1 = 3 and back2 = 2, which matches ids 30200 to 30299.
                    int back1 = key / 10000;
                    int back2 = (key % 10000) / 100;

                    // 判断开始日期与结束日期
                    if (Singleton<Client.Data.ServerTime>.me.serverTime >= value.StartTime && Singleton<Client.Data.ServerTime>.me.serverTime <= value.EndTime)
                    {
                        // 判断类型
                        if (key % 10000 == 0)
                        {
                            // 判断1 2 3 4 5 6 7 8 // 1 2 3 4 5 6 7 8 9
                            List<BattleClient.InstanceData> insList = Singleton<Table<BattleClient.InstanceData>>.me.GetAllDataList();
                            for (int i = 0; i < insList.Count; i++)
                            {
                                BattleClient.InstanceData insData = insList[i];
                                if (insData.Id / 10000 == back1 && !DataMgr.DataManager.getInstaceDescData().extDropInstanceList.Contains(insData.Id))
                                {
                                    DataMgr.DataManager.getInstaceDescData().extDropInstanceList.Add(insData.Id);
                                }
                            }
                        }
                        else if (key % 100 == 0)
                        {
                            // 判断 1 3 4 // 1 2 3
                            List<BattleClient.InstanceData> insList = Singleton<Table<BattleClient.InstanceData>>.me.GetAllDataList();
                            for (int i = 0; i < insList.Count; i++)
                            {
                                BattleClient.InstanceData insData = insList[i];
                                if (insData.Id / 10000 == back1 && (insData.Id % 10000) / 100 == back2 && !DataMgr.DataManager.getInstaceDescData().extDropInstanceList.Contains(insData.Id))
                                {
                                    DataMgr.DataManager.getInstaceDescData().extDropInstanceList.Add(insData.Id);
                                }
                            }
                        }
                        else
                        {
                            // 判断 1 2(后两位关卡Id) // 1 2,3(后两位难度Id)
                            if (!DataMgr.DataManager.getInstaceDescData().extDropInstanceList.Contains(key))
                            {
                                DataMgr.DataManager.getInstaceDescData().extDropInstanceList.Add(key);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// For the JingYing type it shows remaining/limit (limit 3 with 1 used shows "2/3"). It
        /// then shows the sweep label and the reset button. For other types it writes the field
        /// count from UpdateDataCount into the sweep label.
        /// </summary>
        public void UpdateReset()
        {

            if (GameData.Ins.mCurrentInstanceType == (int)InstanceType.INSTANCE_JINGYING)
            {
                mJingYing.SetActive(true);
                // This local count hides the count field inside this branch only.
                int count = DataMgr.DataManager.getInstaceDescData().getInstanceDailyTime() - Singleton<Client.Data.UserData>.me.GetRelationRefTimes(GameData.Ins.currentInsanceId);
                mCount.text = count + "/" + DataMgr.DataManager.getInstaceDescData().getInstanceDailyTime();


                // When no runs remain, the value 3 is used for the sweep label and for the button
                // test below.
                if (count == 0)
                {
                    count = 3;
                }

                mSaoDangTime.text = Singleton<StringManager>.me.GetById(StringIndex.Name332) + count + Singleton<StringManager>.me.GetById(StringIndex.Name297);

                // The reset button shows when the value above is 3 and at least one run is used;
                // e.g. limit 3 with 3 used shows it, and limit 3 with 0 used hides it.
                if (count == 3 && Singleton<Client.Data.UserData>.me.GetRelationRefTimes(GameData.Ins.currentInsanceId) > 0)
                {
                    mBuyBtn.gameObject.SetActive(true);
                    UIEventListener.Get(mBuyBtn.gameObject).onClick = OnInstanceResetClick;
                }
                else
                {
                    mBuyBtn.gameObject.SetActive(false);
                }
            }
            else
            {
                mSaoDangTime.text = Singleton<StringManager>.me.GetById(StringIndex.Name332) + count + Singleton<StringManager>.me.GetById(StringIndex.Name725);
            }
        }


        private UITexture m_tex;
        /// <summary>
        /// Fills the panel from the shared instance data: text labels, pooled monster heads, pooled
        /// reward items, and freshly cloned stars. It is called from onShow with a null argument.
        /// </summary>
        private void OnTweenComHandle(object go)
        {
            mTitle.text = DataMgr.DataManager.getInstaceDescData().title;


            mDesc.text = DataMgr.DataManager.getInstaceDescData().Desc;
            mCostVigour.text = DataMgr.DataManager.getInstaceDescData().consumeVigour.ToString();

              //mhead 
            for (int i = 0; i < DataMgr.DataManager.getInstaceDescData().monsterID.Count; i++)
            {
                GameObject go1 = Singleton<ObjectsPoolMgr>.me.GetHeadItem(mHead);

                PanelTools.AddChildGameObject(mHeadParent, go1);
                // Heads are laid out 80 units apart starting at x = 12; the third head (i = 2)
                // sits at x = 172.
                go1.transform.localPosition = new Vector3(12 + i * 80, -30, 0);
                go1.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

                CardTableData card = DataMgr.DataManager.getInstaceDescData().monsterID[i];

                Client.Data.Card card2 = new Client.Data.Card();
                card2.data = card;
                Net.Data.Card card1 = new Net.Data.Card();
                card1.Level = card.Level;
                card1.Star = card.Star;
                card1.Quality = card.Quality;
                card2.card = card1;

                HeadItem item = new HeadItem(go1, card2, HeadItem.SMALL, HeadItem.PANELTYPE3, null, 1, true);
                item.m_onPress = new HeadItem.OnPress(onBossHeadPressHandle);
            }
            Singleton<ObjectsPoolMgr>.me.RecoverTopool();


            // Springs the reward scroll view to a fixed offset so the list starts from the same
            // place on every show.
            SpringPanel.Begin(mScrollView.gameObject, new Vector3(-233, -242, 0), 10);

            int index1 = 0;

            foreach (KeyValuePair<int,Item> pair in DataMgr.DataManager.getInstaceDescData().dropitems)
            {
                GameObject itemgo = Singleton<ObjectsPoolMgr>.me.GetBagItem(mItem);
                PanelTools.AddChildGameObject(mRewardGrid, itemgo);
                // Rewards use the same 80-unit spacing as the heads, placed in the grid in
                // dictionary enumeration order.
                itemgo.transform.localPosition = new Vector3(12 + index1 * 80, -10, 0);

                BagItem item = itemgo.GetComponent<BagItem>();

                item.InitShow(pair.Value);

                
                
                UIEventListener.Get(itemgo).onPress = onRewardPressHandle;

                index1++;
            }


            //清除星星
            for (int i = 0; i < mStartArr.Count; i++)
            {
                Object.Destroy(mStartArr[i]);
            }

            mStartArr.Clear();

            int count1 = DataMgr.DataManager.getInstaceDescData().starNum;

            // A star count above 3 is treated as 0, because starParents only has three slots.
            if (count1 > 3)
            {
                count1 = 0;
            }

            for (int i = 0; i < count1; i++)
            {
                GameObject go1 = PanelTools.AddChild(starParents[i], mStart);
                mStartArr.Add(go1);

                go1.GetComponent<UIWidget>().width = 50;
                go1.GetComponent<UIWidget>().height = 50;
            }

        }


        /// <summary>
        /// While the item is pressed, item tips show with the owned quantity from the bag, or 0 if
        /// the item is not in the bag; releasing hides the tips.
        /// </summary>
        private void onRewardPressHandle(GameObject go, bool b)
        {
            UiItemTips itemTips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            if (b)
            {
                BagItem item = go.GetComponent<BagItem>();

                Item itemNew = Singleton<UiBagData>.me.GetItemDataById(item.ItemData.item.Id);

                ItemColor color = (ItemColor)item.ItemData.item.Quality;

                int count2 = itemNew != null ? itemNew.count : 0;

                itemTips.Display( count2, item.ItemData.item, go, 0, 40);


            }
            else
            {
                itemTips.Hide();
            }
        }

        /// <summary>
        /// Shows head tips for the pressed monster card at its own level while held, and hides them
        /// on release.
        /// </summary>
        private void onBossHeadPressHandle(GameObject go, Card card, bool b)
        {
            UiHeadTips itemTips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
            if (b)
            {
                itemTips.Display(card.data, card.data.Level, go, 120);
            }
            else
            {
                itemTips.Hide();
            }
        }

        //延迟扫荡
        public void DelayEnableButton() {
            m_colliderButtonSaoDang.enabled = true;
        }
    }

}
