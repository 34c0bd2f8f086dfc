/*
 * Drives the card skill page, which has four upgradeable skill slots, two pursuit skill slots, the
 * skill point counter and floating level-up text. Init builds the slot objects and wires the
 * buttons. It must run before UpdateUi or Update, because both use the lists Init creates. A slot
 * click sends card/upskill and locks further clicks until Update clears the lock half a second
 * later. The reply refreshes card data, the profile header and this page, then queues one label
 * per level-up line for Update to reveal one at a time. RefreshSkillPointTime derives the point
 * cap and recovery wait from the VIP level and formats the countdown.
 */
using UnityEngine;
using Client.Data;
using System.Collections.Generic;
using UI;
using Net;
using Net.Data;
using System;
using Card = Client.Data.Card;

public class UiCardSkill : UiCommon
{
    /// <summary>
    /// Slot i receives mSkillArray[i] and mSkillQualityArray[i], so slot 0 gets 2 and 0 while slot
    /// 3 gets 4 and 7. Both arrays need four entries for the loop in Init.
    /// </summary>
    private int[] mSkillArray = new int[] { 2, 1, 3, 4 };//排序
    private int[] mSkillQualityArray = new int[] { 0, 2, 4, 7 };        //技能品质
    public UISprite skill1Icon;
    public UISprite skill2Icon;
    public UILabel skill1Name;
    public UILabel skill2Name;
    public UISprite skillKuang1;
    public UISprite skillKuang2;
    public UILabel open1Level;
    public UILabel open2Level;
    public UILabel skill1Desc;
    public UILabel skill2Desc;
    public GameObject m_gSkillDefault;                  //天赋技能

    private GameObject m_gTalentRefreshBtn;             //天赋技能刷新按钮

    private List<UI.SkillItem> skillItems;
    private UILabel mSkillPoint;
    private GameObject SkillPointButton;
    private GameObject SkillRedPoint;
    private UiSkillTips tips;
    private UI.SkillItem m_curSkillGo;
    public GameObject m_effectGo;
    /// <summary>
    /// m_effects holds every level-up label created or recycled since the last OnDisable and is the
    /// pool getEffectGo draws from. m_qEffects holds the labels still waiting to be revealed.
    /// </summary>
    private List<GameObject> m_effects;
    private Queue<GameObject> m_qEffects;
    //技能一键升级按钮
    private GameObject oneKeyUpskillBtn;

    /// <summary>
    /// Seconds since the last upgrade request. Update clears isSendMsg once this passes 0.5.
    /// </summary>
    float fAddTime = 0.0f;

    float m_fEffectPlayTime = 0.0f;
    bool isSendMsg = false;
    long reTime;
    string nextRecoverTime;
    int maxSkillPoint;
    long waitTime;

    public void UpdateTianFu()
    {
        UiCardData t = Singleton<UiCardData>.me;
        int id = t.card.data.Id;
        // A pursuit skill id of 0 means the slot is empty. An empty first slot leaves its icon and
        // texts as they were, while an empty second slot switches to m_gSkillDefault.
        if (t.card.card.PursuitSkills[0] != 0)
        {
            PursuitSkillData dt = Singleton<Table<PursuitSkillData>>.me.GetById(t.card.card.PursuitSkills[0]);
            ParameterDef.SetSkillAtlasAndIcon(skill1Icon, dt.SkillIcon.ToString());
            skill1Name.text = dt.SkillName;
            skill1Desc.text = dt.Desc;
            // Qualities 1, 2 and 3 use the frames of card qualities 2, 4 and 7. Any other value
            // keeps the previous colour and frame.
            if (dt.SkillQuality == 1)       //绿
            {
                skill1Name.color = new Color(26 / 255.0f, 224 / 255.0f, 32 / 255.0f, 1f);
                skillKuang1.spriteName = CardUtils.getQualityBoxName(2);
            }
            else if (dt.SkillQuality == 2)  //蓝
            {
                skill1Name.color = new Color(86 / 255.0f, 188 / 255.0f, 1f, 1f);
                skillKuang1.spriteName = CardUtils.getQualityBoxName(4);
            }
            else if (dt.SkillQuality == 3)  //紫
            {
                skill1Name.color = new Color(247 / 255.0f, 105 / 255.0f, 232 / 255.0f, 1f);
                skillKuang1.spriteName = CardUtils.getQualityBoxName(7);
            }
            // The unlock hint shows only while the card's level is below OpenLevel. For example,
            // level 28 with OpenLevel 30 shows the formatted hint in brackets.
            if (t.card.card.Level < dt.OpenLevel)
            {
                //解锁等级
                open1Level.text = "(" + string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name455), dt.OpenLevel) + ")";
                open1Level.gameObject.SetActive(true);
            }
            else
            {
                open1Level.gameObject.SetActive(false);
            }
        }
        if (t.card.card.PursuitSkills[1] != 0)
        {
            m_gSkillDefault.SetActive(false);
            skill2Name.transform.parent.gameObject.SetActive(true);
            PursuitSkillData dt = Singleton<Table<PursuitSkillData>>.me.GetById(t.card.card.PursuitSkills[1]);
            ParameterDef.SetSkillAtlasAndIcon(skill2Icon, dt.SkillIcon.ToString());
            skill2Name.text = dt.SkillName;
            skill2Desc.text = dt.Desc;
            if (dt.SkillQuality == 1)       //绿
            {
                skill2Name.color = new Color(26 / 255.0f, 224 / 255.0f, 32 / 255.0f, 1f);
                skillKuang2.spriteName = CardUtils.getQualityBoxName(2);
            }
            else if (dt.SkillQuality == 2)  //蓝
            {
                skill2Name.color = new Color(86 / 255.0f, 188 / 255.0f, 1f, 1f);
                skillKuang2.spriteName = CardUtils.getQualityBoxName(4);
            }
            else if (dt.SkillQuality == 3)  //紫
            {
                skill2Name.color = new Color(247 / 255.0f, 105 / 255.0f, 232 / 255.0f, 1f);
                skillKuang2.spriteName = CardUtils.getQualityBoxName(7);
            }
            if (t.card.card.Level < dt.OpenLevel)
            {
                //解锁等级
                open2Level.text = "(" + string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name455), dt.OpenLevel) + ")";
                open2Level.gameObject.SetActive(true);
            }
            else
            {
                open2Level.gameObject.SetActive(false);
            }
        }
        else
        {
            m_gSkillDefault.SetActive(true);
            skill2Name.transform.parent.gameObject.SetActive(false);
        }
        // The talent button's red point is switched off first and turned back on only when
        // CheckIsCaTianFuRed reports the card.
        GameObject point = PanelTools.FindChild(m_gTalentRefreshBtn, "RedPoint");
        point.SetActive(false);
        if (t.CheckIsCaTianFuRed(t.card))
        {
            point.SetActive(true);
        }
    }

    /// <summary>
    /// 开启天赋重置界面
    /// </summary>
    void onOpenTalentPanel(GameObject go)
    {
        // There are two gates: first the system unlock check, then the card's own level against
        // the NeedLevel in the CardTalent unlock row.
        if (!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.CardTalent, true)) return;
        SystemUnlockData t = Singleton<Table<SystemUnlockData>>.me.GetById((int)SystemUnlockType.CardTalent);
        if (Singleton<UiCardData>.me.card.card.Level < t.NeedLevel)
        {
            PanelManage.me.ShowCommonTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name248), t.NeedLevel), ErrorID.Def);
        }
        else
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.SkillTalentRefreshPanel, null, true);
            PanelManage.me.getPanelById(PanelID.CardPanel).SetVisible(false);
        }
    }

    public void GuideClick(int iIndex)
    {
        // The guide helpers index skillItems directly, so they work only after Init. The two
        // getters return the upgrade buttons of slots 0 and 1.
        skillItems[iIndex].DefInit();
    }

    public GameObject guideGetGameObj()
    {
        return skillItems[0].m_upgradBtn;
    }

    public GameObject guideGetGameObjSecond()
    {
        return skillItems[1].m_upgradBtn;
    }

    public override void Init()
    {
        base.Init();
        skillItems = new List<UI.SkillItem>();
        m_effects = new List<GameObject>();
        m_qEffects = new Queue<GameObject>();
        // Slots are built from children named UiCardSkillItem0 to UiCardSkillItem3, and each slot
        // gets this panel's click and long-press callbacks.
        for (int i = 0; i < 4; i++)
        {
            UI.SkillItem item = new UI.SkillItem(PanelTools.Find(gameObject, "UiCardSkillItem" + i), mSkillQualityArray[i], mSkillArray[i], OnSelectClick, i, OnPressTips);
            skillItems.Add(item);
        }
        mSkillPoint = PanelTools.Find<UILabel>(gameObject, "SkillPoint/CiShu");
        SkillPointButton = PanelTools.Find(gameObject, "SkillPoint/Button");
        // The skill tab's red point is looked up under this panel's parent, so it is found only
        // when UiCardTab sits beside this panel.
        SkillRedPoint = PanelTools.Find(base.gameObject.transform.parent.gameObject, "UiCardTab/ButtonSkill/RedPoint");
        UIEventListener.Get(SkillPointButton).onClick = BuySkillPoint;

        oneKeyUpskillBtn = PanelTools.Find(gameObject, "ComboButton");
        UIEventListener.Get(oneKeyUpskillBtn).onClick = onOpenComboHandler;



        m_gTalentRefreshBtn = PanelTools.FindChild(gameObject, "TianFuButton");
        UIEventListener.Get(m_gTalentRefreshBtn).onClick = onOpenTalentPanel;

    }
    void onOpenComboHandler(GameObject go)
    {
        // One-key upgrade needs VIP 10, the same threshold at which UpdateUi shows its button.
        if (Singleton<UserData>.me.player.Vip < 10)
        {
            PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name970), ErrorID.Def);
        }
        else
        {
            HttpMgr.me.SendMsg("card/onekeyupskill", OneUpSkillBack, false, UrlParam.GenParams("id", Singleton<UiCardData>.me.card.card.Id));
        }
       
        
    }

    void OneUpSkillBack(System.Collections.Generic.List<MsgData> data)
    {
        Debuger.Log("----------------------");
        // The reply payload is not read. Card data is reloaded, then this page and the profile's
        // battle value are redrawn from it.
        Singleton<UiCardData>.me.UpdateCard();
        UpdateUi();
        PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).uiCardProfile.UpdateFpText();
    }

    /// <summary>
    /// 购买技能点
    /// </summary>
    private void BuySkillPoint(GameObject go)
    {
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChangeToSkillPoint, null, true);
    }

    /// <summary>
    /// 技能长按界面
    /// </summary>
    private void OnPressTips(bool b, UI.SkillItem self, int skillId, int index)
    {
        tips = PanelManage.me.GetPanel<UiSkillTips>(PanelID.SkillTips);
       
        // b is true on press, which shows the tips, and false on release, which hides them.
        if (b)
        {
            string nextGrowthData = null;
            if (self.skill.data != null)
            {
                // The next level's text comes from the row with id skillId + 1, and an empty
                // string is used when that row is missing. Active skill data is checked before
                // passive data, and a skill with neither shows nothing.
                if (Singleton<Table<SkillTableData>>.me.GetById(self.skill.skillId + 1) != null)
                {
                    nextGrowthData = Singleton<Table<SkillTableData>>.me.GetById(self.skill.skillId + 1).GetNewDesc();
                }
                else
                {
                    nextGrowthData = string.Empty;
                }
                tips.DisplayToCard(self.skill.data.Icon, self.skill.data.SkillName, self.skill.data.GetNewDesc(), nextGrowthData, self.m_level, b, self.m_root, index);
            }
            else if (self.skill.passData != null)
            {
                if (Singleton<Table<PassiveSkillTableData>>.me.GetById(self.skill.skillId + 1) != null)
                {
                    nextGrowthData = Singleton<Table<PassiveSkillTableData>>.me.GetById(self.skill.skillId + 1).GetNewDesc();
                }
                else
                {
                    nextGrowthData = string.Empty;
                }
                tips.DisplayToCard(self.skill.passData.Icon, self.skill.passData.SkillName, self.skill.passData.GetNewDesc(), nextGrowthData, self.m_level, b, self.m_root, index);
            }
        }
        else
        {
            tips.Hide();
        }
    }

    void Update()
    {
        fAddTime += Time.deltaTime; 
        // Upgrade clicks are locked by time, not by the reply: isSendMsg clears once more than 0.5
        // seconds pass after the last request.
        if (fAddTime > 0.5f)
        {
            isSendMsg = false;
            fAddTime = 0.0f;
        }

        // Unscaled time keeps the reveal running while the time scale is zero. One queued label
        // appears every 0.2 seconds, so three lines show at about 0.2, 0.4 and 0.6 seconds.
        m_fEffectPlayTime += Time.unscaledDeltaTime;
        if (m_qEffects.Count > 0 && m_fEffectPlayTime > 0.2f)
        {
            m_fEffectPlayTime = 0.0f;
            m_qEffects.Dequeue().SetActive(true);
        }
    }

    //技能升级 
    private void OnSelectClick(UI.SkillItem self, int skillId, int mNeedCoin, int SkillType, int IsPassiveSkill, int index)
    {
        // A click is dropped while the half-second lock is set or when the unlock check rejects
        // it.
        if (isSendMsg) return;
        if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.CardSkill, true))
        {
            isSendMsg = true;
            fAddTime = 0.0f;
            m_curSkillGo = self;
            // Always asks for one level (times 1). type and pass identify the slot's skill and
            // whether it is passive.
            HttpMgr.me.SendMsg("card/upskill", UpgradeCallBack, false, UrlParam.GenParams("id", Singleton<UiCardData>.me.card.card.Id), UrlParam.GenParams("type", SkillType), UrlParam.GenParams("pass", IsPassiveSkill), UrlParam.GenParams("times", 1));
        }
    }


    public override void UpdateUi()
    {
        if (Singleton<UserData>.me.player.Vip >= 10)
        {
            oneKeyUpskillBtn.SetActive(true);
        }
        else
        {
            oneKeyUpskillBtn.SetActive(false);
        }
        UiCardData t = Singleton<UiCardData>.me;
        Card card = t.card;

        // The skill tab's red point is on when the card's skill points hit the cap or
        // CheckIsCaTianFuRed reports the card.
        bool isSkillPoint = t.CheckSkillPointMax(card) || t.CheckIsCaTianFuRed(card);
        UpdateRedPoint(SkillRedPoint, isSkillPoint);
        if (skillItems != null)
        {
            for (int i = 0; i < skillItems.Count; i++)
            {
                UI.SkillItem item = skillItems[i];
              
                item.UpdateUi();
            }
        }

        UpdateTianFu();
    }

    private void UpdateRedPoint(GameObject pRedObj, bool p)
    {
        // A missing red point object is skipped.
        if (pRedObj != null)
        {
            pRedObj.SetActive(p);
        }
    }

	//技能升级后的回调
    private void UpgradeCallBack(System.Collections.Generic.List<MsgData> allData)
    {
        SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0019", AudioManager.ChannelName.Sound, false, false);
        Singleton<UiCardData>.me.UpdateCard();

        UiCard t = PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel);
        
        // The profile header is redrawn first; this page refreshes at the end, after the effect
        // labels are queued.
        t.uiCardProfile.UpdateUi();
       
        for (int i = 0; i < allData.Count; i++)
        {
            // Each ACK_REST_EXP message shows a tip with the returned experience placed between
            // two localized strings.
            if (allData[i].MsgId == Convert.ToInt32(MsgId.ACK_REST_EXP))
            {
                ReturnRemainExp data = MsgJson.JsonDeserializeObject<ReturnRemainExp>(allData[i].Data);
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name215) + data.Exp + Singleton<StringManager>.me.GetById(StringIndex.Name216), ErrorID.Def);
            }
        }
        // Slots after position 2 take their level-up lines from passData, and the others take them
        // from the active skill data.
        if (m_curSkillGo.mPos > 2)
        {
            for (int i = 0; i < m_curSkillGo.skill.passData.LevelUpDesc.Length; ++i)
            {
                // Each line gets a label, recycled from the pool or newly created under the slot
                // root. The label starts hidden at (0, -25) and is queued for Update to reveal.
                GameObject go = getEffectGo();
                if (go == null)
                {
                    go = PanelTools.AddChild(m_curSkillGo.m_root, m_effectGo);
                }
                else
                {
                    go.transform.parent = m_curSkillGo.m_root.transform;
                }
                go.transform.localPosition = new Vector3(0.0f, -25.0f, 0.0f);
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                go.GetComponent<UILabel>().text = m_curSkillGo.skill.passData.GetLevelUpDesc(i);
                go.SetActive(false);
                m_effects.Add(go);
                m_qEffects.Enqueue(go);
            }
        }
        else
        {
            for (int i = 0; i < m_curSkillGo.skill.data.LevelUpDesc.Length; ++i)
            {
                GameObject go = getEffectGo();
                if (go == null)
                {
                    go = PanelTools.AddChild(m_curSkillGo.m_root, m_effectGo);
                }
                else
                {
                    go.transform.parent = m_curSkillGo.m_root.transform;
                }
                go.transform.localPosition = new Vector3(0.0f, -25.0f, 0.0f);
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                go.GetComponent<UILabel>().text = m_curSkillGo.skill.data.GetLevelUpDesc(i);
                go.SetActive(false);
                m_effects.Add(go);
                m_qEffects.Enqueue(go);
            }
        }
        UpdateUi();
    }

    /// <summary>
    /// 获取一个effect
    /// </summary>
    private GameObject getEffectGo()
    {
        // The oldest label is recycled only once more than five exist. With five or fewer the
        // caller creates a new label, so the pool holds at most six.
        if (m_effects.Count > 5)
        {
            GameObject go = m_effects[0];
            m_effects.RemoveAt(0);
            return go;
        }
        return null;
    }

    void OnDisable()
    {
        if (tips != null)
        {
            tips.SetVisible(false);
        }

        // All effect labels are destroyed and both collections cleared, so lines still queued are
        // dropped and the pool starts empty next time.
        PanelTools.DestroyGameObject(m_effects);
        m_effects.Clear();
        m_qEffects.Clear();
    }

    public void RefreshSkillPointTime()
    {
        // The cap is 20 points from VIP 4 and 10 below. The wait is 300, lowered to 90 from VIP 6,
        // 30 from VIP 9 and 5 from VIP 15, with each later check overriding the earlier one. VIP 7
        // gives a cap of 20 and a wait of 90.
        maxSkillPoint = Singleton<UserData>.me.player.Vip >= 4 ? 20 : 10;
        waitTime = Singleton<UserData>.me.player.Vip >= 6 ? 90 : 300;
        waitTime = Singleton<UserData>.me.player.Vip >= 9 ? 30 : waitTime;
        waitTime = Singleton<UserData>.me.player.Vip >= 15 ? 5 : waitTime;
        if (Singleton<UserData>.me.player.SkillPoint.Value >= maxSkillPoint)
        {
            mSkillPoint.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name217), maxSkillPoint);
            SkillPointButton.SetActive(false);
        }
        else
        {
            // Remaining time is the wait minus the time since the last recovery: a wait of 300
            // with 120 elapsed leaves 180.
            reTime = waitTime - (Singleton<ServerTime>.me.serverTime - Singleton<UserData>.me.player.SkillPoint.LastReTime);
            nextRecoverTime = Utils.GetTimeDiffFormatStringChina(reTime).ToString();
            // With no points left, the countdown is shown and the buy button enabled. With some
            // points, the count and countdown are shown and the button hidden.
            if (Singleton<UserData>.me.player.SkillPoint.Value == 0)
            {
                mSkillPoint.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name218), nextRecoverTime);
                if (!SkillPointButton.activeSelf)
                {
                    SkillPointButton.SetActive(true);
                }
            }
            else
            {
                mSkillPoint.text = Singleton<StringManager>.me.GetById(StringIndex.Name219) + Singleton<UserData>.me.player.SkillPoint.Value + Singleton<StringManager>.me.GetById(StringIndex.Name7) + nextRecoverTime + Singleton<StringManager>.me.GetById(StringIndex.Name8);
                if (SkillPointButton.activeSelf)
                {
                    SkillPointButton.SetActive(false);
                }
            }
        }
    }
}
