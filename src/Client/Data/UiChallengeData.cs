/*
 * Holds breakthrough and training state for one card and answers the card screen's questions about
 * it. SetCardData must run first: it stores the card, loads the breakthrough row with the same id
 * and fills the label and base-value arrays, and the condition checks and SetAllValues then read
 * those fields. Step activity comes from the player's stored copy of the card as a bitmask, and
 * active steps' bonuses are summed into tempAllValues. InitMasterGrowthData fills a master growth
 * record through getMasterGrowthLevel and getFp. getMasterGrowthLevel also keeps cardid,
 * masterGrowthLv and nextProgress between calls.
 */
using Net.Data;


namespace Client.Data
{
    /// <summary>
    /// Breakthrough and training data for the card being shown: condition checks, per-step bonus
    /// totals and training master progress.
    /// </summary>
    public class UiChallengeData
    {
        #region 属性

        /// <summary>
        /// Set by SetCardData from the breakthrough table row whose id equals the card id;
        /// SetPropertyString and SetAllValues both read it.
        /// </summary>
        public CardBreakData breakData;
        public Card cardData;
        /// <summary>
        /// After SetPropertyString these two fields hold only the codes from the last loop pass,
        /// index 3.
        /// </summary>
        public int selectIndex;
        public int trainPropertyIndex;
        public bool isFromChanlenge;
		public bool isXianshi;
		/// <summary>
		/// Each of these arrays has four slots, one for each of the four properties
		/// SetPropertyString walks.
		/// </summary>
		public string[] propertyStr = new string[4]; 
        public int[] propertyValue = new int[4];
        public string[] trainProptertyStr = new string[4];

        /// <summary>
        /// A uint, so the shift in GetIsActive is done on an unsigned value and is masked against
        /// the uint BreakStep.
        /// </summary>
        private uint one = 1;
        //所有百分比加成
        public int[] tempAllValues = new int[4];
        //培养所有加成
        float[] coefficient = new float[] { 0.036f, 0.15f, 0.086f, 0.086f };//战力公式
        //培养大师等级
        int masterGrowthLv = 10000;
        /// <summary>
        /// Written by getMasterGrowthLevel as the need value for the current level after clamping;
        /// InitMasterGrowthData copies it into each item.
        /// </summary>
        public int nextProgress;
        /// <summary>
        /// Last card id seen by getMasterGrowthLevel; 0 means none has been seen yet.
        /// </summary>
        int cardid;
        #endregion

        #region 数据

        /// <summary>
        /// Call this before any method that reads cardData or breakData.
        /// </summary>
        public void SetCardData(Card cardData)
        {
            this.cardData = cardData;
            breakData = Table<CardBreakData>.me.GetById(cardData.data.Id);
            SetPropertyString(breakData);
        }

        /// <summary>
        /// Looks up the foster requirement row by its Level column rather than by id.
        /// </summary>
        public CardFosterRequireData GetRequireData(int level)
        {
            return Table<CardFosterRequireData>.me.GetByStrId(level, "Level");
        }

        /// <summary>
        /// Gives the same result as IsMatchStar() &amp;&amp; IsMatchQuality().
        /// </summary>
        public  bool IsMatchCondition()
        {
            bool isMatch = false;
            // Breakthrough needs star 5 or more and quality 4 or more.
            if (cardData.card.Star >= 5 && cardData.card.Quality >= 4)
            {
                isMatch = true; 
            }
            else
            {
                
                isMatch = false;
            }
            return isMatch;
        }

        /// <summary>
        /// Steps 1 to 8 each test one fixed threshold, and any other index gives false; a card at
        /// level 36 passes step 1 but fails step 3.
        /// </summary>
        public bool IsMatchCondition(int index)
        {
            bool isMatch = false;
            switch (index)
            {
                case 1:
                    isMatch = cardData.card.Level >= 35;
                    break;
                case 2:
                    isMatch = cardData.card.Quality >= 4;
                    break;
                case 3:
                    isMatch = cardData.card.Level >= 37;
                    break;
                case 4:
                    isMatch = cardData.card.Quality >= 5;
                    break;
                case 5:
                    isMatch = cardData.card.Star >= 3;
                    break;
                case 6:
                    isMatch = cardData.card.Quality >= 6;
                    break;
                case 7:
                    isMatch = cardData.card.Level >= 45;
                    break;
                case 8:
                    isMatch = cardData.card.Star >= 4;
                    break;
                default:
                    break;
            }
            return isMatch;
        }

        /// <summary>
        /// Same thresholds as IsMatchCondition(index), plus a minimum currentPorp: 5 for steps 1
        /// and 2, 10 for steps 3 and 4, 15 for steps 5 and 6, and 20 for steps 7 and 8.
        /// </summary>
        public bool IsMatchOr(int index, int currentPorp)
        {
            bool isMatch = false;
            switch (index)
            {
                case 1:
                    isMatch = cardData.card.Level >= 35&&currentPorp>=5;
                    break;
                case 2:
                    isMatch = cardData.card.Quality >= 4 && currentPorp >= 5;
                    break;
                case 3:
                    isMatch = cardData.card.Level >= 37 && currentPorp >= 10;
                    break;
                case 4:
                    isMatch = cardData.card.Quality >= 5 && currentPorp >= 10;
                    break;
                case 5:
                    isMatch = cardData.card.Star >= 3 && currentPorp >= 15;
                    break;
                case 6:
                    isMatch = cardData.card.Quality >= 6 && currentPorp >= 15;
                    break;
                case 7:
                    isMatch = cardData.card.Level >= 45 && currentPorp >=20;
                    break;
                case 8:
                    isMatch = cardData.card.Star >= 4 && currentPorp >= 20;
                    break;
                     default:
                    break;
            }
            return isMatch;
        }

        /// <summary>
        /// The bit is read from the player's stored card with the same id, not from _cardData's own
        /// Foster. C# uses only the low five bits of a uint shift count, so days must stay below
        /// 32.
        /// </summary>
        public uint GetIsActive(int days, Card _cardData)
        {
            
            // With no Foster record, every step counts as inactive.
            if (UserData.me.player.Cards[_cardData.card.Id].Foster != null)
            {
                
      
                // BreakStep is a bitmask with bit n meaning step n is active; for days = 3 the
                // mask is 8. The result is nonzero rather than a bool.
                uint day = one << days;
                return day & UserData.me.player.Cards[_cardData.card.Id].Foster.BreakStep;
            }
            else
            {
                return 0;
            }
                
            
            
        }

        /// <summary>
        /// Only the star half of IsMatchCondition().
        /// </summary>
        public bool IsMatchStar()
        {
            bool isMatch = false;
            if (cardData.card.Star >= 5)
            {
                isMatch = true; 
            }
            else
            {

                isMatch = false;
            }
            return isMatch;
        }

        /// <summary>
        /// Only the quality half of IsMatchCondition().
        /// </summary>
        public bool IsMatchQuality()
        {
            bool isMatch = false;
            if (cardData.card.Quality >=4)
            {
                isMatch = true;
            }
            else
            {

                isMatch = false;
            }
            return isMatch;
        }
        //突破
        void SetPropertyString(CardBreakData breakDataNow)
        {
            // BreakValues[0..3] are the base values; step n's four bonuses sit at 4n to 4n+3.
            for (int i = 0; i < 4; i++)
            {
                // BreakProperties and FosterProperties hold property codes, which GetString turns
                // into labels.
                selectIndex = breakDataNow.BreakProperties[i];
                propertyStr[i] = GetString(selectIndex);
                // Reads the breakData field instead of the parameter; SetCardData passes that same
                // object.
                trainPropertyIndex = breakData.FosterProperties[i];
                trainProptertyStr[i] = GetString(trainPropertyIndex);
                propertyValue[i] = breakDataNow.BreakValues[i];
            }
        }


        /// <summary>
        /// Maps a foster rule row's Property code to its label through GetString.
        /// </summary>
        string GetProtptyDes(int index)
        {
            CardFosterRuleData ruleData = Table<CardFosterRuleData>.me.GetById(index);
           return GetString(ruleData.Property);
        }

        /// <summary>
        /// Property codes 1 to 13 map to localized labels, and any other code gives an empty label.
        /// </summary>
        string GetString(int index)
        {
            string tempStr;
            switch (index)
            {
                case 1:
                    tempStr = Singleton<StringManager>.me.GetById(StringIndex.Name109);
                    break;
                case 2:
                    tempStr = Singleton<StringManager>.me.GetById(StringIndex.Name110);
                    break;
                case 3:
                    tempStr = Singleton<StringManager>.me.GetById(StringIndex.Name111);
                    break;
                case 4:
                    tempStr = Singleton<StringManager>.me.GetById(StringIndex.Name197);
                    break;
                case 5:
                    tempStr = Singleton<StringManager>.me.GetById(StringIndex.Name113);
                    break;
                case 6:
                    tempStr = Singleton<StringManager>.me.GetById(StringIndex.Name114);
                    break;
                case 7:
                    tempStr = Singleton<StringManager>.me.GetById(StringIndex.Name115);
                    break;
                case 8:
                    tempStr = Singleton<StringManager>.me.GetById(StringIndex.Name116);
                    break;
                case 9:
                    tempStr = Singleton<StringManager>.me.GetById(StringIndex.Name117);
                    break;
                case 10:
                    tempStr = Singleton<StringManager>.me.GetById(StringIndex.Name118);
                    break;
                case 11:
                    tempStr = Singleton<StringManager>.me.GetById(StringIndex.Name119);
                    break;
                case 12:
                    tempStr = Singleton<StringManager>.me.GetById(StringIndex.Name120);
                    break;
                case 13:
                    tempStr = Singleton<StringManager>.me.GetById(StringIndex.Name198);
                    break;
                default:
                    tempStr = string.Empty;
                    break;
            }
            return tempStr;
        }

		#endregion
 
    /// <summary>
    /// With only steps 2 and 5 active, tempAllValues[j] grows by BreakValues[8+j] +
    /// BreakValues[20+j]. BreakValues needs 36 entries if step 8 is active.
    /// </summary>
    public void SetAllValues()
        {
            // This adds to the existing totals; call ResetTempAllVlaues first or repeated calls
            // count twice. Step 1 reads BreakValues[4..7].
            for (int i = 0; i < 8; i++)
            {
                // Step i+1 maps to bit i+1 of BreakStep, so bit 0 is never tested here.
                if (GetIsActive(i + 1, cardData) != 0)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        tempAllValues[j] += breakData.BreakValues[(i+1) * 4 + j];
                    }
                }
            }
        }

        /// <summary>
        /// Clears the four totals before SetAllValues sums them again.
        /// </summary>
        public void ResetTempAllVlaues()
        {
            for(int i = 0; i < 4; i++)
            {
                tempAllValues[i] = 0;
            }

        }

        /// <summary>
        /// 培养master
        /// </summary>
        /// <param name="_card"></param>
        public void InitMasterGrowthData(Card _card, MasterGrowthData.SingleMasterGrowthData _masterData)
        {
            // _masterData is filled in place. An existing itemDatas array keeps its length, and a
            // new one gets a single entry.
            _masterData.cardid = _card.data.Id;
            // Master row id is card id times 10 plus 1; for example card 205 uses row 2051.
            int _masterid = _card.data.Id * 10 + 1;
            // If no row exists, masterData is null and getMasterGrowthLevel returns 0 without
            // touching nextProgress, so the items show the value from an earlier call.
            _masterData.masterData = Table<CardMasterGrowthData>.me.GetById(_masterid);
            if (_masterData.itemDatas == null)
            {
                _masterData.itemDatas = new ItemShowData[1];
            }
            // This must run before nextProgress is read below, because getMasterGrowthLevel sets
            // it.
            _masterData.level = getMasterGrowthLevel(_card);
            for (int i = 0; i < _masterData.itemDatas.Length; i++)
            {
                if (_masterData.itemDatas[i] == null)
                {
                    _masterData.itemDatas[i] = new ItemShowData();
                }
                // Every item gets the same fixed icon, name and progress values.
                _masterData.itemDatas[i].sprIconName = "PeiYang";
                _masterData.itemDatas[i].quality = 0;
                _masterData.itemDatas[i].Name = Singleton<StringManager>.me.GetById(StringIndex.Name1317);
                _masterData.itemDatas[i].stars = 0;
                _masterData.itemDatas[i].level = 0;
                // Progress is the weighted training score of this card.
                _masterData.itemDatas[i].nowProgress = getFp(_card);
                _masterData.itemDatas[i].nextProgress = nextProgress;
            }
        }

        //设置玩家大师等级
        public int getMasterGrowthLevel(Card _card)
        {
            int _masterid = _card.data.Id * 10 + 1;
            // Returns before Foster is read, so a card without a master row gives level 0.
            CardMasterGrowthData growthData = Table<CardMasterGrowthData>.me.GetById(_masterid);
            if (growthData == null) return 0;
            // Foster must not be null past this point.
            int currLv = _card.card.Foster.FosterSuitLevel;

            // Levels past the table end are clamped to its last entry; with 5 entries, levels 5
            // and above use NeedValue[4].
            int lv = currLv >= growthData.NeedValue.Length ? growthData.NeedValue.Length - 1 : currLv;
            // With five NeedValue entries and FosterSuitLevel 2, nextProgress is NeedValue[2].
            nextProgress = growthData.NeedValue[lv];
            // Only a level change on the same card goes through the setter and can show the
            // level-up panel; switching cards sets the level silently.
            if (cardid != 0 && cardid == _card.data.Id)
            {
                MasterGrowthLv = currLv;
            }
            else
            {
                masterGrowthLv = currLv;
            }
            // Stored after the comparison, so the next call can tell whether it is the same card.
            cardid = _card.data.Id;
            return currLv;
        }


        //养成等级
        public int MasterGrowthLv
        {
            // Wraps masterGrowthLv; only getMasterGrowthLevel writes it through the setter.
            get
            {
                return masterGrowthLv;
            }
            set
            {
                // Setting an equal value does nothing, and a lower value is stored with no panel
                // or sound.
                if (masterGrowthLv != value)
                {
                    // The level-up panel and sound run only on an increase, and they receive the
                    // old level because the field is updated afterwards.
                    if (value > masterGrowthLv)
                    {
                        // The level-up panel is switched on before it is fetched and filled with
                        // the card shown on the advanced card screen.
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.UIUpSuccess,null,true);
                        UI.PanelManage.me.GetPanel<UI.UIUpSuccessPanel>(UI.PanelID.UIUpSuccess).
                                         SetShow(UI.UpType.Master,
                                            DataMgr.DataManager.getUiCardAdvancedData().m_showCard,
                                            Singleton<StringManager>.me.GetById(StringIndex.Name1340), 
                                            masterGrowthLv, MasterGrowthType.CardCultivate);
                        SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0009");
                    }
                }
                // Updated only after SetShow has read the old level.
                masterGrowthLv = value;
            }
        }

        //养成进度
        public int getFp(Card _card)
        {
            // With Value {100, 20, 10, 0} the sum is 3.6 + 3.0 + 0.86 + 0 = 7.46, which is
            // truncated to 7, giving 161.
            float totalValue = 0;
            //获取培养属性加成  2 亲密度 3 经程 4 品质 5 羁绊
            int[] baseValues = _card.card.Foster.Value;
            // A null Value array gives a progress of 0.
            if (baseValues != null)
            {
                for (int i = 0; i < baseValues.Length; i++)
                {
                    // Value must not be longer than coefficient, which has 4 entries.
                    totalValue += baseValues[i] * coefficient[i];
                }
            }
            // The weighted sum is truncated before it is multiplied; for example 12.9 becomes 12
            // and then 276.
            return (int)(totalValue) * 23;
        }
    }

}
