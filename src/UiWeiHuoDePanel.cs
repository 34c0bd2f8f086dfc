/*
 * Shows a god the player has not obtained. UpdateGodTex fills its picture, description, a prompt
 * line, the button caption and two skill slots from the card table. The get button's handler reads
 * showGodId from god data, rather than the card passed to UpdateGodTex, and depending on that id
 * sends the player to a shop, the VIP panel or the god instance.
 */
using Client.Data;
using Common;
using DataMgr;
using System;
using UI;
using UnityEngine;

public class UiWeiHuoDePanel : UiCommon
{
    public UITexture mGodTex;
    public UILabel godDecs;
    public UILabel m_godImgLabel;
    UILabel lblBtnName;
    public GameObject goGet;
    /// <summary>
    /// Wraps one skill slot's icon, name and description labels, found under the given object.
    /// </summary>
    public class GodSkillDesc
    {
        UISprite icon;
        UILabel skillName;
        UILabel lblSkillDesc;
        public GodSkillDesc(GameObject obj)
        {
            icon = PanelTools.Find<UISprite>(obj,"Sprite/Icon");
            skillName = PanelTools.Find<UILabel>(obj, "Sprite/SkName");
            lblSkillDesc = PanelTools.Find<UILabel>(obj, "Sprite/SkDes");
        }

        /// <summary>
        /// Type 0 shows the big skill; any other value shows the small one.
        /// </summary>
        public void ShowSkill(CardTableData data, int type) 
        {
            int smallBigId = type == 0 ? data.BigSkill : data.SmallSkill;

            String smallBigDesc = type == 0 ? data.BigSkillDesc : data.SmallSkillDesc;
            SkillTableData skillData = Singleton<Table<SkillTableData>>.me.GetById(smallBigId);

            lblSkillDesc.text = smallBigDesc;
            skillName.text = skillData.SkillName;
            icon.spriteName = skillData.Icon;
        }

    }

    GodSkillDesc bigSkill, smallSkill;

    /// <summary>
    /// The UiSkill1 slot takes the big skill and UiSkill2 the small one, matching the type values
    /// passed in UpdateGodTex.
    /// </summary>
    public override void Init()
    {
        base.Init();

        UIEventListener.Get(goGet).onClick = OnGetClick;

        bigSkill = new GodSkillDesc(PanelTools.FindChild(gameObject,"UiSkill1"));
        smallSkill = new GodSkillDesc(PanelTools.FindChild(gameObject, "UiSkill2"));

        lblBtnName = PanelTools.Find<UILabel>(gameObject, "GetButton/Label");
    }

    public override void UpdateUi()
    {

    }

    /// <summary>
    /// Ids above 100003 use one fixed prompt and button caption. Lower ids build the prompt around
    /// the card name, wrapped in NGUI colour markup, and use the other caption. The texture path
    /// ends in the id, which is also the asset name: 100002 loads UiTexUseCode/GodAnimal/100002.
    /// </summary>
    public void UpdateGodTex(int card) 
    {
        Singleton<ResourceManager>.me.SetTexture(mGodTex, "UiTexUseCode/GodAnimal/" + card, card.ToString());
        var cardTableData = Singleton<Table<CardTableData>>.me.GetById(card);
        godDecs.text = cardTableData.Desc;
        m_godImgLabel.text = card > 100003 ? Singleton<StringManager>.me.GetById(StringIndex.Name1148) : Singleton<StringManager>.me.GetById(StringIndex.Name318) + "[B2EFD3]" + cardTableData.CardName + "[-]" + Singleton<StringManager>.me.GetById(StringIndex.Name319);
        lblBtnName.text = card > 100003 ?
                                Singleton<StringManager>.me.GetById(StringIndex.Name1149) : Singleton<StringManager>.me.GetById(StringIndex.Name1150);

        bigSkill.ShowSkill(cardTableData,0);
        smallSkill.ShowSkill(cardTableData, 1);
    }

    //没有得到
    private void OnGetClick(GameObject go)
    {
        // Ids 100004 and 100005 hide the god panel and switch to the point shop or the VIP panel.
        // Other ids go on only when the god instance system is unlocked. There, 100003 and 100002
        // map to instances 80201 and 80301. A team level below that instance's NeedLevel shows a
        // tip with the required level instead of opening the activity panel.
        int id = 0;

        if (DataManager.getGodData().showGodId == 100004)
        {
            PanelManage.me.GetPanel<UiNewGodPanel>(PanelID.GodPanel).SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ShopPointPanel, null, true);
            return;
        }
        else if (DataManager.getGodData().showGodId == 100005)
        {
            PanelManage.me.GetPanel<UiNewGodPanel>(PanelID.GodPanel).SetVisible(false);
            var vipPanel = PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel);
            vipPanel.SetisInDetails(false);
            // SetisInDetails(false) and SetGetGod(true) are applied to the VIP panel before the
            // switch to it.
            vipPanel.SetGetGod(true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel, null, true);
            return;
        }
        else if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GodInstanceOpen, true))
        {
            if (DataManager.getGodData().showGodId == 100003)
            {
                id = 80201;
            }
            else if (DataManager.getGodData().showGodId == 100002)
            {
                id = 80301;
            }

            if (Singleton<UserData>.me.player.TeamLevel < Singleton<Table<BattleClient.InstanceData>>.me.GetById(id).NeedLevel)
            {
                PanelManage.me.ShowCommonTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name73), Singleton<Table<BattleClient.InstanceData>>.me.GetById(id).NeedLevel), ErrorID.Def);
            }
            else
            {
                PanelManage.me.GetPanel<UiNewGodPanel>(PanelID.GodPanel).SetVisible(false);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ActivityGodAnimalPanel, null, true);
            }
        }
    }
}
