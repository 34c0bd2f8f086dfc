/*
 * Drives the main card panel: level, star, quality and aptitude buttons, the star-experience
 * slider, and switching between the equipment and gem tabs with their red points. Init finds child
 * objects by path, builds four gem slot items and hooks the tab colliders. Start wires the upgrade
 * buttons. UpdateUi reads the current card from the UiCardData singleton, fills the labels and
 * slider, then calls TypeChange to re-apply the tab stored in UiCardData. Update clears the
 * level-up send lock every half second and, while a press is held, sends repeated item-use
 * requests with growing counts. Server replies go to UpgradCallBack or UpqualityCallback, which
 * refresh UiCardData and the card panel.
 */
using Client.Data;
using Client;
using Net;
using UnityEngine;
using Net.Data;
using DataMgr;
using System;
using System.Collections.Generic;
using UI;
using GemStone = Client.Data.GemStone;

public class UiCardMain : UiCommon {

    public UILabel lbStarExps;

    public UIButton btnUpgradLevel;
    public UIButton btnUpgradLevelPanel;
    public UIButton btnAptitude;
    public UIButton btnUpgradStar;
    public UIButton btnUpgradUp;
    public GameObject btnChalange;
    public GameObject upStarEffect;

    public UiCardModel uiCardModel;

    public UISlider sliderStar;

    public UiEquipsBg uiEquipGroup;
    public UILabel lbDengJi;
    public UILabel mNickName;
    public UILabel btnChalengeName;

    public UIButton btnEquipStarMaster;
    public GameObject chanlengeRed;

    /// <summary>
    /// mCurrentTime holds when the press began, mPreTime when the last repeat fired, and mPress
    /// whether the button is still held; Update reads all three.
    /// </summary>
    private float mCurrentTime;
    private float mPreTime;
    private bool mPress;

    public GameObject masterbtn;

    private GameObject gemBtn;
    private GameObject equipBtn;
    private GameObject btnParent;
    private GameObject gemBtnCollider;
    private GameObject equipBtnCollider;
    private GameObject gemRedPoint;
    private GameObject equipRedPoint;
    private GameObject equipParent;
    private GameObject gemParent;

    private UI.UIGemItem[] gemItems;

    private GameObject wearEffect;
    private UITweener tween;
    private UILabel lblproTiSHi;

    /// <summary>
    /// fAddTime accumulates frame time; when it passes 0.5 Update clears isSendMsg, which blocks a
    /// second uplevel request until then.
    /// </summary>
    private float fAddTime = 0;
    private bool isSendMsg = false;
    private Client.Data.Card card;

    public override void Init()
    {
        base.Init();
        GameObject goFather = gameObject;

        masterbtn = PanelTools.Find(gameObject, "ChengZhangDaShi/RuKou");
        UIEventListener.Get(masterbtn).onClick = OnMasterClick;

        btnParent = PanelTools.Find(goFather, "Button");
        equipBtn = PanelTools.Find(goFather, "Button/EquipButton");
        gemBtn = PanelTools.Find(goFather, "Button/GemButton");

        equipParent = PanelTools.Find(goFather, "UiCardEquipGroup");
        gemParent = PanelTools.Find(goFather, "CardGemstone");

        gemBtnCollider = PanelTools.Find(btnParent, "ButtonBg/Label2");
        equipBtnCollider = PanelTools.Find(btnParent, "ButtonBg/Label1");

        gemRedPoint = PanelTools.Find(goFather, "Button/ButtonBg/GemRed");
        equipRedPoint = PanelTools.Find(goFather, "Button/ButtonBg/EquipRed");

        // Four gem slots map to children GemItem1 to GemItem4 with indices 0 to 3; each slot calls
        // UpdateSelcetState back so all slots refresh together.
        gemItems = new UIGemItem[4];
        for (int i = 0; i < gemItems.Length; i++)
        {
            gemItems[i] = new UIGemItem(PanelTools.Find(goFather, "CardGemstone/GemItem" + (i + 1)), i, false, UpdateSelcetState, CardShowType.SelfCard);
        }

        UIEventListener.Get(gemBtnCollider).onClick = OnTypeClick;
        UIEventListener.Get(equipBtnCollider).onClick = OnTypeClick;

        wearEffect = PanelTools.Find(goFather, "WearEffect");
        lblproTiSHi = PanelTools.Find<UILabel>(wearEffect, "ShuXing/Label");
        tween = wearEffect.GetComponent<UITweener>();
        // When the wear effect's tween ends, the effect is hidden and the gem suit panel may open.
        tween.onFinished.Add(new EventDelegate(TweenFinish));
        wearEffect.SetActive(false);
    }

    void TweenFinish()
    {
        wearEffect.SetActive(false);

        // The suit panel opens only while the gem tab is active and the gem data asks for it.
        if (Singleton<UiCardData>.me.buttonType == UiCardData.NButtonType.NGemType && DataMgr.DataManager.getGemData().IsShowSuitPanel())
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GemSuit);
        }
    }

    void OnMasterClick(GameObject go)
    {
        if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.CardEnchance))
        {
            // The current tab and a show flag are stored in the master growth data before the card
            // panel is hidden and card enhancement opens for the current card.
            DataManager.getMasterGrowthData().cardTab = Singleton<UiCardData>.me.tab;
            DataManager.getMasterGrowthData().cardTabShow = true;
            PanelManage.me.getPanelById(PanelID.CardPanel).SetVisible(false);
            DataManager.getMasterGrowthData().OpenMasterGrowData(MasterGrowthType.CardEnhance, Singleton<UiCardData>.me.card);
        }
    }

    public void UpdateWearEffect(Dictionary<int, int> Prop, Dictionary<int, int> PersentProp, bool isWear)
    {
        DataManager.getGemData().UpdateWearEffect(wearEffect, tween, lblproTiSHi, Prop, PersentProp, isWear);
    }

    void OnTypeClick(GameObject go)
    {
        // The clicked collider's name picks the tab: "Label1" switches to equipment, "Label2" to
        // gems.
        if (go.name == "Label1")
        {
            TypeChange(equipBtn, gemBtn, UiCardData.NButtonType.NEquipType);
        }
        else if (go.name == "Label2")
        {
            GoToGemShow();
        }
    }

    public void UpdateSelcetState()
    {
        for (int i = 0; i < gemItems.Length; i++)
        {
            gemItems[i].UpdateChooseState();
            gemItems[i].UpdateCardMainRedpoint();
        }
    }

    public void GoToGemShow()
    {
        TypeChange(gemBtn, equipBtn, UiCardData.NButtonType.NGemType);
    }

    /// <summary>
    /// Shows one tab button and hides the other, records the type in UiCardData so later UpdateUi
    /// calls restore it, and points the gem data at the current card before the gem slots refresh.
    /// </summary>
    void TypeChange(GameObject showObj, GameObject hideObj, UiCardData.NButtonType mType)
    {
        showObj.SetActive(true);
        hideObj.SetActive(false);

        Singleton<UiCardData>.me.buttonType = mType;

        DataManager.getGemData()._card = Singleton<UiCardData>.me.card;

        UpdateGemStone();

        // The master button is hidden first and turned back on only in the equipment branch, so it
        // is visible on that tab alone.
        masterbtn.SetActive(false);

        if (mType == UiCardData.NButtonType.NEquipType)
        {
            SetBtnSHow(true);
            // On the equipment tab the gem red point reflects whether any gem slot needs
            // attention, and the equipment red point is always off.
            SetGemRed();
            masterbtn.SetActive(true);
        }
        else
        {
            SetBtnSHow(false);
            // On the gem tab the slots are refreshed again, then selection and red points; the
            // tab's own red point and the wear effect are hidden.
            UpdateGemStone();
            UpdateSelcetState();
            UpdateRedPoint();
            gemRedPoint.SetActive(false);

            wearEffect.SetActive(false);
        }
    }

    void SetBtnSHow(bool isEquip)
    {
        equipParent.SetActive(isEquip);
        gemParent.SetActive(!isEquip);
    }

    void SetGemRed()
    {
        gemRedPoint.SetActive(IsRedGemRedPoint());
        equipRedPoint.SetActive(false);
    }

    public void UpdateRedPoint()
    {
        for (int i = 0; i < gemItems.Length; i++)
        {
            gemItems[i].UpdateCardMainRedpoint();
        }
    }

    public bool IsRedGemRedPoint()
    {
        for (int i = 0; i < gemItems.Length; i++)
        {
            // Returns true at the first slot whose IsMainRed holds; false only after all four are
            // checked.
            if (gemItems[i].IsMainRed())
                return true;
        }

        return false;
    }

    public void UpdateGemStone()
    {
        for (int i = 0; i < gemItems.Length; i++)
        {
            GemStone gemstone = null;
            // Slot i takes entry i of mainPanel.gems, so that array needs at least four entries.
            gemstone = Singleton<UiCardData>.me.mainPanel.gems[i];

            gemItems[i].SetGemStone(i, gemstone, UiCardData.GetmStoneRedType.none, ItemType.CardMainType);
        }
    }

	public void Start ()
	{
        UIEventListener.Get(btnUpgradLevel.gameObject).onClick = OnButtonUpgradeLevelClick;
        UIEventListener.Get(btnUpgradStar.gameObject).onClick = OnButtonUpgradeStarClick;
        UIEventListener.Get(btnUpgradUp.gameObject).onClick = OnButtonUpgradeUpClick;
        UIEventListener.Get(btnUpgradLevelPanel.gameObject).onClick = OnOpenLevelUpHandle;
        UIEventListener.Get(btnAptitude.gameObject).onClick = OnAptitudeHandle;
    }

    void OnOpenLevelUpHandle(GameObject go)
    {
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CardLevelUpPanel);
    }

    void OnAptitudeHandle(GameObject go)
    {
        if (!Singleton<UiCardData>.me.isCanClick)
            return;

        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.AptitudeMain);
    }

    public void OnButtonUpgradeUpClick(GameObject go)
    {
        // setCopyCard runs before the request is sent, so whatever it records reflects the card
        // before the step-up.
        DataMgr.DataManager.getUiCardAdvancedData().setCopyCard();
        HttpMgr.me.SendMsg("card/upstep", UpqualityCallback, false, UrlParam.GenParams("id", Singleton<UiCardData>.me.card.card.Id));
    }


    void UpqualityCallback(List<Net.MsgData> allData)
    {
        // The card is refreshed before QualitySuccessPanel opens, then the card panel redraws with
        // false passed to UpdateUi.
        Singleton<UiCardData>.me.UpdateCard();
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QualitySuccessPanel);

        PanelManage.me.GetPanel<UI.UiCard>(PanelID.CardPanel).UpdateUi(false);
    }

    public void OnButtonUpgradeLevelClick(GameObject go)
    {
        // Because fAddTime is not reset here, the lock lasts anywhere from one frame up to half a
        // second, until Update's next reset.
        if (isSendMsg)
            return;

        isSendMsg = true;
        HttpMgr.me.SendMsg("card/uplevel", UpgradCallBack, false, UrlParam.GenParams("id", Singleton<UiCardData>.me.card.card.Id));
        if (!Singleton<GuideManager>.me.StartGuide(GuideType.CardQualityupBackListHero))
        {
        }
    }

    void UpGradeLevel(int count)
    {
        // A positive drug id means an item is available to use; otherwise the tip Name806 is shown
        // and no request goes out. Replies go to the same UpgradCallBack as a plain level-up.
        if (Singleton<UiCardData>.me.mainPanel.GetDrugId() > 0)
            HttpMgr.me.SendMsg("item/use", UpgradCallBack, false,
                UrlParam.GenParams("id", Singleton<UiCardData>.me.mainPanel.GetDrugId()),
                UrlParam.GenParams("cardid", Singleton<UiCardData>.me.card.card.Id),
                UrlParam.GenParams("count", count));
        else
            PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name806), ErrorID.Def);  
    }

    void OnUpgradeLevelHandle(GameObject go, bool isPress)
    {
        // A press sets both times to now; a release clears mPress, which stops the repeats in
        // Update.
        mPress = isPress;
        if (isPress)
        {
            mPreTime = Time.time;
            mCurrentTime = Time.time;
            Debuger.Log("press");
        }
        else
        {
            mCurrentTime = 0;
        }
    }    
    	
	// Update is called once per frame
	void Update () {
        // F10 opens the aptitude panel directly, without the isCanClick check that
        // OnAptitudeHandle makes.
        if (Input.GetKeyDown(KeyCode.F10))
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.AptitudeMain);
        }

        fAddTime += Time.deltaTime;

        if (fAddTime > 0.5f)
        {
            isSendMsg = false;
            fAddTime = 0;
        }
        if(mPress)
        {
            // Repeats at most once a second after the last one, with the count chosen from the
            // total hold time, largest threshold first. For a press at t=0: t=1 sends 3, t=2 sends
            // 5, t=3 to t=8 send 10, and t=9 onward send 20.
            if (Time.time - mPreTime >= 1.0f)
            {
                Debuger.Log("press time = " + (Time.time - mPreTime));
                mPreTime = Time.time;
                if (Time.time-mCurrentTime >= 9.0f)
                {
                    UpGradeLevel(20);
                }
                else if (Time.time - mCurrentTime >= 3.0f)
                {
                    UpGradeLevel(10);
                }
                else if (Time.time - mCurrentTime >= 2.0f)
                {
                    UpGradeLevel(5);
                }
                else if(Time.time-mCurrentTime >=1.0f)
                {
                    UpGradeLevel(3);
                }
            }
        }
	}

    private void UpdateName()
    {
        if (card != null)
        {
            Singleton<UiCardData>.me.UpdateCard();
        }
    }

    public void UpgradCallBack(List<MsgData> listData)
    {
        for (int i = 0; i < listData.Count; i++)
        {
            int msgId = listData[i].MsgId;
            // Only level-and-exp replies are inspected; other message ids in the list are skipped.
            if (msgId == Convert.ToInt32(MsgId.ACK_LEVEL_AND_EXP))
            {
                CardLevelAndExp cardLaude = MsgJson.JsonDeserializeObject<CardLevelAndExp>(listData[i].Data);
                if (cardLaude.LevelChange > 0)
                {
                    UiCard uicard = PanelManage.me.GetPanel<UI.UiCard>(PanelID.CardPanel);
                    // Turning the level-up object off and on again restarts it, even if it is
                    // already active, before the sound plays.
                    uicard.uplevelGo.SetActive(false);
                    uicard.uplevelGo.SetActive(true);
                    SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0006", AudioManager.ChannelName.Sound, false, false);
                }
            }
        }

        // The card data and card panel are refreshed after every reply, whether or not the level
        // changed.
        Singleton<UiCardData>.me.Refresh(Singleton<UiCardData>.me.index);
        PanelManage.me.GetPanel<UI.UiCard>(UI.PanelID.CardPanel).UpdateUi();
    }

    public void OnButtonUpgradeStarClick(GameObject go)
    {
        if (!Singleton<UiCardData>.me.isCanClick)
            return;

        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UICardUpstarView);
    }

    void OnButtonClickChalangeHandle(GameObject go)
    {
        Singleton<UiCardData>.me.SetTab(UiCardData.Tab.Cultivate);
    }

    public override void UpdateUi()
    {
        upStarEffect.SetActive(false);

        card = Singleton<UiCardData>.me.card;
        lbDengJi.text = "Lv." + card.card.Level.ToString();
        // A CardName2 of "0" is shown as an empty nickname.
        mNickName.text = card.data.CardName2 == "0" ? string.Empty : card.data.CardName2;

        UpdateName();
        UiCardData.MainPanel mainPanel = Singleton<UiCardData>.me.mainPanel;
        // starMaxExp of -1 fills the slider and shows the Name181 text instead of a ratio.
        if( mainPanel.starMaxExp == -1 )
        {
            sliderStar.value = 1;
            lbStarExps.text = Singleton<StringManager>.me.GetById(StringIndex.Name181);
        }
        else 
        {
            // For 30 of 60 exp the slider is 0.5 and the label reads "30/60". The star-up effect
            // shows once the ratio reaches 1 while the card has fewer than 5 stars.
            sliderStar.value = (float)(mainPanel.starExp) / (float)(mainPanel.starMaxExp);
            lbStarExps.text = mainPanel.starExp.ToString() + "/" + mainPanel.starMaxExp;
            upStarEffect.SetActive(sliderStar.value >= 1 && card.card.Star < 5 ? true : false);
        }

        // At 5 and 10 stars the star button shows the Name1225 or Name1226 text; every other star
        // count shows Name905.
        switch(card.card.Star)
        {
            case 5:
                PanelTools.FindChild<UILabel>(btnUpgradStar.gameObject, "WenZi").text = Singleton<StringManager>.me.GetById(StringIndex.Name1225);// "转阶";
                break;
            case 10:
                PanelTools.FindChild<UILabel>(btnUpgradStar.gameObject, "WenZi").text = Singleton<StringManager>.me.GetById(StringIndex.Name1226);// "转职";
                break;
            default:
                PanelTools.FindChild<UILabel>(btnUpgradStar.gameObject, "WenZi").text = Singleton<StringManager>.me.GetById(StringIndex.Name905);// "升星";
                break;
        }

        uiEquipGroup.UpdateUi();
        UiCardData.NButtonType btnType = Singleton<UiCardData>.me.buttonType;

        SystemUnlockData lockGemData = Singleton<Table<SystemUnlockData>>.me.GetById((int)SystemUnlockType.GemStoneOpen);
        int playerLev = Singleton<UserData>.me.player.TeamLevel;
        // The equipment/gem tab bar appears only once the team level reaches the level the gem
        // unlock entry requires.
        bool showSixth = playerLev >= lockGemData.NeedLevel;
        btnParent.SetActive(showSixth);

        // The gem type shows the gem button and hides the equipment one; the equipment type does
        // the reverse.
        GameObject show = btnType == UiCardData.NButtonType.NGemType ? gemBtn : equipBtn;
        GameObject hide = btnType == UiCardData.NButtonType.NEquipType ? gemBtn : equipBtn;

        TypeChange(show, hide, btnType);
    }

    public void guideLevelup()
    {
        // Uses a fixed count of 2 through the same drug-item path as the held press.
        UpGradeLevel(2);
    }
}
