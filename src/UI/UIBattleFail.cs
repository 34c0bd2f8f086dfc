/*
 * Shows the battle-defeat panel and routes the player out of the finished battle. Initimp binds
 * the child nodes and click handlers once. On each show, onShow plays the defeat music and picks
 * which reward widgets to display from GameData.Ins.SceneTypeEnum, filling them from arena reward
 * messages or online-arena data. The four menu buttons send the player to a tab of the card panel.
 * The next button calls SetBattleState, which leaves through a scene-specific path and then clears
 * SceneTypeEnum and the BattleClient init flag.
 */
using EnumType;
namespace UI
{
    using System;
    using BattleClient;
    using Client.Data;
    using DataMgr;
    using Net;
    using Net.Data;
    using Convert = System.Convert;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Panel bound to the prefab from GetResPath. Every widget reference below stays null until
    /// Initimp has run.
    /// </summary>
    public class UIBattleFail : PanelBase
    {
        private GameObject btnNext;
        private GameObject mDamageBtn;
        private const PanelID id = PanelID.BattleFailPanel;
        /// <summary>
        /// The order matters. OnMenuClick turns a clicked node's name into its position in this
        /// array, and that position picks the target tab. Index 3 is also the one gated by the
        /// CardSkill unlock and the one the guide taps. Renaming a node under TuJing or reordering
        /// the array changes which tab opens.
        /// </summary>
        private string[] menuNames = new string[] { "ZhaoMu", "ZhangBeiQiangHua", "ShengXing", "JiNengShengJi" };
        private GameObject skillBtn;
        private GameObject numLab;
        private GameObject jifen;
        private GameObject nojifen;
        private UILabel typeLab;
        private UILabel wenzi1;
        private UISprite btnUPStar;
        private UISprite coinicon;
        private UILabel crossCoinType;
        private GameObject mWatchVideos;

        public UIBattleFail()
        {
        }

        public override string GetResPath()
        {
            return "UiBattleFail.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.BattleFailPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // The NoJiFen and GetJiFen groups are switched against each other by IsArena and
            // UpdateUi. numLab, coinicon and typeLab are children of GetJiFen, so they only show
            // when GetJiFen is active.
            nojifen = PanelTools.Find(Root, "NoJiFen");
            jifen = PanelTools.Find(Root, "GetJiFen");
            numLab = PanelTools.Find(Root, "GetJiFen/shuliang");
            coinicon = PanelTools.Find<UISprite>(Root, "GetJiFen/Icon");
            typeLab = PanelTools.Find<UILabel>(Root, "GetJiFen/jifenleixing"); 
            wenzi1 = PanelTools.Find<UILabel>(Root, "TuJing/WenZi1");
            // This is the same node as menuNames[0]. onShow may replace its sprite and the wenzi1
            // text once the equip-star system unlocks.
            btnUPStar = PanelTools.Find<UISprite>(Root, "TuJing/ZhaoMu");
            
            btnNext = PanelTools.Find(Root, "ButtonNext");
            mDamageBtn = PanelTools.Find(Root, "CountButton");
            UIEventListener.Get(mDamageBtn).onClick = OnDamagePaiHangBtnClick;
  
            // Each button is looked up by the path "TuJing/" plus its name, and all of them share
            // one handler. OnMenuClick tells them apart only through go.name.
            for (var i = 0; i < menuNames.Length; i++)
            {
                UIEventListener.Get(PanelTools.Find(Root, "TuJing/" + menuNames[i])).onClick = OnMenuClick;
            }

            UIEventListener.Get(btnNext.gameObject).onClick = OnNextClick;
            skillBtn = PanelTools.Find(Root, "TuJing/" + menuNames[3]);
            crossCoinType = PanelTools.FindChild<UILabel>(Root, "CrossCoinType");
            mWatchVideos = PanelTools.Find(Root, "WatchVideos");
            UIEventListener.Get(mWatchVideos).onClick = OnWatchVideoClick;
            // Starts hidden, so nothing shows until the panel manager shows it.
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // Stops all audio first so the battle sounds don't overlap the defeat track.
            AudioManager.me.StopAll();
            AudioManager.me.Play("Audios/bgm/uibgm/battlelose", AudioManager.ChannelName.BgMusic, false, false);
            // The damage-ranking button shows for every scene type except Default, Trial and
            // Trian. For example, Battle_Result_To_Arena shows it.
            mDamageBtn.SetActive(IsSetActiveTrue(GameData.Ins.SceneTypeEnum));
            // Hidden on every show. Only UpdateArenaOnline turns it back on, so it can't linger
            // from an earlier online-arena defeat.
            crossCoinType.gameObject.SetActive(false);
            // The bool result is not needed here. The call is made for its side effect of setting
            // the reward widgets for the current scene type.
            IsArena(GameData.Ins.SceneTypeEnum);
             
            // When a BattleClientDebug instance exists, the method returns here. The guide, the
            // equip-star sprite swap and the video-button refresh are all skipped.
            if (BattleClientDebug.GetInstance() != null)
            {
                return;
            }
            // The guide is given the skill button and a callback that runs OnMenuClick(skillBtn).
            // Finishing the guide step therefore takes the index 3 path, including its CardSkill
            // unlock check.
            GuideManager.me.StartBattleFail(skillBtn, StringManager.me.GetById(StringIndex.Name701), () => { OnMenuClick(skillBtn); });

            if (SystemUnlockShowData.me.CanOpen(SystemUnlockType.EquipStarOpen))//检测武将规划中的装备升星是否开启 ，表示进阶强化一起开启
            {
                btnUPStar.gameObject.GetComponent<UISprite>().spriteName = "Battle0018";
                wenzi1.text = StringManager.me.GetById(StringIndex.Name1129);
            }
            // Called last, so the video button is hidden again after every non-debug show.
            RefreShowWatchBtn();
        }

        /// <summary>
        /// 是否为竞技场战斗
        /// </summary>
        private bool IsArena(EnumType.SceneTypeEnum battleType)
        {
            // Both arena types show the GetJiFen group and fill it from different sources. Any
            // other type hides both groups, so no reward row appears.
            if (battleType == EnumType.SceneTypeEnum.Battle_Result_To_Arena)
            {
                nojifen.SetActive(false);
                jifen.SetActive(true);
                UpdateUi();
                return true;
            }
            if (battleType == EnumType.SceneTypeEnum.Battle_Result_To_ArenaOnline)
            {
                nojifen.SetActive(false);
                jifen.SetActive(true);
                UpdateArenaOnline();
                return true;
            }
            nojifen.SetActive(false);
            jifen.SetActive(false);
            return false;
        }

        /// <summary>
        /// 更新UI跨服争霸失败页面
        /// </summary>
        private void UpdateArenaOnline()
        {
            // Reads the battle-start data cached by the online-arena data manager. It expects that
            // data to be present when the defeat panel opens.
            ArenaOnLineBattleStartBack data = DataManager.getArenaOnlineData().battleStartData;
            crossCoinType.gameObject.SetActive(true);
            coinicon.spriteName = Utils.getCurrencyIconName(14);
            // The NumberRolling component is added only once. Later shows reuse the same
            // component.
            if (numLab.GetComponent<NumberRolling>() == null)
            {
                numLab.AddComponent<NumberRolling>();
            }
            typeLab.text = string.Empty;
            // AddType 1 appends "x2" to the Name114 string and AddType 2 appends "x1.5". AddType 0
            // clears the label. Any other value leaves the text from the last time it was set.
            switch (data.AddType)
            {
                case 0:
                    crossCoinType.text = string.Empty;
                    break;
                case 1:
                    crossCoinType.text = "x2" + Singleton<StringManager>.me.GetById(StringIndex.Name114);
                    break;
                case 2:
                    crossCoinType.text = "x1.5" + Singleton<StringManager>.me.GetById(StringIndex.Name114);
                    break;
            }
            
            // The value shown comes from gloryChanged on the online-arena data, not from the
            // battle-start data.
            numLab.GetComponent<NumberRolling>().ItweenValueTo(numLab, DataManager.getArenaOnlineData().gloryChanged, 0, 1.5f);
        }

        /// <summary>
        /// 更新UI
        /// </summary>
        private void UpdateUi()
        {
            // Scans every reward message from the battle and acts only on the arena fight-score
            // ones. If several match, each one reruns the label and animation, and the last one
            // decides what is shown.
            List<MsgData> msgDatas = BattleManageController.Instance.GetRewardNetData();
            for (int i = 0; i < msgDatas.Count; i++)
            {
                if (msgDatas[i].MsgId == Convert.ToInt32(MsgId.ACK_ARENA_FIGHT_SCORE))
                {
                    UpStar data = MsgJson.JsonDeserializeObject<UpStar>(msgDatas[i].Data);
                    // Id 0 hides GetJiFen and shows NoJiFen, leaving typeLab untouched. Ids 1 to 3
                    // pick a string for typeLab. Any other Id leaves typeLab as it was. In every
                    // case the icon and number below are still set.
                    switch (data.Id)
                    {
                        case 0:
                            jifen.SetActive(false);
                            nojifen.SetActive(true);
                            break;
                        case 1:
                            typeLab.text = StringManager.me.GetById(StringIndex.Name923);
                            break;
                        case 2:
                            typeLab.text = StringManager.me.GetById(StringIndex.Name924);
                            break;
                        case 3:
                            typeLab.text = StringManager.me.GetById(StringIndex.Name925);
                            break;
                    }
                    coinicon.spriteName = Utils.getCurrencyIconName(3);
                    if (numLab.GetComponent<NumberRolling>() == null)
                    {
                        numLab.AddComponent<NumberRolling>();
                    }
             
                    numLab.GetComponent<NumberRolling>().ItweenValueTo(numLab, data.Value, 0, 1.5f);
                }
            }
        }

        /// <summary>
        /// Passing true removes the next button's click handler, so clicks do nothing. Passing
        /// false attaches OnNextClick again.
        /// </summary>
        public void BtnClcik(bool boolen)
        {
            if (boolen)
            {
                UIEventListener.Get(btnNext).onClick = null;
            }
            else
            {
                UIEventListener.Get(btnNext).onClick = OnNextClick;
            }
        }

        /// <summary>
        /// Returns false only for the Default, Trial and Trian scene types. For example,
        /// Battle_Result_To_Crusade returns true.
        /// </summary>
        private bool IsSetActiveTrue(EnumType.SceneTypeEnum battleType)
        {
            if (battleType != EnumType.SceneTypeEnum.Battle_Result_To_Default && battleType != EnumType.SceneTypeEnum.Battle_Result_To_Trial && battleType != EnumType.SceneTypeEnum.Battle_Result_To_Trian)
                return true;
            return false;
        }

        private void OnDamagePaiHangBtnClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsBattleFinishStatsPanel);
        }

        /// <summary>
        /// 点击了招募，装备强化，升星，技能升级
        /// </summary>
        private void OnMenuClick(GameObject go)
        {
            // Falls back to index 0 when no name matches. A click from an unknown node is handled
            // as the first menu entry.
            int index = 0;
            for (int i = 0; i < menuNames.Length; i++)
            {
                if (go.name == menuNames[i])
                {
                    index = i;
                    break;
                }
            }

            // Index 3 returns before any state changes when CardSkill is not open. The battle
            // scene, music and panels stay as they are.
            if (index == 3)
            {
                if (!SystemUnlockShowData.me.CanOpen(SystemUnlockType.CardSkill, true))
                    return;
            }

            DataManager.getGainData().ResetType();
            AudioManager.me.StopAll();
            AudioManager.me.Play("Audios/bgm/uibgm/main", AudioManager.ChannelName.BgMusic, true, false);
            // Restores the normal time scale before leaving the battle, as OnNextClick also does.
            Time.timeScale = 1;
            // All panels are hidden and the back-jump state is cleared before the tab is chosen,
            // so the card panel opens without a back path into the battle.
            PanelManage.me.HideAll();
            Game.Ins.BackJumpInitNull();
            switch (index)
            {
                case 0:
                    SystemUnlockData unlockLv = Singleton<Table<SystemUnlockData>>.me.GetById((int)SystemUnlockType.EquipStarOpen);
                    // Index 0 compares the team level with the NeedLevel of the EquipStarOpen row.
                    // For example, NeedLevel 30 and TeamLevel 25 opens GrowUpArea. At level 30 or
                    // higher it opens EquipArea, with equipIndex reset to -1 and show type 0 on
                    // the card equip view.
                    if (Singleton<UserData>.me.player.TeamLevel < unlockLv.NeedLevel)
                    {
                        Singleton<UiCardData>.me.SetTab(UiCardData.Tab.GrowUpArea);
                    }
                    else
                    {
                        Singleton<UiCardData>.me.mainPanel.equipIndex = -1;
                        Singleton<UiCardData>.me.SetTab(UiCardData.Tab.EquipArea);
                        PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).uiCardEquip.SetShowType(0);//显示装备页面时为隐藏强化界面
                    }
                    break;
                case 1:
                case 2:
                    Singleton<UiCardData>.me.SetTab(UiCardData.Tab.GrowUpArea);
                    break;
                case 3:
                    Singleton<UiCardData>.me.SetTab(UiCardData.Tab.SkillArea);
                    break;
            }
        
            if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_Crusade)
            {//失败后只有 招募 编队升级 升星按钮 需要从战斗中返回  并且时魔魇战场中发生的不需要回到战斗界面
                // This flag is set before the panel switch below, so the card panel can see that
                // it was reached from a Crusade defeat.
                Singleton<UiCardData>.me.isFromExpedFail = true;
            }
            if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_ThousandLayersTower)
            {
                // Same tower reset as in SetBattleState: stateIndex goes back to 0 and the
                // previous panel is dropped before the card panel opens.
                DataManager.getQCTdata().stateIndex = 0;
                PanelManage.me.BackPrevPanelDel();  
            }
            // Opens the card panel and clears the battle scene, returning to
            // GameData.DefSceneName.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.CardPanel, GameData.DefSceneName);
        }

        private void OnNextClick(GameObject go)
        {
         
            Time.timeScale = 1;
            SetBattleState();
        }

        public void SetBattleState()
        {
            // Every branch reads SceneTypeEnum before it is reset at the end of this method.
            // Calling this a second time would take the final else branch. Most branches clear the
            // scene back to GameData.DefSceneName and then close this panel through the base close
            // handler.
            if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_Trial)
            {
                //单挑失败
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName);
                PanelManage.me.BackPrevPanelDel();
                base.OnCloseBtnClick(null);
            }
            else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_GodAnimal)
            {
                //神兽副本失败
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName);
                PanelManage.me.BackPrevPanelDel();
                base.OnCloseBtnClick(null);
            }
            else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_Trian)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName);
                PanelManage.me.BackPrevPanelDel();
                base.OnCloseBtnClick(null);
            }
            else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_Crusade)
            {
                // Crusade does not switch scenes here. It hides this panel, drops the previous
                // panel, and passes the defeat to ExpedBeforeBattle.me.ToFailHandle.
                SetVisible(false);
                PanelManage.me.BackPrevPanelDel();            
                Game.Ins.BackJumpInitNull();
                ExpedBeforeBattle.me.ToFailHandle();
            }
            else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_Arena)
            {
                // Sets m_isRefreshArenaTimes before returning to the default scene. This branch
                // does not call BackPrevPanelDel.
                GameData.Ins.m_isRefreshArenaTimes = true;
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName);
                base.OnCloseBtnClick(null);
            }
            else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_ArenaOnline)
            {
                PanelManage.me.BackPrevPanelDel();
                Game.Ins.BackJumpInitNull();
                // The panel hide and the move to ArenaOnlineScreen wait for the SendChangeRivalMsg
                // callback. SceneTypeEnum and hasInit are still reset right away, before that
                // callback runs.
                DataManager.getArenaOnlineData().SendChangeRivalMsg(0, delegate
                {
                    SetVisible(false);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.ArenaOnline, "ArenaOnlineScreen");
                });
            }
            else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_SeawayLand)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName);
                base.OnCloseBtnClick(null);
            }
            else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_SeawayShip)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName);
                base.OnCloseBtnClick(null);
            }
            else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_ArenaReplay)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName);
                base.OnCloseBtnClick(null);

                // Opened after the scene clear and the close, so the record panel is the one left
                // showing.
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaRecordPanel);
            }
            else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_ArenaOnlineReplay)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName);
                base.OnCloseBtnClick(null);
            }
            else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_SeaWayMainReplay)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName);
                base.OnCloseBtnClick(null);
                // Same order as the arena replay branch, but GreatLog ends up on top.
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GreatLog);
            }
            else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_ThousandLayersTower)
            {
                // Resets stateIndex before the panel switch, as OnMenuClick does for the tower.
                DataManager.getQCTdata().stateIndex = 0;
                PanelManage.me.BackPrevPanelDel();          
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName);
                base.OnCloseBtnClick(null);
            }
            else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_Mine)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName);
                base.OnCloseBtnClick(null);
            }
            else
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName);
                PanelManage.me.BackPrevPanelDel();
                base.OnCloseBtnClick(null);
            }

            // Resetting SceneTypeEnum to NULL and hasInit to false ends the result handling for
            // this battle. The ArenaOnline path still finishes later in its callback.
            GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.NULL;
            Singleton<BattleClient>.me.hasInit = false;
        }

        /// <summary>
        /// 刷新战败页面视频按钮状态
        /// </summary>
        public void RefreShowWatchBtn(bool bIsHide = false)
        {
            // The button is set inactive on every call, whatever bIsHide is.
            mWatchVideos.SetActive(false);
        }

        private void OnWatchVideoClick(GameObject go)
        {

        }
    }
}
