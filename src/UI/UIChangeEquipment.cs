using System;
using System.Collections;
using System.Collections.Generic;
using Client;
using Client.Data;
using DataMgr;
using Holoville.HOTween;
using Net;
using Newtonsoft.Json.Linq;
using UI;
using UnityEngine;

/// <summary>
/// Detail view for one equipment piece, shown on top of the card panel. Init caches the widgets and
/// wires the fixed buttons once. UpdateUi refills every field from the shared equip-strength data
/// each time the panel is shown. The button handlers either switch to the upgrade panel after
/// setting its mode, or send "equip/on" and refresh the card panel from the reply.
/// </summary>
public class UIChangeEquipment : UiCommon
{
    #region 成员变量
    UILabel mEquipName;//装备名称
    UILabel mEquipLevel;//装备等级
    UILabel mEquipType;//装备品质
    UILabel mEquipDes;//装备描述

    /// <summary>
    /// One entry per suit piece. Init fills all four, and UpdateSuite matches them by index 0..3
    /// against the suit's equipment array.
    /// </summary>
    private SuitItems[] suititems = new SuitItems[4];
    UISprite mEquipIcon;//图标
    UISprite mEquipKuang;//品质框
    UISprite mDi;
    UILabel mLevel;//等级
    UILabel mStrLevel;
    /// <summary>
    /// Init fills all four labels of each array, but UpdateUi only passes strength label 0 and
    /// up-star labels 0 and 1 to the property formatter.
    /// </summary>
    UILabel[] StrengthShuXingType = new UILabel[4];
    UILabel[] UpStarShuXingType = new UILabel[4];
    UILabel suiteName;
    UILabel lblRefine;
    UILabel mEquipPj;
    UILabel mOnTiHuanLab;
    /// <summary>
    /// Three suit-bonus lines, one each for Attr1, Attr2 and Attr3 of the suit table row.
    /// </summary>
    private UILabel[] equipSuiteLab = new UILabel[3];

    GameObject mSuite;

    /// <summary>
    /// mStars are the lit stars and mStarsDi the background slots behind them; both are indexed
    /// 0..5 to match the StarClone0..5 and Di0..5 children.
    /// </summary>
    GameObject[] mStars = new GameObject[6];
    GameObject[] mStarsDi = new GameObject[6];
    GameObject StrengthenBtn;//强化
    GameObject objRefineBtn;
    public UnityEngine.GameObject mEquipBackBtn;//卸下装备
    GameObject mEquipBapBtn;//从背包
    GameObject ShuXingContrastBtn;//属性对比
    GameObject upStarBtn;//升星
    GameObject objBindBtn;//绑定武器
    GameObject FanHuiBtn;//返回
    GameObject miaoShu;
    GameObject mSuiteLab;

    /// <summary>
    /// Only reassigned by UpdataPropertyShow; UpdateUi passes the current equip directly instead.
    /// </summary>
    Equip m_Equip = new Equip();
    /// <summary>
    /// Holds the selected equipment from the card data; UpdateUi stops early when it is null.
    /// </summary>
    private Equip mEquip;
    UIScrollView scrollView;
    UILabel lblRefineLv;
    #endregion

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
        miaoShu = PanelTools.Find(gameObject, "ScrollViewBody/ScrollView/Grid/MiaoShu");
        mSuite = PanelTools.Find(gameObject, "ScrollViewBody/ScrollView/Grid/TaoZhuangShuXing");//套装属性
        mSuiteLab = PanelTools.Find(gameObject, "ScrollViewBody/ScrollView/Grid/TaoZhuangXiangQing/Label");//套装提示
        mEquipName = PanelTools.Find<UILabel>(gameObject, "Name");//名字
        mEquipType = PanelTools.Find<UILabel>(gameObject, "LeiXing");//类型

        mEquipDes = PanelTools.Find<UILabel>(gameObject, "ScrollViewBody/ScrollView/Grid/MiaoShu/MiaoShu");//描述
        mEquipIcon = PanelTools.Find<UISprite>(gameObject, "Icon/Tu");//图标
        mEquipKuang = PanelTools.Find<UISprite>(gameObject, "Icon/Kuang");//颜色品
        mOnTiHuanLab = PanelTools.Find<UILabel>(gameObject, "XieXiaButton/Label");//卸下装备或替换装备

        mLevel = PanelTools.Find<UILabel>(gameObject, "Icon/DengJi");//等级
        mStrLevel = PanelTools.Find<UILabel>(gameObject, "ScrollViewBody/ScrollView/Grid/QiangHuaDengJi/DengJi");//强化等级
        // Set once here; UpdateUi supplies the visible color through a color tag at the start of
        // the text.
        mStrLevel.color = Color.white;
        scrollView = PanelTools.Find<UIScrollView>(gameObject, "ScrollViewBody/ScrollView");
        suiteName = PanelTools.Find<UILabel>(gameObject, "ScrollViewBody/ScrollView/Grid/TaoZhuangShuXing/WenZi");
        mDi = PanelTools.Find<UISprite>(gameObject, "Icon/Di");

        objRefineBtn = PanelTools.Find(gameObject, "ScrollViewBody/ScrollView/Grid/JingLian/ShengXing");
        UIEventListener.Get(objRefineBtn).onClick = OnRefineBtnClick;
        lblRefine = PanelTools.Find<UILabel>(gameObject, "ScrollViewBody/ScrollView/Grid/JingLian/ShuXing1/ShuXing");
        lblRefineLv = PanelTools.Find<UILabel>(gameObject, "ScrollViewBody/ScrollView/Grid/JingLian/DengJi/DengJi");


        // Runs 1..4 because the child objects are numbered from 1 (ShuXing1, TuBiao1), while the
        // arrays are 0-based, hence i - 1 everywhere. OnTuBiaoClick later reads that same digit
        // back from the object name.
        for (int i = 1; i <= 4; i++)
        {
            StrengthShuXingType[i - 1] = PanelTools.Find<UILabel>(gameObject, "ScrollViewBody/ScrollView/Grid/QiangHua/ShuXing" + i + "/ShuXing");
            UpStarShuXingType[i - 1] = PanelTools.Find<UILabel>(gameObject, "ScrollViewBody/ScrollView/Grid/ShengXing/ShuXing" + i + "/ShuXing");
            suititems[i - 1] = new SuitItems();
            suititems[i - 1].mObj = PanelTools.Find(gameObject, "ScrollViewBody/ScrollView/Grid/TaoZhuangShuXing/TuBiao" + i);
            suititems[i - 1].icon = PanelTools.Find<UISprite>(gameObject, "ScrollViewBody/ScrollView/Grid/TaoZhuangShuXing/TuBiao" + i + "/Sprite");
            suititems[i - 1].kuang = PanelTools.Find<UISprite>(gameObject, "ScrollViewBody/ScrollView/Grid/TaoZhuangShuXing/TuBiao" + i + "/Kuang");
            suititems[i - 1].name = PanelTools.Find<UILabel>(gameObject, "ScrollViewBody/ScrollView/Grid/TaoZhuangShuXing/TuBiao" + i + "/Label");
            suititems[i - 1].Di = PanelTools.Find<UISprite>(gameObject, "ScrollViewBody/ScrollView/Grid/TaoZhuangShuXing/TuBiao" + i + "/Di");
            suititems[i - 1].jh = PanelTools.Find(gameObject, "ScrollViewBody/ScrollView/Grid/TaoZhuangShuXing/TuBiao" + i + "/JiaHao");
            suititems[i - 1].physicKuang = PanelTools.Find<UITexture>(gameObject, "ScrollViewBody/ScrollView/Grid/TaoZhuangShuXing/TuBiao" + i + "/Texture");
            // Each suit slot sends its effect update back through this panel to the card panel, so
            // SuitItems needs no panel reference of its own.
            suititems[i - 1].UpdateEffect = UpdateEffect;
            // All four slots share one handler, which finds the slot from the clicked object's
            // name.
            UIEventListener.Get(suititems[i - 1].mObj).onClick = OnTuBiaoClick;
        }
        objBindBtn = PanelTools.Find(gameObject, "BangDing");
        // The bonus labels are XiaoGuo1..XiaoGuo3, hence i + 1 in the path.
        for (int i = 0; i < 3; i++)
        {
            equipSuiteLab[i] = PanelTools.Find<UILabel>(gameObject, "ScrollViewBody/ScrollView/Grid/TaoZhuangShuXing/XiaoGuo" + (i + 1) + "/ShuXing1/ShuXing");
            equipSuiteLab[i].color = Color.white;
        }
        for (int i = 0; i < 6; i++)
        {
            mStars[i] = PanelTools.Find(gameObject, "ScrollViewBody/ScrollView/Grid/ShengXing/DengJi/Stars/StarClone" + i);
            mStarsDi[i] = PanelTools.Find(gameObject, "ScrollViewBody/ScrollView/Grid/ShengXing/DengJi/Stars/Di/Di" + i);
        }
        StrengthenBtn = PanelTools.Find(gameObject, "ScrollViewBody/ScrollView/Grid/QiangHua/QiangHuaButton");
        mEquipBackBtn = PanelTools.Find(gameObject, "XieXiaButton");

        FanHuiBtn = PanelTools.Find(gameObject, "FanHuiButton");
        UIEventListener.Get(FanHuiBtn).onClick = OnFanHuiBtnClick;
        UIEventListener.Get(StrengthenBtn).onClick = OnStrengthenBtnClick;
        upStarBtn = PanelTools.Find(gameObject, "ScrollViewBody/ScrollView/Grid/ShengXing/ShengXing");
        UIEventListener.Get(upStarBtn).onClick = UpStarBtnClick;
    }
    /// <summary>
    /// Forwards to the card panel's UpdateEffect with the same arguments.
    /// </summary>
    private void UpdateEffect(bool isBind, bool boolen, UITexture tex)
    {
        PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).UpdateEffect(isBind, boolen, tex);
    }
    private void OnRefineBtnClick(GameObject go)
    {
        // Returns before changing anything when refine is locked. Otherwise the mode is set on the
        // upgrade panel before the switch, so that panel opens on its refine view.
        if (!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.EquipRefine, true))
        {
            return;
        }
        PanelManage.me.GetPanel<UIUpStartEquip>(PanelID.EquipUpStar).mType = UpEquipType.Refine;
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipUpStar, null, true);
    }
    private void OnTuBiaoClick(GameObject go)
    {
        // Slot names are "TuBiao" plus one digit, so the character at index 6 is the slot number.
        // For example, "TuBiao3" gives 3 - 1 = 2. The slot's mEquip must already have been set by
        // SuitItems.Show through UpdateSuite.
        int index = int.Parse(go.name.Substring(6, 1)) - 1;
        DataManager.getGainData().SetType(PanelFromType.Card, UiCardData.Tab.EquipChangeArea);
        UIHeroGain panel = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
        DataManager.getGainData().SetType(PanelFromType.Card, UiCardData.Tab.EquipChangeArea);
        // Sets the gain type and the item to look up on the gain panel before switching to it.
        panel.m_GainTypeNum = 1;
        panel.m_GainItemId = suititems[index].mEquip.item.Id;
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel);
    }
    private void UpStarBtnClick(GameObject go)
    {
        if (!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.EquipStarOpen, true))
        {
            return;
        }
        PanelManage.me.GetPanel<UIUpStartEquip>(PanelID.EquipUpStar).mType = UpEquipType.UpStar;
        // Same pattern as refine: check the unlock, set the upgrade panel's mode, then switch.
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipUpStar, null, true);
    }

    /// <summary>
    /// 关闭按钮回调
    /// </summary>
    /// <param name="go"></param>
    private void OnFanHuiBtnClick(GameObject go)
    {
        // Clears the selection state, setting equipIndex to -1, and returns the tab to EquipArea,
        // then redraws the card panel so it leaves this detail view.
        Singleton<UiCardData>.me.isClickQuality = false;
        Singleton<UiCardData>.me.mainPanel.equipIndex = -1;
        Singleton<UiCardData>.me.SetTab(UiCardData.Tab.EquipArea);
        PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).UpdateUi();
    }

    /// <summary>
    /// 更新UI
    /// </summary>
    public override void UpdateUi()
    {
        scrollView.ResetPosition();
        // Places the scroll view's panel one depth above the card panel root so its contents draw
        // on top.
        scrollView.GetComponent<UIPanel>().depth = PanelManage.me.getPanelById(PanelID.CardPanel).Root.GetComponent<UIPanel>().depth+1;
        mEquip = null;
        mEquip = Singleton<UiCardData>.me.mainPanel.showEquip;
        // With no selected equipment, every widget keeps whatever the previous call put there.
        if (mEquip == null)
        {
            return;
        }
        objBindBtn.SetActive(false);
        // The button label and click handler are reassigned on every refresh. Equipment already
        // worn gets unequip, and anything else gets equip.
        if (Singleton<UiCardData>.me.mainPanel.isNowEquip)
        {
            mOnTiHuanLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name447);
            UIEventListener.Get(mEquipBackBtn).onClick = OnEquipBackBtnClick;
        }
        else
        {
            mOnTiHuanLab.text = Singleton<StringManager>.me.GetById(StringIndex.Name442);
            UIEventListener.Get(mEquipBackBtn).onClick = OnChangeEquipBtnClick;
        }
        
        // A suitId of 0 means the piece belongs to no suit, so the suit block is hidden and the
        // description is moved up.
        if (DataManager.getEquipStrengthData().suitId == 0)
        {
            mSuite.SetActive(false);
            ResGrid(true);
        }
        else {
            mSuite.SetActive(true);
            UpdateSuite();
            ResGrid(false);
        }
        // Shows strength level against team level; for example, level 12 with team level 30 shows
        // "12/30".
        mStrLevel.text = "[FADCA0FF]" + DataManager.getEquipStrengthData().EquipLevel+"/"+Singleton<UserData>.me.player.TeamLevel;//强化等级
        mLevel.text = "+" + DataManager.getEquipStrengthData().EquipLevel;//等级
        mEquipName.text = DataManager.getEquipStrengthData().EquipName;
        Color[] colors = Singleton<UiCardData>.me.GetColorsByQuality(DataManager.getEquipStrengthData().EquipQuality);
        mEquipName.color = colors[0];
        mEquipType.text = DataManager.getEquipStrengthData().GetEquipType(
            DataManager.getEquipStrengthData().m_CurrentEquip.EquipDatas.Type);
        mEquipDes.text = DataManager.getEquipStrengthData().EquipDes;
        ParameterDef.SetItemAtlasAndIcon(mEquipIcon, DataManager.getEquipStrengthData().IconName);//图片
        mEquipKuang.spriteName = CardUtils.getQualityBoxName(DataManager.getEquipStrengthData().EquipQuality);
        // m_BgQuality is indexed by quality - 1, so quality 1 uses entry 0 and quality must be at
        // least 1.
        mDi.spriteName = GameData.m_BgQuality[DataManager.getEquipStrengthData().EquipQuality - 1];

        // Star is divided by 10 with integer division. For example, Star 35 gives num 3, so stars
        // 0..2 are shown and 3..5 hidden.
        int num = DataManager.getEquipStrengthData().m_CurrentEquip.equip.Star / 10;
        for (int i = 0; i < 6; i++)
        {
            mStars[i].SetActive(i < num);
        }
        // Background slots show how many stars this piece can reach, independent of how many are
        // lit.
        int starNum = DataManager.getEquipStrengthData().maxUpStarNum;
        for (int i = 0; i < 6; i++)
        {
            mStarsDi[i].SetActive(i < starNum);
        }
        // The refine level is always shown out of 5.
        lblRefineLv.text = DataManager.getEquipStrengthData().jingLianLv + "/" + 5;

        // The data helper fills the strength, up-star and refine labels from the current
        // equipment.
        DataManager.getEquipStrengthData().UpdataPropertyShow(StrengthShuXingType[0], UpStarShuXingType[0], UpStarShuXingType[1], lblRefine, DataManager.getEquipStrengthData().m_CurrentEquip, false);
    }
    /// <summary>
    /// true is passed when there is no suit: the hint label shows and the description sits at y
    /// -420. false hides the hint and moves the description down to -696.49 to make room for the
    /// suit block.
    /// </summary>
    void ResGrid(bool boolen)
    {
        if (boolen)
        {
            mSuiteLab.SetActive(true);
            miaoShu.transform.localPosition = new Vector3(234.3089f, -420, 0);
        }
        else {
            mSuiteLab.SetActive(false);
            miaoShu.transform.localPosition = new Vector3(234.3089f, -696.49f, 0);
        }
    }
    void UpdateSuite()
    {
        EquipSuitData data = Singleton<Table<EquipSuitData>>.me.GetById(DataManager.getEquipStrengthData().suitId);
        int onnum = 0;
        // isSuit says whether the card data holds a record for this suit, which provides per-slot
        // worn flags and the worn count.
        bool isSuit = Singleton<UiCardData>.me.suit.mSuit.ContainsKey(DataManager.getEquipStrengthData().suitId);
        // When the suit's pieces are not in suites, the method returns before touching the name or
        // the bonus lines, so they keep their previous text.
        if (DataManager.getEquipStrengthData().suites.ContainsKey(DataManager.getEquipStrengthData().suitId))
        {
            Equip[] equip = DataManager.getEquipStrengthData().suites[DataManager.getEquipStrengthData().suitId];
            // Reads four entries, so the suit's equipment array must hold at least four.
            for (int i = 0; i < 4; i++)
            {
                if (isSuit)
                {
                    // A type of 0 shows the slot greyed out; any other value shows it lit, with
                    // isBind true.
                    if (Singleton<UiCardData>.me.suit.mSuit[DataManager.getEquipStrengthData().suitId].type[i] == 0)
                    {
                        suititems[i].Show(equip[i]);
                    }
                    else
                    {
                        suititems[i].Show(equip[i], true, true);
                    }
                }
                else
                {
                    suititems[i].Show(equip[i]);
                }
            }
            suiteName.text = data.Name;

        }
        else
        {
            return;
        }
        if (isSuit)
        {
            // Number of suit pieces worn; it stays 0 when there is no suit record, which leaves
            // every bonus line grey.
            onnum = Singleton<UiCardData>.me.suit.mSuit[DataManager.getEquipStrengthData().suitId].onNum;
        }
        for (int i = 0; i < 3; i++)
        {
            // The worn count is passed as both suitnum and onNum.
            ShowTaoZhuangXiaoGuo(i, data, onnum, onnum);

        }
    }
    void ShowTaoZhuangXiaoGuo(int index, EquipSuitData suitdata, int suitnum, int onNum) {
        int value = 0;
        int type = 0;
        int attrId = 0;
        switch (index) {
            case 0:
                attrId = suitdata.Attr1;
                value = suitdata.Attr1Value;
                type = suitdata.Attr1Type;
                break;
            case 1:
                attrId = suitdata.Attr2;
                value = suitdata.Attr2Value;
                type = suitdata.Attr2Type;
                break;
            case 2:
                attrId = suitdata.Attr3;
                value = suitdata.Attr3Value;
                type = suitdata.Attr3Type;
                break;
        }
        bool isScreat = true;
        if (suitnum >= 2&&index<suitnum-1)
        {
            isScreat = false;
        }
        string a = string.Empty;
        // The attribute's type only chooses the fourth flag passed to the formatter; the other
        // arguments stay the same.
        if (type == 0)
        {
            a = DataManager.getEquipStrengthData().ShowPropertyToChinese(attrId, value, false, false, null, null, true);
        }
        else
        {
            a = DataManager.getEquipStrengthData().ShowPropertyToChinese(attrId, value, false, true, null, null, true);
        }
        // Trace with suitnum = onNum = 3: index 0 and 1 satisfy index < 2 and turn green, and
        // index 2 fails both tests and gets grey with the Name192 suffix. With the equal values
        // UpdateSuite passes, every inactive line gets the Name192 suffix.
        if (suitnum >= 2)
        {
            if (index < suitnum - 1)
            {
                equipSuiteLab[index].text = "[1AE020FF]" + a;
            }
            else if (index < onNum - 1)
            {
                equipSuiteLab[index].text = "[808080FF]" + a + Singleton<StringManager>.me.GetById(StringIndex.Name1161);
            }
            else
            {
                equipSuiteLab[index].text = "[808080FF]" + a + Singleton<StringManager>.me.GetById(StringIndex.Name192);
            }
        }
        else
        {
            if (index < onNum - 1)
            {
                equipSuiteLab[index].text = "[808080FF]" + a + Singleton<StringManager>.me.GetById(StringIndex.Name1161);
            }
            else
            {
                equipSuiteLab[index].text = "[808080FF]" + a + Singleton<StringManager>.me.GetById(StringIndex.Name192);
            }
        }
    }

    private void UpdataPropertyShow()
    {
        // Takes the current equipment from the strength data, then fills the same labels UpdateUi
        // does.
        m_Equip = DataManager.getEquipStrengthData().m_CurrentEquip;
        DataManager.getEquipStrengthData().UpdataPropertyShow(StrengthShuXingType[0], UpStarShuXingType[0], UpStarShuXingType[1], lblRefine, m_Equip, false);
    }

    /// <summary>
    /// 更换装备按钮回调
    /// </summary>
    public void OnChangeEquipBtnClick(GameObject go)
    {
        // When equipment is locked, this shows its own tip and passes false, unlike the other
        // unlock checks.
        if (!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.EquipOpen, false))
        {
            PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name484), ErrorID.Def);
            return;
        }
        SendChangeMsg();
    }
    void SendChangeMsg()
    {
        // EquipCurrentPos is a 1-based slot: it is reduced by one for the unlock lookup and sent
        // unchanged as addr.
        if (!Singleton<SystemUnlockShowData>.me.CanOpen(Singleton<UiCardData>.me.getUnlockId(DataManager.getEquipStrengthData().EquipCurrentPos - 1), true))
        {
            return;
        }
        // Equips EquipId into that slot of the current card; OnClickCallBack handles the reply.
        HttpMgr.me.SendMsg("equip/on", new MsgCallBackHandler(OnClickCallBack),false, 
            Net.UrlParam.GenParams("cardid", Singleton<UiCardData>.me.card.card.Id),
            Net.UrlParam.GenParams("addr", DataManager.getEquipStrengthData().EquipCurrentPos),
            Net.UrlParam.GenParams("equipid", DataManager.getEquipStrengthData().EquipId));

    }
    /// <summary>
    /// 强化按钮回调
    /// </summary>
    /// <param name="go"></param>
    private void OnStrengthenBtnClick(GameObject go)
    {
        // Sets strengthen mode on the upgrade panel, then switches to it.
        PanelManage.me.GetPanel<UIUpStartEquip>(PanelID.EquipUpStar).mType = UpEquipType.Strength;
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipUpStar, null, true);
    }
    /// <summary>
    /// 卸下装备按钮回调
    /// </summary>
    /// <param name="go"></param>
    private void OnEquipBackBtnClick(GameObject go)
    {
        // Takes the selection again in case it changed since the last UpdateUi.
        mEquip = Singleton<UiCardData>.me.mainPanel.showEquip;
        if (!Singleton<SystemUnlockShowData>.me.CanOpen(Singleton<UiCardData>.me.getUnlockId(Singleton<UiCardData>.me.mainPanel.equipIndex), true))
        {
            return;
        }
        // Unequipping uses the same endpoint with equipid 0. equipIndex is 0-based, so the slot is
        // sent as equipIndex + 1.
        HttpMgr.me.SendMsg("equip/on", new MsgCallBackHandler(OffClickCallBack),false, 
            Net.UrlParam.GenParams("cardid", Singleton<UiCardData>.me.card.card.Id),
            Net.UrlParam.GenParams("addr", Singleton<UiCardData>.me.mainPanel.equipIndex+1),
            Net.UrlParam.GenParams("equipid", 0));
    }

    #region 背包点击回调
    /// <summary>
    /// After a successful equip, isNowEquip is set so the next UpdateUi shows the unequip button.
    /// Card data refreshes before the card panel redraws, and then the strength data is rebuilt for
    /// the same EquipId.
    /// </summary>
    private void OnClickCallBack(List<MsgData> data)
    {
        Singleton<GuideManager>.me.SendEquipGuide();
        Singleton<UiCardData>.me.mainPanel.isNowEquip = true;
        Singleton<UiCardData>.me.UpdateCard();
        Singleton<UiCardData>.me.isClickQuality = false;
        PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).UpdateUi();
        DataManager.getEquipStrengthData().InitData(DataManager.getEquipStrengthData().EquipId);
    }

    private void OffClickCallBack(List<MsgData> data)
    {
        // The tab is set to EquipArea before the redraw, so the card panel leaves this detail view
        // after unequipping.
        Singleton<UiCardData>.me.tab = UiCardData.Tab.EquipArea;
        Singleton<GuideManager>.me.SendEquipGuide();
        Singleton<UiCardData>.me.UpdateCard();
        Singleton<UiCardData>.me.isClickQuality = false;
        PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).UpdateUi();
    }

    #endregion
}
#region Sutei
/// <summary>
/// Widgets and equipment for one suit slot. UIChangeEquipment fills the widget fields and the
/// UpdateEffect callback in Init, and Show fills the rest.
/// </summary>
public class SuitItems {
    public Action<bool,bool,UITexture> UpdateEffect;
    public Equip mEquip;
    public UILabel name;
    public UISprite kuang;
    public UISprite icon;
    public UISprite Di;

    public GameObject mObj;
    public GameObject jh;
    public UITexture physicKuang;
    public GameObject texiao;
    public GameObject JiaHao;
    /// <summary>
    /// Stores the equipment so a click on the slot can find its item id. Lit or greyed-out styling
    /// depends on isEquipOn.
    /// </summary>
    public void Show(Equip equip,bool isEquipOn=false,bool isBind=false) {
        mEquip = equip;
        name.text = equip.item.Name;
        kuang.spriteName = CardUtils.getQualityBoxName(equip.EquipDatas.Quality);
        ParameterDef.SetItemAtlasAndIcon(icon, equip.item.Icon);
        // The background uses the quality of the equipment shown in the panel, not this slot's own
        // quality.
        Di.spriteName = GameData.m_BgQuality[DataManager.getEquipStrengthData().EquipQuality-1];
        UnityEngine.Object.Destroy(JiaHao);
        // Worn pieces get the lit atlases, a quality-colored frame and a hidden plus sign. Others
        // get the grey atlases, a white frame and a visible plus sign.
        if (isEquipOn)
        {
            UpdateEffect(isBind, true, physicKuang);
            physicKuang.color = Singleton<UiCardData>.me.GetColorsByQuality(equip.EquipDatas.Quality)[0];
            SetAtlas(Game.Ins.m_atlasALlPrefab.atlasItems, Game.Ins.m_atlasALlPrefab.atlasCommon);
            jh.SetActive(false);
        }
        else
        {
            UpdateEffect(isBind, false, physicKuang);
            physicKuang.color = Color.white;
            SetAtlas(Game.Ins.m_atlasALlPrefab.atlasItemsGrey, Game.Ins.m_atlasALlPrefab.atlasCommonGrey);
            jh.SetActive(true);
        }
    }
    /// <summary>
    /// Only the icon and background atlases are swapped; the frame sprite is left as is.
    /// </summary>
    void SetAtlas(UIAtlas item,UIAtlas comm) {
        icon.atlas = item;
        Di.atlas = comm;
    }

}
#endregion
public class UIEquipBapItem : MonoBehaviour {
    
}
namespace UI
{
    /// <summary>
    /// Browse panel for every equipment table entry, filtered by a type tab. Initimp loads and
    /// sorts the table once. Each UpdataUI filters by showType, hands the result to OptimizeScroll,
    /// and highlights the matching tab.
    /// </summary>
    public class UIEquipQuery : PanelBase
    {
        const PanelID id = PanelID.EquipQuery;
        /// <summary>
        /// allEquip holds the raw table, AllList a typed and sorted copy, and showAllList one
        /// buffer reused for every filter.
        /// </summary>
        ArrayList allEquip = new ArrayList();
        List<EquipmentData> AllList = new List<EquipmentData>();
        /// <summary>
        /// Tab type from 1 to 4, matching the leading digit of the tab object names.
        /// </summary>
        int showType = 1;
        List<EquipmentData> showAllList = new List<EquipmentData>();
        GameObject WuQiBtn;//武器
        GameObject YiFuBtn;//衣服
        GameObject ShiPinBtn;//饰品
        GameObject XieZIBtn;//鞋子
        GameObject[] selectBtn;//selectBtn
        OptimizeScroll mScoll;
        UIScrollView mScrollView;
        GameObject prefabItem;
        GameObject closeBtn;
        public override string GetResPath()
        {
            return "UiEquipQuery.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.EquipQuery;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.Find(Root, "CloseButton");
            // The item prefab comes from the second loaded prefab, so at least two must be
            // supplied.
            prefabItem = prefabs[1];
            WuQiBtn = PanelTools.Find(Root, "BiaoQian/1WuQi");
            YiFuBtn = PanelTools.Find(Root, "BiaoQian/2YiFu");
            ShiPinBtn = PanelTools.Find(Root, "BiaoQian/3ShiPin");
            XieZIBtn = PanelTools.Find(Root, "BiaoQian/4XieZi");
            selectBtn = new GameObject[] { WuQiBtn, YiFuBtn, ShiPinBtn, XieZIBtn };
            mScoll = PanelTools.Find<OptimizeScroll>(Root, "ScrollViewBody/ScrollView/Grid");
            mScrollView = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");
            allEquip = Singleton<Table<EquipmentData>>.me.GetAllData();
            showType = 1;
            for (int i = 0; i < allEquip.Count; i++)
            {
                AllList.Add(allEquip[i] as EquipmentData);
            }
            // Sorted once here with Utils.EquipChaXun; filtering keeps that order within each
            // type.
            AllList.Sort(Utils.EquipChaXun);
            for (int i = 0; i < selectBtn.Length; i++)
            {
                UIEventListener.Get(selectBtn[i]).onClick = OnSelectTabClick;
            }
            // Starts hidden; onShow fills the list when the panel is shown.
            SetVisible(false);
        }
        protected override void onShow()
        {
            base.onShow();
            UpdataUI();
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
        public void UpdataUI() {
            // The depth counter is increased before the scroll view's panel depth is set.
            mDepthCount++;
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root, "ScrollViewBody/ScrollView"));
            // OptimizeScroll takes the filtered list and calls InitItem for each row it builds.
            mScoll.SetData<EquipmentData>(InitItem, ShowEquip(showType), prefabItem);
            mScoll.GetComponent<UIGrid>().repositionNow = true;
            mScrollView.ResetPosition();
            UpdataBtn();
        }

        void InitItem(GameObject arg1, int arg2, object arg3)
        {
            // Calls ShowEquip again for each row. It refills and returns the same list with the
            // same showType, so arg2 still points at the right entry.
            arg1.GetComponent<UIEquipQueryItem>().mEquipData = ShowEquip(showType)[arg2];
            arg1.GetComponent<UIEquipQueryItem>().UpdataItem();
        }
        #region 方法列表
        List<EquipmentData> ShowEquip(int type)
        {
            // The list is cleared and refilled on each call, and the same object is returned every
            // time, so any list handed out earlier changes with it.
            showAllList.Clear();
            for (int i = 0; i < AllList.Count; i++)
            {
                EquipmentData mEquipmentData = AllList[i];
                if (mEquipmentData.Type == type)
                {
                    showAllList.Add(mEquipmentData);
                }
            }
            return showAllList;
        }
        /// <summary>
        /// 切换套装
        /// </summary>
        /// <param name="go"></param>
        void OnSelectTabClick(GameObject go)
        {
            // The tab's leading digit becomes the type; for example, "2YiFu" gives 2.
            showType = int.Parse(go.name.Substring(0, 1));
            UpdataUI();
        }
        /// <summary>
        /// 更新按钮
        /// </summary>
        void UpdataBtn()
        {
            for (int i = 0; i < selectBtn.Length; i++)
            {
                // The tab whose leading digit equals showType shows its "Liang" child; every other
                // tab shows "Hui".
                if (int.Parse(selectBtn[i].name.Substring(0, 1)) == showType)
                {
                    PanelTools.FindChild(selectBtn[i], "Liang").SetActive(true);
                    PanelTools.FindChild(selectBtn[i], "Hui").SetActive(false);
                }
                else
                {
                    PanelTools.FindChild(selectBtn[i], "Liang").SetActive(false);
                    PanelTools.FindChild(selectBtn[i], "Hui").SetActive(true);
                }
            }
        }
        #endregion
    }
}
