/*
 * Hero catalogue panel that shows HeroTuJianData.showCard. It displays the card's model, stars,
 * class icon, description, four skills and twelve stat labels, and its left and right buttons page
 * through the data's card list. A card with a nonzero card.card.Id uses its own star, skill ids
 * and computed final stats, and its button opens the card panel. Otherwise the panel uses table
 * values scaled by star and the button opens the gain panel. MSkillItem is the per-skill slot read
 * by the tips popup, and UICanivalFinalReward is a small panel that shows carnival progress and a
 * number.
 */
using Client;
using UnityEngine;
using System;
using System.Collections.Generic;
using Client.Data;
using Common;
using DataMgr;


namespace UI
{
    public class UiHeroTuJianPanel : PanelBase
    {
        UiCardModel mModel;

        UILabel name;
        GameObject weiHuoDe;
        UISprite zhiyeIcon;
        const PanelID id = PanelID.HeroTuJian;

        GameObject leftBtn;
        GameObject rightBtn;

        UILabel hp, attack, ddp, dmp, sudu, baoji, jianmian, mingzhong, shanbi, csHp, csPower, cshuifu;

        GameObject btn;
        UILabel btnLab;
        UILabel dingwei;
        UILabel miaoshu;

        UiSkillTips tips;

        List<GameObject> stars = new List<GameObject>();
        MSkillItem[] skillItem = new MSkillItem[4];
        UISprite[] talentSprites = new UISprite[2];
        GameObject[] plus = new GameObject[2];

        /// <summary>
        /// Star bonus added to the 0.5 base multiplier in UpdateProperty, indexed by table star 0
        /// to 5. Example: star 3 gives 0.4 + 1.65 + 0.1 = 2.15.
        /// </summary>
        static float[] starParaArr = new float[] {0f, 0.55f, 1.1f, 1.65f, 2.2f, 2.75f};

        UITexture m_tex;

        public override PanelID GetPanelID()
        {
            return PanelID.HeroTuJian;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_tex = PanelTools.Find<UITexture>(Root, "Bg/Bg1");
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Card/Bg1", "Bg1");
            mModel = PanelTools.Find<UiCardModel>(Root, "UiCardModel");
            // The five nodes StarClone0 to StarClone4 are collected once and later laid out by
            // CardStarView.
            for (int i = 0; i < 5; i++)
            {
                stars.Add(PanelTools.Find(Root, "Title/Star/StarClone" + i));
            }
            name = PanelTools.Find<UILabel>(Root, "Title/Label_Name");
            weiHuoDe = PanelTools.Find(Root, "ShangWeiHuoDe");
            zhiyeIcon = PanelTools.Find<UISprite>(Root, "Title/ZhiYe");
            leftBtn = PanelTools.Find(Root, "ButtonLeft");
            rightBtn = PanelTools.Find(Root, "ButtonRight");
            UIEventListener.Get(rightBtn).onClick = OnNextClick;
            UIEventListener.Get(leftBtn).onClick = OnPreClick;
            SetVisible(false);

            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");

            GameObject labels = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid/XinXi/ShuXing/Labels");
            hp = PanelTools.FindChild<UILabel>(labels, "hp");
            attack = PanelTools.FindChild<UILabel>(labels, "ap");
            ddp = PanelTools.FindChild<UILabel>(labels, "dpp");
            dmp = PanelTools.FindChild<UILabel>(labels, "dmp");
            mingzhong = PanelTools.FindChild<UILabel>(labels, "tp");
            shanbi = PanelTools.FindChild<UILabel>(labels, "dtp");
            baoji = PanelTools.FindChild<UILabel>(labels, "cp");
            jianmian = PanelTools.FindChild<UILabel>(labels, "dcp");
            sudu = PanelTools.FindChild<UILabel>(labels, "sp");
            csHp = PanelTools.FindChild<UILabel>(labels, "xl");
            cshuifu = PanelTools.FindChild<UILabel>(labels, "nl");
            csPower = PanelTools.FindChild<UILabel>(labels, "cs");

            btn = PanelTools.Find(Root, "HuoDeTuJing");
            btnLab = PanelTools.Find<UILabel>(Root, "HuoDeTuJing/Label");

            dingwei = PanelTools.Find<UILabel>(Root, "ScrollViewBody/ScrollView/Grid/XinXi/DingWei/Sprite/DingWeiLabel");
            miaoshu = PanelTools.Find<UILabel>(Root,
                "ScrollViewBody/ScrollView/Grid/XinXi/MiaoShu/Sprite/MiaoShuLabel");

            for ( int i = 0; i < 4; i++)
            {
                // Each skill node gets an MSkillItem added at runtime, plus a press handler that
                // shows the tip on press and hides it on release.
                skillItem[i] = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid/XinXi/JiNeng/Skill" + (i + 1)).AddComponent<MSkillItem>();
                skillItem[i].Init();
                UIEventListener.Get(skillItem[i].gameObject).onPress = OnPressTips;
            }

            // Two talent slots, each paired with its Jia child object.
            for (int i = 0; i < talentSprites.Length; i++)
            {
                talentSprites[i] = PanelTools.Find<UISprite>(Root, "ZiZhi/Num" + i);
                plus[i] = PanelTools.Find(talentSprites[i].gameObject, "Jia");
            }

        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
        }

        protected override void onHide()
        {
            base.onHide();
            // Clears IsFromHeroList on hide so that the next opening starts from false.
            DataManager.getHeroTuJianData().IsFromHeroList = false;
        }

        protected override void onShow()
        {
            base.onShow();
            // The scroll view's depth is set before UpdateUi fills its contents.
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root,"ScrollViewBody/ScrollView"));
            UpdateUi();
        }

        void OnNextClick(GameObject go)
        {
            // Redraws only when NextOrPreData actually moved, so clicks at the ends change
            // nothing.
            if (DataManager.getHeroTuJianData().NextOrPreData(true))
            {
                UpdateUi();
            }
        }

        void OnPreClick(GameObject go)
        {
            if (DataManager.getHeroTuJianData().NextOrPreData(false))
            {
                UpdateUi();
            }
        }

        void UpdateBtnShow()
        {
            // The right button hides at the last index and the left button hides at index 0.
            rightBtn.SetActive(!DataManager.getHeroTuJianData().IsMax(true));
            leftBtn.SetActive(!DataManager.getHeroTuJianData().IsMax(false));
        }

        void UpdateUi()
        {
            Card card = DataManager.getHeroTuJianData().showCard;

            // Only the first talent sprite is filled here.
            Utils.TalentShow(card, talentSprites[0]);


            mModel.UpdateUi(card.data);
            // A nonzero card.card.Id takes the card's own star and skills. An Id of 0 uses the
            // table row's star, shows the weiHuoDe marker and points the button to the gain panel.
            if (card.card.Id != 0)
            {
                UpdateStars(card.card.Star);
                weiHuoDe.SetActive(false);
                // The click handler is replaced on every update, so only one of the two handlers
                // is attached at a time.
                UIEventListener.Get(btn).onClick = OnGoCardClcik;
                btnLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name943);
                UpdateSkill(true);
            }
            else
            {
                UpdateStars(card.data.Star);
                weiHuoDe.SetActive(true);
                UIEventListener.Get(btn).onClick = OnHuoQuClick;
                btnLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name944);
                UpdateSkill(false);
            }
            name.text = card.data.CardName;
            zhiyeIcon.spriteName = "Occupation/" + card.data.CardProf;

            miaoshu.text = card.data.Desc;
            dingwei.text = card.data.Feature;
            UpdateBtnShow();
            UpdateProperty();
            // The model is moved back to a fixed position after every update.
            mModel.gameObject.transform.localPosition = new Vector3(-313f, -184.7f, 0f);
        }

        void UpdateStars(int star)
        {
            CardUtils.CardStarView(stars, star, PanelTools.Find(Root, "Title/Star"), new Vector3(0f, -18f, 0f), 1, 20);
        }

        void OnHuoQuClick(GameObject go)
        {
            UIHeroGain panel = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
            // The gain panel's fields and the gain data's source type are set before the switch so
            // that panel opens with this hero.
            panel.m_GainHeroid = DataManager.getHeroTuJianData().showCard.data.Id;
            panel.m_GainTypeNum = 0;
            DataManager.getGainData().SetType(PanelFromType.HeroTuiJian);
            panel.m_CurrenCallHeroCard = DataManager.getHeroTuJianData().showCard;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null, true);
        }

        void OnGoCardClcik(GameObject go)
        {
            // If no entry in CardList has a matching card.card.Id, index stays 0 and the first
            // card is opened.
            int index = 0;
            for (int i = 0; i < Singleton<CardList>.me.cards.Count; i++)
            {
                Card card = Singleton<CardList>.me.cards[i];
                if (card.card.Id == DataManager.getHeroTuJianData().showCard.data.Id)
                {
                    index = Singleton<CardList>.me.cards.IndexOf(card);
                    break;
                }
            }
            // m_cardId is cleared before Init(index) so the card panel is positioned by index.
            if (Singleton<UiCardData>.me.m_cardId != 0)
            {
                Singleton<UiCardData>.me.m_cardId = 0;
            }
            Singleton<UiCardData>.me.Init(index);
            SetVisible(false);
            Game.Ins.BackJumpInitNull();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CardPanel, null, true);
        }

        /// <summary>
        /// Slots 0 and 1 show active skills 2 and 1, and slots 2 and 3 show passive skills 0 and 1.
        /// Type 0 and 1 tell MSkillItem which table to read.
        /// </summary>
        void UpdateSkill(bool isHave)
        {
            Card card = DataManager.getHeroTuJianData().showCard;
            skillItem[0].UpdateShow(0, getSkillId(false, 2, isHave), getSkillLevel(false, 2, isHave));
            skillItem[1].UpdateShow(0, getSkillId(false, 1, isHave), getSkillLevel(false, 1, isHave));
            skillItem[2].UpdateShow(1, getSkillId(true, 0, isHave), getSkillLevel(true, 0, isHave));
            skillItem[3].UpdateShow(1, getSkillId(true, 1, isHave), getSkillLevel(true, 1, isHave));

        }

        /// <summary>
        /// A card with a nonzero card.card.Id reads ids from card.card's skill arrays, and any
        /// other card reads them from the table row. An active index other than 1 or 2 on a
        /// table-only card returns 0.
        /// </summary>
        public int getSkillId(bool isBeiDong, int index, bool isHave)
        {
            Card card = DataManager.getHeroTuJianData().showCard;
            if (isBeiDong)
            {
                if (isHave)
                {
                    return card.card.PassSkills[index];
                }
                else
                {
                    return index == 0 ? card.data.PassSkill1 : card.data.PassSkill2;
                }
            }
            else
            {
                if (isHave)
                {
                    return card.card.Skills[index];
                }
                else
                {
                    if (index == 2)
                    {
                        return card.data.BigSkill;
                    }
                    else if (index == 1)
                    {
                        return card.data.SmallSkill;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// The level is the offset of the card's skill id from the table's base id, plus 1.
        /// Example: PassSkill1 500 and PassSkills[0] 503 give num 3 and level 4. A table-only card
        /// keeps num 0, so every slot shows level 1.
        /// </summary>
        public int getSkillLevel(bool isBeiDong, int index, bool isHave)
        {
            int num = 0;
            Card card = DataManager.getHeroTuJianData().showCard;
            if (isBeiDong)
            {
                if (isHave)
                {
                    if (index == 0)
                    {
                        num = card.card.PassSkills[index] - card.data.PassSkill1;
                    }
                    else
                    {
                        num = card.card.PassSkills[index] - card.data.PassSkill2;
                    }
                }
            }
            else if (isHave)
            {
                if (index == 1)
                {
                    num = card.card.Skills[index] - card.data.SmallSkill;
                }
                else if (index == 2)
                {
                    num = card.card.Skills[index] - card.data.BigSkill;
                }
            }
            Debuger.Log(num);
            return num + 1;
        }

        /// <summary>
        /// On press the tip shows the current description and that of the row whose id is one
        /// higher, or an empty string if no such row exists. On release the tip is hidden.
        /// </summary>
        void OnPressTips(GameObject go, bool b)
        {
            tips = PanelManage.me.GetPanel<UiSkillTips>(PanelID.SkillTips);
            MSkillItem item = go.GetComponent<MSkillItem>();
            if (b)
            {
                string str = null;
                // MSkillItem keeps only one of its two rows set, and which one is set decides
                // between the active and passive tables.
                if (item.skillData != null)
                {
                    if (Singleton<Table<SkillTableData>>.me.GetById(item.skillData.Id + 1) != null)
                    { str = Singleton<Table<SkillTableData>>.me.GetById(item.skillData.Id + 1).GetNewDesc(); }
                    else
                    {
                        str = string.Empty;
                    }
                    tips.DisplayToCard(item.skillData.Icon, item.skillData.SkillName, item.skillData.GetNewDesc(),
                        str, item.mLevel, b, go, 1);
                }
                else if (item.passSkillData != null)
                {
                    if (Singleton<Table<PassiveSkillTableData>>.me.GetById(item.passSkillData.Id + 1) != null)
                    { str = Singleton<Table<PassiveSkillTableData>>.me.GetById( (item.passSkillData.Id + 1)).GetNewDesc(); }
                    else
                    {
                        str = string.Empty;
                    }
                    tips.DisplayToCard(item.passSkillData.Icon, item.passSkillData.SkillName, item.passSkillData.GetNewDesc(),
                        str, item.mLevel, b, go, 1);
                }
            }
            else
            {
                tips.Hide();
            }
        }

        void UpdateProperty()
        {
            Card card = DataManager.getHeroTuJianData().showCard;
            if (card.card.Id != 0)
            {
                // Final stats are computed into the card through ref before they are read.
                Singleton<UserData>.me.UpdateCardPropertyAndFP(ref card);
                hp.text = card.data.FinalHp.ToString();
                attack.text = card.data.FinalAttack.ToString();
                ddp.text = card.data.FinalPhysicalDefense.ToString();
                dmp.text = card.data.FinalMagicDefense.ToString();
                sudu.text = card.data.FinalSpeed.ToString();
                // Crit and crit defense are shown with two decimals and a percent sign.
                baoji.text = card.data.FinalCrit.ToString("0.00") + "%";
                jianmian.text = card.data.FinalCriteDefense.ToString("0.00") + "%";
                shanbi.text = card.data.FinalDtp.ToString();
                mingzhong.text = card.data.FinalTp.ToString();
                csPower.text = card.data.FinalInitEnergy.ToString();
                csHp.text = card.data.FinalBloodRecover.ToString();
                cshuifu.text = card.data.FinalEnergyRecover.ToString();
            }
            else
            {
                // The cast truncates toward zero. Example: CardHp 1000 at star 2 gives 1000 × (0.4
                // + 1.1 + 0.1) = 1600.
                hp.text = ((int)(card.data.CardHp * (0.4f + starParaArr[card.data.Star] + 0.1f))).ToString();
                attack.text = ((int)(card.data.Ap * (0.4f + starParaArr[card.data.Star] + 0.1f))).ToString();
                ddp.text = ((int)(card.data.Dpp * (0.4f + starParaArr[card.data.Star] + 0.1f))).ToString();
                dmp.text = ((int)(card.data.Dmp * (0.4f + starParaArr[card.data.Star] + 0.1f))).ToString();
                // Speed and both regen values are shown unscaled.
                sudu.text = (card.data.Sp).ToString();
                // Cp is divided by 100 before formatting. Example: Cp 1550 shows "15.50%".
                baoji.text = (card.data.Cp / 100f).ToString("0.00") + "%";
                jianmian.text = (card.data.Dcp / 100f).ToString("0.00") + "%";
                shanbi.text = ((int)(card.data.Dtp * (0.4f + starParaArr[card.data.Star] + 0.1f))).ToString();
                
                mingzhong.text = ((int)(card.data.Tp * (0.4f + starParaArr[card.data.Star] + 0.1f))).ToString();
                
                // Initial energy always shows 0 for a table-only card.
                csPower.text = "0";
                csHp.text = (card.data.Rhp).ToString();
                cshuifu.text = (card.data.Rep).ToString();
            }
        }


    }

    /// <summary>
    /// Skill slot that holds either an active skill row or a passive skill row, with the other left
    /// null, along with the level it displays.
    /// </summary>
    public class MSkillItem : MonoBehaviour
    {
        public UILabel level;
        public UISprite icon;

        public SkillTableData skillData;
        public PassiveSkillTableData passSkillData;

        public int mLevel;

        public void Init()
        {
            icon = PanelTools.Find<UISprite>(gameObject, "Icon");
            level = PanelTools.Find<UILabel>(gameObject, "Label");
        }

        public void UpdateShow(int type, int skillid, int _level)
        {
            // Both rows and the level are reset first so that a slot reused for the other type
            // keeps no stale row.
            skillData = null;
            passSkillData = null;
            mLevel = 0;
            // Type 0 reads the active table and type 1 the passive table. Any other type leaves
            // both rows null and the icon unchanged.
            switch (type)
            {
                case 0:
                    skillData = Singleton<Table<SkillTableData>>.me.GetById(skillid);
                    ParameterDef.SetSkillAtlasAndIcon(icon, skillData.Icon.ToString());
                    break;
                case 1:
                    passSkillData = Singleton<Table<PassiveSkillTableData>>.me.GetById(skillid);
                    ParameterDef.SetSkillAtlasAndIcon(icon, passSkillData.Icon.ToString());
                    break;
            }
            mLevel = _level;
            level.text = _level.ToString();
        }
    }

    /// <summary>
    /// Small panel loaded from UiCarnivalReward.prefab that shows carnival final progress and a
    /// number.
    /// </summary>
    public class UICanivalFinalReward : PanelBase
    {
        const PanelID id = PanelID.CarnivalFinalRewardPanel;
        UILabel labelJinDu;
        UILabel labelNum;

        public override string GetResPath()
        {
            return "UiCarnivalReward.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.CarnivalFinalRewardPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            labelJinDu = PanelTools.Find<UILabel>(Root,"Text/LabelJindu");
            labelNum = PanelTools.Find<UILabel>(Root, "Text/LabelNum");
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            UpdateUI();
        }

        void UpdateUI()
        {
            // Needs at least three entries. The first two show as "a/b" and the third alone.
            // Example: [3, 7, 2] shows "3/7" and "2".
            int[] progressandNum = DataManager.getCarnivalData().GetFinalProgressAndNum();
            labelJinDu.text = progressandNum[0] + "/" + progressandNum[1];
            labelNum.text = progressandNum[2].ToString();
        }

    }
}
