/*
 * Shows the end-of-battle damage statistics for both sides, with six slots each. Initimp attaches
 * a StatItem to each slot and initialises it, and onShow feeds the own and opposing stat lists
 * from the damage ranking data into UpdataUI. For each listed entry, UpdataUI resolves a Card. Own
 * cards come from the player's card list, and the other side's cards come from a source chosen by
 * the current scene type. The slot is then filled, or hidden when no card is found.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Client.Data;
using Client;
using BattleClient;
using DataMgr;
using EnumType;

namespace UI
{
    public class UiLabourInsStats : PanelBase
    {
        private const PanelID id = PanelID.LabourInsBattleFinishStatsPanel;
        private StatItem[] selfStatItems;
        private StatItem[] targetStatItems;

        public UiLabourInsStats() : base()
        {

        }

        public override string GetResPath()
        {
            return "UiLabourInstanceCount.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LabourInsBattleFinishStatsPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            selfStatItems = new StatItem[6];
            targetStatItems = new StatItem[6];

            for (int i = 0; i < 6; i++)
            {
                // Own slots are the children named 1 to 6 under JiFang, and opposing slots are
                // those under DiFang. InitStatItem must run before any UpdateUi.
                selfStatItems[i] = PanelTools.Find(Root, "JiFang/" + (i + 1)).AddComponent<StatItem>();
                selfStatItems[i].InitStatItem();

                targetStatItems[i] = PanelTools.Find(Root, "DiFang/" + (i + 1)).AddComponent<StatItem>();
                targetStatItems[i].InitStatItem();
            }

            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");

            SetVisible(false);

        }

        /// <summary>
        /// Both sides are refilled on every show, so the stats reflect whatever DamagePaiHangData
        /// holds at that moment.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();
            UpdataUI(selfStatItems, DataManager.getDamagePaiHangData().selfDamageStats, true);
            UpdataUI(targetStatItems, DataManager.getDamagePaiHangData().targetDamageStats, false);

        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        private void UpdataUI(StatItem[] StatItems, List<StatItemData> statItemdata, bool isSelfCard)
        {

            // Slots past the end of the data list are hidden, so fewer than six entries leave
            // trailing slots empty, and entries past the sixth are not shown.
            for (int i = 0; i < StatItems.Length; i++)
            {
                if (i < statItemdata.Count)
                {
                    // The slot is reactivated because an earlier show may have hidden it.
                    StatItems[i].gameObject.SetActive(true);
                    // _card stays null when no source yields a match, which leads to the hidden
                    // slot below.
                    Card _card = null;
                    if (isSelfCard)
                    {
                        // Own cards whose table Type is 2 are looked up as god cards, and all
                        // others as ordinary cards.
                        if (Singleton<Table<CardTableData>>.me.GetById(statItemdata[i].cardId).Type == 2)
                        {
                            _card = Singleton<CardList>.me.GetSingleGodCard(statItemdata[i].cardId);
                        }
                        else
                        {
                            _card = Singleton<CardList>.me.GetSingleCard(statItemdata[i].cardId);
                        }
                    }
                    else
                    {
                        // For KOF and the two replay scenes, the other side's card is rebuilt from
                        // a cached target list: table data by id, plus quality, level and star
                        // from the matching entry.
                        if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_KOF)
                        {
                            var target = DataManager.getKofData().mKofReadyData.PvpCache.Target;
                            // This loop has no break, so if several targets share the id, the last
                            // one wins.
                            for (int j = 0; j < target.Count; j++)
                            {
                                if (statItemdata[i].cardId == target[j].Id)
                                {
                                    _card = new Card();
                                    _card.card = new Net.Data.Card();
                                    _card.data = Singleton<Table<CardTableData>>.me.GetById(target[j].Id);
                                    _card.card.Quality = target[j].Quality;
                                    _card.card.Level = target[j].Level;
                                    _card.card.Star = target[j].Star;
                                }
                            }
                        }
                        else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_ArenaReplay)
                        {
                            var target = DataManager.getArenaData().ReplayTarget;
                            for (int j = 0; j < target.Count; j++)
                            {
                                // Null targets are skipped, and the first match ends the search.
                                if (target[j] != null)
                                {
                                    if (statItemdata[i].cardId == target[j].Id)
                                    {
                                        _card = new Card();
                                        _card.card = new Net.Data.Card();
                                        _card.data = Singleton<Table<CardTableData>>.me.GetById(target[j].Id);
                                        _card.card.Quality = target[j].Quality;
                                        _card.card.Level = target[j].Level;
                                        _card.card.Star = target[j].Star;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (GameData.Ins.SceneTypeEnum == EnumType.SceneTypeEnum.Battle_Result_To_ArenaOnlineReplay)
                        {
                            // Same lookup as the arena replay branch, but using the online arena
                            // data.
                            var target = DataManager.getArenaOnlineData().ReplayTarget;
                            for (int j = 0; j < target.Count; j++)
                            {
                                if (target[j] != null)
                                {
                                    if (statItemdata[i].cardId == target[j].Id)
                                    {
                                        _card = new Card();
                                        _card.card = new Net.Data.Card();
                                        _card.data = Singleton<Table<CardTableData>>.me.GetById(target[j].Id);
                                        _card.card.Quality = target[j].Quality;
                                        _card.card.Level = target[j].Level;
                                        _card.card.Star = target[j].Star;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // In any other scene, the card comes from the check-team data by an
                            // index derived from roleIndex. The offset subtracted is 8, plus 9 for
                            // each wave after the first; for example, roleIndex 20 in wave 2 gives
                            // 20 - (8 + 9) = 3.
                            _card = DataManager.getCheckTeamData().GetEnermyCard(statItemdata[i].roleIndex - (8 + (BattleManageController.Instance.currentBattleData.waveCount - 1) * 9));
                        }
                    }

                    if (_card != null)
                    {
                        // The bar is a ratio to entry 0, so the list is expected to be sorted with
                        // the highest damage first; a zero top damage gives an empty bar.
                        StatItems[i].UpdateUi(_card.data.Id, _card.GetCard2DFigurelName(), CardUtils.getQualityBoxName(_card.card.Quality), _card.card.Star, _card.card.Level, statItemdata[i].damage, statItemdata[0].damage == 0 ? 0f : (float)statItemdata[i].damage / (float)statItemdata[0].damage);
                    }
                    else
                    {
                        // An entry with no resolvable card is logged, and its slot is hidden
                        // rather than shown half filled.
                        Debuger.Log("_card  dont have" + statItemdata[i].cardId);
                        StatItems[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    StatItems[i].gameObject.SetActive(false);
                }
            }

        }


    }
}
