/*
 * Runs the arena main panel. Initimp looks up the widgets under Root, attaches an ArenaPlayerItem
 * to each of the three rival slots, wires the buttons and hides the panel. onShow rebuilds the
 * defensive lineup and its total power, and may request a new rival list or jump to a reward
 * panel. UpdateList refreshes the points, rank digits and rival entries, while update runs every
 * frame and switches between the challenge-times group and a cooldown countdown taken from FailCD
 * minus server time. Buying extra challenges shows a prompt and registers a listener for the
 * prompt-close event, which sends the buy request.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Net.Data;
using DataMgr;
using SLG;
using EnumType;
using Card = Client.Data.Card;

namespace UI {
	public class UIArena : PanelBase {
        private GameObject mGridParent;
        private GameObject mGridItem;
        private GameObject mRivalParent;
        private UILabel mPowerLabel;
        private UILabel mRivalTimesLabel;
        private GameObject mAddTimes;
        private GameObject pPaiMingRedObj;
        private GameObject pRivalRedObj;
        /// <summary>
        /// Digit sprites for the player's rank, one digit per sprite, so at most five digits can be
        /// shown.
        /// </summary>
        private UISprite[] spPaiMingNums = new UISprite[5];
        public UILabel mCurrentPointLabel;
        private UILabel mCurrentGetPointLabel;
        private GameObject m_gChallgeGo;
        private GameObject m_gCDGo;
        private UILabel m_lCdTime;
        /// <summary>
        /// Rival slots, filled in order from mArenaRand.Players[0..2] by UpdateRivalList.
        /// </summary>
        private ArenaPlayerItem[] playerItems = new ArenaPlayerItem[3];
        /// <summary>
        /// Card items spawned by UpdateGridList; they are destroyed and the list is cleared on
        /// every rebuild so old items do not pile up under the grid.
        /// </summary>
        private List<GameObject> mGameObjectList;
        const PanelID id = PanelID.ArenaPanel;
        private GameObject m_godGo;
        /// <summary>
        /// God card for BattleAnimal, fetched in UpdateGridList only when Animals[0] is nonzero and
        /// read for the god icon under that same condition.
        /// </summary>
        private Card _tmpCard;
        private UITexture m_tex;

        public UIArena()
        {
            
        }

        public override string GetResPath()
        {
            return "UiArenaMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ArenaPanel;
        }
		
        /// <summary>
        /// prefabs[1] is the template for the defensive card items, so the list must hold at least
        /// two prefabs. The panel starts hidden at the end of this method.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            mGridItem = prefabs[1];
            //初始化背景图片
            m_tex = PanelTools.Find<UITexture>(Root, "Bg/BeiJingZu/BgPic");
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Mission/BgMission", "BgMission");
            mGameObjectList = new List<GameObject>();
            mPowerLabel = PanelTools.Find<UILabel>(Root, "FangShouZhenRong/ZhanDouLiZhi");
            m_gChallgeGo = PanelTools.Find(Root, "DuiZhanXinXi/TiaoZhanCiShu");
            m_gCDGo = PanelTools.Find(Root, "DuiZhanXinXi/Cd");
            mRivalTimesLabel = PanelTools.FindChild<UILabel>(m_gChallgeGo, "CiShu");
            m_lCdTime = PanelTools.FindChild<UILabel>(m_gCDGo, "Cd");
            mAddTimes = PanelTools.FindChild(m_gChallgeGo, "ZengJiaButton");
            pPaiMingRedObj = PanelTools.Find(Root, "PaiMingTiao/PaiMingJiangLi/RedPoint");
            pRivalRedObj = PanelTools.Find(Root, "PaiMingTiao/DuiZhanJiLu/RedPoint");
            mGridParent = PanelTools.Find(Root, "FangShouZhenRong/FangShouZhenRongGrid");
            mRivalParent = PanelTools.Find(Root, "DuiZhanXinXi/WanJiaXinXi");
            m_godGo = PanelTools.Find(Root, "FangShouZhenRong/ShenShouIcon");
            mCurrentPointLabel = PanelTools.Find<UILabel>(Root, "JiFen/DangQianJiFen");
            mCurrentGetPointLabel = PanelTools.Find<UILabel>(Root, "JiFen/Jifen");

            // Digit sprites are named Sprite0 to Sprite4, matching their index in spPaiMingNums.
            for (int i=0; i<5; i++) {
                spPaiMingNums[i] = PanelTools.Find<UISprite>(Root, "PaiMingTiao/MingCi/Sprite" + i);
            }

            // Slots are named WanJiaXinXi1 to WanJiaXinXi3, and index i maps to Players[i] in
            // UpdateRivalList. Each item reports clicks back to OnClick and onClickTips.
            for (int i = 0; i < 3; i++)
            {
                GameObject go = PanelTools.FindChild(mRivalParent, "WanJiaXinXi" + (i+1));
                playerItems[i] = go.AddComponent<ArenaPlayerItem>();
                playerItems[i].Init(go,OnClick,onClickTips);
            }

            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            UIEventListener.Get(PanelTools.Find(Root, "FangShouZhenRong/TiaoZheng")).onClick = OnAdjustGridHandle;
            UIEventListener.Get(PanelTools.FindChild(m_gChallgeGo, "HuanYiPi")).onClick = OnChangeRiralHandle;
            UIEventListener.Get(PanelTools.Find(Root, "PaiMingTiao/PaiHangBang")).onClick = OnGetRankHandle;
            UIEventListener.Get(PanelTools.Find(Root, "PaiMingTiao/GuiZeShuoMing")).onClick = OnRuleHandle;
            UIEventListener.Get(PanelTools.Find(Root, "PaiMingTiao/DuiZhanJiLu")).onClick = OnRecordHandle;
            UIEventListener.Get(PanelTools.Find(Root, "PaiMingTiao/DuiHuanJiangLi")).onClick = OnRewardHandle;
            UIEventListener.Get(PanelTools.Find(Root, "PaiMingTiao/PaiMingJiangLi")).onClick = OnRankRewardHandle;
            UIEventListener.Get(mAddTimes).onClick = OnAddTimesHandle;
            UIEventListener.Get(PanelTools.FindChild(m_gCDGo, "ChongZhiButton")).onClick = OnCdResetHandle;
            SetVisible(false);           
            
        }

        void OnCdResetHandle(GameObject go) {
            DataManager.getArenaData().SendResetCDMsg();
        }

        void OnAddTimesHandle(GameObject go) {
            int temp;
            // The quoted cost is 50 while fewer than 3 extra purchases have been made and 100
            // after that. It is placed between two localized strings in the prompt.
            if (UserData.me.player.Arena.BuyTimes < 3)
            	temp = 50;	
            else
            	temp = 100;
            PanelManage.me.ShowCommonTips_2(Singleton<StringManager>.me.GetById(StringIndex.Name80) + temp + Singleton<StringManager>.me.GetById(StringIndex.Name85));
            // onAddTimesBack runs when the prompt closes, unregisters this event type and sends
            // the purchase request without starting a challenge.
            ObserverEvent.AddEventListener(eEventType.PormoptCloseMsg, onAddTimesBack);
        }

        void OnRecordHandle(GameObject go)
        {
            DataManager.getArenaData().SendBattleLogMsg();
            
        }

        void OnRewardHandle(GameObject go)
        {
            // UpdateJifen is registered for both shop buy and refresh callbacks, so the points
            // label follows spending in the arena shop.
            DataManager.getShopDataManager().AddBuyItemBackAction(UpdateJifen);
            DataManager.getShopDataManager().AddRefItemBackAction(UpdateJifen);
            DataManager.getShopDataManager().OpenShop(NewShopType.ARENASHOP);
        }

        void OnRankRewardHandle(GameObject go)
        {
            // The panel hides itself before the rank reward panel is switched in.
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaRankRewardPanel);
        }

        void OnRuleHandle(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaRulePanel);
        }

        void OnChangeRiralHandle(GameObject go)
        {
            DataManager.getArenaData().SendChangeRivalMsg();
        }

        void OnAdjustGridHandle(GameObject go)
        {
            SetVisible(false);
            // The scene type and grid type are set before switching, so the grid panel opens in
            // arena-defense mode.
            GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_Default;
            DataManager.getGridData().m_gridType = GridType.ArenaDefendGrid;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridArenaDefendPanel);
        }

        void OnGetRankHandle(GameObject go)
        {
            DataManager.getArenaData().SendTopMsg();
        }

        public void UpdateChallengeTimesBtn()
        {
            // Remaining attempts are base times plus extra times from GetRelationExtTimes(4),
            // minus the times used today. The add button shows only when this is exactly zero. For
            // example, 5 + 2 - 7 = 0 shows it, while any other result hides it.
            if ((GameData.m_ArenaTimes + UserData.me.GetRelationExtTimes(4) - UserData.me.player.Arena.DailyTimes) == 0) {
                mAddTimes.SetActive(true);
            } else {
                mAddTimes.SetActive(false);
            }
        }

        void UpdateJifen() {
            mCurrentPointLabel.text = UserData.me.player.Arena.Value.ToString();
        }

        public void UpdateList()
        {
            pRivalRedObj.SetActive(DataManager.getArenaData().mArenaRand.HasNewLog);
    		UpdateJifen();	
            // Hourly point gain from the point reward data, followed by a localized suffix.
            mCurrentGetPointLabel.text = DataManager.getArenaData().GetPointReward().HourlyPoint + "/" + Singleton<StringManager>.me.GetById(StringIndex.Name86);
            // Position is zero-based, so the displayed rank adds 1.
            string pm = (UserData.me.player.Arena.TopData.Position + 1).ToString();
            for (int i = 0; i < spPaiMingNums.Length; i++) {
                if (i < pm.Length) {
                    spPaiMingNums[i].gameObject.SetActive(true);
                    // Each character picks its own sprite. For example, rank 105 uses num_1, num_0
                    // and num_5, and the fourth and fifth sprites are hidden.
                    spPaiMingNums[i].spriteName = "num/num_" + pm[i];
                } else {
                    spPaiMingNums[i].gameObject.SetActive(false);
                }
            }

            UpdateRivalList();
        }

        protected override void onShow()
        {
			base.onShow();
            GameData.Ins.mBattleReplay = false;//不重播
            // The rival-log red point is hidden here until UpdateList sets it from HasNewLog.
            pRivalRedObj.SetActive(false);
            GuideManager.me.ActivityTextTips();

            UpdateGridList();

            // A one-shot flag: it is cleared before a new rival list is requested, so the request
            // happens only once per set.
            if (GameData.Ins.m_isRefreshArenaTimes) {
                GameData.Ins.m_isRefreshArenaTimes = false;
                DataManager.getArenaData().SendChangeRivalMsg();
            }

            // mIsTop is consumed once and then opens the arena reward panel on top.
            if (DataManager.getArenaData().mIsTop) {
                DataManager.getArenaData().mIsTop = false;
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaRewardPanel);
            }

            RefreshRedPoint();
        }

        void RefreshRedPoint() {
            UpdateRedPoint(pPaiMingRedObj, DataManager.getArenaData().CheckPaiMingRewardRed());
            
        }

        void UpdateRedPoint(GameObject pRedObj, bool p) {
            pRedObj.SetActive(p);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            // When the panel was reached through the gain flow and the current panel is the one
            // recorded there, closing returns to GainPanel in the main scene.
            PanelFromType panelType = DataManager.getGainData().m_panelType;
            PanelID panelId = DataManager.getGainData().m_panelId;
            if (panelType != PanelFromType.Null && GameData.m_curPanelId == panelId) {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.GainPanel, GameData.MainSceneName, true);
            }
        }

        public void UpdateRivalList()
        {
            for (int i = 0; i < 3; ++i)
            {
                // Expects Players to hold at least three entries, one per slot.
                playerItems[i].UpdateItemUI(DataManager.getArenaData().mArenaRand.Players[i]);
            }
        }

        void UpdateGridList() {
            PanelTools.DestroyGameObject(mGameObjectList);
            mGameObjectList.Clear();
            int itemCount = 0;
            int powerValue = 0;
            // Six hero slots, where 0 marks an empty slot. Items are placed left to right, 85
            // units apart starting at x = 20, but only a found card advances itemCount. For
            // example, two found cards sit at x = 20 and x = 105.
            for (int i = 0; i < 6; ++i) {
                if (UserData.me.player.Arena.DefenseEmbattle.Heros[i] != 0) {
                    GameObject item = PanelTools.AddChild(mGridParent, mGridItem);
                    mGameObjectList.Add(item);
                    item.transform.localPosition = new Vector3(20 + itemCount * 85, -10, 0);
                    item.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
                    GridCardItem mCardItem = item.AddComponent<GridCardItem>();
                    Card card = CardList.me.GetSingleCard(UserData.me.player.Arena.DefenseEmbattle.Heros[i]);
                    mCardItem.Card = card;
                    // If the card lookup returns null, the item is still created and tracked but
                    // gets no head, adds no power and does not move the next position.
                    if (mCardItem.Card != null) {
                        powerValue += mCardItem.Card.card.Fp;
                        mCardItem.SetCLickBattle(false);
                        mCardItem.SetHead(card.GetCard2DFigurelName(), card.card.Quality, card.data.CardProf, card.card.Level, false, false);
                        mCardItem.SetStars(card.card.Star);
                        ++itemCount;
                    }
                }
            }

            if (UserData.me.player.Arena.DefenseEmbattle.Animals != null)
            {
                int len = UserData.me.player.Arena.DefenseEmbattle.Animals.Length;
                for (int i = 0; i < len; i++) {
                    // Only a nonzero first animal slot loads the BattleAnimal card used for the
                    // god icon below.
                    if (i == 0 && UserData.me.player.Arena.DefenseEmbattle.Animals[0] != 0) {
                        _tmpCard = CardList.me.GetSingleGodCard(UserData.me.player.Arena.DefenseEmbattle.BattleAnimal);
                    }

                    // Every nonzero animal slot adds its card's Fp to the lineup power.
                    if (UserData.me.player.Arena.DefenseEmbattle.Animals[i] != 0)
                    {
                        powerValue += CardList.me.GetSingleGodCard(UserData.me.player.Arena.DefenseEmbattle.Animals[i]).card.Fp;
                    }
                }
            }

            // Helper cards also count toward the shown power.
            if (UserData.me.player.Arena.DefenseEmbattle != null && UserData.me.player.Arena.DefenseEmbattle.Helps != null)
            {
                for (int i = 0; i < UserData.me.player.Arena.DefenseEmbattle.Helps.Length; i++)
                {
                    if (UserData.me.player.Arena.DefenseEmbattle.Helps[i] != 0)
                    {
                        powerValue += CardList.me.GetSingleCard(UserData.me.player.Arena.DefenseEmbattle.Helps[i]).card.Fp;
                    }
                }
            }
        
            if (UserData.me.player.Arena.DefenseEmbattle.Animals != null && UserData.me.player.Arena.DefenseEmbattle.Animals.Length > 0
                && UserData.me.player.Arena.DefenseEmbattle.Animals[0] != 0) {
                ParameterDef.SetHeadAtlasAndIcon(m_godGo.GetComponent<UISprite>(), _tmpCard.GetCard2DFigurelName());
                m_godGo.SetActive(true);
            } else {
                m_godGo.SetActive(false);
            }

			// The shown power is the sum of the Fp of the heroes, animals and helpers. After this,
			// the challenge count and add button are refreshed as well.
			mPowerLabel.text = UserData.getPowerStr(powerValue);
            updateTimes();
            UpdateChallengeTimesBtn();
        }

        public void updateTimes()
        {
            // Shows remaining over total attempts. For example, with base 10, extra 2 and 5 used,
            // the label reads "7/12".
            int total =GameData.m_ArenaTimes + UserData.me.GetRelationExtTimes(4);
            mRivalTimesLabel.text = (total - UserData.me.player.Arena.DailyTimes) + "/" + (total);
        }

        /// <summary>
        /// Called by a rival slot's challenge button. The target and the arena-result and
        /// attack-grid modes are stored before any checks, so they are set even when the challenge
        /// is blocked.
        /// </summary>
        void OnClick(int id, int rankPos) {
            DataManager.getArenaData().mId = id;
            DataManager.getArenaData().mRankPos = rankPos;
            GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_Arena;

            DataManager.getGridData().m_gridType = GridType.ArenaChallengeGrid;
            // No attempts left: the buy prompt is shown, and its close callback buys with true so
            // the challenge can continue.
            if (UserData.me.player.Arena.DailyTimes == (GameData.m_ArenaTimes + UserData.me.GetRelationExtTimes(4))){
                int temp;
                if (UserData.me.player.Arena.BuyTimes < 3)
                	temp = 50;	
                else
                	temp = 100;
                PanelManage.me.ShowCommonTips_2(Singleton<StringManager>.me.GetById(StringIndex.Name80) + temp + Singleton<StringManager>.me.GetById(StringIndex.Name85));
                ObserverEvent.AddEventListener(eEventType.PormoptCloseMsg, onAddTimesToChallgeBack);
            } else {
                // Time left on the failure cooldown, from FailCD minus the current server time.
                // While it is positive the challenge is refused with a formatted countdown
                // message.
                int last = (int)(UserData.me.player.Arena.FailCD - ServerTime.me.serverTime);
                if (last > 0) {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name729)
                        + string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name730), Utils.GetTimeDiffFormatString(last)));
                } else {
                    // The panel hides itself before the attack grid panel is switched in.
                    SetVisible(false);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridArenaAttackPanel);
                }
            }
        }

        /// <summary>
        /// Unregisters the prompt-close event first, so the buy request is sent for this prompt
        /// only.
        /// </summary>
        void onAddTimesBack(ObserverEventArgs evt) {
            ObserverEvent.RemoveEvent(eEventType.PormoptCloseMsg);
            DataManager.getArenaData().SendbuyTimesMsg(false) ;
        }

        /// <summary>
        /// Same as onAddTimesBack, but passes true to the buy request because it was reached from a
        /// challenge attempt.
        /// </summary>
        void onAddTimesToChallgeBack(ObserverEventArgs evt) {
            ObserverEvent.RemoveEvent(eEventType.PormoptCloseMsg);
            DataManager.getArenaData().SendbuyTimesMsg(true);
        }

        void onClickTips(int id, int rankPos)
        {
            Debuger.Log("click head");
            DataManager.getArenaData().LookPlayerInfo(id, rankPos);
        }

        /// <summary>
        /// Runs every frame. SetActive is called only when the state actually changes, and the
        /// countdown text is rewritten only while the cooldown is running.
        /// </summary>
        public override void update()
        {
            int last = (int)(UserData.me.player.Arena.FailCD - ServerTime.me.serverTime);
            if (last <= 0) {
                if (!m_gChallgeGo.activeSelf) {
                    m_gChallgeGo.SetActive(true);
                }

                if (m_gCDGo.activeSelf) {
                    m_gCDGo.SetActive(false);
                }
            } else {
                if (m_gChallgeGo.activeSelf) {
                    m_gChallgeGo.SetActive(false);
                }

                if (!m_gCDGo.activeSelf) {
                    m_gCDGo.SetActive(true);
                }

                m_lCdTime.text = Utils.GetTimeDiffFormatString(last);
            }
        }
    }

    /// <summary>
    /// MonoBehaviour on one rival slot. It caches that slot's widgets and keeps the last TopData
    /// shown, and its challenge and head-click buttons report the rival's Pid and position to the
    /// panel's callbacks.
    /// </summary>
    class ArenaPlayerItem : MonoBehaviour
    {
        UILabel labelName;
        UILabel labelPaiMing;
        UILabel labelFp;
        UILabel labelLavel;
        UISprite spIcon;
        UISprite spKuang;

        public delegate void OnClick(int id, int rankPos);
        public delegate void OnTipsClick(int id, int rankPos);
        public OnClick OnClickEventHandle;
        public OnTipsClick OnClickTipsHandle;
        private TopData topData;
        
        /// <summary>
        /// Hooks the TiaoZhan button to challenge and the TouXiangXinXi head area to the info
        /// lookup. It also stores the panel's callbacks for both.
        /// </summary>
        public void Init(GameObject go, OnClick click, OnTipsClick tipclick)
        {
            labelName = PanelTools.FindChild<UILabel>(go, "WanJiaMingZi");
            labelPaiMing = PanelTools.FindChild<UILabel>(go, "PaiMing");
            labelFp = PanelTools.FindChild<UILabel>(go, "ZhanDouLi");
            labelLavel = PanelTools.Find<UILabel>(go, "DengJi/DengJi");
            spIcon = PanelTools.Find<UISprite>(go, "TouXiangXinXi/TouXiang");
            spKuang = PanelTools.Find<UISprite>(go, "TouXiangXinXi/TouXiangKuang");
            UIEventListener.Get(PanelTools.FindChild(go, "TiaoZhan")).onClick = OnClickHandle;
            UIEventListener.Get(PanelTools.FindChild(go, "TouXiangXinXi")).onClick = OnClickTips;
            OnClickEventHandle = click;
            OnClickTipsHandle = tipclick;
        }

        public void UpdateItemUI(TopData mTopData)
        {
            // The stored TopData is what the click handlers read, so clicks do nothing until this
            // has run once.
            topData = mTopData;
            spKuang.spriteName = UserData.me.GetFrameHead(topData.Frame);
            labelName.text = topData.Nick;
            // Position is zero-based and is shown plus 1.
            labelPaiMing.text = (topData.Position + 1).ToString();
            // Power comes from the arena data's lookup by Pid, not from a field on TopData.
            labelFp.text = UserData.getPowerStr(DataManager.getArenaData().GetFb(topData.Pid));
            labelLavel.text = topData.Level.ToString();
            ParameterDef.SetHeadAtlasAndIcon(spIcon, UserData.me.GetHeadPort(topData.Head));
        }

        void OnClickHandle(GameObject go)
        {
            // Ignored until UpdateItemUI has supplied a rival.
            if (topData != null)
            {
                // The panel callback runs first. After it, the rival's data and the player's own
                // current position are stored on the arena data.
                OnClickEventHandle.Invoke(topData.Pid, topData.Position);
                DataManager.getArenaData().enemyData = topData;
                DataManager.getArenaData().laseData = UserData.me.player.Arena.TopData.Position;
            }
        }

        void OnClickTips(GameObject go) {
            // Ignored until UpdateItemUI has supplied a rival.
            if (topData == null)
                return;
            OnClickTipsHandle.Invoke(topData.Pid, topData.Position);
        }
    }
}
