/*
 * Holds the client-side data and server requests for three card upgrade tabs: step and quality
 * breakthrough (TupoData), step enhancement (StrengthenData) and step enchanting (EnchantData).
 * Each class builds integer table keys from the card id and a quality, step or level. It reads
 * rows from singleton tables to decide red points, costs and property values, and posts one server
 * message per player action. Reply callbacks reload the shown card through the UI advanced data,
 * refresh the advanced panel and often open the success panel with a sound. The two mastery
 * classes take the lowest level across the card's steps and remember the last card id, so
 * level-change feedback only fires when the same card is recomputed.
 */
using System;
using System.Collections.Generic;
using DataMgr;
using UnityEngine;
using Client.Data;
using UI;
using Common;
namespace Client.Data
{
    /// <summary>
    /// Breakthrough state shared with the panel. The after-item view writes needCoin and the cost
    /// label reads it; backDo is a one-shot callback for the quality breakthrough reply.
    /// </summary>
    public class TupoData
    {
        public int needCoin;
        /// <summary>
        /// Called at most once per card/upquality reply and then cleared; the card/upstep reply
        /// clears it without calling it.
        /// </summary>
        public Action backDo;

        public TupoData()
        {
        }

        public void setNeedCoin(int i)
        {
            needCoin = i;
        }

        /// <summary>
        /// Checks bits 1 to 4 of the card's Step value with Utils.getBitValue, returning false at
        /// the first clear bit, so it is true only when all four are set.
        /// </summary>
        public static bool isCanTuPo(Card card)
        {
            for (int i = 1; i <= 4; i++)
            {
                if (!Utils.getBitValue(i, card.card.Step))
                    return false;
            }
            return true;
        }

        public void setBackDo(Action action)
        {
            // Removing before adding keeps the delegate registered once however often the same
            // action is passed; without the removal every call would add another invocation.
            backDo -= action;
            backDo += action;

        }
        public static CardQualityLevelData getCardQualityLevelData(int step, bool isnext = false, Card _card = null)
        {
            // The row id is the quality base from getCardQualityId plus the 1-based step, so base
            // 12040 with step 2 reads row 12042.
            return (Singleton<Table<CardQualityLevelData>>.me.GetById(getCardQualityId(step, isnext, _card)+ step));
        }
        public CardAdvancedData getCardAdvancedData(int cardid)
        {
            return (Singleton<Table<CardAdvancedData>>.me.GetById(cardid));
        }
        /// <summary>
        /// A red point is shown only when the step's row needs no higher quality or level than the
        /// card has, and the bag holds at least ItemNum[i] of every Item[i]. An item absent from
        /// the bag counts as too few.
        /// </summary>
        public static bool IsShowRedPoint(Card _card, int step)
        {
            

            CardQualityLevelData dataqualitydata = TupoData.getCardQualityLevelData(step, false, _card);
            if (dataqualitydata.Quality > _card.card.Quality)
            {
                return false;
            }
            if (dataqualitydata.NeedLevel > _card.card.Level)
            {
                return false;
            }
            for (int i = 0; i < dataqualitydata.Item.Length; i++)
            {
                if (Singleton<UserData>.me.player.Bag.Item.ContainsKey(dataqualitydata.Item[i]))
                {
                    if (Singleton<UserData>.me.player.Bag.Item[dataqualitydata.Item[i]] < dataqualitydata.ItemNum[i])
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The key is card id × 1000 plus quality × 10, which leaves the units digit for the step.
        /// Quality goes up by one when the step's bit is already set, and isnext adds one more.
        /// Example: card 12 at quality 3, step 2 with its bit set, gives 12000 + 40 = 12040, or
        /// 12050 with isnext.
        /// </summary>
        static int getCardQualityId(int step, bool isnext = false, Card card = null)
        {
          
            // Without a card argument, the card shown in the advanced panel is used.
            Card _card = card == null? DataManager.getUiCardAdvancedData().m_showCard:card;
            int quality = _card.card.Quality;
            if (Utils.getBitValue(step, _card.card.Step))
            {
                quality += 1;
            }
            return _card.card.Id*1000 + (isnext?quality+1: quality) * 10;
        }

        /// <summary>
        /// Works like getCardQualityLevelData but ignores the step bit and always uses the shown
        /// card. Card 12 at quality 3 with step 2 reads row 12032, or 12042 with isnext.
        /// </summary>
        public static CardQualityLevelData getCardQualityLevelData1(int step, bool isnext = false)
        {
            return (Singleton<Table<CardQualityLevelData>>.me.GetById(getCardQualityId1(isnext) + step));
        }

        static int getCardQualityId1(bool isnext = false)
        {
            Card _card = DataManager.getUiCardAdvancedData().m_showCard;
            int quality = _card.card.Quality;
            return _card.card.Id * 1000 + (isnext ? quality + 1 : quality) * 10;
        }

        public void SendNetMsg()
        {
            // Sends card/upstep with the shown card's id and the selected step index; the reply
            // goes to UpQualityYCallBack1.
            SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg(
                "card/upstep",
                new Net.MsgCallBackHandler(UpQualityYCallBack1),
                false,
               new Net.UrlParam[] { Net.UrlParam.GenParams("id", DataManager.getUiCardAdvancedData().m_showCard.data.Id),
                                    Net.UrlParam.GenParams("step", DataManager.getUiCardAdvancedData().ItemIndex)});
        }

        public void SendCardTuPoNetMsg()
        {
            // Sends card/upquality with only the card id; the reply goes to UpQualityYCallBack,
            // the path that runs backDo.
            SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg(
                "card/upquality",
                new Net.MsgCallBackHandler(UpQualityYCallBack),
                false,
                new Net.UrlParam[] { Net.UrlParam.GenParams("id", DataManager.getUiCardAdvancedData().m_showCard.data.Id)});
        }

        
        public void ResetBackDo()
        {
            backDo = null;
        }
        /// <summary>
        /// The panel is refreshed only if it is still visible when the reply arrives. backDo runs
        /// either way and is then cleared, so it fires once per registration.
        /// </summary>
        private void UpQualityYCallBack(List<Net.MsgData> datas)
        {
            if (PanelManage.me.IsVisiblePanelById(PanelID.UICardAdvancedPanel))
            {
                DataManager.getUiCardAdvancedData().updatreShowCard();
                UiCardAdvancedPanel ap = PanelManage.me.GetPanel<UiCardAdvancedPanel>(PanelID.UICardAdvancedPanel);
                ap.UpdateCommon();
                ap.UpdateBaseInfo();
                ap.UpdateRedPoint();
            }
            if (backDo != null)
            {
                backDo();
            }
            backDo = null;
        }

        /// <summary>
        /// Refreshes the panel without a visibility check and drops backDo uncalled. It then opens
        /// the success panel in JinjeXiao mode for the shown card and plays a sound.
        /// </summary>
        private void UpQualityYCallBack1(List<Net.MsgData> datas)
        {
            DataManager.getUiCardAdvancedData().updatreShowCard();
            UiCardAdvancedPanel ap = PanelManage.me.GetPanel<UiCardAdvancedPanel>(PanelID.UICardAdvancedPanel);
            ap.UpdateCommon();
            ap.UpdateBaseInfo();
            ap.UpdateRedPoint();

            backDo = null;

            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIUpSuccess, null, true);
            PanelManage.me.GetPanel<UIUpSuccessPanel>(PanelID.UIUpSuccess).SetShow(UpType.JinjeXiao, 
                DataManager.getUiCardAdvancedData().m_showCard, null, 0, MasterGrowthType.EquipUpStar);
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0009", AudioManager.ChannelName.Sound, false, false);
        }
    }

    /// <summary>
    /// Enhance tab logic: enhance requests, property values and coin costs from the enhance tables,
    /// and the enhance mastery level with its feedback.
    /// </summary>
    public class StrengthenData
    {
        /// <summary>
        /// One-shot switch: when false, the next enhance reply skips the red point refresh and sets
        /// it back to true.
        /// </summary>
        public bool isUpdateRedPoint = true;
        
        /// <summary>
        /// Id of the card from the previous getMasterGrowthLevel call; 0 means none yet, so the
        /// first call writes masterGrowthLv directly.
        /// </summary>
        private int cardid;
        private int masterGrowthLv = 10000;

        public StrengthenData()
        {
        }

        /// <summary>
        /// Sends card/enhance for the shown card's selected step, with times as the number of
        /// enhancements requested.
        /// </summary>
        public void SendNetMsg(int times)
        {
            SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg(
                "card/enhance",
                new Net.MsgCallBackHandler(UpQualityYCallBack1),
                false,
                new Net.UrlParam[] { Net.UrlParam.GenParams("id", DataManager.getUiCardAdvancedData().m_showCard.data.Id),
                                    Net.UrlParam.GenParams("step", DataManager.getUiCardAdvancedData().ItemIndex),
                                    Net.UrlParam.GenParams("times", times)});
        }

        private void UpQualityYCallBack1(List<Net.MsgData> datas)
        {
            DataManager.getUiCardAdvancedData().updatreShowCard();
            UiCardAdvancedPanel ap = PanelManage.me.GetPanel<UiCardAdvancedPanel>(PanelID.UICardAdvancedPanel);
            UiCardEnhanceCommon com = ap.commons[UiAdvancedType.Strengthen] as UiCardEnhanceCommon;
            // The enhance effect and sound play before the base info and common view are
            // refreshed.
            com.PlayStrengthEffect();
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0008", AudioManager.ChannelName.Sound, false, true);
            ap.UpdateBaseInfo();
            ap.UpdateCommon();
            if (isUpdateRedPoint)
            {
                ap.UpdateRedPoint();
            }
            else
            {
                isUpdateRedPoint = true;
            }
        }

        /// <summary>
        /// Sums growth across blocks of 10 levels, using the block at index i. Full blocks add 10 *
        /// growth and the last block adds (level % 10) * growth. The first-block growth is then
        /// subtracted so level 1 gives the base. Example: level 15 with growths 2 and 3 gives 20 +
        /// 15 - 2 = 33. A missing row is logged and skipped.
        /// </summary>
        public static int getProValue(int cardid, int level, int step)
        {
            int returnint = 0;
            // Level 20 gives num = 3: blocks 1 and 2 add 10 × growth and block 3 adds 0 × growth,
            // but its row must still exist or an error is logged.
            int num = (level / 10) + 1;
            for (int i = 1; i <= num; i++)
            {
                // Rows are keyed card id × 100 + block, so card 7 block 2 reads row 702.
                int key = cardid * 100 + i;
                CardEnhanceData data = Singleton<Table<CardEnhanceData>>.me.GetById(key);
                if (data == null)
                {
                    Debug.LogError("getProValue:data is null! cardid(" + cardid + "),level(" + level + "),iDataId(" + key + ")");
                    continue;
                }
                if (i == num)
                {
                    // step is 1-based, so EnhanceGrowth is indexed with step - 1.
                    returnint += (level % 10) * data.EnhanceGrowth[step - 1];
                }
                else
                {
                    returnint += 10 * data.EnhanceGrowth[step - 1];
                }
            }
            return returnint - Singleton<Table<CardEnhanceData>>.me.GetById(cardid * 100 + 1).EnhanceGrowth[step - 1];
        }

        /// <summary>
        /// Adds the Coin of level rows level+1 through level+times, with times clamped so the last
        /// row is maxLevel, the level table's row count. Example: level 5, times 10 and 12 rows
        /// makes times 7 and sums rows 6 to 12. If level is already at or past maxLevel, times is
        /// zero or negative and 0 is returned.
        /// </summary>
        public static int getNeedCoin(int level, int times)
        {
            int needCoin = 0;
            int maxLevel = Singleton<Table<CardEnhanceLevelData>>.me.datas.Length;
            int teamLevel = Singleton<UserData>.me.player.TeamLevel;
            if (level + times > maxLevel)
            {
                times = maxLevel - level;
            }
            for (int i = 0; i < times; i++)
            {
                level++;
                CardEnhanceLevelData data = Singleton<Table<CardEnhanceLevelData>>.me.GetByStrId(level, "Level");
                needCoin += data.Coin;
            }
            return needCoin;
        }

        

        /// <summary>
        /// Sorts a copy of StepEnhanceLevel and divides the lowest value by 10, so levels 23, 17,
        /// 40 and 31 give 1.
        /// </summary>
        public static int getEnchantLevel(Card _card)
        {
            List<int> stelist = new List<int>(_card.card.StepEnhanceLevel);
            stelist.Sort();
            return stelist[0] / 10;
        }

        public static int getMaxMasterLevel()
        {
            int max = getMaxLevel();
            return  max / 10;
        }

        /// <summary>
        /// Returns false when the card's enchantRed flag is set. Otherwise the red point shows
        /// while the lowest step enhance level divided by 10 is below the master level that the
        /// team level allows.
        /// </summary>
        public static bool IsShowRedPoint(Card _card)
        {
            if (_card.enchantRed)
            {
                return false;
            }
            int max = getEnchantLevel(_card);
            return max < getMaxMasterLevel();
        }

        /// <summary>
        /// Returns the highest enhance level whose NeedLevel equals the player's team level. It
        /// starts at the row found by NeedLevel and walks up by Level until NeedLevel changes or
        /// the last row is reached. Example: levels 10 to 14 need team level 5 and level 15 needs
        /// 6; if the lookup returns level 10, the walk stops at 15 and returns 14. If the walk
        /// reaches maxLevel still matching, maxLevel is returned.
        /// </summary>
        public static int getMaxLevel()
        {
            int teamLevel = Singleton<UserData>.me.player.TeamLevel;
            CardEnhanceLevelData data = Singleton<Table<CardEnhanceLevelData>>.me.GetByStrId(teamLevel, "NeedLevel");
            int maxLevel = Singleton<Table<CardEnhanceLevelData>>.me.datas.Length;
            int i = data.Level;
            while (data.NeedLevel == teamLevel && i < maxLevel)
            {
                i++;
                data = Singleton<Table<CardEnhanceLevelData>>.me.GetByStrId(i, "Level");
            }
            return data.NeedLevel == teamLevel ? i : i - 1;
        }

        /// <summary>
        /// Feedback fires only on a change. A rise opens the success panel in Master mode with the
        /// old level and plays a sound; a drop shows a tip. The new value is stored in every case.
        /// </summary>
        public int MasterGrowthLv
        {
            get { return masterGrowthLv; }
            set
            {
                if (masterGrowthLv != value)
                {
                    if (value > masterGrowthLv)
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIUpSuccess, null, true);
                        PanelManage.me.GetPanel<UIUpSuccessPanel>(PanelID.UIUpSuccess).SetShow(UpType.Master, 
                            DataManager.getUiCardAdvancedData().m_showCard,
                            Singleton<StringManager>.me.GetById(StringIndex.Name1338), masterGrowthLv, MasterGrowthType.CardEnhance);
                        SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0009", AudioManager.ChannelName.Sound, false, false);
                    }
                    else if (value < masterGrowthLv)
                    {
                        PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1339), ErrorID.Def);
                    }
                }
                masterGrowthLv = value;
            }
        }

        /// <summary>
        /// Fills enhance mastery display data. The master row is card id × 10 + 2, the level comes
        /// from getMasterGrowthLevel (which may raise setter feedback), and existing step items are
        /// reused. Step quality rows come from the card shown in the advanced panel, not from
        /// _card.
        /// </summary>
        public void InitMasterGrowthData(Card _card, MasterGrowthData.SingleMasterGrowthData _masterData)
        {
            _masterData.cardid = _card.data.Id;
            int dataid = _card.data.Id * 10 + 2;
            _masterData.masterData = Singleton<Table<CardMasterGrowthData>>.me.GetById(dataid);
            if (_masterData.itemDatas == null)
            {
                _masterData.itemDatas = new ItemShowData[4];
            }
            _masterData.level = getMasterGrowthLevel(_card);
            for (int i = 0; i < _masterData.itemDatas.Length; i++)
            {
                CardQualityLevelData data1 = TupoData.getCardQualityLevelData(i + 1);
                if (_masterData.itemDatas[i] == null)
                {
                    _masterData.itemDatas[i] = new ItemShowData();
                }
                _masterData.itemDatas[i].sprIconName = data1.StepIcon;
                _masterData.itemDatas[i].quality = data1.Quality;
                _masterData.itemDatas[i].Name = data1.StepName;
                _masterData.itemDatas[i].stars = _card.card.StepEnchantLevel[i];
                _masterData.itemDatas[i].level = _card.card.StepEnhanceLevel[i];
                _masterData.itemDatas[i].nowProgress = _card.card.StepEnhanceLevel[i];
                // Next progress is the next multiple of 10 above the mastery level, capped at 200:
                // mastery 4 gives 50, and mastery 20 gives 210, clamped to 200.
                int next = (_masterData.level + 1) * 10;
                _masterData.itemDatas[i].nextProgress = next > 200 ? 200 : next;
            }
        }

        /// <summary>
        /// Mastery is the lowest step enhance level divided by 10. Only a repeat call for the same
        /// card goes through MasterGrowthLv and raises feedback; a first call or a new card writes
        /// the field silently, so switching cards shows no popup.
        /// </summary>
        public int getMasterGrowthLevel(Card _card)
        {
            List<int> stelist = new List<int>(_card.card.StepEnhanceLevel);
            stelist.Sort();
            int levelint = stelist[0] / 10;
            if (cardid != 0 && cardid == _card.data.Id)
            {
                MasterGrowthLv = levelint;
            }
            else
            {
                masterGrowthLv = levelint;
            }
            cardid = _card.data.Id;
            return levelint;
        }
    }

    /// <summary>
    /// Enchant tab logic: enchant requests, enchant red points and the enchant mastery level;
    /// mastery rises only set a flag and record the old level.
    /// </summary>
    public class EnchantData
    {
        public int needCoin;
        private int cardid;
        private int masterGrowthLv = 10000;
        public int countOut;

        public EnchantData()
        {
        }

        public void SetCoin(int coin)
        {
            needCoin = coin;
        }

        /// <summary>
        /// Example key: card 12, step 3, level 4 gives 12304. Keys stay distinct only while level
        /// is below 100 and index below 10.
        /// </summary>
        public static CardEnchantData getEnchantData(int cardid, int index, int level)
        {
            int key = cardid * 1000 + index * 100 + level;
            return Singleton<Table<CardEnchantData>>.me.GetById(key);
        }

        /// <summary>
        /// Looks up the row for the next enchant level of the 1-based step. It returns false when
        /// the enchant system is locked, no row exists, the row is past level 5, or any required
        /// item is missing or short.
        /// </summary>
        public static bool IsShowRedPoint(Card _card, int step)
        {
            if (!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.CardEnhant, false))
            {
                return false;
            }
            CardEnchantData data = getEnchantData(_card.data.Id, step, _card.card.StepEnchantLevel[step - 1] + 1);
            if (data == null)
            {
                return false;
            }
            if (data.EnchantLevel > 5)
            {
                return false;
            }
            for (int i = 0; i < data.Item.Length; i++)
            {
                if (Singleton<UserData>.me.player.Bag.Item.ContainsKey(data.Item[i]))
                {
                    if (Singleton<UserData>.me.player.Bag.Item[data.Item[i]] < data.ItemNum[i])
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        public void SendNetMsg()
        {
            // Sends card/enchant with the shown card's id and the selected step index.
            SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg(
                "card/enchant",
                new Net.MsgCallBackHandler(UpQualityYCallBack1),
                false,
                new Net.UrlParam[] { Net.UrlParam.GenParams("id", DataManager.getUiCardAdvancedData().m_showCard.data.Id),
                                    Net.UrlParam.GenParams("step", DataManager.getUiCardAdvancedData().ItemIndex)});
        }

        private void UpQualityYCallBack1(List<Net.MsgData> datas)
        {
            DataManager.getUiCardAdvancedData().updatreShowCard();
            UiCardAdvancedPanel ap = PanelManage.me.GetPanel<UiCardAdvancedPanel>(PanelID.UICardAdvancedPanel);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIUpSuccess, null, true);
            // The success panel is given the card held by UiCardData, not the shown card; the
            // advanced panel refreshes after it opens.
            PanelManage.me.GetPanel<UIUpSuccessPanel>(PanelID.UIUpSuccess).SetShow(UpType.Enchant,
                Singleton<UiCardData>.me.card, null, 0, MasterGrowthType.EquipUpStar);
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0009", AudioManager.ChannelName.Sound, false, false);
            ap.UpdateBaseInfo();
            ap.UpdateCommon();
            ap.UpdateRedPoint();
        }

        /// <summary>
        /// Mirrors the enhance version with master row card id × 10 + 3 and progress counted in raw
        /// enchant levels. Here the level is computed before the step items are allocated.
        /// </summary>
        public void InitMasterGrowthData(Card _card, MasterGrowthData.SingleMasterGrowthData _masterData)
        {
            _masterData.cardid = _card.data.Id;
            int dataid = _card.data.Id * 10 + 3;
            _masterData.masterData = Singleton<Table<CardMasterGrowthData>>.me.GetById(dataid);
            _masterData.level = getMasterGrowthLevel(_card);
            if (_masterData.itemDatas == null)
            {
                _masterData.itemDatas = new ItemShowData[4];
            }
            for (int i = 0; i < _masterData.itemDatas.Length; i++)
            {
                CardQualityLevelData data1 = TupoData.getCardQualityLevelData(i + 1);
                if (_masterData.itemDatas[i] == null)
                {
                    _masterData.itemDatas[i] = new ItemShowData();
                }
                _masterData.itemDatas[i].sprIconName = data1.StepIcon;
                _masterData.itemDatas[i].quality = data1.Quality;
                _masterData.itemDatas[i].Name = data1.StepName;
                _masterData.itemDatas[i].stars = _card.card.StepEnchantLevel[i];
                _masterData.itemDatas[i].level = _card.card.StepEnhanceLevel[i];
                _masterData.itemDatas[i].nowProgress = _card.card.StepEnchantLevel[i];
                // Enchant mastery is the lowest enchant level among the steps. Next progress is
                // level + 1, capped at 5.
                int next = _masterData.level + 1;
                _masterData.itemDatas[i].nextProgress = next > 5 ? 5 : next;
            }
        }

        /// <summary>
        /// A rise sets isMaster on the UI advanced data and stores the previous level in countOut.
        /// A drop is stored without feedback.
        /// </summary>
        public int MasterGrowthLv
        {
            get { return masterGrowthLv; }
            set
            {
                if (masterGrowthLv != value)
                {
                    if (value > masterGrowthLv)
                    {
                        DataManager.getUiCardAdvancedData().isMaster = true;
                        countOut = masterGrowthLv;
                    }
                }
                masterGrowthLv = value;
            }
        }

        /// <summary>
        /// Mastery is the lowest raw enchant level, with no division by 10. The same-card rule as
        /// in StrengthenData decides whether the setter runs.
        /// </summary>
        public int getMasterGrowthLevel(Card _card)
        {
            List<int> stelist = new List<int>(_card.card.StepEnchantLevel);
            stelist.Sort();
            int levelint = stelist[0];
            if (cardid != 0 && cardid == _card.data.Id)
            {
                MasterGrowthLv = levelint;
            }
            else
            {
                masterGrowthLv = levelint;
            }
            cardid = _card.data.Id;
            return levelint;
        }
    }
}
