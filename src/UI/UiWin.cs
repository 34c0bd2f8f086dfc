/*
 * Runs the battle victory screen. Initimp looks up the widgets and prefabs and hides the panel.
 * onShow copies the win data into fields, picks the visible reward rows for the scene type, and
 * starts waitingStart on the shared Game instance; waitingStart drops the stars one by one and
 * then calls reappear, which fills the level slider, rolling numbers, card heads and dropped
 * items. The team level slider steps through each gained level via continueExc and
 * OnItweenComplete, which share curlevel and TmpExpSlider. OnNextClick leaves for the default
 * scene and may open a level-up or unlock panel, OnReplayClick goes to the main scene, and both
 * release the panel's root.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Client;
using Client.Data;
using DataMgr;
using UnityEngine;
using EnumType;

namespace UI
{
    public class UiWin : PanelBase
    {
      

        public GameObject mItem;
        public GameObject HeadIcon;
        public GameObject HeadParent;
        public GameObject btnNext;
        public GameObject btnReplay;
        public GameObject Star;
        /// <summary>
        /// Stars to drop in waitingStart; onShow replaces it with the win data's star count before
        /// the coroutine starts.
        /// </summary>
        public int StarNum = 1;
        public bool IsOverStar;
        UISlider Expvalue;
        GameObject extlabel;
        GameObject CoinLb;
        /// <summary>
        /// LvUp markers of the heads built in reappear, index-aligned with temp_CardLevelChang:
        /// entry i of both lists belongs to card head i, and addExp reads them as pairs.
        /// </summary>
        List<GameObject> temp_CurrentCard;
        List<int> temp_CardLevelChang;
        /// <summary>
        /// Team level before the battle, copied from the win data in onShow; continueExc raises it
        /// by one for each level the slider passes, and SetLevel shows it.
        /// </summary>
        int curlevel;
        int curExp;
        int curCoin;
        int curDiamond;
        /// <summary>
        /// Fill value for the current level, kept by SetExpSlider so the last chained round of
        /// continueExc can still reach it after each OnItweenComplete.
        /// </summary>
        float TmpExpSlider;
        private GameObject StarParent;

        private UILabel mLevelLb;
        private GameObject mAtrribute;

        private GameObject mDiamondLabel;

        private const PanelID id = PanelID.BattleWinPanel;

        private GameObject mLvObj;
        private GameObject mExpObj;
        private GameObject mDiamondObj;
        private GameObject mCoinObj;
        private GameObject mDamageBtn;
        /// <summary>
        /// Polled by update; Initimp disables it and DelayShowGetNewCard resets it with 1.5.
        /// </summary>
        private BattleClient.TimePoint timeToGetNewCard = new BattleClient.TimePoint();

        /// <summary>
        /// Armed in onShow and cleared by the first OnNextClick that gets through, so extra presses
        /// during the transition return early.
        /// </summary>
        private bool IsClick;

        /// <summary>
        /// Set by DelayShowGetNewCard and cleared by ShowGuideNewHero or onShow; while it is set,
        /// OnNextClick does nothing past CheckNextClick.
        /// </summary>
        private bool m_bDelayShow;

        private UISprite coinIcon;
        private UISprite diamondIcon;

        private GameObject mWatchVideos;//观看视频按钮


        public UiWin()
        {
            
        }

        public override string GetResPath()
        {
            return "UiWin.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.BattleWinPanel;
        }

        /// <summary>
        /// Reads prefabs by index 1 to 3 as head icon, reward item and star, so the list needs at
        /// least four entries; entry 0 is not read here.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {

            mDamageBtn = PanelTools.Find(Root, "CountButton");
            mDiamondLabel = PanelTools.Find(Root, "Atrribute/Diamond/Label");
            mLvObj = PanelTools.Find(Root, "Atrribute/Lv");
            mExpObj = PanelTools.Find(Root, "Atrribute/EXP");
            mDiamondObj = PanelTools.Find(Root, "Atrribute/Diamond");
            mCoinObj = PanelTools.Find(Root, "Atrribute/Gold");

            temp_CurrentCard = new List<GameObject>();
            temp_CardLevelChang = new List<int>();
            btnNext = PanelTools.Find(Root, "ButtonNext");
            btnReplay = PanelTools.Find(Root, "ButtonRePlay");
            StarParent = PanelTools.Find(Root, "Sprite_title/Star");
            HeadParent = PanelTools.FindChild(Root, "Sprite_IC");
            extlabel = PanelTools.Find(Root, "Atrribute/EXP/Label");
            CoinLb = PanelTools.Find(Root, "Atrribute/Gold/Label");
            coinIcon = PanelTools.Find<UISprite>(Root, "Atrribute/Gold/Sprite");
            diamondIcon = PanelTools.Find<UISprite>(Root, "Atrribute/Diamond/Sprite");

            mLevelLb = PanelTools.Find<UILabel>(Root, "Atrribute/Lv/Label");
            Expvalue = PanelTools.Find<UISlider>(Root, "Atrribute/Lv/Uirange");
            mAtrribute = PanelTools.Find(Root, "Atrribute");
            HeadIcon = prefabs[1];
            mItem = prefabs[2];
            Star = prefabs[3];
            UIEventListener.Get(btnNext).onClick = OnNextClick;
            UIEventListener.Get(btnReplay).onClick = OnReplayClick;
            UIEventListener.Get(mDamageBtn).onClick = OnDamagePaiHangBtnClick;
            // Keeps update from calling ShowGuideNewHero until DelayShowGetNewCard sets the timer.
            timeToGetNewCard.Disable();

            mWatchVideos = PanelTools.Find(Root, "WatchVideos");//看视频按钮
            UIEventListener.Get(mWatchVideos).onClick = this.OnWatchVideoClick;

            SetVisible(false);
        }

        //下一步
        public void OnNextClick(GameObject go) 
        {
            // Runs before both early returns, so the guide step for the current instance is
            // reported on every press, even one that is then ignored.
            CheckNextClick();
            if (m_bDelayShow)
            {
                return;
            }
            //按钮忙碌
            if(!IsClick)
            {
                return;
            }
  
            // Cleared before any scene work so a second press during the switch returns at the
            // IsClick check.
            IsClick = false;
            Time.timeScale = 1;
            
            PanelManage.me.HideAll();
            GameData.Ins.IsMainScene = false;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName);
            
            // Trial, GodAnimal, Default and ThousandLayersTower results go back one panel with
            // BackPrevPanelDel(1); SeawayLand, SeawayShip and any scene type not listed, such as
            // Mine, skip that step.
            if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_Trial)
            {
                PanelManage.me.BackPrevPanelDel(1);
            }
            else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_GodAnimal)
            {
                PanelManage.me.BackPrevPanelDel(1);
            }
            else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_SeawayLand)
            {
            }
            else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_SeawayShip)
            {
               
            }
            else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_Default)
            {
                PanelManage.me.BackPrevPanelDel(1);
            }
            else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_ThousandLayersTower)
            {
                PanelManage.me.BackPrevPanelDel(1);
            }

            ObjectsPoolMgr.me.RemoveAll();

            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.SubtitlesPanel);

            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.BattleWinPanel, null, false);

            // At most one follow-up opens per press: a pending level-up wins, and
            // isInstancesChanged stays set until a press finds isShowLevelUp false.
            if (DataMgr.DataManager.getWinData().isShowLevelUp)
            {
                DataMgr.DataManager.getWinData().isShowLevelUp = false;
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.TeamUpdatePanel);
                AudioManager.me.Play("Audios/ui/U_0005", AudioManager.ChannelName.Sound, false);
            }
            else if (DataMgr.DataManager.getWinData().isInstancesChanged)
            {
                DataMgr.DataManager.getWinData().isInstancesChanged = false;
                SystemUnlockShowData.me.ShowSystemOpen();
            }

             

            PanelManage.ReleaseSingle(PanelID.BattleWinPanel, Root);

            AudioManager.me.Play("Audios/bgm/uibgm/main", AudioManager.ChannelName.BgMusic, true);
        }

        /// <summary>
        /// Reports one guide step for each of seven instance ids; any other current instance id
        /// does nothing.
        /// </summary>
        void CheckNextClick()
        {
            switch (DataMgr.DataManager.getInstaceDescData().curretInstanceId)
            {
                case 10104:
                    GuideManager.me.DataeyeStep(GuideTypeData.V46);
                    break;
                case 10105:
                    GuideManager.me.DataeyeStep(GuideTypeData.V58);
                    break;
                case 10106:
                    GuideManager.me.DataeyeStep(GuideTypeData.V64);
                    break;
                case 10107:
                    GuideManager.me.DataeyeStep(GuideTypeData.V73);
                    break;
                case 10108:
                    GuideManager.me.DataeyeStep(GuideTypeData.V78);
                    break;
                case 10109:
                    GuideManager.me.DataeyeStep(GuideTypeData.V86);
                    break;
                case 10110:
                    GuideManager.me.DataeyeStep(GuideTypeData.V92);
                    break;

                default:
                    break;
            }

        }

        //重新挑战
        void OnReplayClick(GameObject go)
        {
            // Goes to MainPanel in the main scene, then releases the root after the switch
            // request.
            GameData.Ins.battleIsSuccess = true;
            Hide();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.MainPanel, GameData.MainSceneName);
            PanelManage.ReleaseSingle(PanelID.BattleWinPanel, Root);
        }

         void OnDamagePaiHangBtnClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsBattleFinishStatsPanel);
        }

        protected override void onShow()
        {
            base.onShow();
            m_bDelayShow = false;
            // Runs first so the currency icons and visible rows match the scene type before any
            // numbers are set.
            SetSpecialShow();
            StarNum = DataMgr.DataManager.getWinData().star;
            curlevel = DataMgr.DataManager.getWinData().curlevel;
            curCoin = DataMgr.DataManager.getWinData().curCoin;
            curExp = DataMgr.DataManager.getWinData().curExp;
            curDiamond = DataMgr.DataManager.getWinData().curDiamond;
            // Stays hidden until reappear, which runs after the stars, turns it back on.
            mAtrribute.SetActive(false);
            // The label starts at the pre-battle level; OnItweenComplete then counts it up to the
            // current team level.
            SetLevel(curlevel);
            
            IsClick = true;

            mDepthCount++;
            Common.GameUIManager.me.SetUIPanelDepth(PanelTools.FindChild(Root, "Rewards"));
            // Runs on the shared Game instance, so onHide's StopAllCoroutines also cancels it.
            Game.Ins.StartCoroutine(waitingStart());

            // Only Battle_Result_To_Default results check for a newly unlocked animal.
            if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_Default)
            {
                CheckOpenAnimal();
            }

            AudioManager.me.StopAll();
            AudioManager.me.PlayRegistPanel("Audios/bgm/uibgm/battlewin", GetPanelID(), AudioManager.ChannelName.BgMusic, false);

            // Hides the watch-video button, then shows it again only when RefreShowWatchBtn's
            // conditions hold.
            RefreShowWatchBtn(false);
        }

        void SetSpecialShow()
        {
            var tEnum = GameData.Ins.SceneTypeEnum;
            // ThousandLayersTower results use currency 13 for the coin icon and Mine results use
            // 20 for the diamond icon; all other scene types use 1 and 2.
            coinIcon.spriteName = (tEnum == EnumType.SceneTypeEnum.Battle_Result_To_ThousandLayersTower) ? Utils.getCurrencyIconName(13) : Utils.getCurrencyIconName(1);
            diamondIcon.spriteName = (tEnum == EnumType.SceneTypeEnum.Battle_Result_To_Mine) ? Utils.getCurrencyIconName(20) : Utils.getCurrencyIconName(2);
            // SeawayLand, SeawayShip, ThousandLayersTower and Mine results hide the level and exp
            // rows and show coin and diamond only when their amounts are nonzero; curDiamond 0
            // with curCoin 50 leaves only the coin row.
            if (tEnum == EnumType.SceneTypeEnum.Battle_Result_To_SeawayLand
                || tEnum == EnumType.SceneTypeEnum.Battle_Result_To_SeawayShip
                || tEnum == EnumType.SceneTypeEnum.Battle_Result_To_ThousandLayersTower ||
                tEnum == EnumType.SceneTypeEnum.Battle_Result_To_Mine)
            {
                mLvObj.SetActive(false);
                mExpObj.SetActive(false);
                mDiamondObj.SetActive(true);
                mCoinObj.SetActive(true);
				if(DataMgr.DataManager.getWinData().curDiamond == 0)
				{
					mDiamondObj.SetActive(false);
				}
				if(DataMgr.DataManager.getWinData().curCoin == 0)
				{
					mCoinObj.SetActive(false);
				}
            }
            else
            {
                mLvObj.SetActive(true);
                mExpObj.SetActive(true);
                // Normal battles never show diamonds and always show the coin row.
                mDiamondObj.SetActive(false);
                mCoinObj.SetActive(true);
            }
        }

        void CheckOpenAnimal()
        {
            // A result of -1 from CheckShowOpenAnimalSys opens nothing; any other value opens
            // UnlockGodAnimal 0.3 s later.
            if (GameData.Ins.CheckShowOpenAnimalSys() != -1)
            {
                Game.Ins.StartCoroutine(ShowUnLockAnimalPanel());
            }
        }

        IEnumerator ShowUnLockAnimalPanel()
        {
            yield return new WaitForSeconds(0.3f);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UnlockGodAnimal);
        }

        protected override void onHide()
        {
            base.onHide();
            // Stops every coroutine on the shared Game instance, not only this panel's star, exp
            // and unlock coroutines, so the replay hides this panel before it loads the main scene.
            Game.Ins.StopAllCoroutines();
        }

        /// <summary>
        /// The four scene types that SetSpecialShow treats as star-less get no stars and call
        /// reappear before the first yield, so their numbers fill in during onShow itself.
        /// </summary>
        IEnumerator waitingStart()
        {
            StarParent.SetActive(false);
            var tEnum = GameData.Ins.SceneTypeEnum;

            if (tEnum == EnumType.SceneTypeEnum.Battle_Result_To_SeawayLand
                || EnumType.SceneTypeEnum.Battle_Result_To_SeawayShip == tEnum
                || EnumType.SceneTypeEnum.Battle_Result_To_ThousandLayersTower == tEnum ||
                EnumType.SceneTypeEnum.Battle_Result_To_Mine == tEnum)
            {
                reappear();
                yield break;
            }


            StarParent.SetActive(true);
            // Each star appears 0.5 s after the one before, and reappear follows the last one by
            // 0.1 s, so three stars take 1.6 s; with StarNum 0 or less the body never runs,
            // reappear is not reached and mAtrribute stays hidden.
            for (int i = 0; i < StarNum; i++)
            {
                yield return new WaitForSeconds(0.5f);

                AudioManager.me.Play("Audios/ui/U_0022", AudioManager.ChannelName.Sound);
                var star = NGUITools.AddChild(StarParent, this.Star);
                // Stars step 80 to the right and every second one sits 7 lower: i = 0 at (-72,
                // -333), i = 1 at (8, -340), i = 2 at (88, -333).
                star.transform.localPosition = new Vector3(-72 + i * 80, -333 + (i % 2) * (-7), 0);
                star.SetActive(true);
                if (i == StarNum - 1)
                {
                    yield return new WaitForSeconds(0.1f);
                    reappear();
                }
            }
        }

        /// <summary>
        /// Builds the result contents: the team level slider; the rolling exp, gold and diamond
        /// labels; one head per LevelAndExpList entry; and one reward per drop item, plus an
        /// optional god card.
        /// </summary>
        public void reappear()
        {

            // Emptied so the marker and level-change entries added below line up with this call's
            // head indices.
            temp_CardLevelChang.Clear();
            temp_CurrentCard.Clear();
            mAtrribute.SetActive(true);
            LevelData tempLValue = Table<LevelData>.me.GetById(UserData.me.player.TeamLevel);
            LevelData tempOldValue = Table<LevelData>.me.GetById(curlevel);
            // The first value is the fill within the current team level, TeamExp over the Exp of
            // the LevelData row for TeamLevel: 30 of 120 gives 0.25.
            SetExpSlider((float)UserData.me.player.TeamExp / (float)tempLValue.Exp, (float)curlevel / (float)tempOldValue.Exp);

            SetExp(curExp);
            SetGold(curCoin);
            SetDiamond(curDiamond);
            //获得的道具和heroCard
            for (int c = HeadParent.transform.childCount - 1; c >= 0; c--)
            {
                // Heads from an earlier showing are removed before new ones are added.
                GameObject.Destroy(HeadParent.transform.GetChild(c).gameObject);
            }
            for (int i = 0; i < DataMgr.DataManager.getWinData().LevelAndExpList.Count; i++)
            {
                Client.Data.LevelAndExp cardLevelExp = DataMgr.DataManager.getWinData().LevelAndExpList[i];
                GameObject newCardHead = NGUITools.AddChild(HeadParent, HeadIcon);
                newCardHead.SetActive(true);
                // Heads sit 110 apart from x = -300: head 0 at -300, head 3 at 30.
                newCardHead.transform.localPosition = new Vector3(-300 + 110 * i, 0, 0);
                newCardHead.name = "cardHead" + i;
                UiwinItem item = newCardHead.GetComponent<UiwinItem>();
                // A positive LevelChange shows the level-up effect at once; the LvUp marker waits
                // for addExp.
                if (cardLevelExp.levelAndExp.LevelChange > 0)
                {
                    item.levelUpEffect.SetActive(true);
                }
                item.LevelLbl.text = "Lv" + cardLevelExp.levelAndExp.Level;
                // Only cards that gained exp get a rolling exp number; the others hide their EXP
                // child.
                if (cardLevelExp.levelAndExp.AddExp > 0)
                {
                    var tObj = newCardHead;
                    tObj.AddComponent<NumberRollingExp>();
                    tObj.GetComponent<NumberRollingExp>().ItweenValueTo(tObj, cardLevelExp.levelAndExp.AddExp);                    
                }
                else
                {
                    PanelTools.Find(newCardHead, "EXP").SetActive(false);
                }
                // The exp needed for the level comes from LevelCardData, keyed by the card's level
                // after the battle.
                LevelCardData levelCardInfo = Table<LevelCardData>.me.GetById(cardLevelExp.levelAndExp.Level);
                // The bar runs from the exp before the gain to the exp after it, both divided by
                // the level's requirement: Exp 80 with AddExp 30 and requirement 100 goes from 0.5
                // to 0.8.
                item.ExpFromTo((float)(cardLevelExp.levelAndExp.Exp - cardLevelExp.levelAndExp.AddExp) / (float)levelCardInfo.Exp, (float)cardLevelExp.levelAndExp.Exp / (float)levelCardInfo.Exp);
                ParameterDef.SetHeadAtlasAndIcon(PanelTools.FindChild<UISprite>(newCardHead, "renwu_Icon"), Utils.GetCard2DFigurelName(cardLevelExp.data.Id));
                var card = CardList.me.GetSingleCard(cardLevelExp.data.Id);
                if (card != null)
                {
                    // A card found in CardList replaces the default head with the figure named
                    // from its Foster value.
                    ParameterDef.SetHeadAtlasAndIcon(PanelTools.FindChild<UISprite>(newCardHead, "renwu_Icon"), Utils.GetCard2DFigurelName(card.data.Id, card.card.Foster, false));
                }

                UISlider Slider = PanelTools.FindChild<UISlider>(newCardHead, "ExpSlider");

                // Takes the level-up marker from the head just added.
                temp_CurrentCard.Add(newCardHead.transform.FindChild("LvUp").gameObject);

                // Starts hidden; addExp turns it on for cards whose LevelChange is positive.
                temp_CurrentCard[i].SetActive(false);

                temp_CardLevelChang.Add(cardLevelExp.levelAndExp.LevelChange);
                // The counter runs from Exp - AddExp up to Exp, one step per frame.
                Game.Ins.StartCoroutine(addExp(Slider, cardLevelExp.levelAndExp.Exp - cardLevelExp.levelAndExp.AddExp, cardLevelExp.levelAndExp.Exp, levelCardInfo.Exp));
                UISprite quality = PanelTools.FindChild<UISprite>(newCardHead, "Quality");

                // Stars and the quality frame are set only for a card found in CardList.
                if (card != null)
                {
                    item.SetStars(card.card.Star);
                    quality.spriteName = CardUtils.getQualityBoxName(card.card.Quality);
                }
            }


            //获得的奖励
            Transform rewards = PanelTools.Find(Root, "Rewards").transform;
            UIGrid grid = rewards.GetComponent<UIGrid>();

            // Each dropped item fades in i seconds after the list is built, so item 0 appears at
            // once and item 2 two seconds later.
            for (int i = 0; i < DataMgr.DataManager.getWinData().DropItems.Count; i++)
            {
                GameObject item = NGUITools.AddChild(rewards.gameObject, mItem);
                item.name = "bagitem" + i.ToString();
                item.SetActive(true);
                DropData wdata = DataMgr.DataManager.getWinData().DropItems[i];
                ItemData idata = Table<ItemData>.me.GetById(wdata.Id);
                BagItem uiwin = item.GetComponent<BagItem>();
                Client.Data.Item bItem = new Client.Data.Item();
                bItem.item = idata;
                bItem.ShowName = true;
                bItem.count = wdata.Num;
                uiwin.InitShow(bItem, true);
                // A UIWidget is needed so alpha can be set to 0 before the TweenAlpha runs.
                if (item.GetComponent<UIWidget>() == null) 
                {
                    item.AddComponent<UIWidget>();
                }
                item.GetComponent<UIWidget>().alpha = 0;
                TweenAlpha _TweenAlpha = item.AddComponent<TweenAlpha>();
                _TweenAlpha.from = 0;
                _TweenAlpha.to = 1;
                _TweenAlpha.delay = i;

                UIEventListener.Get(item).onPress = OnItemPress;
            }

            // A dropped god card adds one more reward that fades in with no delay and uses
            // OnGodCardPress tips instead of item tips.
            if (DataMgr.DataManager.getWinData().DropCard != null)
            {
                
                var item = NGUITools.AddChild(rewards.gameObject, mItem);
                item.name = "GodCard";
                item.SetActive(true);

                var wdata = DataMgr.DataManager.getWinData().DropCard;
                var uiwin = item.GetComponent<BagItem>();

                uiwin.godData = Table<CardTableData>.me.GetById(wdata.Id);
                // The item id is 5100 plus the sixth digit of the card id's decimal text, so id
                // 123456 maps to 5106; the id needs at least six digits for Substring to succeed.
                var itemId = 5100 + int.Parse(wdata.Id.ToString().Substring(5, 1));
                Client.Data.Item bItem = new Client.Data.Item();
                bItem.item = Table<ItemData>.me.GetById(itemId).Clone();
                // The name is written on the object Clone returns, so the reward is labelled with
                // the card's name rather than the item row's.
                bItem.item.Name = uiwin.godData.CardName;
                bItem.ShowName = true;
                bItem.count = 1;
                uiwin.InitShow(bItem, true);
                if (item.GetComponent<UIWidget>() == null)
                {
                    item.AddComponent<UIWidget>();
                }
                item.GetComponent<UIWidget>().alpha = 0;
                TweenAlpha _TweenAlpha = item.AddComponent<TweenAlpha>();
                _TweenAlpha.from = 0;
                _TweenAlpha.to = 1;
                _TweenAlpha.delay = 0;

                UIEventListener.Get(item).onPress = OnGodCardPress;
            }

            // Lays out every reward child added above on the grid's next update.
            grid.repositionNow = true;

        }


        /// <summary>
        /// Pressing shows the god card tips with its name, level, description and feature;
        /// releasing hides them.
        /// </summary>
        private void OnGodCardPress(GameObject go, bool state)
        {
            var uiHeadTips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
            if (state)
            {
                BagItem item = go.GetComponent<BagItem>();
                // A Feature of "0" counts as none, so only an empty color-tagged block follows the
                // description.
                uiHeadTips.GodDisplay(item.godData.CardName, item.godData.Level, item.godData.Desc + "\n" + "[5AFF32]"+ (item.godData.Feature.Equals("0") ? string.Empty : item.godData.Feature) + "[-]",  item.godData.Id, go, item.Quality, 120);
            }
            else
            {
                uiHeadTips.Hide();
            }
        }

        /// <summary>
        /// Pressing shows item tips with the player's owned count; releasing hides them.
        /// </summary>
        void OnItemPress(GameObject go, bool b)
        {
            var uiTips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);

            if (b)
            {
                BagItem item = go.GetComponent<BagItem>();
                // The count is 0 when the bag has no entry for the item's id.
                var count = UserData.me.player.Bag.Item.ContainsKey(item.mItemData.Id) ? UserData.me.player.Bag.Item[item.mItemData.Id] : 0;
                uiTips.Display(count, item.mItemData, go, 0, 40);
            }
            else
            {
                uiTips.Hide();
            }
        }

        /// <summary>
        /// Waits one frame per unit of exp from start to end, so a gain of 30 takes about 30
        /// frames, then shows the LvUp markers.
        /// </summary>
        IEnumerator addExp(UISlider a, float start, float end, float value)
        {
            float add = start;
            while (add < end)
            {
                yield return 0;
                add++;
            }
            // Covers every card, not only this slider's, so the first addExp to finish shows every
            // marker listed so far; one with start at or above end finishes inside StartCoroutine,
            // when only heads up to its own index are listed.
            for (int i = 0; i < temp_CurrentCard.Count; i++)
            {
                if (temp_CardLevelChang[i] > 0)
                {
                    temp_CurrentCard[i].SetActive(true);

                }
            }

        }



        /// <summary>
        /// Stores the final fill first, because continueExc may chain several tweens before the
        /// last one uses it; no tween starts when Expvalue is null.
        /// </summary>
        public void SetExpSlider(float number, float preTimesExp)
        {
            TmpExpSlider = number;

            if (null != Expvalue)
                continueExc(number, preTimesExp);

        }

        /// <summary>
        /// Each call handles one step. While curlevel is below TeamLevel, it raises curlevel and
        /// passes 1 with OnItweenComplete as the callback; once they match, it passes the final
        /// fill with no callback. Going from level 5 to 7 runs two level rounds, then the final
        /// one. Only equality ends the chain, so TeamLevel must not be below the curlevel read in
        /// onShow.
        /// </summary>
        private void continueExc(float number, float preTimesExp)
        {
            int loop = UserData.me.player.TeamLevel - curlevel;

            if (loop == 0)
            {
                Expvalue.GetComponent<Itween>().ItweenValueTo(Expvalue, null, number, 0);
            }
            else
            {
                curlevel++;
                Expvalue.GetComponent<Itween>().ItweenValueTo(Expvalue, OnItweenComplete, 1, preTimesExp);
            }
        }

        /// <summary>
        /// Shows the level just reached, then starts the next round with the saved final fill and 0
        /// as the second value.
        /// </summary>
        void OnItweenComplete()
        {
            SetLevel(curlevel);
            continueExc(TmpExpSlider, 0);
        }

        void UpdateExpSliderDisplay(float f)
        {
            Expvalue.value = f;

        }
        //经验数字变化
        public void SetExp(int number)
        {
            extlabel.AddComponent<NumberRolling>();
            extlabel.GetComponent<NumberRolling>().ItweenValueTo(extlabel, number, 0, 2);
        }
        //等级变化
        public void SetLevel(int number)
        {
            mLevelLb.text = " " + number.ToString();
        }



        //金币数字变化
        public void SetGold(int number)
        {
            CoinLb.AddComponent<NumberRolling>();
            CoinLb.GetComponent<NumberRolling>().ItweenValueTo(CoinLb, int.Parse(number.ToString()), 0, 2); 
        }

        //钻石数字变化
        public void SetDiamond(int number)
        {
            mDiamondLabel.AddComponent<NumberRolling>();
            mDiamondLabel.GetComponent<NumberRolling>().ItweenValueTo(mDiamondLabel, int.Parse(number.ToString()), 0, 2);
            
        }


        /// <summary>
        /// Calls ShowGuideNewHero on any frame where timeToGetNewCard.Try() returns true.
        /// </summary>
        public override void update()
        {

            if (timeToGetNewCard.Try())
            {
                ShowGuideNewHero();
            }
        }

        /// <summary>
        /// Blocks OnNextClick until update's timer calls ShowGuideNewHero.
        /// </summary>
        public void DelayShowGetNewCard()
        {
            timeToGetNewCard.Reset(1.5f);
            m_bDelayShow = true;
        }

		public void ShowGuideNewHero()
		{
			m_bDelayShow = false;
			UIGuideNewHero _UIGuideNewHero = PanelManage.me.GetPanel<UIGuideNewHero>(PanelID.GuideNewHero);
			_UIGuideNewHero.SetVisible(true);
		}
        /// <summary>
        /// Registers RewardNewCardCall on the AccquireTalkPanel panel before switching to it.
        /// </summary>
        public void ShowGetNewCard()
        {
            var accquireTalkPanel = PanelManage.me.GetPanel<UiAccquireTalk>(PanelID.AccquireTalkPanel);
            accquireTalkPanel.m_actionBackFun = RewardNewCardCall;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.AccquireTalkPanel);
        }
        /// <summary>
        /// Clears its own registration, so the callback serves one ShowGetNewCard only.
        /// </summary>
        void RewardNewCardCall(ActionObject aobj) 
        {
            var accquireTalkPanel = PanelManage.me.GetPanel<UiAccquireTalk>(PanelID.AccquireTalkPanel);
            accquireTalkPanel.m_actionBackFun = null;
        }

        public void RefreShowWatchBtn(bool bIsHide = false)
        {
            //观看视频 可以用到【战斗结算界面】
            mWatchVideos.SetActive(false);
            // The button shows only for Battle_Result_To_Default results when bIsHide is false,
            // the BattleWin video type can be watched and no wait time is left; a positive
            // remaining time only logs.
            if (!bIsHide && GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_Default)
            {
                UiWatchVideoData tData = DataMgr.DataManager.getWatchVideoData();

                EPlayVideoType tEPlayVideoType = EPlayVideoType.BattleWin;
               
                bool isCanWatch = tData.IsCanWatchType(tEPlayVideoType);
                if (isCanWatch)
                {
                    long lSurplusTime = tData.GetWatchSurplusTime(EPlayVideoType.BattleWin);
                    if (lSurplusTime > 0)
                    {
                        Debuger.Log("RefreShowWatchBtn:lSurplusTime("+lSurplusTime+")");
                    }
                    else
                    {
                        mWatchVideos.SetActive(true);
                    }
                }
            }
        }

        private void OnWatchVideoClick(GameObject go)
        {
            DataMgr.DataManager.getWatchVideoData().ProcessWatchVideo(EPlayVideoType.BattleWin);
        }
    }

}
