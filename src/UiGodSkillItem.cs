/*
 * Draws one god skill row and handles its upgrade button and hold-to-show tips. UpdateSkill fills
 * the labels from a GodSkillItemData and uses the next-level TalentUpData row (skill Id + 1) to
 * decide whether a level remains. It then unlocks the button once the card's star reaches
 * OpenStar. A click checks system unlock, item count and card level before asking the god data to
 * raise the talent. Further clicks are ignored for half a second, counted in Update.
 */
using UnityEngine;
using Client.Data;
using UI;

public class UiGodSkillItem : MonoBehaviour
{
    public UILabel Name;
    public UILabel soulNum;
    public UILabel level;
    public UISprite skillIcon;
    public UISprite soulIcon;
    public UISprite btnSpr;
    public GameObject btn;
    public GameObject goldObj;
    public UILabel OpenTiaoJian;

    private int itemid;
    private GodSkillItemData mData;
    private bool isCanClick = true;
    /// <summary>
    /// Seconds accumulated since the last accepted click; it resets to 0 once the 0.5 second
    /// lockout ends.
    /// </summary>
    private float net = 0;

    private UiSkillTips tips;

    void Awake()
    {
        UIEventListener.Get(btn).onClick = OnBtnClick;
		UIEventListener.Get(gameObject).onPress = OnPressTips;
    }

    /// <summary>
    /// Reloads the row's data for the given id and redraws it, leaving the button atlas in its
    /// normal state.
    /// </summary>
    public void BackDo(int id)
    {
        mData.UpdateData(id);
        UpdateSkill(mData, true);
    }

    public void UpdateSkill(GodSkillItemData data,bool isOpen = true)
    {
        mData = data;
        Name.text = data.skillData.Name;
		// The level is capped at 50 on the data object itself, not only in the label.
		if (data.level >= 50)
		{
			data.level = 50;
		}
        level.text = data.level == 0 ? string.Empty : data.level.ToString();
        // No row at Id + 1 means the skill is at its last level. The cost label then shows "Max"
        // and the method returns before the icon and button state are set.
        TalentUpData st = Singleton<Table<TalentUpData>>.me.GetById(data.skillData.Id+1);
		soulNum.text = ( st==null ? "Max": st.Num.ToString());
        skillIcon.spriteName = data.skillData.Icon.ToString();
        itemid = data.skillData.Item;
        if (st == null)
            return;
        ItemData item = Singleton<Table<ItemData>>.me.GetById(st.Item);
        soulIcon.spriteName = item.Icon;
        if (DataMgr.DataManager.getGodData().mCardData.card.Star >= data.OpenStar)
        {
			// Unlocked: the button uses the grey atlas when isOpen is false. The skill icon is
			// drawn in colour, and the lock hint is hidden.
			btnSpr.atlas = isOpen ? Game.Ins.m_atlasALlPrefab.atlasIcon : Game.Ins.m_atlasALlPrefab.atlasIconGrey;
			ParameterDef.SetSkillAtlasFromIcon(skillIcon, data.skillData.Icon.ToString(), false);
            btn.SetActive(true);
            goldObj.SetActive(true);
            OpenTiaoJian.gameObject.SetActive(false);
        }
        else
        {
			ParameterDef.SetSkillAtlasFromIcon(skillIcon, data.skillData.Icon.ToString(), true);
            btn.SetActive(false);
            goldObj.SetActive(false);
            OpenTiaoJian.gameObject.SetActive(true);
            // Stars above 5 use a second message with the count restarted. For example, OpenStar 7
            // is shown as 2 with message Name1399.
            if (data.OpenStar <= 5)
                OpenTiaoJian.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name913), data.OpenStar);
            else
                OpenTiaoJian.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1399), data.OpenStar - 5);

        }
    }

    /// <summary>
    /// Checks run in order: system unlock, owned count of the skill's item against skillData.Num (a
    /// shortfall opens the acquisition panel), card level above the skill level, then the click
    /// lockout.
    /// </summary>
    public void OnBtnClick(GameObject go)
    {
        if (!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GodSrtengthOpen, true))
        {
            return;
        }
        int num = 0;
        Singleton<Client.Data.UserData>.me.player.Bag.Item.TryGetValue(itemid, out num);
        if (num < mData.skillData.Num)
        {
            UIHeroGain uiGainPanel = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
            uiGainPanel.m_GainTypeNum = 1;
            DataMgr.DataManager.getGainData().SetType(PanelFromType.GodAnimal);
            uiGainPanel.m_GainItemId = mData.skillData.Item;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null, true);
            return;
        }
        if (DataMgr.DataManager.getGodData().mCardData.card.Level <= mData.level)
        {
			// The tip names the card level that is needed, one above the current level.
			GameData.Ins.ShowTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name911), DataMgr.DataManager.getGodData().mCardData.card.Level + 1), 2);
            return;
        }
        if (!isCanClick)
            return;
        DataMgr.DataManager.getGodData().GetCardTalentUp(this, mData.index);
        isCanClick = false;
    }
    void Update()
    {
        if (!isCanClick)
        {
            net += Time.deltaTime;
            if (net > 0.5f)
            {
                Debuger.Log("Can Up God Skill Level");
                isCanClick = true;
                net = 0;
            }
        }
    }


    /// <summary>
    /// On press, shows the current description and the next-level one at an x offset chosen by
    /// skill type: 115 for type 0, -210 otherwise. On release, it hides the tips.
    /// </summary>
    private void OnPressTips(GameObject go, bool b)
    {
        tips = PanelManage.me.GetPanel<UiSkillTips>(PanelID.SkillTips);
        // At level 0 the "next" row is the skill's own row. A missing row falls back to the Name93
        // string.
        TalentUpData data = mData.level == 0 ? mData.skillData : Singleton<Table<TalentUpData>>.me.GetById(mData.skillData.Id + 1);
        string newDesc = string.Empty;
        Vector3 pos;
        if (mData.skillType == 0)
        {
            pos = new Vector3(115f, 0f, 0f);
        }
        else
        {
            pos = new Vector3(-210f, 0f, 0f);
        }
        if (data != null)
        {
            newDesc = data.GetNewDesc();
        }
        else
        {
            newDesc = Singleton<StringManager>.me.GetById(StringIndex.Name93);
        }
        if (b)
        {
            tips.DisplayToCard(mData.skillData.Icon.ToString(), mData.skillData.Name, mData.level == 0 ? Singleton<StringManager>.me.GetById(StringIndex.Name93) : mData.skillData.GetNewDesc(), newDesc, mData.level, b, pos);
        }
        else
        {
            tips.Hide();
        }
    }
}
