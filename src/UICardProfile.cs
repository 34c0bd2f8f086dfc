/*
 * Fills the card summary header from the shared UiCardData singleton: head icon and frame,
 * experience bar, profession, level, name with quality colours, stars and battle power. It also
 * opens the gain panel for missing materials or fragments. Init must run first, because it looks
 * up the icon, frame and slider label children that UpdateUi writes to. UpdateUi ends by calling
 * UpdateFpText, which compares the current card's id with the one shown last to choose between an
 * animated change and a plain reset. resetId clears that stored id, so the next refresh writes the
 * value without animation.
 */
using System.Collections.Generic;
using UnityEngine;
using Net;
using Client.Data;
using Net.Data;
using Newtonsoft.Json;
using UI;
using Card = Client.Data.Card;


public class UiCardProfile : UiCommon
{
   
	public UILabel lbLevelName;			//当前卡牌等级
	public UILabel lbProfession;		//当前卡牌职业
	public UILabel lbCardName;			//当前卡牌名字
	public UILabel lbBattle;			//当前卡牌的战斗力
    public UISprite[] talentLables = new UISprite[2];          //资质
	
    public UISprite mQualitySprite;
    public UISprite mCccupation;
    public UILabel mZhiYeLabel;
    public List<GameObject> goStars;    //当前卡牌星级
    public Card card;
	
	public UISlider m_slider;			//进度条
	UILabel m_sliderLabel;				//进度条上面的大小值
	public GameObject m_head;			//卡牌头像
	UISprite m_headIcon;				//卡牌图标
	UISprite m_headBox;					//卡牌底框
	public GameObject[] plus = new GameObject[2];			//资质加号
    
	

	/// <summary>
	/// Zero means nothing has been shown yet. UpdateFpText writes the card id here after each
	/// refresh, and resetId sets it back to zero.
	/// </summary>
	private int cardid;      //上次显示卡牌id
    

    //初始化隐藏插件和列表等
    public override void Init()
    {
        //获取卡牌节点头像
        m_headIcon = PanelTools.FindChild<UISprite>(m_head, "Icon");
        //获取卡牌节点头像底框
        m_headBox = PanelTools.FindChild<UISprite>(m_head, "Kuang");
        //获取经验条上面的label
        m_sliderLabel = PanelTools.FindChild<UILabel>(m_slider.gameObject, "Label");
        //设置当前卡牌的战斗力
        lbBattle.text = "0";
    }


    //跳转到获取碎片界面
    void ToGetItem(GameObject go)
    {
        // The gain panel's fields are set before SwitchPanel shows it. Type 1 asks for an item,
        // while ToGetHeroFrag uses type 0 for hero fragments.
        UIHeroGain t = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
        t.m_GainTypeNum = 1;
        // The slot index is the single character at position 9 of the clicked object's name, so a
        // name whose tenth character is '1' selects needItems[1]. A shorter name, or a non-digit
        // at that position, makes Substring or int.Parse throw.
        int id = int.Parse(go.name.Substring(9, 1));
		t.m_GainItemId = Singleton<UiCardData>.me.qualityArea.needItems[id].item.item.Id;
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null, true);
    }

    //跳转到获取英雄碎片界面
    void ToGetHeroFrag(GameObject go)
    {
        // Clicks do nothing while UiCardData.isCanClick is false.
        if (Singleton<UiCardData>.me.isCanClick)
        {
            UIHeroGain t = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
            Card card = Singleton<UiCardData>.me.card;
            // The fragment id comes from the CardStarData row keyed by the card's own id, read
            // through that row's NeedItemId.
            t.m_GainHeroid = Singleton<Table<CardStarData>>.me.GetById(card.card.Id).NeedItemId;
            t.m_GainTypeNum = 0;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null, true);
        }
    }
	//跟新界面
    public override void UpdateUi()
    {
        //获取当前卡牌信息
        card = Singleton<UiCardData>.me.card;
        //获取卡牌头像图片名并设置到头像图标上
        ParameterDef.SetHeadAtlasAndIcon(m_headIcon, card.GetCard2DFigurelName());
        //更新资质显示
        Utils.TalentShow(card, talentLables[0]);
        //设置卡牌节点头像底框
        m_headBox.spriteName = CardUtils.getQualityBoxName(card.card.Quality);
        //设置经验条上面的label显示
        m_sliderLabel.text = Singleton<UiCardData>.me.mainPanel.levelExp + "/" +
            Singleton<UiCardData>.me.mainPanel.levelMaxExp;
        //设置滑动条的进度值
		m_slider.value = (float)Singleton<UiCardData>.me.mainPanel.levelExp / (float)Singleton<UiCardData>.me.mainPanel.levelMaxExp;
        //判断当前卡牌职业
        switch (card.data.CardProf)
        {
            // Profession codes 1 to 4 write the same localized string to both lbProfession and
            // mZhiYeLabel. Any other code leaves both labels showing their previous text.
            case 1:
                //设置当前卡牌为战士
                lbProfession.text =  Singleton<StringManager>.me.GetById(StringIndex.Name186);
                mZhiYeLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name186);
                break;
            case 2:
                //设置当前卡牌为法师
                lbProfession.text =  Singleton<StringManager>.me.GetById(StringIndex.Name187);
                mZhiYeLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name187);
                break;
            case 3:
                //设置当前卡牌为辅助
                lbProfession.text =  Singleton<StringManager>.me.GetById(StringIndex.Name188);
                mZhiYeLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name188);
                break;
            case 4:
                //设置当前卡牌为弓箭手
                lbProfession.text =  Singleton<StringManager>.me.GetById(StringIndex.Name189);
                mZhiYeLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name189);
                break;
            default:
                break;
        }
        
        //设置卡牌名字上面显示当前卡牌的等级
		lbLevelName.text = card.card.Level + "";
        //设置显示当前卡牌的名字和星阶
        lbCardName.text = card.data.CardName + Singleton<UiCardData>.me.JinjieNum(false);

        // GetColorsByQuality must return at least three colours: index 0 and 1 become the name's
        // gradient top and bottom, and index 2 its effect colour.
        Color[] c = Singleton<UiCardData>.me.GetColorsByQuality(card.card.Quality);
		lbCardName.gradientTop = c[0];
		lbCardName.gradientBottom = c[1];
		lbCardName.effectColor = c[2];

        

        //跟新显示战力
        UpdateFpText();
        //设置资质等级
        int taletnum = 0;
        if (Singleton<UiCardData>.me.card.card.Quality >= 1 && Singleton<UiCardData>.me.card.card.Quality < 2)
        {
            //白资质
            taletnum = -1;
        }
        else if (Singleton<UiCardData>.me.card.card.Quality >= 2 && Singleton<UiCardData>.me.card.card.Quality < 4)
        {
            //绿资质
            taletnum = 0;
        }
        else if (Singleton<UiCardData>.me.card.card.Quality >= 4 && Singleton<UiCardData>.me.card.card.Quality < 7)
        {
            //蓝资质
            taletnum = 1;
        }
        else if (Singleton<UiCardData>.me.card.card.Quality >= 7 && Singleton<UiCardData>.me.card.card.Quality < 11)
        {
            //紫资质
            taletnum = 2;
        }
        else if (Singleton<UiCardData>.me.card.card.Quality >= 11)
        {
            //金资质
            taletnum = 11;
        }

       

        // The profession icon is keyed by the same CardProf code as the switch above.
        mCccupation.spriteName = CardUtils.GetProfIconName(Singleton<UiCardData>.me.card.data.CardProf);

        CardUtils.CardStarView(goStars, card.card.Star, PanelTools.FindChild(this.gameObject, "Star"), new Vector3(10.0f, -18.0f, 0.0f), 1, 46);
    }

    //刷新显示战力
    public void UpdateFpText()
    {

        // Re-reads the current card, since OneUpSkillBack on the skill page calls this method
        // without calling UpdateUi first.
        card = Singleton<UiCardData>.me.card;
        // A zero id means nothing has been shown since start or since resetId, so the value is
        // written directly with no animation.
        if (cardid != 0)
        {
            if (cardid == card.card.Id)
            {
                int oldValue = 0;
                // If the label text is not a plain integer, oldValue stays 0 and no animation
                // plays.
                int.TryParse(lbBattle.text, out oldValue);
                // For example, if the label shows 1200 and Fp is now 1350, PlayEffect animates
                // from 1200 to 1350. Equal values or a zero old value skip the animation.
                if (oldValue > 0 && oldValue != card.card.Fp)
                {
                    Utils.PlayEffect(lbBattle, oldValue, card.card.Fp, true);
                }
            }
            else
            {
                // A different card is now shown. The child named poserLabel is hidden and any
                // NumberRolling is reset, so the previous card's animation cannot overwrite the
                // new value.
                GameObject go = PanelTools.FindChild(lbBattle.gameObject, "poserLabel");
                if (go != null)
                {
                    go.SetActive(false);
                }
                NumberRolling numberRolling = lbBattle.GetComponent<NumberRolling>();
                if (numberRolling != null)
                {
                    numberRolling.Reset();
                }
                lbBattle.text = UserData.getPowerStr(card.card.Fp);
            }
        }
        else
        {
            lbBattle.text = UserData.getPowerStr(card.card.Fp);
        }
        // Stored on every path, so the next call can tell a refresh of the same card from a switch
        // to another card.
        cardid = card.card.Id;
    }

    /// <summary>
    /// Call this before a fresh showing so the next UpdateFpText writes the battle value without
    /// animating from the old one.
    /// </summary>
    public void resetId()
    {
        cardid = 0;
    }
}
