/*
 * Holds the client state for the god screen: the selected god card, its talent slots split into a
 * left and a right list, the active tab, and a cached list of god rows from the card table.
 * Level-up, training, star-up and talent-up requests go out through HttpMgr, and each stores one
 * callback in a field. Each reply handler refreshes the god panel, and some also reload mCardData,
 * before calling the stored callback and then UpdateGodRedPoint. Init must run before the
 * list-using methods, and setGodList must run before ResData. The red-point checks read cards,
 * tables and the bag on every call; the only value they keep is bagNum.
 */
using System;
using System.Collections.Generic;
using DataMgr;
using Net.Data;
using Net;
using Client.Data;
using UI;


namespace Client.Data
{
    /// <summary>
    /// One talent slot as the skill panel shows it. Level 0 means the slot is still locked by star,
    /// index is the slot's position in the talent tree, and skillType is 0 for the left list and 1
    /// for the right.
    /// </summary>
    public class GodSkillItemData
    {
        public int OpenStar;
        public int level;
        public TalentUpData skillData;
        public int index;
        public int skillType;
        public GodSkillItemData(TalentUpData data, int level, int openStar, int index, int type)
        {
            OpenStar = openStar;
            this.level = level;
            this.skillData = data;
            this.index = index;
            skillType = type;
        }
        /// <summary>
        /// Moves the slot to the next level by loading the table row for talentid; when the table
        /// returns null, the level increment is undone.
        /// </summary>
        public void UpdateData(int talentid)
        {
            level++;
            skillData = Table<TalentUpData>.me.GetById(talentid);
            if(skillData==null)
            {
                level--;
            }
        }
    }

    public class GodData
    {
        /// <summary>
        /// The card currently shown; it is null when showGodId names a god the player does not own,
        /// because SetMCardData stores whatever GetSingleGodCard returns.
        /// </summary>
        public Card mCardData;
        public int mIndex;
        public TalentUpData mNextTalentupData;
        public TalentUp _talentup;
        /// <summary>
        /// Id of the god being shown; SetMCardData sets it, and IsHaveGod() reloads the card from
        /// it.
        /// </summary>
        public int showGodId = 100001;
        /// <summary>
        /// Card-table rows whose Type is 2, filled once by setGodList.
        /// </summary>
        public List<CardTableData> m_cardGods;
        /// <summary>
        /// Duration read by GetUpNeedTime, which splits it by 1440 and by 60.
        /// </summary>
        public int timeTatal;
        
        /// <summary>
        /// Only one pending callback is kept per request kind, so a second send before the reply
        /// replaces the first.
        /// </summary>
        Action m_uplevelCallback;
        public List<GodSkillItemData> m_GodSkillDatasLeft;//技能左侧显示的数据
        public List<GodSkillItemData> m_GodSkillDatasRight;//技能右侧显示的数据
        public GodTag showTag;
        public PracticeType m_practiceState;
        /// <summary>
        /// Emptied by CheckRedPoint; nothing here adds to it.
        /// </summary>
        public List<int> pRedGodId = new List<int>();
        /// <summary>
        /// Set by UpdateSkillData to the Item of the last talent slot it reads.
        /// </summary>
        public int soulId;
        /// <summary>
        /// Invoked after the level, star and talent replies, once the card and panel have been
        /// refreshed.
        /// </summary>
        public Action UpdateGodRedPoint;
        public bool UpskillIsOpen;

		Action xiulianbeigin;
		Action m_upstarCallback;
        UiGodSkillItem upSkillItem;
        /// <summary>
        /// Written by CheckCanUpSkillPoint and read afterwards by CheckSkillRedPoint, so those two
        /// must run in that order.
        /// </summary>
        int bagNum;

        


        /// <summary>
        /// Creates the three lists; UpdateSkillData, setGodList and ResData use them without null
        /// checks.
        /// </summary>
        public void Init()
        {
            m_cardGods = new List<CardTableData>();
            m_GodSkillDatasLeft = new List<GodSkillItemData>();
            m_GodSkillDatasRight = new List<GodSkillItemData>();
            
        }

        //切换标签
        public bool SetTag(GodTag tag)
        {
            // Returns true when the tab is already the requested one, so callers can skip a
            // redraw; false means the tab has just changed.
            if (showTag == tag)
            {
                return true;
            }
            showTag = tag;
            return false;
        }


        //获取神兽练习需要的时间
        public string GetUpNeedTime()
        {
            // For timeTatal 1500 this gives day 1, hour 1 and min 0, which are then formatted with
            // string Name978.
            int day = timeTatal / 1440;
            int hour = (timeTatal % 1440) / 60;
            int min = (timeTatal % 1440) % 60;

            return string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name978), day, hour, min);
        }

        //检测神魂是否开启
        public void CheckOpen()
        {
            UpskillIsOpen = Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GodSrtengthOpen,false);
        }

        //目前更新的是战斗更新
        public void UpdateSkillData()
        {

            // mCardData must be set beforehand: the card is reloaded by its data id, and the
            // talent tree is read with that same id.
            CheckOpen();
            SetMCardData(mCardData.data.Id);
            TalentTreeData ttableData = Table<TalentTreeData>.me.GetById(mCardData.data.Id);
            m_GodSkillDatasLeft.Clear();
            m_GodSkillDatasRight.Clear();
            
            int index = 0;

            soulId = 0;
            for (int i = 0; i < ttableData.TIdArr.Length; i++)
            {
                // A zero in the card's talent array means the slot has no learned talent yet, so
                // the tree's base id for that slot is shown instead.
                int id = mCardData.card.Talent[i] == 0 ? ttableData.TIdArr[i] : mCardData.card.Talent[i];
                int singleSkillLevel = 0;
                TalentUpData skillData = Table<TalentUpData>.me.GetById(id);
                soulId = 0;
                soulId = skillData.Item;
                // Slots whose star requirement is above the card's star keep level 0.
                if (ttableData.TLimitStar[i] <= mCardData.card.Star)
                {
                    if (mCardData.card.Talent[i] == 0)
                    {
                        singleSkillLevel = 1;
                    }
                    else
                    {
                        // Talent ids for a slot are treated as consecutive per level: base 100101
                        // with a stored 100104 gives level 4.
                        singleSkillLevel = mCardData.card.Talent[i] - ttableData.TIdArr[i] + 1;
                    }
                }

                // Target 0 goes to the left list and anything else to the right; index keeps
                // counting across both lists, so each item keeps its tree slot number.
                if (skillData.Target == 0)
                {
                    m_GodSkillDatasLeft.Add(new GodSkillItemData(skillData, singleSkillLevel, ttableData.TLimitStar[i], index,0));
                }
                else
                {
                    m_GodSkillDatasRight.Add(new GodSkillItemData(skillData, singleSkillLevel, ttableData.TLimitStar[i], index,1));
                }

                index++;
            }
        }


        public void setGodList()
        {
            // The list is filled only once: a non-empty list returns at once, so the Clear below
            // only ever runs on an empty list.
            if (m_cardGods.Count != 0)
            {
                return;
            }
            m_cardGods.Clear();
            for (int i = 0; i < Table<CardTableData>.me.datas.Length; i++)
            {
                if (Table<CardTableData>.me.datas[i].Type == 2)
                {
                    m_cardGods.Add(Table<CardTableData>.me.datas[i]);
                }
            }
        }

        //------------------神兽升级----------------------//
        public void SendUplevel(Action callBack)
        {
            m_uplevelCallback = callBack;
            // Posts the current card's server id; OnUplevelHandler handles the reply.
            HttpMgr.me.SendMsg("card/uplevel",
                OnUplevelHandler, false,
                UrlParam.GenParams("id", mCardData.card.Id)
                );
        }


		//---------------------------开始练习神兽------------------------------//
		public void SendXiuLianBegin(Action callBack)
		{
			xiulianbeigin = callBack;
			// Sends the current card as the one to start and the player's current training id as
			// the one to stop.
			HttpMgr.me.SendMsg("card/training",
				OnXiuLianBeginHandler, false,
				UrlParam.GenParams("startid", mCardData.card.Id),
				UrlParam.GenParams("stopid",Singleton<UserData>.me.player.AnimalTraining)
				);
		}

		//--------------------------神兽练习开始回调处理------------------------//
		void OnXiuLianBeginHandler(List<MsgData> jsonList)
		{
			// Calls the stored callback before refreshing the training view on the god panel; the
			// reply messages are not read.
			if (xiulianbeigin!=null)
			{
				xiulianbeigin();
			}
            PanelManage.me.GetPanel<UiNewGodPanel>(PanelID.GodPanel).UpdateXiuLian();

		}



		//---------------------神兽升星--------------------------------

		public void SendUpStar(Action callBack)
		{
			m_upstarCallback = callBack;
			HttpMgr.me.SendMsg("card/upanimalstar",
				OnUpStarHandler, false,
				UrlParam.GenParams("id", mCardData.card.Id)
			);
		}


		//------------------升星回调
		void OnUpStarHandler(List<MsgData> allData)
		{
            // Opens the success panel and plays the sound first, then reloads the card, so the
            // property refresh and both callbacks see the new star.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIUpSuccess, null, true);
            PanelManage.me.GetPanel<UIUpSuccessPanel>(PanelID.UIUpSuccess).SetShow(UpType.god, mCardData, null, 0, MasterGrowthType.EquipUpStar, 0, null);
			AudioManager.me.Play("Audios/ui/U_0009");

            SetMCardData(mCardData.card.Id);
            PanelManage.me.GetPanel<UiNewGodPanel>(PanelID.GodPanel).updateGodProperty();
			if (m_upstarCallback!=null)
			{
				m_upstarCallback();
			}

            if (UpdateGodRedPoint!=null)
            { 
                UpdateGodRedPoint();
            }
		}




        public void SetMCardData(int cardid)
        {
            // Stores the id even when the player does not own that god, in which case mCardData
            // becomes null.
            showGodId = cardid;
            mCardData = Singleton<CardList>.me.GetSingleGodCard(showGodId);
        }


        public void ResData()
        {
            // Assumes setGodList has already filled m_cardGods; selects its first god and the
            // level-up tab.
            SetMCardData(m_cardGods[0].Id);
            showTag = GodTag.UpLevel;
        }

        public bool IsHaveGod()
        {
            // Besides answering the question, this reloads mCardData for showGodId.
            SetMCardData(showGodId);
            if (mCardData == null)
            {
                return false;
            }
            return true;
        }
        public bool IsHaveGod(int cardid)
        {
            return Singleton<CardList>.me.GetSingleGodCard(cardid) == null ? false : true;
        }



        // -----------------------------神兽升级回调-------------------------
        void OnUplevelHandler(List<MsgData> allData)
        {
            for (int i = 0; i < allData.Count; i++)
            {
                // Only ACK_LEVEL_AND_EXP messages are read, and only to play the level-up effect
                // when the level actually changed.
                int id = allData[i].MsgId;
                if (id == Convert.ToInt32(MsgId.ACK_LEVEL_AND_EXP))
                {
                    CardLevelAndExp levelAndExp = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);

                    if (levelAndExp.LevelChange > 0)//升级回调
                    {
                        PanelManage.me.GetPanel<UiNewGodPanel>(PanelID.GodPanel).mUpStarLevelPanel.PlayEffect();
                    }
                }
            }

            // The card is fetched again through the GodData held by DataManager, keyed by the
            // current card id, before the panel reads it.
            DataMgr.DataManager.getGodData().mCardData =
                Singleton<CardList>.me.GetSingleGodCard(
                DataMgr.DataManager.getGodData().mCardData.card.Id);
            PanelManage.me.GetPanel<UiNewGodPanel>(PanelID.GodPanel).
                updateGodProperty();


            if (m_uplevelCallback!=null)
            {
                m_uplevelCallback();
            }
            if (UpdateGodRedPoint != null)
            {
                UpdateGodRedPoint();
            }
        }

        //------------------神兽天赋------------------------//
        public void GetCardTalentUp(UiGodSkillItem item,int _index)
        {
            // The item is kept so the reply can hand it the new value; the request carries the
            // card's data id and the slot index.
            upSkillItem = item;
            HttpMgr.me.SendMsg("card/talentup",
               OnCardTalentUpHandler, false,
               UrlParam.GenParams("id", mCardData.data.Id),
               UrlParam.GenParams("index", _index)
               );
        }

        //------------------神兽天赋回调------------------------//
        void OnCardTalentUpHandler(List<MsgData> allData)
        {
            UiNewGodPanel godPanel =PanelManage.me.GetPanel<UiNewGodPanel>(PanelID.GodPanel);

            for (int i = 0; i < allData.Count; i++)
            {
                // Only ACK_TALENT_UP is handled: its Value goes to the stored item, and then the
                // soul display refreshes. The red point and property refresh follow for any reply.
                switch (allData[i].MsgId)
                {
                    case (int)MsgId.ACK_TALENT_UP:
                        {
                            BaseNetData2 netData = MsgJson.JsonDeserializeObject<BaseNetData2>(allData[i].Data);
                            upSkillItem.BackDo(netData.Value);
                            godPanel.mGodSkillPanel.UpdateGodSoul();
                            break;
                        }
                }
            }

            if (UpdateGodRedPoint != null)
            {
                UpdateGodRedPoint();
            }
              godPanel.  updateGodProperty();
        }

        //获取天赋数据
        public TalentUpData getGodTalentData(int id)
        {
            return Table<TalentUpData>.me.GetById(id);
        }

        //获得天赋的总属性加成
        public int GetTanlentValue(TalentUpData _data, int type)
        {
            // Adds Value1 when Arr1 matches type and Value2 when Arr2 matches; if both match, the
            // result is their sum, and if neither does, it is 0.
            int value = 0;
            if(_data.Arr1 == type)
            {
                value += _data.Value1;
            }

            if (_data.Arr2 == type)
            {
                value += _data.Value2;
            }

            return value;
        }

        //检测神兽技能是否能升级，计算哪位神有这个神魂
        public  bool IsHaveLevelup()
        {
            // Returns true as soon as any owned god card has any non-zero talent slot.
            for (int i = 0; i < Singleton<CardList>.me.mGodCards.Count; i++)
            {
                for (int j = 0; j < Singleton<CardList>.me.mGodCards[i].card.Talent.Length; j++)
                {
                    if(Singleton<CardList>.me.mGodCards[i].card.Talent[j]>0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        //获取天赋树数据
        public TalentTreeData getGodTalentTree(int id)
        {
            return Table<TalentTreeData>.me.GetById(id);
        }

        //获取服务器天赋数据   
        public int GetServerGodData(Card godData, int index,int limitLevel)
        {
            // Returns -1 while the card's level is below limitLevel. Otherwise it returns the
            // slot's stored value from a freshly fetched card, or 0 when that god is not in the
            // card list.
            if (godData.card.Level>= limitLevel)
            {
                Card data = Singleton<CardList>.me.GetSingleGodCard(godData.card.Id);
                if(data!=null)
                {
                    return data.card.Talent[index];
                }
                return 0;
            }
            return  -1;
        }


        public bool CheckRedPoint()
        {
            // Always returns false after clearing pRedGodId.
            pRedGodId.Clear();

            return false;
        }



        bool CheckCanUpSkillPoint(int godId)
        {
            int itemId = 5099;
            // TryGetValue leaves bagNum at 0 when the item is absent, which makes the check return
            // false.
            Singleton<UserData>.me.player.Bag.Item.TryGetValue(itemId, out bagNum);

            if (bagNum <= 0)
            {
                return false;
            }

            return true;
        }

        //技能红点
        public bool CheckSkillRedPoint(int godId)
        {
            // Checks in order that the system is unlocked, that the item is in the bag (this also
            // sets bagNum) and that the god is owned.
            if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GodSrtengthOpen, false))
            {
                if (CheckCanUpSkillPoint(godId))
                {
                    Card card = Singleton<CardList>.me.GetSingleGodCard(godId);
                    if (card == null)
                    {
                        return false;
                    }
                    TalentTreeData talentTree = Table<TalentTreeData>.me.GetById(godId);
                    int starIndex = 0;
                    // Finds the first slot whose star requirement equals the card's current star;
                    // if none matches, starIndex stays 0 and only slot 0 is tested.
                    for (int i = 0; i < talentTree.TLimitStar.Length; i++)
                    {
                        if (talentTree.TLimitStar[i] == card.card.Star)
                        {
                            starIndex = i;
                            break;
                        }
                    }

                    for (int i = 0; i <= starIndex; i++)
                    {
                        // A slot counts when its level, computed as in UpdateSkillData, is below
                        // the card level and bagNum covers the Num of the row for its current
                        // talent id. Slots with no such row are skipped.
                        if (card.card.Talent[i] - talentTree.TIdArr[i] + 1 < card.card.Level)
                        {
                            TalentUpData upData = Table<TalentUpData>.me.GetById(card.card.Talent[i]);
                            if (upData == null)
                            {
                                continue;
                            }
                            if (bagNum >= upData.Num)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        //神兽升星红点
        public bool CheckUpStarRedPoint(int godId)
        {
            Card card = Singleton<CardList>.me.GetSingleGodCard(godId);
            if(card==null)
            {
                return false;
            }
            // At star 15 and above, the star-up point never shows.
            if (card.card.Star >= 15)
            {
                return false;
            }
            // The star-up row is keyed by card id times 100 plus star, so card 100001 at star 3
            // reads row 10000103.
            AnimationUpStarData upData = Table<AnimationUpStarData>.me.GetById(card.card.Id * 100 + card.card.Star);
            if (card.card.ExpStar >= upData.NeedExp)
            {
                return true;
            }
            // For the god in training, pending exp is estimated by dividing the time since
            // UpStarTime by 60 and multiplying by 10, then adding ExpStar. An elapsed 600 adds
            // 100.
            if (Singleton<UserData>.me.player.AnimalTraining == godId)
            {
                long time = Singleton<ServerTime>.me.serverTime - card.card.UpStarTime;
                int second = (int)(time / 60);
                int exp = card.card.ExpStar + second * 10;
                if (exp >= upData.NeedExp)
                {
                    return true;
                }
            }
            return false;
        }
        //检测是否有经验道具
        public  bool IsHaveExpItem()
        {
           
            // Only checks that one of three item ids is a key in the bag, not how many there are.
            if (Singleton<UserData>.me.player.Bag.Item.ContainsKey(2101))
            {
                return true;
            }

            if (Singleton<UserData>.me.player.Bag.Item.ContainsKey(2102))
            {
                return true;
            }
            if (Singleton<UserData>.me.player.Bag.Item.ContainsKey(2103))
            {
                return true;
            }

            return false;
        }
        //神兽升级红点
        public  bool CheckUpLevelRedPoint(int godId)
        {
            // Requires an exp item, an owned card, and a card level below the player's team level.
            if(IsHaveExpItem())
            {
                Card card = Singleton<CardList>.me.GetSingleGodCard(godId);
                if (card == null)
                {
                    return false;
                }
                if (card.card.Level >= Singleton<UserData>.me.player.TeamLevel)
                {
                    return false;
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        //检测神兽红点，只做主界面的
        public bool MainSceneCheckGodRedPoint()
        {
            // Returns false while the god system is locked. Otherwise it checks three fixed god
            // ids in turn and stops at the first one with a red point.
            if (!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GodSystemOpen, false))
            {
                return false;
            }

            if (CheckRed(100001))
            {
                return true;
            }
            if (CheckRed(100003))
            {
                return true;
            }
            if (CheckRed(100002))
            {
                return true;
            }
            return false;
        }

        public bool CheckRed(int godId)
        {
            // Checks level-up, then skill, then star-up, and returns true on the first that holds.
            if (CheckUpLevelRedPoint(godId))
            {
                return true;
            }
            if (CheckSkillRedPoint(godId))
            {
                return true;
            }
            if(CheckUpStarRedPoint(godId))
            {
                return true;
            }
            return false;
        }

        bool CheckGodRed(Card godData)
        {
            bool isRead = false;
            TalentTreeData treeData = DataMgr.DataManager.getGodData().getGodTalentTree(godData.card.Id);//天赋数表
            // Reads the sixth character of the card id as a digit, so the id needs at least six
            // digits; id 100003 gives 3 and talId 130101.
            int cardLev = int.Parse((godData.card.Id.ToString()).Substring(5, 1));//第几位卡牌
            int talId = 100101 + 10000 * cardLev;
            TalentUpData talVoData1 = DataMgr.DataManager.getGodData().getGodTalentData(talId);
            int itemNum = Singleton<UiBagData>.me.GetDrugCountById(talVoData1.Item);
            for (int i = 0; i < godData.card.Talent.Length; i++)
            {
                int _value = GetServerGodData(godData, i, treeData.TLimitStar[i]);
                // A slot is skipped when GetServerGodData reports it locked by level, or when the
                // card level is not above the slot's stored value.
                if (godData.card.Level <= godData.card.Talent[i])
                {
                    _value = -1;
                }

                if (_value == -1)
                {
                    continue;
                }
                // An unlearned slot uses the first-level row 100101 + 10000 × cardLev + 100 ×
                // slot, for example 130201 for slot 1 of card 100003.
                if (_value == 0)//第一个
                {
                    int talIdNum = 100101 + 10000 * cardLev + 100 * i;
                    if (itemNum >= Table<TalentUpData>.me.GetById(talIdNum).Num)
                    {
                        isRead = true;
                    }
                }
                else
                {
                    // The last two digits of the talent id are read through a float format. For
                    // example, 130150 becomes "1301.50" and gives 50, which is treated as max
                    // level; 130103 gives 3 and checks the Num of row 130104.
                    string _talstr = (_value / 100f).ToString("0.00");
                    int _talnum = int.Parse(_talstr.Split('.')[1]);
                    if (_talnum == 50)//满级
                    {
                        continue;
                    }

                    if (itemNum >= Table<TalentUpData>.me.GetById(_value + 1).Num)
                    {
                        isRead = true;
                    }
                }
            }
            // isRead stays true once any slot qualifies, but every slot is still evaluated.
            return isRead;
        }
    }
}
