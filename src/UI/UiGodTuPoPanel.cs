/*
 * Drives the god card's star breakthrough panel: it shows experience progress toward the next
 * star, the item cost of three practice tiers, and buttons to practice once or ten times. While
 * shown, it registers BackUpdate with the god panel through SetActionDo and clears it again on
 * hide. BackUpdate switches the buttons by practice state, recomputes the progress bar and
 * refreshes cost labels. The practice buttons validate progress and item count, then post
 * "card/break". OnBreakBack writes the returned experience and start time onto the card and asks
 * the god panel's star section to redraw.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using Client.Data;
using Net;

namespace UI
{
    public class UiGodTuPoPanel : PanelBase
    {
        const PanelID id = PanelID.GodTuPoPanel;


        public UISlider mSlider;
        public UILabel program;
        public UILabel timeTish;

        private int mgoditemId;
        private int mGoditemNums;
        private int mGoditemNeedNums;

        private PracticToggle m_practicingUseType;
        private UILabel m_commonPracticing;
        private UILabel m_betterPracticing;
        private UILabel m_betterPracticingCoin;
        private UILabel m_bestPracticing;
        private UILabel m_bestPracticingDiamond;
        private UILabel m_ownNum;
        private UISprite m_ownIcon;
        private UISprite m_commonIcon;
        private UISprite m_betterIcon;
        private UISprite m_bestIcon;
        private GodAnimalStarupCost m_costData;
        private GameObject m_immediatelyLiftStarBtn;
        public GameObject m_practicingOnceBtn;
        public GameObject m_practicingTenTimesBtn;

		/// <summary>
		/// Holds a total time that no code shown here reads or writes.
		/// </summary>
		private float needTotalTime = 0;
        public override PanelID GetPanelID()
        {
            return PanelID.GodTuPoPanel;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        /// <summary>
        /// Resolves every widget by hierarchy path under Root and binds the click handlers. The
        /// panel starts hidden, so nothing is drawn until onShow runs BackUpdate.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            mSlider = PanelTools.Find<UISlider>(Root, "ShengJi/JinYan");
            program = PanelTools.Find<UILabel>(Root, "ShengJi/JinYan/Shu");
            timeTish = PanelTools.Find<UILabel>(Root, "ShengJi/JinYan/timetish");
            m_practicingUseType = PanelTools.FindChild<PracticToggle>(Root, "XiuLianClass");
            m_immediatelyLiftStarBtn = PanelTools.FindChild(Root, "LiJiShengXing");
            UIEventListener.Get(m_immediatelyLiftStarBtn).onClick = OnImmdiatelyLifystarClick;
            m_practicingOnceBtn = PanelTools.Find(Root, "JinBiButton");
            m_practicingTenTimesBtn = PanelTools.Find(Root, "ZuanShiButton");
            UIEventListener.Get(m_practicingOnceBtn).onClick = OnOnceBreakClick;
            UIEventListener.Get(m_practicingTenTimesBtn).onClick = OnTenTimesBreakClick;
            m_clostBtn = PanelTools.Find(Root, "CloseButton");
            m_commonPracticing = PanelTools.Find<UILabel>(Root, "XiuLianClass/PuTing/JiaGe");
            m_betterPracticing = PanelTools.Find<UILabel>(Root, "XiuLianClass/GaoJi/JiaGe");
            m_betterPracticingCoin = PanelTools.Find<UILabel>(Root, "XiuLianClass/GaoJi/Coin/Label");
            m_bestPracticing = PanelTools.Find<UILabel>(Root, "XiuLianClass/HaoHua/JiaGe");
            m_bestPracticingDiamond = PanelTools.Find<UILabel>(Root, "XiuLianClass/HaoHua/Diamond/Label");
            m_ownNum = PanelTools.Find<UILabel>(Root, "YongYou/Num");
            UIEventListener.Get(PanelTools.Find(Root, "YongYou/Button")).onClick = OnOpenGetMethodClick;
            m_ownIcon = PanelTools.Find<UISprite>(Root, "YongYou/Sprite");
            m_commonIcon = PanelTools.Find<UISprite>(Root, "XiuLianClass/PuTing/TuBiao");
            m_betterIcon = PanelTools.Find<UISprite>(Root, "XiuLianClass/GaoJi/TuBiao");
            m_bestIcon = PanelTools.Find<UISprite>(Root, "XiuLianClass/HaoHua/TuBiao");

            SetVisible(false);
        }

        /// <summary>
        /// BackUpdate runs right away and also on each god panel callback, so m_costData is loaded
        /// before any click handler reads it. The guide check is deferred by 0.1 so it runs after
        /// the panel has been laid out.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();
            PanelManage.me.GetPanel<UiNewGodPanel>(PanelID.GodPanel).SetActionDo(BackUpdate);
            BackUpdate();
            Game.Ins.InvokeFun(CheckGuide, 0.1f);
        }

        void CheckGuide()
        {
            GuideBase guide = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.GodUpStar);
            if (guide.IsFitCondition())
            {
                guide.ProcessGuide();
            }
        }

        /// <summary>
        /// Opens the acquisition panel for the normal-tier item, NormalGrow[1]. It relies on
        /// m_costData having been loaded by updateItemAndCoin. It is also the fallback when a
        /// practice click finds too few items.
        /// </summary>
        void OnOpenGetMethodClick(GameObject go)
        {
            UIHeroGain panel = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
            panel.m_GainItemId = m_costData.NormalGrow[1];
            panel.m_GainTypeNum = 1;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null, true);
        }

        /// <summary>
        /// Loads the cost row keyed by card Id * 100 + Star, so card 12 at star 3 reads row 1203.
        /// In each grow array, index 2 is the item count shown as the price and index 5 feeds the
        /// coin or diamond label. Index 1 of NormalGrow is the owned item, and all four icons use
        /// that same item's icon.
        /// </summary>
        void updateItemAndCoin()
        {

            mgoditemId = DataMgr.DataManager.getGodData().mCardData.card.Id * 100 + DataMgr.DataManager.getGodData().mCardData.card.Star;
            m_costData = Singleton<Table<GodAnimalStarupCost>>.me.GetById(mgoditemId);
            // A missing bag entry counts as owning zero.
            if (Singleton<Client.Data.UserData>.me.player.Bag.Item.ContainsKey(m_costData.NormalGrow[1]))
            {
                mGoditemNums = Singleton<Client.Data.UserData>.me.player.Bag.Item[m_costData.NormalGrow[1]];
            }
            else
                mGoditemNums = 0;
            m_ownNum.text = mGoditemNums.ToString();
            mGoditemNeedNums = m_costData.NormalGrow[2];
            m_commonPracticing.text = m_costData.NormalGrow[2].ToString();
            m_betterPracticing.text = m_costData.BetterGrow[2].ToString();
            m_bestPracticing.text = m_costData.BestGrow[2].ToString();
            m_betterPracticingCoin.text = m_costData.BetterGrow[5].ToString();
            m_bestPracticingDiamond.text = m_costData.BestGrow[5].ToString();
            ParameterDef.SetItemAtlasAndIcon(m_ownIcon, Singleton<Table<ItemData>>.me.GetById(m_costData.NormalGrow[1]).Icon, false);
            ParameterDef.SetItemAtlasAndIcon(m_commonIcon, Singleton<Table<ItemData>>.me.GetById(m_costData.NormalGrow[1]).Icon, false);
            ParameterDef.SetItemAtlasAndIcon(m_betterIcon, Singleton<Table<ItemData>>.me.GetById(m_costData.NormalGrow[1]).Icon, false);
            ParameterDef.SetItemAtlasAndIcon(m_bestIcon, Singleton<Table<ItemData>>.me.GetById(m_costData.NormalGrow[1]).Icon, false);
        }


        /// <summary>
        /// Hands the instant upgrade to the god panel's star section, which is the only button
        /// shown while practicing.
        /// </summary>
        private void OnImmdiatelyLifystarClick(GameObject go)
        {
            PanelManage.me.GetPanel<UiNewGodPanel>(PanelID.GodPanel).mUpStarLevelPanel.LiftStarFunc();
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        /// <summary>
        /// The ten-times path needs ten times the selected tier's count. For example, a tier
        /// costing 3 with 25 owned fails because 30 &gt; 25, and the acquisition panel opens
        /// instead of sending the request.
        /// </summary>
        void OnTenTimesBreakClick(GameObject go)
        {
            // A full bar means the stored or accrued experience already reaches the star
            // requirement, so more practice is refused with a tip.
            if (mSlider.value >= 1)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name910), 2);
                return;
            }
            mGoditemNeedNums = GetSelectedNeedNums();
            if (mGoditemNeedNums * 10 > mGoditemNums)
            {
                OnOpenGetMethodClick(null);
                return;
            }
            // The tier index from the toggle and the repeat count go to the server; OnBreakBack
            // handles the reply.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("card/break", OnBreakBack, false, new UrlParam[] {
                UrlParam.GenParams("id", DataMgr.DataManager.getGodData().mCardData.card.Id),
                UrlParam.GenParams("type", GetPracticeType(m_practicingUseType.mCurrentState)),
                UrlParam.GenParams("times", 10) });
        }

        /// <summary>
        /// Same flow as the ten-times click with a repeat count of 1, so the check compares one
        /// tier cost against the owned count.
        /// </summary>
        public void OnOnceBreakClick(GameObject go)
        {
            if (mSlider.value >= 1)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name910), 2);
                return;
            }
            mGoditemNeedNums = GetSelectedNeedNums();
            if (mGoditemNeedNums > mGoditemNums)
            {
                OnOpenGetMethodClick(null);
                return;
            }
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("card/break", OnBreakBack, false, new UrlParam[] {
                UrlParam.GenParams("id", DataMgr.DataManager.getGodData().mCardData.card.Id),
                UrlParam.GenParams("type", GetPracticeType(m_practicingUseType.mCurrentState)),
            UrlParam.GenParams("times", 1) });
        }

        /// <summary>
        /// Maps the toggle's child name to the tier index sent to the server: PuTing 0, GaoJi 1,
        /// HaoHua 2. Any other name falls back to 0.
        /// </summary>
        int GetPracticeType(string typeName)
        {
            int type = 0;

            switch (typeName)
            {
                case "PuTing":
                    type = 0;
                    break;
                case "GaoJi":
                    type = 1;
                    break;
                case "HaoHua":
                    type = 2;
                    break;
                default:
                    break;
            }

            return type;
        }

        /// <summary>
        /// Returns the item count (index 2) of the currently toggled tier; any index other than 1
        /// or 2 uses the normal tier.
        /// </summary>
        private int GetSelectedNeedNums()
        {
            switch (GetPracticeType(m_practicingUseType.mCurrentState))
            {
                case 1:
                    return m_costData.BetterGrow[2];
                case 2:
                    return m_costData.BestGrow[2];
                default:
                    return m_costData.NormalGrow[2];
            }
        }

        void OpenGoldPanel()
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChangeToCoin, null, true);
        }

        /// <summary>
        /// Only messages with id 209 carry the new experience and start time, and every such
        /// message is applied in order. The star section is redrawn afterwards even when the reply
        /// held none.
        /// </summary>
        void OnBreakBack(List<MsgData> alldata)
        {
            for (int i = 0; i < alldata.Count; i++)
            {
                if (alldata[i].MsgId == 209)
                {
                    Net.Data.GodTuPoMsg msg = Net.MsgJson.JsonDeserializeObject<Net.Data.GodTuPoMsg>(alldata[i].Data);
                    DataMgr.DataManager.getGodData().mCardData.card.ExpStar = msg.Exp;
                    DataMgr.DataManager.getGodData().mCardData.card.UpStarTime = msg.BTime;
                }
            }

            PanelManage.me.GetPanel<UiNewGodPanel>(PanelID.GodPanel).mUpStarLevelPanel.UpdateTuPo();
        }

        /// <summary>
        /// Buttons are hidden by scaling to zero rather than deactivating, so their objects and
        /// listeners stay live. While practicing, only the instant upgrade button shows; otherwise
        /// only the two practice buttons show.
        /// </summary>
        void BackUpdate()
        {
            if(DataMgr.DataManager.getGodData().m_practiceState == PracticeType.practicing)
            {
                m_immediatelyLiftStarBtn.transform.localScale = Vector3.one;
                m_practicingOnceBtn.transform.localScale = Vector3.zero;
                m_practicingTenTimesBtn.transform.localScale = Vector3.zero;
            }
            else
            {
                m_immediatelyLiftStarBtn.transform.localScale = Vector3.zero;
                m_practicingOnceBtn.transform.localScale = Vector3.one;
                m_practicingTenTimesBtn.transform.localScale = Vector3.one;
            }
            UpdateSlider();
            UpdateNeed();
            updateItemAndCoin();
        }

        /// <summary>
        /// Progress uses the star table row keyed like the cost row: card Id * 100 + current Star.
        /// </summary>
        public void UpdateSlider()
        {
            Card card = DataMgr.DataManager.getGodData().mCardData;
            int level = DataMgr.DataManager.getGodData().mCardData.card.Star;
            AnimationUpStarData constData = Singleton<Table<AnimationUpStarData>>.me.GetById(DataMgr.DataManager.getGodData().mCardData.card.Id * 100 + level);
            // Stored experience already meeting the requirement fills the bar without adding any
            // elapsed time.
            if (card.card.ExpStar >= constData.NeedExp)
            {
                mSlider.value = 1;
                program.text = card.card.ExpStar + "/" + constData.NeedExp;
            }
            else
            {
                // An UpStarTime of 0 means no timer is running, so no time accrues. Otherwise the
                // elapsed server time is split into whole steps of 60, and each step adds 10
                // experience.
                long time = DataMgr.DataManager.getGodData().mCardData.card.UpStarTime == 0 ? 0 :
                    Singleton<ServerTime>.me.serverTime - DataMgr.DataManager.getGodData().mCardData.card.UpStarTime;
                int shijian = (int)(time / 60);
                int exp = DataMgr.DataManager.getGodData().mCardData.card.ExpStar + shijian * 10;
                // For example, NeedExp 600, ExpStar 200 and 900 elapsed give 15 steps, so exp is
                // 350 and the bar reads about 0.58. The bar is set before exp is clamped, so it
                // can be assigned a value above 1.
                float slider = (float)exp / constData.NeedExp;
                mSlider.value = slider;
                if (exp >= constData.NeedExp)
                    exp = constData.NeedExp;
                // Remaining steps at 10 experience each: in the example, (600 - 350) / 10 = 25.
                // This is written before GetUpNeedTime is read for the time label.
                DataMgr.DataManager.getGodData().timeTatal = (constData.NeedExp - exp) / 10;
				program.text = exp + "/" + constData.NeedExp;
				timeTish.text = DataMgr.DataManager.getGodData().GetUpNeedTime();
            }
        }
        void UpdateTuPoTimes()
        {

        }
        void UpdateNeed()
        {

        }

        /// <summary>
        /// Clears the god panel callback so updates stop reaching this panel while it is hidden.
        /// </summary>
        protected override void onHide()
        {
            base.onHide();
            PanelManage.me.GetPanel<UiNewGodPanel>(PanelID.GodPanel).SetActionDo(null);
        }
    }
}
