/*
 * One skill slot in the card training view. The constructor binds widgets, stores the unlock
 * quality, slot position, index and two callbacks, and wires the upgrade button and background
 * press. UpdateUi reads the skill at mPos from the current card in UiCardData, treating positions
 * below 3 with data as active skills and the rest as passive skills through passData. It shows the
 * level, the coin cost or MAX, and a lock hint, and greys the plus icon when upgrading is blocked.
 * Clicking upgrade forwards the stored values to OnSelectDelegate.
 */
using Client;
using Client.Data;
using UnityEngine;
namespace UI
{
    /// <summary>
    /// 卡牌培养界面下的  技能item
    /// </summary>
     class SkillItem
    {
        /// <summary>
        /// IsPassiveSkill is 0 for active skills and 1 for passive ones; SkillType is the slot's
        /// position among its kind.
        /// </summary>
        public delegate void SelectDelegate(SkillItem self, int skillId, int mNeedCoin, int SkillType, int IsPassiveSkill, int index);
        public delegate void PressDelegate(bool b,SkillItem self, int skillId,int index);
        public SelectDelegate OnSelectDelegate;
        public PressDelegate OnPressDelegate;
        /// <summary>
        /// 技能 图标
        /// </summary>
        public UISprite spIcon;

        public UILabel lbName;
        /// <summary>
        /// 技能等级
        /// </summary>
        public UILabel lbLevel;

        public UILabel m_lbQuality;

        private UILabel m_goldLabel;

        private UISprite m_PlusSp;
        /// <summary>
        /// 升级按钮
        /// </summary>
        public GameObject m_upgradBtn;
        /// <summary>
        /// 产出经验的二级界面 包括消耗金币和技能点
        /// </summary>
        private GameObject m_gold;

        public Skill skill;

        public bool mIsEnabled;

        public GameObject m_root;
        public int m_level = 1;//技能当前等级
        /// <summary>
        /// Cap for active skills; passive caps are derived from it per index.
        /// </summary>
        private int maxLevel = 80;//技能最大等级
        /// <summary>
        /// 需要消耗的金币
        /// </summary>
        private int mNeedCoin;

        private string mDesc;

        private int mSkillId;
        private int mIndex = 0;
        public int mPos = 0;
        public int mQuality = 0;


        public int SkillType;
        public int IsPassiveSkill;

        /// <summary>
        /// Loaded from the table on the first GetNeedCoin call and shared by every SkillItem
        /// afterwards.
        /// </summary>
        private static SkillUpCoinData[] AllSkillUp;

        private bool Desstar=false;

        /// <summary>
        /// quality is the card quality needed to unlock the slot, pos indexes the card's skills
        /// array, and index is passed back through both callbacks.
        /// </summary>
        public SkillItem(GameObject go, int quality, int pos, SkillItem.SelectDelegate selectDelegate, int index, SkillItem.PressDelegate pressDelegate)
        {
            m_root = go;
            mIndex = index;
            mPos = pos;
            mQuality = quality;
            OnSelectDelegate = selectDelegate;
            OnPressDelegate = pressDelegate;

            m_upgradBtn = PanelTools.Find(go, "ShengJiButton");
            UIEventListener.Get(m_upgradBtn).onClick = OnButtonUpgradClick;

            UIEventListener.Get(PanelTools.Find(go, "Bg")).onPress = OnButtonPressTips;
            spIcon = PanelTools.Find<UISprite>(go, "Sprite/Icon");
            lbLevel = PanelTools.Find<UILabel>(go, "Sprite/SkillLv");
            lbName = PanelTools.Find<UILabel>(go, "Sprite/SkName");
            m_lbQuality= PanelTools.Find<UILabel>(go, "JieSuo");
            m_goldLabel = PanelTools.Find<UILabel>(go, "Gold/Label");

            m_PlusSp = PanelTools.Find<UISprite>(go, "ShengJiButton/Background");
            m_gold = PanelTools.Find(go, "Gold");
        }
        /// <summary>
        /// The press callback is called without a null check, so the constructor must receive one.
        /// </summary>
        private void OnButtonPressTips(GameObject go, bool b)
        {
            OnPressDelegate(b,this, mSkillId, mIndex);
        }

        void OnButtonUpgradClick(GameObject go)
        {
                DefInit();
        }

        /// <summary>
        /// Public so callers can trigger the selection without a click. It forwards mSkillId,
        /// SkillType and IsPassiveSkill as set by the last UpdateUi, so UpdateUi must run first.
        /// </summary>
        public void DefInit()
        {
            OnSelectDelegate(this, mSkillId, mNeedCoin, SkillType, IsPassiveSkill, mIndex);
        }

        /// <summary>
        /// Returns the cost from the first row that matches both level and type; a level or type
        /// not in the table costs 0.
        /// </summary>
        private int GetNeedCoin(int skillLv, int skillType)
        {
            if (AllSkillUp == null)
            {

                AllSkillUp = Singleton<Table<SkillUpCoinData>>.me.datas;
            }
            for (int i = 0; i < AllSkillUp.Length; i++)
            {
                if (AllSkillUp[i].SkillLvl == skillLv && AllSkillUp[i].SkillType == skillType)
                {
                    return AllSkillUp[i].NeedCoin;
                }
            }

            return 0;
        }
        //重新设置界面
        public void UpdateUi()
        {
            // Each call first resets to the empty, locked look, so a null skill leaves the slot
            // with no button, cost or hint.
            lbLevel.text = "";
            mIsEnabled = false;
            m_upgradBtn.SetActive(false);
            m_gold.SetActive(false);
            m_gold.GetComponent<UISprite>().enabled = true;
            m_lbQuality.gameObject.SetActive(false);
            skill = Singleton<UiCardData>.me.card.skills[mPos];
            if (skill != null)
            {
                // Positions 0–2 with data are active skills whose SkillType equals the position.
                // Otherwise passData is used with SkillType mPos − 3, so position 3 is passive
                // type 0.
                if ((skill.data!=null)&&mPos<3)
                {
                    mSkillId = skill.data.Id;
                    IsPassiveSkill = 0;
                    SkillType = mPos;
                    lbName.text = skill.data.SkillName;
                    spIcon.spriteName = skill.data.Icon;
                    // The slot unlocks once the card's quality reaches mQuality.
                    if (Singleton<UiCardData>.me.card.card.Quality >=mQuality)                    
                    { 
                        ParameterDef.SetSkillAtlasFromIcon(spIcon, skill.data.Icon, false);
                        mIsEnabled = true;
                        m_upgradBtn.SetActive(true);
                        lbLevel.text = skill.data.Level.ToString();
                        m_level = skill.data.Level;
                        m_gold.SetActive(true);
                        // At the cap, the coin icon sprite is disabled while its label stays and
                        // shows MAX in red.
                        if (m_level >= maxLevel)
                        {
                            m_gold.GetComponent<UISprite>().enabled = false;
                            m_goldLabel.text = "MAX";
                            m_goldLabel.color = new Color(0.81f, 0.22f, 0.16f);
                        }
                        else
                        {
                            m_goldLabel.text = GetNeedCoin(skill.data.Level, skill.data.Type).ToString();
                            // The cost is red when it exceeds the player's coins and orange
                            // otherwise.
                            m_goldLabel.color = GetNeedCoin(skill.data.Level, skill.data.Type) > Singleton<UserData>.me.player.Coin ? new Color(0.81f, 0.22f, 0.16f) : new Color(240/255f, 100/255f, 0 / 255f);
                        }
                        // The plus icon turns grey if the system is locked, the skill level equals
                        // the card level or the per-slot cap, or there are no skill points. Position
                        // 0 has no per-slot cap entry, so only the other checks apply to it.
                        if (!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.CardSkill, false) || skill.data.Level == Singleton<UiCardData>.me.card.card.Level  || (mPos > 0 && skill.data.Level == Singleton<UiCardData>.me.SkillMaxLevel[mPos - 1]) || Singleton<UserData>.me.player.SkillPoint.Value == 0)
                        {
                            m_PlusSp.atlas = Game.Ins.m_atlasALlPrefab.atlasIconGrey;
                        }
                        else
                        {
                            m_PlusSp.atlas = Game.Ins.m_atlasALlPrefab.atlasIcon;
                        }
                    }                    
                    else
                    {
                        // A locked slot shows a greyed icon and an unlock hint, and m_level stays
                        // at 1.
                        ParameterDef.SetSkillAtlasFromIcon(spIcon, skill.data.Icon, true);
                        m_level = 1;
                        m_lbQuality.text = Singleton<StringManager>.me.GetById(StringIndex.Name221);
                        m_lbQuality.gameObject.SetActive(true);
                    }
                    mDesc = skill.data.GetNewDesc();
                }
                else if (skill.passData != null)
                {
                    mSkillId = skill.passData.Id;
                    IsPassiveSkill = 1;
                    SkillType = mPos - 3;

                    lbName.text = skill.passData.SkillName;
                    spIcon.spriteName = skill.passData.Icon;
                    if (Singleton<UiCardData>.me.card.card.Quality >= mQuality)
                    {
                        ParameterDef.SetSkillAtlasFromIcon(spIcon, skill.passData.Icon, false);
                        mIsEnabled = true;
                        m_upgradBtn.SetActive(true);
                        lbLevel.text = skill.passData.Level.ToString();
                        m_level =skill.passData.Level;

                        // The passive cap drops 20 per index step: index 1 gives 80, 2 gives 60,
                        // and 3 gives 40.
                        if (m_level >=maxLevel-(mIndex-1)*20)
                        {
                            m_gold.GetComponent<UISprite>().enabled = false;
                            m_goldLabel.text = "MAX";
                            m_goldLabel.color = new Color(0.81f, 0.22f, 0.16f);
                        }
                        else
                        {
                            m_goldLabel.text = GetNeedCoin(skill.passData.Level, skill.passData.Type).ToString();
                            m_goldLabel.color = (GetNeedCoin(skill.passData.Level, skill.passData.Type)> Singleton<UserData>.me.player.Coin) ? new Color(0.81f, 0.22f, 0.16f) : new Color(240 / 255f, 100 / 255f, 0 / 255f);
                        }
                        // The card-level check adds 20 per position above 2. For example, position
                        // 3 at level 30 compares 50 with the card level, so the icon greys when
                        // the card level is 50 or below. The per-slot cap is SkillMaxLevel[mPos −
                        // 1].
                        if (!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.CardSkill, false) || (skill.passData.Level + 20 * (mPos - 2)) >= Singleton<UiCardData>.me.card.card.Level ||skill.passData.Level== Singleton<UiCardData>.me.SkillMaxLevel[mPos - 1] || Singleton<UserData>.me.player.SkillPoint.Value == 0)
                        {
                            m_PlusSp.atlas = Game.Ins.m_atlasALlPrefab.atlasIconGrey;
                        }
                        else
                        {
                            m_PlusSp.atlas = Game.Ins.m_atlasALlPrefab.atlasIcon;
                        }
                        m_gold.SetActive(true);
                    }
                    else
                    {
                        ParameterDef.SetSkillAtlasFromIcon(spIcon, skill.passData.Icon, true);
                        m_level = 1;
                        // An unlock quality of 4 has its own hint string; other thresholds share
                        // another.
                        if (mQuality == 4)
                        {
                            m_lbQuality.text = Singleton<StringManager>.me.GetById(StringIndex.Name220);
                        }
                        else
                        {
                            m_lbQuality.text = Singleton<StringManager>.me.GetById(StringIndex.Name222);
                        }
                        m_lbQuality.gameObject.SetActive(true);

                    }
                    mDesc = skill.passData.GetNewDesc();
                }
            }
        }
    }
}
