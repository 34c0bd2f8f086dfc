/*
 * Runs the trial activity screen with two modes, 0 and 1, each having a main view that opens a
 * detail view of six difficulty entries. Instance ids follow one rule, 70000 + (mode + 1) × 100 +
 * difficulty, so the first difficulty's NeedLevel also serves as the mode's open level. onShow
 * recounts remaining tries and the locked look for both modes; clicking an open mode swaps its
 * main view for its details and sets m_Index, which every later id, try count and handler depends
 * on. Entries then either open the instance description, offer a sweep at three stars, or show the
 * level they need.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using System;
using BattleClient;
using Client;
using Client.Data;
using SLG;
using Net;
using System.Collections.Generic;
using LitJson;
using DataMgr;
using EnumType;

namespace UI
{
    public class UIActivityTrian : PanelBase
    {
        private const PanelID id = PanelID.ActivityTrainPanel;
        /// <summary>
        /// Slots 0 and 1 of these arrays are the two modes; m_refreshTimes has three slots, and
        /// only 0 and 1 are written.
        /// </summary>
        private GameObject[] m_MainViews;
        private GameObject[] m_Details;
        private UILabel[] m_refreshTimesLbl;
        private int[] m_refreshTimes;
        /// <summary>
        /// Selected mode, starting at 0; instance ids built from clicked entry names use it.
        /// </summary>
        private int m_Index;
        /// <summary>
        /// Field initializer: both StringManager lookups run when the panel object is constructed.
        /// </summary>
        private string[] strShowTip = {Singleton<StringManager>.me.GetById(StringIndex.Name83),
                                           Singleton<StringManager>.me.GetById(StringIndex.Name84)
                                          };
        private UIScrollView[] mScroviews;
        private int nRefTimes;
        private UITexture m_tex;
        public UIActivityTrian()
        {
        }

        public override string GetResPath()
        {
            return "UiActivityMain4.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            
            m_tex = PanelTools.Find<UITexture>(Root, "Bg");
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Trial2/BgTrial", "BgTrial");
            m_MainViews = new GameObject[2];
            m_Details = new GameObject[2];
            mScroviews = new UIScrollView[2];
            m_refreshTimesLbl = new UILabel[2];
            m_refreshTimes = new int[3];
            m_MainViews[0] = PanelTools.Find(Root, "HaiZeiBaoZang/YiJi");
            m_MainViews[1] = PanelTools.Find(Root, "JiaLinShenDian/YiJi");
            m_Details[0] = PanelTools.Find(Root, "HaiZeiBaoZang/ErJi");
            m_Details[1] = PanelTools.Find(Root, "JiaLinShenDian/ErJi");
            mScroviews[0] = PanelTools.Find<UIScrollView>(m_Details[0], "ScrollViewBody/ScrollView");
            mScroviews[1] = PanelTools.Find<UIScrollView>(m_Details[1], "ScrollViewBody/ScrollView");
            m_refreshTimesLbl[0] = PanelTools.Find<UILabel>(Root, "HaiZeiBaoZang/XinXi/CiShu");
            m_refreshTimesLbl[1] = PanelTools.Find<UILabel>(Root, "JiaLinShenDian/XinXi/CiShu");
            for (int i = 0; i < m_MainViews.Length; ++i)
            {
                // Each mode starts on its main view with its details hidden.
                m_Details[i].SetActive(false);
                m_MainViews[i].SetActive(true);
                TrianBtn mTrianMainView = new TrianBtn(PanelTools.FindChild(m_MainViews[i], "Tu"), i,
                    OnClickHandle);
            }
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            Singleton<GuideManager>.me.ActivityTextTips();
            PanelManage.me.GetPanel<UiInstanceDesc>(PanelID.InstanceDescPanel).UpdateExtDrop();
            // Both modes get their try counts, difficulty entries and locked or unlocked look on
            // every show.
            for (int i = 0; i < 2; ++i)
            {
                UpdateRefTimes(i);
                UpdateIsOpenUi(i);
            }
            // The selected mode is stored one-based, e.g. 1 for mode 0.
            DataManager.getActivityData().mFirstIndex = m_Index + 1;
            for (int i = 0; i < 2; ++i)
            {
                // Each scroll view gets its panel depth and a reset position after its entries
                // were rebuilt above.
                Singleton<GameUIManager>.me.SetUIPanelDepth(mScroviews[i].gameObject);
                mScroviews[i].ResetPosition();
            }
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            //  当前关闭的panel 和 获得界面id一样时 才能回来
            if (DataManager.getGainData().m_panelType != PanelFromType.Null && GameData.m_curPanelId == DataManager.getGainData().m_panelId)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.GainPanel, GameData.MainSceneName);
            }
        }
        public void UpdateRefTimes(int curId)
        {
            // Remaining tries = DailyTimes of the mode's first difficulty + extra times from
            // GetRelationExtTimes(7) − times used for 70000 + (mode + 1) × 100; e.g. for mode 0
            // with DailyTimes 3, 1 extra and 2 used, 3 + 1 − 2 = 2.
            nRefTimes = Singleton<Table<InstanceData>>.me.GetById(70000 + 100 * (curId + 1) + 1).DailyTimes + Singleton<UserData>.me.GetRelationExtTimes(7) - Singleton<UserData>.me.GetRelationRefTimes((70000 + (curId + 1) * 100));
            m_refreshTimes[curId] = nRefTimes;
            m_refreshTimesLbl[curId].text = Singleton<StringManager>.me.GetById(StringIndex.Name71) + string.Format("{0}",nRefTimes);
            InitPass(curId);
        }
        /// <summary>
        /// 开通等级
        /// </summary>
        /// <param name="curId"></param>
        private void UpdateIsOpenUi(int curId)
        {
            // A mode is open when team level reaches the first difficulty's NeedLevel; a locked
            // one shows its mask and the grey shader.
            if (isOpen(curId))
            {
                PanelTools.FindChild(m_MainViews[curId], "mask").SetActive(false);
                PanelTools.FindChild<UITexture>(m_MainViews[curId], "Tu").shader = Game.Ins.NormalShader;
            }
            else
            {
                PanelTools.FindChild(m_MainViews[curId], "mask").SetActive(true);
                PanelTools.FindChild<UITexture>(m_MainViews[curId], "Tu").shader = Game.Ins.GreyShader;
            }
        }
        private void OnClickHandle(int curId, int b = -1)
        {
            if (isOpen(curId))
            {
                // Order matters: SetState(true, m_Index) must run while m_Index still names the
                // previous mode, so its details close before m_Index moves and the new mode's
                // details open.
                SetState(true, m_Index);
                m_Index = curId;
                SetState(false, curId);
                UpdateRefTimes(m_Index);
                InitPass(curId);
                DataManager.getActivityData().mFirstIndex = curId + 1;
            }
            else {
                // A locked mode shows a tip carrying the level from GetOpenLevelById.
                PanelManage.me.ShowCommonTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name717), GetOpenLevelById(curId)));
            }
        }
        private void InitPass(int curId)
        {
            // Entries are named NanDu1 to NanDu6, and i becomes the last part of the instance id.
            for (int i = 1; i <= 6; ++i)
            {
                GameObject go = PanelTools.Find(m_Details[curId], "ScrollViewBody/ScrollView/Grid/NanDu" + i);
                UISprite uiTexture = PanelTools.FindChild<UISprite>(go, "Tu");
                GameObject star = PanelTools.FindChild(go, "Star");
                GameObject sweep = PanelTools.FindChild(go, "Button");
                // Each branch below then assigns exactly one click handler to the entry.
                UIEventListener.Get(go).onClick -= OnSelectPassHandle;
                UIEventListener.Get(go).onClick -= OnShowTip;
                // Example: mode 1, difficulty 4 gives 70000 + 200 + 4 = 70204.
                int instanceId = (70000 + (m_Index + 1) * 100 + i);
                InstanceData mInstanceData = Singleton<Table<InstanceData>>.me.GetById(instanceId);
                GameObject open = PanelTools.FindChild(go, "openLevel");
                UILabel openLevel = PanelTools.FindChild<UILabel>(open, "KaiQiDengJi");
                // 如果等级可以达到  每关 等级 不一样
                if (Singleton<UserData>.me.player.TeamLevel >= mInstanceData.NeedLevel)
                {
                    open.SetActive(false);
                    uiTexture.atlas = Game.Ins.m_atlasALlPrefab.atlasTrial;
                    //点击进入
                    UIEventListener.Get(go).onClick = OnSelectPassHandle;
                    star.SetActive(true);
                    // Instances maps an instance id to its star count; no entry means not yet
                    // cleared, so stars and sweep are hidden.
                    if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId))
                    {
                        // Stars named 1 to 3 show up to the stored count; with 2 stars, "1" and
                        // "2" show and "3" hides.
                        for (int j = 1; j <= 3; ++j)
                        {
                            if (j <= Singleton<UserData>.me.player.Instance.Instances[instanceId])
                            {
                                PanelTools.FindChild(star, j.ToString()).SetActive(true);
                            }
                            else
                            {
                                PanelTools.FindChild(star, j.ToString()).SetActive(false);
                            }
                        }
                        // Sweep is offered only at exactly three stars.
                        if (Singleton<UserData>.me.player.Instance.Instances[instanceId] == 3)
                        {
                            sweep.SetActive(true);
                            UIEventListener.Get(sweep).onClick = OnSweepInstanceHandle;
                        }
                        else
                        {
                            sweep.SetActive(false);
                        }
                    }
                    else
                    {
                        star.SetActive(false);
                        sweep.SetActive(false);
                    }
                }
                else
                {
                    // A locked entry shows the needed level in red, switches to the grey atlas and
                    // answers clicks with OnShowTip.
                    open.SetActive(true);
                    openLevel.color = Utils.getRedColor();
                    openLevel.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name62), mInstanceData.NeedLevel.ToString());
                    uiTexture.atlas = Game.Ins.m_atlasALlPrefab.atlasTrialGrey;
                    UIEventListener.Get(go).onClick = OnShowTip;
                    star.SetActive(false);
                    sweep.SetActive(false);
                }
            }
        }
        public int GetOpenLevelById(int index)
        {
            // Example: index 0 reads instance 70101, whose NeedLevel is the mode's open level.
            int instanceId = (70000 + (index + 1) * 100 + 1);
            InstanceData mInstanceData = Singleton<Table<InstanceData>>.me.GetById(instanceId);
            return mInstanceData.NeedLevel;
        }
        /// <summary>
        /// 扫荡副本
        /// </summary>
        /// <param name="go"></param>
        public void OnSweepInstanceHandle(GameObject go)
        {
            GameData.xiuxingBtnGo = go;
            // The sweep button's parent is named like "NanDu3"; Substring(5, 1) takes the sixth
            // character, giving 3, and a shorter name or non-digit makes this throw.
            int instanceId = 70000 + (m_Index + 1) * 100 + int.Parse(go.transform.parent.name.Substring(5, 1));
            // Checks run in order: fewer than 3 stars, too little vigour, no tries left; only when
            // all pass is the sweep set up.
            if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(instanceId) && 3 > Singleton<UserData>.me.player.Instance.Instances[instanceId])
            {
                GameData.Ins.ShowTips(String.Format(Singleton<StringManager>.me.GetById(StringIndex.Name712), 3), 2);
            }
            else if (Singleton<UserData>.me.player.Vigour.Value < Singleton<Table<InstanceData>>.me.GetById(instanceId).ConsumeVigour)
            {

                if (Singleton<BagList>.me.isHaveVigour()) //判断是否有元气丹
                {
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VigourGoodsBuy, null);
                }
                else
                {
                    GameData.Ins.ShowVigourPanel();
                }
                return;
            }
            else if (m_refreshTimes[m_Index] == 0)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name75), 2);
                // With no tries left, an already open sweep panel is hidden too.
                if (PanelManage.me.GetPanel<UIInstanceSweep>(PanelID.InstanceSweepPanel).Root.activeSelf)
                {
                    PanelManage.me.GetPanel<UIInstanceSweep>(PanelID.InstanceSweepPanel).Root.SetActive(false);
                }
                return;
            }
            else
            {
                // One chained assignment stores the same id in both places.
                DataManager.getInstaceDescData().curretInstanceId = GameData.Ins.currentInsanceId = instanceId;
                Debuger.Log("id = " + GameData.Ins.currentInsanceId);
                if (Singleton<UserData>.me.player.Vigour.Value < Singleton<Table<InstanceData>>.me.GetById(DataManager.getInstaceDescData().curretInstanceId).ConsumeVigour)
                {
                    if (Singleton<BagList>.me.isHaveVigour())
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VigourGoodsBuy, null);
                    }
                    else
                    {
                        GameData.Ins.ShowVigourPanel();
                    }
                }
                else
                {
                    // Sweep count 1 and isMultiTImes false prepare a single sweep before the sweep
                    // panel opens.
                    GameData.Ins.LoveDialogIndex = 0;
                    GameData.Ins.currentInstanceSweepCount = 1;
                    DataManager.getInstaceDescData().isMultiTImes = false;
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.InstanceSweepPanel, null);
                    // When UpdateXiuXingZhiDiEvent fires, OnUpdateReftimesHandle recounts the
                    // tries of the current mode.
                    GlobalEventSet.SubscribeEvent(eEventType.UpdateXiuXingZhiDiEvent, OnUpdateReftimesHandle);
                }
            }
        }
        /// <summary>
        /// 副本战斗时 会执行 执行时回掉
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private bool OnUpdateReftimesHandle(SLG.EventArgs args)
        {
            // Calls removeEvent(47), then recounts and redraws m_Index's tries and entries through
            // UpdateRefTimes before returning true.
            GlobalEventSet.me.removeEvent(47);
            UpdateRefTimes(m_Index);
            return true;
        }
        private void OnSelectPassHandle(GameObject go)
        {
            // The entry name's sixth character is the difficulty, e.g. "NanDu2" in mode 0 gives
            // instance 70102, whose ConsumeVigour is checked first.
            if(Singleton<UserData>.me.player.Vigour.Value < Singleton<Table<InstanceData>>.me.GetById(70000 + (m_Index + 1) * 100 + int.Parse(go.name.Substring(5, 1))).ConsumeVigour)
            {
                if (Singleton<BagList>.me.isHaveVigour()) //判断是否有元气丹
                {
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VigourGoodsBuy, null);
                }
                else
                {
                    GameData.Ins.ShowVigourPanel();
                }
                return;
            }
            else if (m_refreshTimes[m_Index] == 0)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name75), 2);
                return;
            }
            // Before the description panel opens, the choice is stored: mSecondIndex is the
            // difficulty, curretInstanceId the full id, with grid and instance types set for this
            // activity.
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.ActivityMainScenePanel, null);
            GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_Trian;
            DataManager.getActivityData().mSecondIndex = int.Parse(go.name.Substring(5, 1));

            DataManager.getInstaceDescData().curretInstanceId = 70000 + (m_Index + 1) * 100 + DataManager.getActivityData().mSecondIndex;
            DataManager.getInstaceDescData().UpdateInstanceData();
            DataManager.getGridData().m_gridType = GridType.TrainGrid;
            GameData.Ins.mCurrentInstanceType = INSTANCE_TYPE.ACTIVITE;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.InstanceDescPanel, null);
        }
        bool isOpen(int index)
        {
            return Singleton<UserData>.me.player.TeamLevel >= GetOpenLevelById(index);
        }
        /// <summary>
        /// 点击显示等级
        /// </summary>
        /// <param name="go"></param>
        private void OnShowTip(GameObject go)
        {
            // Uses the same id rule as InitPass, so the tip shows the clicked entry's NeedLevel.
            int instanceId = (70000 + (m_Index + 1) * 100 + int.Parse(go.name.Substring(5, 1)));
            InstanceData mInstanceData = Singleton<Table<InstanceData>>.me.GetById(instanceId);
            string str = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name82), mInstanceData.NeedLevel);
            GameData.Ins.ShowTips(str, 2);
        }
        /// <summary>
        /// 设置主界面 选项卡显示
        /// </summary>
        /// <param name="p"></param>
        /// <param name="curId"></param>
        internal void SetState(bool p, int curId)
        {
            // True shows the main view and hides the details; false does the opposite.
            m_MainViews[curId].SetActive(p);
            m_Details[curId].SetActive(!p);
        }
        public void OnBackPrevFrameHandle(GameObject go)
        {
        }
        void OnPlayForward() { }
    }
}
