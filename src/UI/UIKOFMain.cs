/*
 * Shows the player's ranked standing (score, rank, grade icon, match record, defence lineup,
 * today's rewards and today's challenge count) and routes its buttons to related panels or to
 * server requests. Initimp looks up every widget once and wires the click handlers and the
 * KofAdjustFinish event. onShow only asks the server for the player's info, and UpdateViewByData
 * then fills the view from the data held by getKofData(). UpdateViewByData calls SetDefendGrid,
 * ShowReward and ShowChallageTimes. The first two destroy and rebuild their child objects on every
 * call, keeping the new objects in m_Items and m_Rearditems. Pressing a reward opens a shared tips
 * panel that shows how many of that item the bag holds.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using SLG;

namespace UI
{
    public class UIKOFMain : PanelBase
    {
        const PanelID id = PanelID.KOFMainPanel;
        /// <summary>
        /// Root of the promotion-series block. UpdateViewByData shows it only when Top.Bon.Type is
        /// not 0, and hides the current and next score groups in its place.
        /// </summary>
        GameObject m_gMathcUp;

        GameObject m_gMatchUpGo;
        GameObject m_gMatchDownGo;

        UILabel m_lCurScore;
        UILabel m_lUpScore;

        UITexture m_sKOFLevelSp;
        GameObject m_sKOFLevelMask;
        UILabel m_lKOFLevelLb;
        UILabel m_lKOFRank;

        UILabel m_lKOFMatchTotalCount;
        UILabel m_lKOFMatchSucCount;
        UILabel m_lKOFmatchRate;

        GameObject m_gGridGo;
        GameObject m_gAdjustBtn;
        GameObject m_gRewardGo;
        UILabel m_lChallageTimes;

        GameObject m_gChallageBugBtn;
        GameObject m_gChallageMatchingBtn;

        GameObject m_gLevelPreviewBtn;
        GameObject m_gRankBtn;
        GameObject m_gRewardBtn;
        GameObject m_gRuleBtn;

        GameObject m_gPrefabItem;
        /// <summary>
        /// Hero card objects created by SetDefendGrid. The list is null until the first call; each
        /// later call destroys and clears these objects before building new ones.
        /// </summary>
        List<GameObject> m_Items;
        /// <summary>
        /// Reward objects created by ShowReward, kept so the next call can destroy them before
        /// rebuilding.
        /// </summary>
        List<GameObject> m_Rearditems;

        /// <summary>
        /// Tips panel fetched again on every press in onPressTips, so this field always holds the
        /// latest lookup.
        /// </summary>
        UiItemTips tips;
        UITexture m_tex;

        public UIKOFMain()
        {

        }

        public override string GetResPath()
        {
            return "UiKOF/UiKOFMian.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // Index 1 of the prefab list is the hero card template cloned by SetDefendGrid, so the
            // list must have at least two entries.
            m_gPrefabItem = prefabs[1];

            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");//点击关闭
            m_tex = PanelTools.Find<UITexture>(Root, "BgPic");//加载背景
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Mission/BgMission", "BgMission");

            m_gMathcUp = PanelTools.FindChild(Root, "JinJiSai");
            m_gMatchUpGo = PanelTools.FindChild(m_gMathcUp, "JinJi");
            m_gMatchDownGo = PanelTools.FindChild(m_gMathcUp, "BaoJi");

            m_lCurScore = PanelTools.Find<UILabel>(Root, "DangQianJiFen/JiFen");
            m_lUpScore = PanelTools.Find<UILabel>(Root, "JinJiJiFen/JiFen");

            m_sKOFLevelMask = PanelTools.FindChild(Root, "UI_Effect_KOF_LiuGuang");
            m_sKOFLevelSp = PanelTools.FindChild<UITexture>(m_sKOFLevelMask, "DuanWeiTuBiao");
            m_lKOFLevelLb = PanelTools.FindChild<UILabel>(Root, "DuanWei");
            m_lKOFRank = PanelTools.FindChild<UILabel>(Root, "PaiMing");

            m_lKOFMatchTotalCount = PanelTools.Find<UILabel>(Root, "ChangShu/ChangShu");
            m_lKOFMatchSucCount = PanelTools.Find<UILabel>(Root, "ShengChangShu/ChangShu");
            m_lKOFmatchRate = PanelTools.Find<UILabel>(Root, "ShengLv/ChangShu");

            m_gGridGo = PanelTools.FindChild(Root, "ZhenRongGrid");
            m_gAdjustBtn = PanelTools.FindChild(Root, "TiaoZhengButton");
            m_gRewardGo = PanelTools.FindChild(Root, "JiangLiGrid");

            m_lChallageTimes = PanelTools.Find<UILabel>(Root, "TiaoZhanCiShu/CiShu");
            m_gChallageBugBtn = PanelTools.Find(Root, "TiaoZhanCiShu/BuyButton");
            m_gChallageMatchingBtn = PanelTools.FindChild(Root, "PiPeiButton");

            m_gLevelPreviewBtn = PanelTools.FindChild(Root, "DuanWeiChaKanButton");
            m_gRankBtn = PanelTools.FindChild(Root, "PaiHangButton");
            m_gRewardBtn = PanelTools.FindChild(Root, "JiangLiButton");
            m_gRuleBtn = PanelTools.FindChild(Root, "GuiZeButton");

            // The buy button starts hidden; ShowChallageTimes decides later whether it appears.
            m_gChallageBugBtn.SetActive(false);

            UIEventListener.Get(m_gAdjustBtn).onClick = OnOpenAdjustGridViewHandle;
            UIEventListener.Get(m_gChallageMatchingBtn).onClick = OnStartMatchHandle;
            UIEventListener.Get(m_gRankBtn).onClick = OnOPenRankHandle;
            UIEventListener.Get(m_gChallageBugBtn).onClick = OnBuyTimesHandle;
            UIEventListener.Get(m_gRewardBtn).onClick = OnRewardHandle;
            UIEventListener.Get(m_gRuleBtn).onClick = OnRuleHandle;
            UIEventListener.Get(m_gLevelPreviewBtn).onClick = OnRewardPreviewHandle;

            // Lets this panel rebuild its lineup after the adjust panel reports completion; see
            // OnFinishAdjustCallback.
            GlobalEventSet.SubscribeEvent(eEventType.KofAdjustFinish, OnFinishAdjustCallback);

            //引入通用的上面的钱组件处理
            GameObject resource = Singleton<ResourcesPoolMgr>.me.GetResource("UIPrefab/TopMoney/UiTopMoney");
            // The shared money bar is cloned under Root and given its TopMoney component here.
            GameObject childGo = PanelTools.AddChild(Root, resource);
            childGo.AddComponent<TopMoney>();

            SetVisible(false);

            //打开商店
            UIEventListener.Get(PanelTools.Find(Root, "Shop")).onClick = OPenShop;
        }

        void OPenShop(GameObject go)
        {
            // The back callback is handed to the shop manager before OpenShop is called; when that
            // callback runs, it hides this panel.
            DataMgr.DataManager.getShopDataManager().SetOpenBack(OpenShopBack);
            DataMgr.DataManager.getShopDataManager().OpenShop(Client.Data.NewShopType.KOF);
        }

        void OpenShopBack()
        {
            this.SetVisible(false);
        }

        void OnRewardPreviewHandle(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.KOFDposLookPanel);
        }

        void OnRewardHandle(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.KOFRewardPanel);
        }

        void OnRuleHandle(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.KOFRulePanel);
        }

        /// <summary>
        /// Sends the buy request only; this panel changes nothing here.
        /// </summary>
        void OnBuyTimesHandle(GameObject go)
        {
            DataMgr.DataManager.getKofData().BuyCountToServer();
        }

        void OnOPenRankHandle(GameObject go)
        {
            // Sends the top-list request only; any panel change depends on how the reply is
            // handled.
            DataMgr.DataManager.getKofData().GetTopToServer();
        }

        void OnStartMatchHandle(GameObject go)
        {
            // Sends the match-start request only; no view change happens in this handler.
            DataMgr.DataManager.getKofData().MatchStartToServer();
        }

        /// <summary>
        /// Handler for KofAdjustFinish. It rebuilds the lineup only while this panel is visible,
        /// and it returns true in every case.
        /// </summary>
        bool OnFinishAdjustCallback(EventArgs msg)
        {
            if (IsVisible())
                SetDefendGrid();

            return true;
        }

        /// <summary>
        /// Hides this panel before switching to the lineup adjust panel. When the adjust panel
        /// finishes, KofAdjustFinish refreshes the lineup if this panel is visible by then.
        /// </summary>
        void OnOpenAdjustGridViewHandle(GameObject go)
        {
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridKofGrid);
        }

        protected override void onShow()
        {
            base.onShow();

            Singleton<GuideManager>.me.ActivityTextTips();
            // Only requests data. The labels keep their previous values until UpdateViewByData
            // runs with the reply.
            DataMgr.DataManager.getKofData().GetSelfInfoToServer();
        }

        //根据服务器返回数据更新
        public void UpdateViewByData()
        {
            // Clears the IsHaveClicked flag each time fresh data is shown.
            DataMgr.DataManager.getKofData().IsHaveClicked = false;

            m_lCurScore.text = DataMgr.DataManager.getKofData().GetKofData.Top.Score.ToString();

            // A Pos of 0 gets a fixed two-part string instead of a number; any other Pos is shown
            // after the Name785 prefix.
            if (DataMgr.DataManager.getKofData().GetKofData.Top.Pos == 0)
            {
                m_lKOFRank.text = Singleton<StringManager>.me.GetById(StringIndex.Name783) + Singleton<StringManager>.me.GetById(StringIndex.Name784);
            }
            else
            {
                m_lKOFRank.text = Singleton<StringManager>.me.GetById(StringIndex.Name785) + DataMgr.DataManager.getKofData().GetKofData.Top.Pos;
            }

            // DPos selects the KofRewardData row that supplies the grade name, the icon and the
            // next threshold.
            if (DataMgr.DataManager.getKofData().GetKofData.Top.DPos == 0)
            {
                //默认是最低级
                KofRewardData kofdata = Singleton<Table<KofRewardData>>.me.GetById(1);

                m_lKOFLevelLb.text = kofdata.GradeName;
                // The score needed to move up is shown as one more than the row's PointTop; for
                // example, PointTop 999 shows 1000.
                m_lUpScore.text = (kofdata.PointTop + 1).ToString();
                m_sKOFLevelSp.mainTexture = Resources.Load<Texture2D>("UiTexUseCode/Kof/" + kofdata.GradeIcon);
            }
            else
            {
                KofRewardData kofdata = Singleton<Table<KofRewardData>>.me.GetById(DataMgr.DataManager.getKofData().GetKofData.Top.DPos);
                m_lKOFLevelLb.text = kofdata.GradeName;
                m_lUpScore.text = (kofdata.PointTop + 1).ToString();
                m_sKOFLevelSp.mainTexture = Resources.Load<Texture2D>("UiTexUseCode/Kof/" + kofdata.GradeIcon);
            }

            m_lKOFMatchTotalCount.text = DataMgr.DataManager.getKofData().GetKofData.Top.PlayTimes.ToString();
            m_lKOFMatchSucCount.text = DataMgr.DataManager.getKofData().GetKofData.Top.WinTimes.ToString();

            // Guards against dividing by zero. Example: 3 wins in 8 plays gives 3 / 8 = 0.375,
            // times 100 is 37.5, shown as 37.5%.
            if (DataMgr.DataManager.getKofData().GetKofData.Top.PlayTimes != 0)
            {
                m_lKOFmatchRate.text = ((DataMgr.DataManager.getKofData().GetKofData.Top.WinTimes / (float)DataMgr.DataManager.getKofData().GetKofData.Top.PlayTimes) * 100f).ToString("0.0") + "%";
            }
            else
            {
                m_lKOFmatchRate.text = "0.0%";
            }

            // The lineup, rewards and challenge count are refreshed before the promotion or stay
            // tips are computed and shown.
            SetDefendGrid();
            ShowReward();
            ShowChallageTimes();

            DataMgr.DataManager.getKofData().GetPromotionOrStayed();
            DataMgr.DataManager.getKofData().ShowPromotionOrStayedBeforeTip();


            // With Bon.Type 0 only the score groups are shown. Otherwise the score groups are
            // hidden and the promotion block appears, with the JinJi child for Type 1 and the
            // BaoJi child for any other value.
            if (DataMgr.DataManager.getKofData().GetKofData.Top.Bon.Type == 0)
            {
                m_gMathcUp.SetActive(false);
                this.m_lCurScore.gameObject.transform.parent.gameObject.SetActive(true);
                this.m_lUpScore.gameObject.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                this.m_lCurScore.gameObject.transform.parent.gameObject.SetActive(false);
                this.m_lUpScore.gameObject.transform.parent.gameObject.SetActive(false);

                m_gMathcUp.SetActive(true);
                if (DataMgr.DataManager.getKofData().GetKofData.Top.Bon.Type == 1)
                {
                    m_gMatchUpGo.SetActive(true);
                    m_gMatchDownGo.SetActive(false);
                }
                else
                {
                    m_gMatchDownGo.SetActive(true);
                    m_gMatchUpGo.SetActive(false);
                }
               
                //加载晋级赛
                for (int i = 0; i < DataMgr.DataManager.getKofData().GetKofData.Top.Bon.Result.Length; i++)
                {
                    PanelTools.Find(m_gMathcUp, (i + 1) + "/Kong").SetActive(false);
                    PanelTools.Find(m_gMathcUp, (i + 1) + "/Sheng").SetActive(false);
                    PanelTools.Find(m_gMathcUp, (i + 1) + "/Sprite").SetActive(false);


                    if (DataMgr.DataManager.getKofData().GetKofData.Top.Bon.Result[i] == 0)
                    {
                        PanelTools.Find(m_gMathcUp, (i + 1) + "/Kong").SetActive(true);
                    }
                    else if (DataMgr.DataManager.getKofData().GetKofData.Top.Bon.Result[i] == 1)
                    {
                        PanelTools.Find(m_gMathcUp, (i + 1) + "/Sheng").SetActive(true);
                    }
                    else
                    {
                        PanelTools.Find(m_gMathcUp, (i + 1) + "/Sprite").SetActive(true);
                    }
                }
            }

            // This check runs after the branches above, so for DPos 8 the next-threshold group
            // stays hidden even when Bon.Type is 0.
            if(DataMgr.DataManager.getKofData().GetKofData.Top.DPos == 8)
            {
                this.m_lUpScore.gameObject.transform.parent.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows today's count. The buy button appears only when the player's VIP row (looked up by
        /// Vip in the Level column) has KOF above 0 and TodayTimes is 0 or less.
        /// </summary>
        public void ShowChallageTimes()
        {
            m_lChallageTimes.text = DataMgr.DataManager.getKofData().GetKofData.TodayTimes.ToString();

            VipData date = Singleton<Table<VipData>>.me.GetByStrId(Singleton<UserData>.me.player.Vip, "Level");
          
            if (date.KOF > 0 && DataMgr.DataManager.getKofData().GetKofData.TodayTimes <= 0)
            {
                m_gChallageBugBtn.SetActive(true);
            }
            else
            {
                m_gChallageBugBtn.SetActive(false);
            }
        }

        //设置排位赛的角色
        public void SetDefendGrid()
        {
            Debuger.Log(DataMgr.DataManager.getKofData().GetKofData.ReadyCards);

            // The first call creates the list. Later calls destroy the previous card objects so
            // that repeated refreshes do not stack duplicate cards.
            if (m_Items == null)
            {
                m_Items = new List<GameObject>();
            }
            else
            {
                PanelTools.DestroyGameObject(m_Items);
                m_Items.Clear();
            }

            // Reads exactly three slots of player.Kof.ReadyCards, so that array needs at least
            // three entries; a card id of 0 leaves its slot empty.
            for (int i = 0; i < 3; i++)
            {
                if (Singleton<UserData>.me.player.Kof.ReadyCards[i] != 0)
                {
                    GameObject childGo = PanelTools.AddChild(m_gGridGo, m_gPrefabItem);
                    childGo.name = "herocard" + i;
                    childGo.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                    // Cards are placed at x = 20, 105 and 190 for slots 0, 1 and 2, at 0.6 scale.
                    // Position follows the slot index, so an empty slot leaves a gap.
                    childGo.transform.localPosition = new Vector3(20 + 85 * i, -10, 0);

                    GridCardItem grid = childGo.AddComponent<GridCardItem>();
                    Card card = Singleton<CardList>.me.GetSingleCard(Singleton<UserData>.me.player.Kof.ReadyCards[i]);
                    grid.SetHead(card.GetCard2DFigurelName(), card.card.Quality, card.data.CardProf, card.card.Level, false, card, false);
                    grid.SetStars(card.card.Star);
                    grid.SetCLickBattle(false);

                    m_Items.Add(childGo);
                }
            }


        }

        //显示今天的奖励
        void ShowReward()
        {
            if (m_Rearditems == null)
            {
                m_Rearditems = new List<GameObject>();
            }
            else
            {
                PanelTools.DestroyGameObject(m_Rearditems);
                m_Rearditems.Clear();
            }

            // Clones the shared bag item prefab once for each of today's rewards, each with a
            // press handler for the tips panel.
            List<Item> items = DataMgr.DataManager.getKofData().GetTodayRewardData();

            for (int i = 0; i < items.Count; i++)
            {
                GameObject childGo = PanelTools.AddChild(m_gRewardGo, Game.Ins.mBagItemPrefab);
                m_Rearditems.Add(childGo);
                UIEventListener.Get(childGo).onPress = onPressTips;
                childGo.GetComponent<BagItem>().InitShow(items[i], true, BagItem.BagItemPanelType.Default);
                // x cycles with i % 3 through -120, -30 and 60 while y stays 0, so a fourth reward
                // lands on the first reward's position.
                childGo.transform.localPosition = new Vector3(-120 + i % 3 * 90, 0, 0);
            }
        }

        /// <summary>
        /// b is true on press and false on release. A press shows the tips panel for the pressed
        /// reward; a release hides it.
        /// </summary>
        void onPressTips(GameObject go, bool b)
        {
            tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);

            if (b)
            {
                Item itemGet = go.GetComponent<BagItem>().ItemData;

                // The held count comes from the bag dictionary, or 0 when the bag has no entry for
                // this id.
                int count = Singleton<UserData>.me.player.Bag.Item.ContainsKey(itemGet.item.Id)
                ? Singleton<UserData>.me.player.Bag.Item[itemGet.item.Id] : 0;

                string name = itemGet.item.Name;

                if (itemGet.item.Id == 100002)
                    name = Singleton<StringManager>.me.GetById(StringIndex.Name577);
                else if (itemGet.item.Id == 100003)
                    name = Singleton<StringManager>.me.GetById(StringIndex.Name579);

                // The tips panel is anchored to the pressed object, with the last two arguments
                // fixed at 0 and 40.
                tips.Display(count, itemGet.item, go, 0, 40);

            }
            else
            {
                tips.Hide();
            }

        }
    }
}
