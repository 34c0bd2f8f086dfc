/*
 * Shows the activity's featured card, which is the card named by the first reward of EventFpData
 * row 1, with its model, talent, stars, description and four skills. UpdateUi returns early,
 * leaving the previous display in place, when that reward is not a card. UpdateSkill replaces the
 * description with the description plus the feature text and fills the skill widgets from the
 * small, big and two passive skill ids. SkillItem binds one skill widget's icon, name and text,
 * with overloads for active and passive skill rows.
 */
using Client.Data;
using Net.Data;
using UI;
using UnityEngine;
using Card = Client.Data.Card;

public class UiZhanLiHeroJieShao : UiCommon
{
    public UiCardModel mModel = null;
    public GameObject skill1 = null;
    public GameObject skill2 = null;
    public GameObject skill3 = null;
    public GameObject skill4 = null;
    private Card card;
    public UILabel decs;
    public UILabel lblName;
    private int cardid;
    public UISprite[] talentSprites = new UISprite[2];
    public GameObject[] plus = new GameObject[2];
    /// <summary>
    /// Init finds the four star objects. UpdateUi shows the first card.data.Star of them, so Star 3
    /// shows stars 0 to 2, and a Star value above 4 still shows only four.
    /// </summary>
    private GameObject[] stars = new GameObject[4];
    public UiZhanLiHeroJieShao()
        : base()
    {
    }
    public override void Init()
    {
        base.Init();
        for (int i = 0; i < 4; i++)
        {
            stars[i] = PanelTools.Find(gameObject, "UiCardProfile/Star/StarClone" + i);
        }
    }

    public override void UpdateUi()
    {
        EventFpData eventFpData = Table<EventFpData>.me.GetById(1);

        // Reward1 is read as a pair of type and id. The id is taken before the type is checked.
        cardid = eventFpData.Reward1[1];

        if (eventFpData.Reward1[0] != (int)(ItemType.Card))
        {
            Debuger.Log("Is Not  Card           ItemType::::" + eventFpData.Reward1[0] + "-------------ItemId::::" + eventFpData.Reward1[1]);
            return;
        }

        mModel.UpdateUi(Table<CardTableData>.me.GetById(cardid));

        card = DataMgr.DataManager.getHeroTuJianData().GetShowCard(cardid);

        Utils.TalentShow(card, talentSprites[0]);

        decs.text = card.data.Desc;
        lblName.text = card.data.CardName;
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < card.data.Star);
        }
        UpdateSkill();
    }

    void UpdateSkill()
    {
        CardTableData cardTableData = Table<CardTableData>.me.GetById(cardid);

        // This overwrites the decs text that UpdateUi set from card.data.Desc.
        decs.text = cardTableData.Desc + "\n" + cardTableData.Feature;

        SkillTableData skillTableData = Table<SkillTableData>.me.GetById(cardTableData.SmallSkill);

        SkillItem skillItem1 = new SkillItem();
        skillItem1.Init(skill1);
        skillItem1.UpdateUi(skillTableData);

        SkillTableData skillTableData2 = Table<SkillTableData>.me.GetById(cardTableData.BigSkill);

        SkillItem skillItem2 = new SkillItem();
        skillItem1.Init(skill2);
        skillItem1.UpdateUi(skillTableData2);

        PassiveSkillTableData passiveSkillTableData = Table<PassiveSkillTableData>.me.GetById(cardTableData.PassSkill1);

        SkillItem skillItem3 = new SkillItem();
        skillItem1.Init(skill3);
        skillItem1.UpdateUi(passiveSkillTableData);

        PassiveSkillTableData passiveSkillTableData2 = Table<PassiveSkillTableData>.me.GetById(cardTableData.PassSkill2);

        SkillItem skillItem4 = new SkillItem();
        skillItem1.Init(skill4);
        skillItem1.UpdateUi(passiveSkillTableData2);
    }
}

public class SkillItem
{
    UISprite icon;
    UILabel decs;
    UILabel name;

    /// <summary>
    /// Init must run before either UpdateUi overload. The paths are relative to the given widget.
    /// </summary>
    public void Init(GameObject obj)
    {
        icon = PanelTools.Find<UISprite>(obj, "Sprite/Icon");
        decs = PanelTools.Find<UILabel>(obj, "Sprite/MiaoShu");
        name = PanelTools.Find<UILabel>(obj, "Sprite/SkName");
    }

    public void UpdateUi(SkillTableData data)
    {
        icon.spriteName = data.Icon;
        name.text = data.SkillName;
        decs.text = data.GetNewDesc();
    }

    public void UpdateUi(PassiveSkillTableData data)
    {
        icon.spriteName = data.Icon;
        name.text = data.SkillName;
        decs.text = data.GetNewDesc();
    }
}
