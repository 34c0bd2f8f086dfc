/*
 * Shows one skill slot of the card held in UiCardData: positions below 3 show an active skill with
 * its upgrade coin cost, and higher positions show a passive skill. The upgrade button posts a
 * card/upskill request. Each ACK_CARD message in the reply reloads the card data, then redraws the
 * card property panel and this item. Update and OnPress share currtTime and Desstar. Together they
 * open the description window only after a press has been held for 0.8 seconds, and close it on
 * release.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using Net;

public class UiCardSkillItem : UiCommon
{
    //力括 icon
    public UISprite spIcon;
    //技能的名字
    public UILabel lbName;
    //技能等级
    public UILabel lbLevel;
    //所需金币
    public UILabel lbNeedCoin;
    //升级按钮
    public UIButton btnUpgrad;
    //技能描述窗口
    public GameObject lbSkllDesc;
    public UILabel lbskillDesc;

    public GameObject skillUp;
    //==================   信息
    public int pos;     //技能位置
    /// <summary>
    /// Compared with the card's current quality; a lower card quality makes the level label show a
    /// lock text instead of "LV : n".
    /// </summary>
    public int quality; //技能解锁品质
    /// <summary>
    /// Sent to the server as the "type" parameter of the upgrade request.
    /// </summary>
    public int SkillType;//技能类型  0 普通 ，1 生命 ，2 物攻， 3 法攻
    /// <summary>
    /// Sent to the server as the "pass" parameter of the upgrade request.
    /// </summary>
    public int IsPassiveSkill;//技能类型  0 普通 ，1 被动

    /// <summary>
    /// Time after which a held press opens the description; OnPress sets it and Update reads it.
    /// </summary>
    float currtTime = 0;
    /// <summary>
    /// True only while a press is held, so Update never opens the window after release.
    /// </summary>
    bool Desstar = false;

    public void Awake()
    {
        // btnUpgrad must be assigned in the scene before Awake runs, or this line fails.
        UIEventListener.Get(btnUpgrad.gameObject).onClick = OnButtonUpgradClick;
    }

    public void OnButtonUpgradClick(GameObject go)
    {
        // Asks for exactly one upgrade step for this skill slot of the current card; the reply is
        // handled by UpgradeCallBack.
        HttpMgr.me.SendMsg(
            "card/upskill",
             UpgradeCallBack, false,
            UrlParam.GenParams("id", UiCardData.me.card.card.Id),
             UrlParam.GenParams("type", SkillType),
             UrlParam.GenParams("pass", IsPassiveSkill),
             UrlParam.GenParams("times", 1)
             );
    }

    public override void UpdateUi()
    {
        // pos must be a valid index into skills; a null entry leaves every label as it was.
        var skill = UiCardData.me.card.skills[pos];
        if (skill == null) return;
        // Positions 0–2 read skill.data; every other position reads skill.passData.
        if (pos < 3)//技能
        {
            lbName.text = skill.data.SkillName;

            // Linear search for the first cost row with the skill's current level and type; if no
            // row matches, lbNeedCoin keeps its previous text.
            var list = Table<SkillUpCoinData>.me.GetAllData();
            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i] as SkillUpCoinData;
                if (item.SkillLvl == skill.data.Level && item.SkillType == skill.data.Type)
                {
                    lbNeedCoin.text = item.NeedCoin.ToString();
                    break;
                }
            }

            // Both branches show skillUp and the icon; only the level label differs, e.g. "LV : 3"
            // when unlocked versus the Name220 text when locked.
            if (UiCardData.me.card.card.Quality >= quality)
            {
                this.lbLevel.text = "LV : " + skill.data.Level;
                skillUp.SetActive(true);
                spIcon.spriteName = skill.data.Icon;
            }
            else
            {
                this.lbLevel.text = Singleton<StringManager>.me.GetById(StringIndex.Name220);
                skillUp.SetActive(true);
                spIcon.spriteName = skill.data.Icon;
            }


            lbskillDesc.text = skill.data.GetNewDesc();
            
        }
        else
        {
            lbName.text = skill.passData.SkillName;
            spIcon.spriteName = skill.passData.Icon;

            if (UiCardData.me.card.card.Quality >= quality)
            {
                this.lbLevel.text = "LV : " + skill.passData.Level;
                skillUp.SetActive(true);
            }
            else
            {
                skillUp.SetActive(true);

                // A locked passive skill picks its lock text by required quality: quality 2 shows
                // Name221, any other value shows Name222.
                if (quality == 2)
                {
                    this.lbLevel.text = Singleton<StringManager>.me.GetById(StringIndex.Name221);
                }
                else
                    this.lbLevel.text = Singleton<StringManager>.me.GetById(StringIndex.Name222);
            }


            lbskillDesc.text = skill.passData.GetNewDesc();
            
        }
    }

       

    //升级技能回调
    void UpgradeCallBack(List<MsgData> allData)
    {
        foreach (MsgData item in allData)
        {
            // Messages with other ids are ignored.
            if (item.MsgId == (int)MsgId.ACK_CARD)
            {
                // Card data is reloaded first so that the property panel and this item read the
                // upgraded values.
                UiCardData.me.UpdateCard();
                UI.PanelManage.me.GetPanel<UI.UiCard>(UI.PanelID.CardPanel).uiCardProperty.UpdateUi();
                this.UpdateUi();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Example: a press at Time.time 10.0 sets currtTime to 10.8, and the window appears on the
        // first frame after 10.8 while the press is still held.
        if (Time.time > currtTime && Desstar)
        {
            lbSkllDesc.SetActive(true);
        }
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            Desstar = true;
            currtTime = Time.time + 0.8f;
        }
        else
        {
            // Release hides the window at once and clears the flag, so Update cannot reopen it.
            lbSkllDesc.SetActive(false);
            Desstar = false;
        }
    }
}
