/*
 * Turns the login JSON into the shared Player model and prepares the client-side caches the rest
 * of the game reads. initialize deserializes the player, rebuilds each reward or history bitset
 * from its base64 string, fills missing collections with empty ones, and then rebuilds the equip,
 * artifact, bag, card and gem lists in the shared list singletons. The card helpers wrap each
 * server card with a deep copy of its table row and its skills, then compute its properties. The
 * property helpers add equipment, break, over-limit and suit bonuses into arrays indexed by
 * property id minus one. Several methods use the scratch fields m_card and m_cards and the shared
 * suit arrays, so calls are not independent of each other.
 */
using UnityEngine;
using System.Collections.Generic;
using Net;
using Net.Data;
using DataMgr;
using System.Collections;
using System;
using System.IO;

namespace Client.Data
{
    /// <summary>
    /// Singleton holding the logged-in player's data; the card, equip, artifact, gem and bag lists
    /// it fills live in other singletons, not in this class.
    /// </summary>
    public class UserData : Singleton<UserData>
    
    {
        /// <summary>
        /// Session id copied from the deserialized player during initialize.
        /// </summary>
        public string sid;
        public int addHp1;
        public int addMagicDefece1;
        public int addPhyDefence1;
        public int addAttack1;
        public int addCrit1;

        /// <summary>
        /// Scratch slot overwritten by each call that builds a card through addCard; it holds the
        /// last card built, not a selected card.
        /// </summary>
        private Card   m_card      = null;
        /// <summary>
        /// Scratch snapshot of a card list, overwritten by the power, update and star methods; its
        /// contents depend on which of them ran last.
        /// </summary>
        private Card[] m_cards     = null;
        public  int    count       = 0;
        public  bool   isTrue      = false;

        #region 卡牌被动技能

        //影响被动技能的属性
        private string[] PropertyString;

        //卡牌被动属性计算 7.技能ID 8天赋技能
        public void UpdateCardPropertityByPassiveSkill(ref CardTableData data,Net.Data.Card card,int skillIdx)
        {
            // Skill index 1 gets past this guard only at quality 7 or above; any other index gets
            // past it at quality 2 or above. addCard calls this with index 0 and then 1 on the
            // deep-copied row.
            if (skillIdx == 1 && card.Quality < 7)
            {
                return;
            } 

            else 
            {
                if (card.Quality < 2)
                {
                    return;
                }
            }
        }
        #endregion

        public Player player { get; private set; }

        /// <summary>
        /// Runs as a coroutine: the steps before the yield happen in the first frame, and
        /// IsStartGame plus the push-tag setup run only after the end of that frame.
        /// </summary>
        public IEnumerator initialize(string json)
        {

            // Every later step reads player, so deserialization has to come first; the bitset
            // decoders below dereference sub-objects of this result.
            player = MsgJson.JsonDeserializeObject<Player>(json);

            // The battle and frame decoders run with no null checks on their source objects, while
            // the other seven return early when their section is absent.
            SerializationToBytes();
            SerializationFrameToBytes();
            SerializationTowerToBytes();
            SerializationSeawayToBytes();
            SerializationExpdToBytes();
            SerializationLabourToBytes();
            SerializationCrossArenaToBytes();
            SerializationGemToBytes();
            SerializationCrossRewardToBytes();

            sid = player.Sid;
            // Server time is taken from the login payload so later time comparisons use the server
            // clock.
            ServerTime.me.serverTime = player.ServerTime;

            // Missing sections and dictionaries are replaced with empty ones so lookups such as
            // GetRelationRefTimes and GetRelationResetTimes can read them without each caller
            // testing for null.
            if (player.Event == null)
            {
                player.Event = new Net.Data.Event();
            }

            if (player.Instance.DailyInstanceTimes == null)
            {
                player.Instance.DailyInstanceTimes = new Dictionary<int, byte>();
            }

            if (player.Instance.Instances == null)
            {
                player.Instance.Instances = new Dictionary<int, int>();
            }

            if (player.Instance.HighInstanceResetTimes == null)
            {
                player.Instance.HighInstanceResetTimes = new Dictionary<int, int>();
            }

            if (player.Kof.ReadyCards == null)
            {
                // A missing ready list becomes three zeroed slots.
                player.Kof.ReadyCards = new int[3];
            }

            if (player.Kof.Top != null)
            {
                // The previous Kof position is recorded only when the server sent a Top entry.
                DataMgr.DataManager.getKofData().mPrevDpos = player.Kof.Top.DPos;
            }

            //上一次上阵的格子和卡牌
            if (PlayerPrefabManager.me.HasKey(PlayerPreName.GridInstancePutongLast))
            {
                // When a saved grid exists in local prefs, the 21-entry int array read from it
                // replaces the server's Embattle value.
                player.Embattle = UtilsGrid.CreateBattleGrid(PlayerPrefabManager.me.GetFromLocalIntArray(PlayerPreName.GridInstancePutongLast, 21), 99999);
            }

            //新手指引
            GuideManager.me.stepCount = GuideManager.me.m_curStep = player.Guide.Sequeue;
            Debuger.LogWarning("UserData.initialize:stepCount(" + (GuideType)GuideManager.me.stepCount + ")");

            GameData.Ins.m_iVipLevel = player.Vip;

            // The login SDK gets the whole player object after the guide and VIP values are set.
            U8SDKMgr.me.StartLogin(player);

            UiBagData.me.Init();
            UiListHeroData.me.Init();
            UiTipsData.me.Init();
            // The labour chapter is copied from Ext only when Ext is present; otherwise the value
            // from the Labour section stays.
            if (player.Ext != null)
            {
                player.Labour.CurrentChapter = player.Ext.LabourChapter; 
            }

            // Equips, artifacts, items, cards and then gems are rebuilt in that order; each Init
            // method clears its target lists first, so running initialize again replaces rather
            // than appends.
            InitEquip();
            InitArtifact();
            InitBag();
            InitCard();
            InitGetStone();


            // Waits for the end of the frame before the game is flagged as started.
            yield return new WaitForEndOfFrame();
        
            GameData.Ins.IsStartGame = true;    


            // uid is read but only the uid_pid log below uses player.User here.
            string uid = player.User.Uid;
            Debuger.Log(player.User.Uid + "_" + player.User.Pid);

            //从当前缓存读是否已经保存了推送信息的tag（第一次保存进入游戏），如果没有则进行初始化
            if (!PlayerPrefs.HasKey("pushTag"))
            {
                GameData.Ins.m_pushTag = "vigour,worldboss,arena,seaway,shop";
                PlayerPrefs.SetString("pushTag", GameData.Ins.m_pushTag);
            }
            else
            {
                GameData.Ins.m_pushTag = PlayerPrefs.GetString("pushTag");
            }

            if (Game.Ins.mMultiplatform) 
            {
            }

        }

        private void cnLoginDataStatisticsHandle(string result)
        {
            Debuger.Log("result => " + result);
        }

        private void onSetPushBack(List<MsgData> jsonData)
        {
        }

        // 转为byte[]比特集[体力资源战报]
        public void SerializationTowerToBytes()
        {
            // Without a tower section no bitset is built and stepLog keeps its previous value.
            if (player.Tower == null)
            {
                return;
            }

            // The string "0" is treated as no reward data: it is logged and decoding is skipped.
            if (player.Tower.StepReward == "0")
            {
                Debuger.LogError("Player  Tower StepReward:++++++" + player.Tower.StepReward);
                return;
            }

            // The payload is base64 of an Int64 bit count followed by enough Int64 words to hold
            // that many bits. For 130 bits, 130 >> 6 is 2 and 130 & 63 is 2, which is not zero, so
            // 3 words are read. The bitset is then created with that count and its word array
            // replaced by the words read.
            byte[] inBuffer = Convert.FromBase64String(player.Tower.StepReward);

            MemoryStream ms = new MemoryStream(inBuffer);
            BinaryReader br = new BinaryReader(ms);

            //长度
            long length = br.ReadInt64();

            //计算缓存大小
            uint iLen = ((uint)length >> 6) + ((0 == ((int)length & 0x3f)) ? 0u : 1u);
            long[] tempBits = new long[iLen];

            for (int i = 0; i < iLen; i++)
            {
                tempBits[i] = br.ReadInt64();
            }
            player.Tower.stepLog = new Bit.BitSet((int)length);
            player.Tower.stepLog.bits = tempBits;
        }

        // 转为byte[]比特集[精英海战报]
        public void SerializationSeawayToBytes()
        {
            // Same decode as the tower bits. If neither the string nor the bitset exists, an empty
            // 512-bit set is created; an existing bitset is kept and the string is not decoded
            // again, so repeated calls leave it unchanged.
            if (player.Seaway == null)
            {
                return;
            }

            if (player.Seaway.SeaReward == null && player.Seaway.seaBitSet == null)
            {
                player.Seaway.seaBitSet = new Bit.BitSet(512);
                return;
            }

            if (player.Seaway.seaBitSet != null)
            {
                return;
            }

            // Reached only when SeaReward is set and no bitset exists yet; the string must be
            // valid base64, because Convert.FromBase64String throws otherwise.
            byte[] inBuffer = Convert.FromBase64String(player.Seaway.SeaReward);

            MemoryStream ms = new MemoryStream(inBuffer);
            BinaryReader br = new BinaryReader(ms);

            //长度
            long length = br.ReadInt64();

            //计算缓存大小
            uint iLen = ((uint)length >> 6) + ((0 == ((int)length & 0x3f)) ? 0u : 1u);
            long[] tempBits = new long[iLen];

            for (int i = 0; i < iLen; i++)
            {
                tempBits[i] = br.ReadInt64();
            }
            player.Seaway.seaBitSet = new Bit.BitSet((int)length);
            player.Seaway.seaBitSet.bits = tempBits;
        }

        //[经验副本]
        public void SerializationExpdToBytes()
        {
            // Same rule as the sea bits: absent section does nothing, absent data yields an empty
            // 512-bit set, an existing set is kept.
            if (player.Expd == null)
            {
                return;
            }

            if (player.Expd.ExpdReward == null && player.Expd.expdBitSet == null)
            {
                player.Expd.expdBitSet = new Bit.BitSet(512);
                return;
            }

            if (player.Expd.expdBitSet != null)
            {
                return;
            }

            // Decodes the count followed by ceil(count / 64) words, as in the tower decoder.
            byte[] inBuffer = Convert.FromBase64String(player.Expd.ExpdReward);

            MemoryStream ms = new MemoryStream(inBuffer);
            BinaryReader br = new BinaryReader(ms);

            //长度
            long length = br.ReadInt64();

            //计算缓存大小
            uint iLen = ((uint)length >> 6) + ((0 == ((int)length & 0x3f)) ? 0u : 1u);
            long[] tempBits = new long[iLen];

            for (int i = 0; i < iLen; i++)
            {
                tempBits[i] = br.ReadInt64();
            }
            player.Expd.expdBitSet = new Bit.BitSet((int)length);
            player.Expd.expdBitSet.bits = tempBits;
        }

        //gem
        public void SerializationGemToBytes()
        {
            // Same three-way rule, applied to playMine and its RewardStep string.
            if (player.playMine == null)
            {
                return;
            }

            if (player.playMine.RewardStep == null && player.playMine.mineBitSet == null)
            {
                player.playMine.mineBitSet = new Bit.BitSet(512);
                return;
            }

            if (player.playMine.mineBitSet != null)
            {
                return;
            }

            // Decodes RewardStep into mineBitSet with the count-then-words layout.
            byte[] inBuffer = Convert.FromBase64String(player.playMine.RewardStep);

            MemoryStream ms = new MemoryStream(inBuffer);
            BinaryReader br = new BinaryReader(ms);

            //长度
            long length = br.ReadInt64();

            //计算缓存大小
            uint iLen = ((uint)length >> 6) + ((0 == ((int)length & 0x3f)) ? 0u : 1u);
            long[] tempBits = new long[iLen];

            for (int i = 0; i < iLen; i++)
            {
                tempBits[i] = br.ReadInt64();
            }
            player.playMine.mineBitSet = new Bit.BitSet((int)length);
            player.playMine.mineBitSet.bits = tempBits;
        }

        //练武台每日跨服
        public void SerializationCrossArenaToBytes()
        {
            // Same three-way rule for the daily cross-arena reward bits.
            if (player.CrossArena == null)
            {
                return;
            }

            if (player.CrossArena.DailyReward == null && player.CrossArena.DailyRewardBitSet == null)
            {
                player.CrossArena.DailyRewardBitSet = new Bit.BitSet(512);
                return;
            }

            if (player.CrossArena.DailyRewardBitSet != null)
            {
                return;
            }

            // Decodes DailyReward into DailyRewardBitSet with the count-then-words layout.
            byte[] inBuffer = Convert.FromBase64String(player.CrossArena.DailyReward);

            MemoryStream ms = new MemoryStream(inBuffer);
            BinaryReader br = new BinaryReader(ms);

            //长度
            long length = br.ReadInt64();

            //计算缓存大小
            uint iLen = ((uint)length >> 6) + ((0 == ((int)length & 0x3f)) ? 0u : 1u);
            long[] tempBits = new long[iLen];

            for (int i = 0; i < iLen; i++)
            {
                tempBits[i] = br.ReadInt64();
            }
            player.CrossArena.DailyRewardBitSet = new Bit.BitSet((int)length);
            player.CrossArena.DailyRewardBitSet.bits = tempBits;
        }

        //练武台每日跨服
        public void SerializationCrossRewardToBytes()
        {
            // Uses the same CrossArena section as the daily decoder but reads the GloaryReward
            // string into a separate bitset.
            if (player.CrossArena == null)
            {
                return;
            }

            if (player.CrossArena.GloaryReward == null && player.CrossArena.GloaryRewardBit == null)
            {
                player.CrossArena.GloaryRewardBit = new Bit.BitSet(512);
                return;
            }

            if (player.CrossArena.GloaryRewardBit != null)
            {
                return;
            }

            // Decodes GloaryReward into GloaryRewardBit with the count-then-words layout.
            byte[] inBuffer = Convert.FromBase64String(player.CrossArena.GloaryReward);

            MemoryStream ms = new MemoryStream(inBuffer);
            BinaryReader br = new BinaryReader(ms);

            //长度
            long length = br.ReadInt64();

            //计算缓存大小
            uint iLen = ((uint)length >> 6) + ((0 == ((int)length & 0x3f)) ? 0u : 1u);
            long[] tempBits = new long[iLen];

            for (int i = 0; i < iLen; i++)
            {
                tempBits[i] = br.ReadInt64();
            }
            player.CrossArena.GloaryRewardBit = new Bit.BitSet((int)length);
            player.CrossArena.GloaryRewardBit.bits = tempBits;
        }

        public void SerializationLabourToBytes()
        {
            // Same three-way rule for the labour reward bits.
            if (player.Labour == null)
            {
                return;
            }

            if (player.Labour.LabourReward == null && player.Labour.labourBitSet == null)
            {
                player.Labour.labourBitSet = new Bit.BitSet(512);
                return;
            }

            if (player.Labour.labourBitSet != null)
            {
                return;
            }

            // Decodes LabourReward into labourBitSet with the count-then-words layout.
            byte[] inBuffer = Convert.FromBase64String(player.Labour.LabourReward);

            MemoryStream ms = new MemoryStream(inBuffer);
            BinaryReader br = new BinaryReader(ms);

            //长度
            long length = br.ReadInt64();

            //计算缓存大小
            uint iLen = ((uint)length >> 6) + ((0 == ((int)length & 0x3f)) ? 0u : 1u);
            long[] tempBits = new long[iLen];

            for (int i = 0; i < iLen; i++)
            {
                tempBits[i] = br.ReadInt64();
            }
            player.Labour.labourBitSet = new Bit.BitSet((int)length);
            player.Labour.labourBitSet.bits = tempBits;
        }

        // 转为byte[]比特集 [战斗随机]
        private void SerializationToBytes()
        {
            // Expects Battle and ComboLog to be present and valid base64, since this decoder has
            // no guard; the decoded bits replace BattleBytes on every call.
            byte[] inBuffer = System.Convert.FromBase64String(player.Battle.ComboLog);

            MemoryStream ms = new MemoryStream(inBuffer);
            BinaryReader br = new BinaryReader(ms);

            //长度
            long length = br.ReadInt64();

            //计算缓存大小
            uint iLen = ((uint)length >> 6) + ((0 == ((int)length & 0x3f)) ? 0u : 1u);
            long[] tempBits = new long[iLen];

            for (int i = 0; i < iLen; i++)
            {
                tempBits[i] = br.ReadInt64();
            }
            player.Battle.BattleBytes = new Bit.BitSet((int)length);
            player.Battle.BattleBytes.bits = tempBits;
        }

        // 转为byte[]比特集[头顶VIP]
        private void SerializationFrameToBytes()
        {
            // Expects Achievements and UsedFrames to be present and valid base64; the decoded bits
            // replace UsedFramesBit on every call.
            byte[] inBuffer = Convert.FromBase64String(player.Achievements.UsedFrames);

            MemoryStream ms = new MemoryStream(inBuffer);
            BinaryReader br = new BinaryReader(ms);

            //长度
            long length = br.ReadInt64();

            //计算缓存大小
            uint iLen = ((uint)length >> 6) + ((0 == ((int)length & 0x3f)) ? 0u : 1u);
            long[] tempBits = new long[iLen];

            for (int i = 0; i < iLen; i++)
            {
                tempBits[i] = br.ReadInt64();
            }
            player.Achievements.UsedFramesBit = new Bit.BitSet((int)length);
            player.Achievements.UsedFramesBit.bits = tempBits;
        }

        /// <summary>
        /// 获取玩家头像
        /// </summary>
        /// <returns></returns>
        public string GetHeadPort()
        {
            // Resolves the player's own HeadPort through Utils; the overload below takes an
            // explicit head id and uses the 2D name lookup instead.
            return Utils.GetHeadName(player.User.HeadPort);
        }

        /// <summary>
        /// 获取玩家头像
        /// </summary>
        /// <returns></returns>
        public string GetHeadPort(int headId)
        {
            return Utils.GetHead2DName(headId);
        }

        /// <summary>
        /// 获取玩家头像框
        /// </summary>
        /// <returns></returns>
        public string GetFrameHead(int frameId)
        {
            //需要头像框的目录位置
            return "Team/" + Table<FrameTeamData>.me.GetById(frameId).FrameFigure;
        }

        //获取关卡当日参与次数
        public int GetRelationRefTimes(int id)
        {
            
            // A missing dictionary or an id with no entry counts as zero plays today; a stored
            // byte value is widened to int.
            if (player.Instance.DailyInstanceTimes != null && player.Instance.DailyInstanceTimes.ContainsKey(id))
            {
                return player.Instance.DailyInstanceTimes[id];
            }
            else
            {
                return 0;
            }
        }



        //扩展关卡参与次数
        public int GetRelationExtTimes(int id)
        {
            // Ids absent from ExtTimes return 0; Ext and ExtTimes themselves are dereferenced
            // without a check.
            if(player.Ext.ExtTimes.ContainsKey(id))  
            return player.Ext.ExtTimes[id];
            else
                return 0;
        }

        //获取重置次数
        public int GetRelationResetTimes(int id)
        {
            // Missing dictionary or id yields zero resets.
            if (player.Instance.HighInstanceResetTimes != null && player.Instance.HighInstanceResetTimes.ContainsKey(id))
            {
                return player.Instance.HighInstanceResetTimes[id];
            }
            else
            {
                return 0;
            }
        }
        

        //计算战斗力
        public static string getPowerStr(long fp)
        {
            //如果fp名字太长改变fp大小描述
            string fpStr = string.Empty;

            // Values of one million or more are shown as whole ten-thousands plus a localized
            // suffix. For 1,234,567, cutPower is 123, so the text is "123" plus the suffix; for
            // 999,999, cutPower is 99 and the full number is shown. Integer division drops the
            // remainder.
            long cutPower = fp / (10000);

            if (cutPower >= 100)
            {
                //fp以万为单位显示
                fpStr = cutPower + Singleton<StringManager>.me.GetById(StringIndex.Name1327);
            }
            else
            {
                fpStr = fp.ToString();
            }

            return fpStr;
        }
        //计算战斗力值
        public int GetPower()
        {
            // The total is the Fp of as many top-sorted hero cards as there are unlocked main and
            // aid grid slots, plus god cards up to the unlocked god slots when that system is
            // open.
            int power = 0;

            List<Card> mCards = Singleton<CardList>.me.cards;
            // Sorting modifies the shared hero card list in place, so other readers of CardList
            // see the new order.
            mCards.Sort(Utils.CompareByHeroCards);
            // The three lock updates refresh the unlock counts read on the next line; without them
            // stale counts would be used.
            DataManager.getGridData().UpdateGridLock();
            DataManager.getGridData().UpdateGridAidHeroLock();
            DataManager.getGridData().UpdateGridAidHeroTwoLock();
            int mUnlock = DataManager.getGridData().unlockNums + DataManager.getGridData().unlockAidOneNums + DataManager.getGridData().unlockAidTwoNums;
            // The smaller of slots and cards. With 3 main, 1 and 1 aid slots unlocked and 7 cards,
            // the first 5 cards in sorted order are summed.
            int length = mUnlock > mCards.Count ? mCards.Count : mUnlock;   
            for (int i = 0; i < length; i++)
            {
                power = power + mCards[i].card.Fp;
            }

            if (Singleton<UI.SystemUnlockShowData>.me.CanOpen(UI.SystemUnlockType.GodSystemOpen, false))           
            {
                // God grid unlocks are refreshed before their count is read; god cards are taken
                // in list order, since this method does not sort that list.
                DataManager.getGridData().unlockGodAnimalGrid();
                //遗传上阵灵兽数
                int length1 = DataManager.getGridData().mUnlockGodAnimalGridNums > Singleton<CardList>.me.mGodCards.Count ? Singleton<CardList>.me.mGodCards.Count : DataManager.getGridData().mUnlockGodAnimalGridNums;
                for (int i = 0; i < length1; i++)
                {
                    power = power + Singleton<CardList>.me.mGodCards[i].card.Fp;
                }
            }

            return power;
        }

        /// <summary>
        /// 获取出战队伍的最大战力。
        /// </summary>
        /// <returns></returns>
        public int GetHighestPower()
        {
            // Sums the five largest hero Fp values, or all of them when fewer than five, and adds
            // the single largest god card Fp. For hero Fp 300, 100 and 500 and one god card at 80,
            // the result is 500 + 300 + 100 + 80 = 980.
            int power = 0;
            int[] fps = new int[Singleton<CardList>.me.cards.Count];
            m_cards = Singleton<CardList>.me.cards.ToArray();
           
            for (int i = 0; i < m_cards.Length; i++)
            {
                fps[i] = m_cards[i].card.Fp;
            }
            // Ascending sort then reverse leaves the largest values first.
            Array.Sort(fps);
            Array.Reverse(fps);

            for (int i = 0; i < (Singleton<CardList>.me.cards.Count > 5 ? 5 : Singleton<CardList>.me.cards.Count); i++)
            {
                power = power + fps[i];
            }

            //遗传上阵灵兽数
            int godPower = 0;
            // m_cards is reused for the god list; godPower stays 0 when there are no god cards.
            m_cards = Singleton<CardList>.me.mGodCards.ToArray();
            for (int i = 0; i < m_cards.Length; i++)
            {
                if (m_cards[i].card.Fp > godPower)
                {
                    godPower = m_cards[i].card.Fp;
                }
            }
            power += godPower;
            return power;
        }

        /// <summary>
        /// 初始化卡组信息
        /// </summary>
        void InitCard()
        {
            // Both lists are cleared before rebuilding, so cards are not duplicated on re-login;
            // type 1 goes to the hero list and every other type to the god list.
            Singleton<CardList>.me.cards.Clear();
            Singleton<CardList>.me.mGodCards.Clear();
            foreach (Net.Data.Card data in player.Cards.Values)
            {
                m_card = addCard(data);

                if (m_card.data.Type == 1)
                {
                    Singleton<CardList>.me.cards.Add(m_card);
                }
                else
                {
                    Singleton<CardList>.me.mGodCards.Add(m_card);
                }
            }

            // Only the hero list is sorted; god cards keep the enumeration order of the server
            // dictionary.
            Singleton<CardList>.me.cards.Sort(Utils.CompareByHeroCards);
        }

        /// <summary>
        /// 添加单个卡牌数据
        /// </summary>
        /// <param name="card"></param>
        public void AddSingleCard(Net.Data.Card card)
        {
            // Appends without checking for an existing card with the same Id; use UpdateSingleCard
            // to replace one.
            m_card = addCard(card);

            if (m_card.data.Type == 1)
            {
                Singleton<CardList>.me.cards.Add(m_card);
            }
            else
            {
                Singleton<CardList>.me.mGodCards.Add(m_card);
            }
            Singleton<CardList>.me.cards.Sort(Utils.CompareByHeroCards);

        }

        /// <summary>
        /// 更新卡牌数据
        /// </summary>
        /// <param name="card"></param>
        public void UpdateSingleCard(Net.Data.Card card)
        {
            // Rebuilds the card from server data and replaces the entry with the same Id. The
            // index found in the array snapshot matches the list because the snapshot keeps list
            // order and the loop stops right after removing; if no match exists the card is simply
            // appended.
            m_card = addCard(card);

            if (m_card.data.Type == 1)
            {
                m_cards = Singleton<CardList>.me.cards.ToArray();
                for (int i = 0; i < m_cards.Length; i++)
                {
                    if (m_cards[i].card.Id == card.Id)
                    {
                        // The hero card's enchantRed value is copied from the old entry because
                        // addCard creates a fresh Card that does not set it.
                        m_card.enchantRed = m_cards[i].enchantRed;
                        Singleton<CardList>.me.cards.RemoveAt(i);

                        break;
                    }
                }

                Singleton<CardList>.me.cards.Add(m_card);


            }
            else
            {
                m_cards = Singleton<CardList>.me.mGodCards.ToArray();
                for (int i = 0; i < m_cards.Length; i++)
                {
                    if (m_cards[i].card.Id == card.Id)
                    {
                        Singleton<CardList>.me.mGodCards.RemoveAt(i);
                        break;
                    }
                }
                Singleton<CardList>.me.mGodCards.Add(m_card);
            }
            // The hero list is re-sorted even when a god card was updated.
            Singleton<CardList>.me.cards.Sort(Utils.CompareByHeroCards);
        }



        //[显示属性详情]
        private void UpdateSingleCardShowPropertys(Net.Data.Card card)
        {
            // Logs base, extra and total values for 14 properties; Props must hold at least two
            // rows of 14 values when present.
            if (card.Fight != null)
            {
                int[][] midAry = card.Fight.Props;

                if (midAry != null)
                {
                    for (int i = 0, length = 14; i < length; ++i)
                    {
                        int iBase = midAry[0][i];
                        int iOther = midAry[1][i];
                        int iCur = iBase + iOther;

                        Debug.LogWarning("UpdateSingleCardShowPropertys:card(" + card.Id + "),iBase(" + iBase + "),iOther(" + iOther + "),iCur(" + iCur + ")_" + (BattleClient.Formula.PropertyType)i);
                    }
                }
            }
        }

        /// <summary>
        /// 更新单个卡牌的星级
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="cardStarNum"></param>
        public void UpdateSingleCardStar(int cardId,int cardStarNum)
        {
            // Changes the Star of the first hero card with a matching Id and stops; properties and
            // Fp are not recomputed here and god cards are not searched.
            m_cards = Singleton<CardList>.me.cards.ToArray();
            for (int i = 0; i < m_cards.Length; i++)
            {
                if (m_cards[i].card.Id == cardId)
                {
                    Singleton<CardList>.me.cards[i].card.Star = cardStarNum;
                    break;
                }
            }
        }

        public void UpdateCardPropertyAndFP(ref Card _card)
        {
            // Type 1 cards use the hero formula; every other type uses the animal formula. Both
            // receive the card by reference.
            if (_card.data.Type == 1)
            {
                BattleClient.Formula.UpdatePropertyForCard(ref _card);
            }
            else
            {
                BattleClient.Formula.UpdatePropertyForAnimal(ref _card);
            }
        }

        /// <summary>
        /// 设置卡牌突破的属性值
        /// </summary>
        /// <param name="_card"></param>
        /// <param name="fChalengeIndex"></param>
        public void SetChallengeProperty(Card _card, ref int[] fChalengeIndex)
        {
            // Only cards whose table row has Foster 1, a break table row and server Foster data
            // get break bonuses. Property ids in BreakProperties are 1-based, hence the minus one.
            if (_card.data.Foster == 1)
            {
                CardBreakData cbd = Table<CardBreakData>.me.GetById(_card.data.Id);
                if (cbd != null && _card.card.Foster != null)
                {
                    //自己特属效果
                    if (_card.card.Foster.Level > 0)
                    {
                        // Once Foster.Level is above 0, only the first four BreakValues are added,
                        // whatever steps were active.
                        for (int i = 0; i < 4; i++)
                        {
                            fChalengeIndex[cbd.BreakProperties[i] - 1] += cbd.BreakValues[i];
                        }
                    }
                    else
                    {
                        // Otherwise each active step s from 1 to 8 adds BreakValues[s * 4 + j] for
                        // its four properties. For step 2 that is values 8 to 11, added to the
                        // properties named by BreakProperties 0 to 3.
                        for (int i = 0; i < 8; i++)
                        {
                            if (DataManager.getChallengeData().GetIsActive((i + 1), _card) != 0)
                            {
                                for (int j = 0; j < 4; j++)
                                {
                                    fChalengeIndex[cbd.BreakProperties[j] - 1] += cbd.BreakValues[(i + 1) * 4 + j];
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置卡牌超限的属性值
        /// </summary>
        /// <param name="_card"></param>
        /// <param name="MasterGrowth"></param>
        public void SetMasterGrowthProperty(Card _card, ref int[] MasterGrowth, MasterGrowthType type)
        {
            // Only server cards of type 1 get over-limit bonuses. Cultivate, enhance and enchant
            // map to stage types 1, 2 and 3; any other type leaves the level at 0 and adds
            // nothing.
            if (_card.card.Type == 1)
            {
                //获得ID，步骤
                int iMasterGrowth = 0;
                int iStageType = 0;

                switch (type)
                {
                    case MasterGrowthType.CardCultivate:
                        {
                            iStageType = 1;
                            iMasterGrowth = DataManager.getChallengeData().getMasterGrowthLevel(_card);
                        }
                        break;
                    case MasterGrowthType.CardEnchant:
                        {
                            iStageType = 3;
                            iMasterGrowth = DataManager.getUiCardAdvancedData().getEnchantData().getMasterGrowthLevel(_card);
                        }
                        break;
                    case MasterGrowthType.CardEnhance:
                        {
                            iStageType = 2;
                            iMasterGrowth = DataManager.getUiCardAdvancedData().getStrengthenData().getMasterGrowthLevel(_card);
                        }
                        break;
                }
                if (iMasterGrowth == 0)
                {
                    return;
                }
                // The table id joins the card's table id and the stage type. For table id 1005
                // with enchant, the id is 10053.
                int iMaserTableId = _card.data.Id * 10 + iStageType;

                //取配置数据
                CardMasterGrowthData cmgd = Table<CardMasterGrowthData>.me.GetById(iMaserTableId);
                //计算index需要+1才是等级
                int IndexLow = (iMasterGrowth - 1) * 4;
                int IndexHigh = iMasterGrowth * 4;

                //一共几行
                int iLine = cmgd.Values.Length / 4;
                    int iInitLine = 0;

                    for (int i = IndexLow; i < IndexHigh; ++i)
                    {
                        MasterGrowth[cmgd.Type[iInitLine] - 1] += cmgd.Values[i];
                        ++iInitLine;
                    }
            }
        }

        /// <summary>
        /// 设置装备超限的属性值
        /// </summary>
        /// <param name="_card"></param>
        /// <param name="MasterGrowth"></param>
        public void SetEquipMasterGrowthProperty(Card _card, ref int[] MasterGrowth, MasterGrowthType type)
        {
            // Same level-to-slice rule as the card over-limit, but the table row is fixed per
            // kind: 101 for strength and 201 for up-star, independent of the card.
            if (_card.card.Type == 1)
            {
                //获得ID以及步骤
                int iMasterGrowth = 0;
                int iMaserTableId = 0;

                switch (type)
                {
                    case MasterGrowthType.EquipStrength:
                        {
                            iMasterGrowth = DataManager.getEquipStrengthData().getMasterGrowthLevel(_card);
                            iMaserTableId = 101;
                        }
                        break;
                    case MasterGrowthType.EquipUpStar:
                        {
                            iMasterGrowth = DataManager.getEquipStrengthData().getMasterGrowthLevelUpstar(_card);
                            iMaserTableId = 201;
                        }
                        break;
                }
                if (iMasterGrowth == 0)
                {
                    return;
                }
                //根据MasterId与步骤数Id获得配置表的数据

                //取配置数据
                EquipMasterGrowthData emgd = Table<EquipMasterGrowthData>.me.GetById(iMaserTableId);
                //计算index需要+1才是等级
                int IndexLow = (iMasterGrowth - 1) * 4;
                int IndexHigh = iMasterGrowth * 4;

                //一共几行
                int iLine = emgd.Values.Length / 4;
                    int iInitLine = 0;

                    for (int i = IndexLow; i < IndexHigh; ++i)
                    {
                        MasterGrowth[emgd.Type[iInitLine] - 1] += emgd.Values[i];
                        ++iInitLine;
                    }
            }
        }

        /// <param name="artifact"></param>
        public void SetArtifactProperty(Artifact artifact)
        {
        }

        /// <summary>
        /// 将装备属性值的数据放在EquipArr中
        /// </summary>
        /// <param name="_card"></param>
        /// <param name="EquipArr"></param>
        public void SetEquipProperty(Card _card, ref int[] EquipArr)
        {

            //用于穿上所有装备之后计算所有套装编号的台装穿的件数
            UiCardData.SuitItem uiCardData = new UiCardData.SuitItem();

            // Adds each worn equip's bonuses into EquipArr by property id minus one, counts pieces
            // per suit, and then rebuilds the shared suit arrays. A zero id marks an empty slot.
            for (int i = 0; i < _card.card.Equips.Length; i++)
            {

                if (_card.card.Equips[i] == 0)
                {
                    continue;
                }
                // The equip id must exist in EquipList, since the result is dereferenced directly.
                Equip tempEquip = Singleton<EquipList>.me.GetSingleEquip(_card.card.Equips[i]);
                //-----------------------属性计算只计算已穿戴的装备

                //--------------------首先计算装备基础的属性
                //获取该装备在装备配置表里那的属性是什么
                EquipArr[tempEquip.EquipDatas.BaseAttrProperty - 1] += (tempEquip.EquipDatas.BaseAttrValue) + (tempEquip.equip.Level - 1) * (tempEquip.EquipDatas.BaseAttrGrowth);

                // starNum counts completed tens of Star; below 10 only per-star growth applies.
                int starNum = tempEquip.equip.Star / 10;

                //-------------------------计算6星前的属性加成
                if (starNum == 0)
                {

                    //星级加属性
                    EquipArr[tempEquip.EquipDatas.StarAttr1 - 1] += tempEquip.EquipDatas.StarAttr1Growth * (tempEquip.equip.Star);
                }
                else
                {
                    //用于存储星级属性增加的值
                    int sum = 0;
                    //计算（对应星级前面的星级属性之加加）也就是星级加成
                    for (int i2 = 0; i2 < tempEquip.EquipDatas.AddadAttr1Value.Length; i2++)
                    {


                        if (i2 < starNum)
                        {

                            sum += tempEquip.EquipDatas.AddadAttr1Value[i2];
                        }
                    }
                    //星级加属性
                    EquipArr[tempEquip.EquipDatas.StarAttr1 - 1] += tempEquip.EquipDatas.StarAttr1Growth * (tempEquip.equip.Star) + sum;
                }

                //+++++++++++++++++++计算7星装备精炼属性+++++++++++++++++++++++-------
                if (tempEquip.equip.RefineLevel != 0)
                {
                    Debuger.Log(tempEquip.equip.RefineLevel + "///////////" + tempEquip.EquipDatas.RefinementAttr.Length + "/////////////////" + tempEquip.EquipDatas.RefinementAttrValue.Length);
                    // Refine level r adds RefinementAttrValue[r - 1] to the property named by the
                    // first RefinementAttr entry; r must not exceed the value array length.
                    EquipArr[tempEquip.EquipDatas.RefinementAttr[0] - 1] += tempEquip.EquipDatas.RefinementAttrValue[tempEquip.equip.RefineLevel - 1];

                }

                //计算继续增加的值
                if (starNum == 0)
                {



                    //星级属性加成
                    EquipArr[tempEquip.EquipDatas.StarAttr2 - 1] += tempEquip.EquipDatas.StarAttr2Growth * (tempEquip.equip.Star);
                }
                else
                {
                    //用于存储星级属性增加的值
                    int sum = 0;
                    //计算（对应星级前面的星级属性之加加）也就是星级加成
                    for (int i2 = 0; i2 < tempEquip.EquipDatas.AddadAttr2Value.Length; i2++)
                    {
                        if (i2 < starNum)
                        {
                            sum += tempEquip.EquipDatas.AddadAttr2Value[i2];
                        }
                    }
                    //星级加属性
                    EquipArr[tempEquip.EquipDatas.StarAttr2 - 1] += tempEquip.EquipDatas.StarAttr2Growth * (tempEquip.equip.Star) + sum;

                }




                //穿上所有装备之后计算所有装备编号的套装穿的件数
                if (uiCardData.mSuit.ContainsKey(tempEquip.EquipDatas.SuiteId))
                {

                    uiCardData.mSuit[tempEquip.EquipDatas.SuiteId].onNum++;

                }
                else
                {
                    UiCardData.MSuite tempMsuite = new UiCardData.MSuite();
                    tempMsuite.onNum = 1;
                    uiCardData.mSuit.Add(tempEquip.EquipDatas.SuiteId, tempMsuite);

                }
            }

            //--------------计算健装配置表中满足穿上套装中条件【从配置表中读取该制定类型的套装条件】所应用的属性
            //因为套装属性可能会重复需要将前面计算的属性初始化为0
            //清空处理
            //读取数据
            System.Array.Clear(EquipArrValue, 0, EquipArrValue.Length);
            System.Array.Clear(EquipArrBaiFenBi, 0, EquipArrBaiFenBi.Length);

            foreach (int id in uiCardData.mSuit.Keys)
            {
                EquipSuitData tempEquipSuitData = Table<EquipSuitData>.me.GetById(id);
                // Thresholds stack: two pieces apply the first bonus, three add the second, and
                // four apply all three.
                if (uiCardData.mSuit[id].onNum >= 2)
                {
                    UpdateSuitPro(tempEquipSuitData.Attr1Type, tempEquipSuitData.Attr1, tempEquipSuitData.Attr1Value);
                }
                if (uiCardData.mSuit[id].onNum >= 3)
                {
                    UpdateSuitPro(tempEquipSuitData.Attr2Type, tempEquipSuitData.Attr2, tempEquipSuitData.Attr2Value);
                }
                if (uiCardData.mSuit[id].onNum >= 4)
                {
                    UpdateSuitPro(tempEquipSuitData.Attr3Type, tempEquipSuitData.Attr3, tempEquipSuitData.Attr3Value);
                }
            }
           
        }

        //根据类别将属性添加到属性集合中
        //参数：（百分比固定值--来自配置表EuipSuitData中Attr+MType对应的值）
        //（具体属性--EuipSuitData中Attr1~3）（对应的属性值--EquipSuitData中Attr  Value  Mtype对应的值）
        void UpdateSuitPro(int MType, int Attr, int Value)
        {
            //固定值加成
            if (MType == 0)
            {
                // Type 0 adds a flat value to the property's slot in EquipArrValue.
                EquipArrValue[Attr - 1] += Value;
            }
            //00加号（百分比）
            if (MType == 1)
            {
                // Type 1 is a percentage, stored as a fraction in ten-thousandths; for example,
                // 1500 becomes 0.15. Properties 6 and 7 are the exception and get the raw value as
                // a flat bonus. Any other MType is ignored.
                if (Attr == 6 || Attr == 7)                   //如果是6或7号属性直接读表(HP和MP)
                {
                    EquipArrValue[Attr - 1] += Value;
                }
                else
                {
                    EquipArrBaiFenBi[Attr - 1] += Value / 10000f;
                } 
            }

        }

        /// <summary>
        /// 创建卡牌
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        Card addCard(Net.Data.Card card)
        {
            // Builds the client Card: table rows, deep-copied stats, three active skills in slots
            // 0 to 2, two passive skills in slots 3 and 4, gems, and then computed properties.
            Card temp = new Card();

            temp.card = card;

            CardTableData data = Table<CardTableData>.me.GetById(card.Id);

            temp.cardStarData = Table<CardStarData>.me.GetById(card.Id);

            //深拷贝:table数据拷贝 避免卡牌被动技能反复影响属性
            temp.data = (CardTableData)Utils.DeepCopy(data);

            //卡牌被动技能属性修改
            UpdateCardPropertityByPassiveSkill(ref temp.data, card, 0);
            //天赋技能属性修改
            UpdateCardPropertityByPassiveSkill(ref temp.data, card, 1);

            //处理主动技能 
            for (int i = 0; i < 3; ++i)
            {
                Skill skill = new Skill();

                skill.enabled = true;
                // Skills must hold at least three ids; a missing skill row is logged but the skill
                // is still stored, with null data.
                skill.skillId = card.Skills[i];
                skill.skillType = i;
                skill.data = Table<SkillTableData>.me.GetById(skill.skillId);

                if (skill.data == null)
                {
                    Debug.LogWarning("Warning skill data is null! skillId(" + skill.skillId + "),skillType(" + skill.skillType + ")");
                }

                temp.skills[i] = skill;
            }
            //处理被动技能 
            for (int i = 0; i < 2; ++i)
            {
                Skill skill = new Skill();
                skill.enabled = true;
                // PassSkills must hold at least two ids; these skills get types 3 and 4 and keep
                // their row in passData rather than data.
                skill.skillId = card.PassSkills[i];
                skill.skillType = i + 3;
                skill.passData = Table<PassiveSkillTableData>.me.GetById(skill.skillId);
                temp.skills[i + 3] = skill;
            }

            //处理宝石
            GemStone[] gems = Singleton<UiCardData>.me.mainPanel.gems;
            // The gem array in the card panel is shared. It is cleared and then filled with this
            // card's gems, so it ends up holding the gems of the card built most recently. Its
            // length must cover the card's Gem array; a zero id leaves the slot null.
            for (int j = 0; j < gems.Length; j++)
            {
                gems[j] = null;
            }
            long[] m_gems = temp.card.Gem;
            if (m_gems != null)
            {
                for (int j = 0; j < m_gems.Length; j++)
                {
                    if (m_gems[j] != 0)
                    {
                        gems[j] = Singleton<GemStoneList>.me.GetGemById(m_gems[j]);
                    }
                }
            }

            // Properties and Fp are computed last, after table data, skills and gems are set.
            UpdateCardPropertyAndFP(ref temp);


            return temp;
        }

        /// <summary>
        /// 初始化装备背包
        /// </summary>
        void InitEquip()
        {
            // Every equip goes into mEquips; only those with CardId 0, meaning not worn by a card,
            // also go into the bag list.
            Singleton<EquipList>.me.mEquips.Clear();
            Singleton<EquipList>.me.mBagEquip.Clear();
            foreach (KeyValuePair<long, Net.Data.Equip> data in player.Bag.Equip)
            {
                Equip equip = new Equip();
                equip.equip = data.Value;
                equip.count = 1;
                equip.item = Table<ItemData>.me.GetById(data.Value.EquipId);
                equip.EquipDatas = Table<EquipmentData>.me.GetById(data.Value.EquipId);
                if (equip.EquipDatas == null)
                {
                    // Returning here ends the whole method, so equips later in the enumeration are
                    // not added to either list.
                    Debuger.Log(data.Value.EquipId + "---------------------------------------is not have  in  Equipment");
                    return;
                }
                //处理服务器端下发套装
                if (equip.EquipDatas.SuiteId != 0 && !DataMgr.DataManager.getEquipStrengthData().suites.ContainsKey(equip.EquipDatas.SuiteId))
                {
                    EquipSuitData suitData = Table<EquipSuitData>.me.GetById(equip.EquipDatas.SuiteId);                  

                    Equip[] suit = new Equip[4];
                    for (int index = 0; index < 4; index++)
                    {
                        suit[index] = new Equip();
                        suit[index].EquipDatas = Table<EquipmentData>.me.GetById(suitData.EquipGroup[index]);
                        suit[index].item = Table<ItemData>.me.GetById(suitData.EquipGroup[index]);
                    }

                    DataMgr.DataManager.getEquipStrengthData().suites.Add(suitData.Id, suit);
                }
                

                Singleton<EquipList>.me.mEquips.Add(equip);
                if (equip.equip.CardId == 0)
                {
                    Singleton<EquipList>.me.mBagEquip.Add(equip);
                }
            }
        }

        public void InitArtifact()
        {
            // Same pattern as equips: clear both lists, add every artifact, and also put it in the
            // bag list when CardId is 0. A missing artifact dictionary leaves both lists empty.
            Singleton<ArtifactList>.me.mArtifacts.Clear();
            Singleton<ArtifactList>.me.mBagArtifact.Clear();

            if (player.Bag.Artifact != null)
            {
                foreach (KeyValuePair<long, Net.Data.Artifect> data in player.Bag.Artifact)
                {
                    Artifact artifact = new Artifact();
                    artifact.artifect = data.Value;
                    artifact.count = 1;
                    artifact.item = Table<ItemData>.me.GetById(data.Value.ArtifactId);
                    artifact.artifectData = Table<ArtifactTableData>.me.GetById(data.Value.ArtifactId);
                    if (artifact.artifectData == null)
                    {
                        // As with equips, a missing table row ends the whole method and skips the
                        // remaining artifacts.
                        Debuger.Log(data.Value.ArtifactId + "---------------------------------------is not have  in  ArtifactId");
                        return;
                    }
                    Singleton<ArtifactList>.me.mArtifacts.Add(artifact);
                    if (artifact.artifect.CardId == 0)
                    {
                        Singleton<ArtifactList>.me.mBagArtifact.Add(artifact);
                    }
                }
            }
            
        }

        /// <summary>
        /// 初始化宝石
        /// </summary>
        void InitGetStone()
        {
            // A null gem dictionary leaves the bag gem list empty; each entry counts as one gem.
            Singleton<GemStoneList>.me.mBagGemStoneList.Clear();
            if(player.Bag.Gem ==null)
                return;
            foreach (KeyValuePair<long, Net.Data.GemStone> data in player.Bag.Gem)
            {
                GemStone gem = new GemStone();
                gem.gemStone = data.Value;
                gem.count = 1;
                gem.item = Table<ItemData>.me.GetById(data.Value.GemId);
                Singleton<GemStoneList>.me.mBagGemStoneList.Add(gem);         
            }

           
           }

        /// <summary>
        /// 初始化道具
        /// </summary>
        void InitBag()
        {
            // Item ids with no ItemData row are skipped; the dictionary value becomes the stack
            // count.
            Singleton<BagList>.me.mBags.Clear();
            foreach (KeyValuePair<int, int> kv in player.Bag.Item)
            {
                Item item = new Item();
                item.item = Table<ItemData>.me.GetById(kv.Key);
                item.count = kv.Value;
                if (item.item != null)
                {
                    Singleton<BagList>.me.mBags.Add(item);
                }
            
            }
        }
        /// <summary>
        /// Returns the localized name for a property id. Valid ids are 0 to 13, and 0 maps to an
        /// empty entry.
        /// </summary>
        public string GetpropertyById(int id)
        {
            // The name table is built on first use and cached, so later lookups return the strings
            // fetched at that moment.
            if (PropertyString == null)
            {
                PropertyString = new string[] 
            {
                "",
                Singleton<StringManager>.me.GetById(StringIndex.Name109), 
                Singleton<StringManager>.me.GetById(StringIndex.Name110), 
                Singleton<StringManager>.me.GetById(StringIndex.Name111), 
                Singleton<StringManager>.me.GetById(StringIndex.Name197), 
                Singleton<StringManager>.me.GetById(StringIndex.Name113), 
                Singleton<StringManager>.me.GetById(StringIndex.Name114), 
                Singleton<StringManager>.me.GetById(StringIndex.Name223), 
                Singleton<StringManager>.me.GetById(StringIndex.Name116), 
                Singleton<StringManager>.me.GetById(StringIndex.Name117), 
                Singleton<StringManager>.me.GetById(StringIndex.Name118),
                Singleton<StringManager>.me.GetById(StringIndex.Name119),
                Singleton<StringManager>.me.GetById(StringIndex.Name120), 
                Singleton<StringManager>.me.GetById(StringIndex.Name199)
            };
            }
            return PropertyString[id];
        }
        /// <summary>
        /// Flat suit bonuses indexed by property id minus one. Rebuilt by each SetEquipProperty
        /// call and updated through UpdateSuitPro.
        /// </summary>
        public float[] EquipArrValue = new float[14];
        /// <summary>
        /// Percentage suit bonuses as fractions, indexed the same way and cleared together with
        /// EquipArrValue.
        /// </summary>
        public float[] EquipArrBaiFenBi = new float[14];
    }
}
