/*
 * Drives the breakthrough tab of the card advanced panel and its helper views. UpdateUi refreshes
 * the before and after stat items, the coin cost and the material list for the selected step's
 * quality row, adding or removing material slots to match the row. The breakthrough button either
 * sends the step request through TupoData or, when the row needs a higher quality than the card
 * has, shows a confirmation tip with before and after card views. Material slots show owned
 * against needed counts and open the item gain panel when clicked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using UI;
using Client.Data;
using Common;
using DataMgr;

/// <summary>
/// Init must run before Show or UpdateUi, and setPrefab must be called before any UpdateUi that
/// adds slots.
/// </summary>
public class UiCardAdvancedCommon : UiCommon
{
    public GameObject btnTupo;
    private UILabel lblNeedCoin;
    private UILabel lblNeedLevel;
    private TianFuItem b_Item;
    private TianFuItem a_Item;
    private UIGrid mGrid;
    private GameObject itemprefab;
    private List<AdvancedCaiLiaoItem> items;
    private GameObject tiShi;
    private CardQualityItem tiShiBefore;
    private CardQualityItem tiShiAfter;
    private UILabel tiJian1;
    private UILabel tiJian2;
    private GameObject maxTiShi;
    private UILabel lblNeedLevel1;
    /// <summary>
    /// Quality row for the selected step from the latest UpdateItem; OnTuPoClick reads it, so a
    /// refresh must come before any click.
    /// </summary>
    private CardQualityLevelData qualitydata;
    public override void Init()
    {
        items = new List<AdvancedCaiLiaoItem>();
        btnTupo = PanelTools.FindChild(gameObject, "TuPoButton");
        b_Item = new TianFuItem();
        b_Item.Init(PanelTools.FindChild(gameObject, "Before"), false);
        a_Item = new TianFuItem();
        a_Item.Init(PanelTools.FindChild(gameObject, "After"), true);
        lblNeedCoin = PanelTools.Find<UILabel>(gameObject, "Gold/Num");
        mGrid = PanelTools.Find<UIGrid>(gameObject, "ScrollViewList/grid");
        lblNeedLevel = PanelTools.Find<UILabel>(gameObject, "ScrollViewList/grid/NeedLevel/NeedLevel");
        lblNeedLevel1 = PanelTools.Find<UILabel>(gameObject, "ScrollViewList/grid/NeedLevel/Level");
        tiShi = PanelTools.FindChild(gameObject, "TuPoTiShi");
        UIEventListener.Get(btnTupo).onClick = OnTuPoClick;
        tiShiBefore = new CardQualityItem(PanelTools.FindChild(tiShi, "BeforeHeroItem"), false);
        tiShiAfter = new CardQualityItem(PanelTools.FindChild(tiShi, "AfterHeroItem"), true);
        tiJian1 = PanelTools.Find<UILabel>(tiShi, "TiShi/Before");
        tiJian2 = PanelTools.Find<UILabel>(tiShi, "TiShi/After");
        UIEventListener.Get(PanelTools.FindChild(tiShi, "Confirm")).onClick = OnCloseTishi;
        maxTiShi = PanelTools.FindChild(gameObject, "Max");

    }
    public void setPrefab(GameObject pre)
    {
        itemprefab = pre;
    }
    public void OnTuPoClick(GameObject go)
    {
        // A row whose quality is above the card's current quality shows the tip instead of
        // sending. Row quality 4 with card quality 3 gives 3 >= 3, so the tip is shown; row
        // quality 3 sends card/upstep.
        if (qualitydata.Quality - 1 >= DataManager.getUiCardAdvancedData().m_showCard.card.Quality)
        {
            tiShi.SetActive(true);
            UPdateTiShiPanel();
        }
        else
        {
            TupoData tupodata = DataManager.getUiCardAdvancedData().getTupoData();
            tupodata.SendNetMsg();
        }
    }
    public void CheckGuideStep()
    {
        // The || chain stops at the first StartGuide call that returns true, so later guide steps
        // are not tried.
        if (Singleton<GuideManager>.me.StartGuide(GuideType.GuideStep37) ||
                Singleton<GuideManager>.me.StartGuide(GuideType.GuideStep38) ||
                Singleton<GuideManager>.me.StartGuide(GuideType.GuideStep47) ||
                Singleton<GuideManager>.me.StartGuide(GuideType.GuideStep48) ||
                Singleton<GuideManager>.me.StartGuide(GuideType.GuideStep49) ||
                Singleton<GuideManager>.me.StartGuide(GuideType.GuideStep50) ||
                Singleton<GuideManager>.me.StartGuide(GuideType.GuideStep51) ||
                Singleton<GuideManager>.me.StartGuide(GuideType.GuideStep53)
            )
        {

        }
    }
    private void UPdateTiShiPanel()
    {
        Singleton<GameUIManager>.me.SetUIPanelDepth(tiShi);
        Card card = DataManager.getUiCardAdvancedData().m_showCard;
        CardAdvancedData carddata = DataManager.getUiCardAdvancedData().getTupoData().getCardAdvancedData(card.data.Id);
        tiShiBefore.UpdateItem(card, carddata, new Vector3(100, -30, 0));
        tiShiAfter.UpdateItem(card, carddata, new Vector3(100, -30, 0));
        UiCardAdvancedData carddatamanager = DataManager.getUiCardAdvancedData();
        // This local shadows the field and holds the next-quality row (isnext) for the selected
        // step.
        CardQualityLevelData qualitydata = TupoData.getCardQualityLevelData(carddatamanager.ItemIndex, true);
        // The after label is colored for quality + 1 and the description label for quality + 2;
        // each color array supplies top, bottom and effect colors at indexes 0 to 2.
        tiJian2.text = card.data.CardName + CardUtils.JinjieNum(card.card.Quality + 1);
        tiJian1.text = qualitydata.ColorDesc;
        Color[] colors = Singleton<UiCardData>.me.GetColorsByQuality(card.card.Quality + 1);
        tiJian2.gradientTop = colors[0];
        tiJian2.gradientBottom = colors[1];
        tiJian2.effectColor = colors[2];
        Color[] colors1 = Singleton<UiCardData>.me.GetColorsByQuality(card.card.Quality + 2);
        tiJian1.gradientTop = colors1[0];
        tiJian1.gradientBottom = colors1[1];
        tiJian1.effectColor = colors1[2];
    }
    private void OnCloseTishi(GameObject go)
    {
        tiShi.SetActive(false);
    }
    public override void Show()
    {
        base.Show();
        // The tip always starts hidden when the tab is shown.
        tiShi.SetActive(false);
        Singleton<GameUIManager>.me.SetUIPanelDepth(mGrid.transform.parent.gameObject);
    }
    /// <summary>
    /// Order matters: a_Item.UpdateShow writes the row's NeedCoin into TupoData, and
    /// UpdateNeedCoinValue reads it afterwards.
    /// </summary>
    public override void UpdateUi()
    {
        CheckGuideStep();
        Debuger.Log(name + "////UpdateUi");
        b_Item.UpdateShow();

        a_Item.UpdateShow();      
        UpdateNeedCoinValue();
        UpdateItem();
    }
    void UpdateItem()
    {
        Client.Data.UiCardAdvancedData advanceddatamanager = DataMgr.DataManager.getUiCardAdvancedData();

        qualitydata = TupoData.getCardQualityLevelData(advanceddatamanager.ItemIndex);
        // A null row means the step has no further row, so the max hint replaces the level labels
        // and the material list.
        if (qualitydata != null)
        {
            lblNeedLevel.transform.parent.gameObject.SetActive(true);
            mGrid.gameObject.SetActive(true);
            maxTiShi.SetActive(false);
            lblNeedLevel.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1248), qualitydata.NeedLevel);
            // Both level labels turn green when the card's level meets NeedLevel and red
            // otherwise.
            lblNeedLevel.color = qualitydata.NeedLevel <= advanceddatamanager.m_showCard.card.Level ? Color.green : Utils.getRedColor();
            lblNeedLevel1.text = "Lv." + qualitydata.NeedLevel;
            lblNeedLevel1.color = qualitydata.NeedLevel <= advanceddatamanager.m_showCard.card.Level ? Color.green : Utils.getRedColor();
            
            // Resizes the slots to the row's material count: 5 slots and 3 materials removes two
            // from the front, and 1 slot with 3 materials adds two.
            if (items.Count > qualitydata.Item.Length)
            {
                deleteItem(Mathf.Abs(items.Count - qualitydata.Item.Length));
            }
            else
            {
                AddItem(Mathf.Abs(items.Count - qualitydata.Item.Length));
            }
            UpdateItemShow(qualitydata);
            mGrid.Reposition();
        }
        else
        {            
            mGrid.gameObject.SetActive(false);
            maxTiShi.SetActive(true);
            lblNeedLevel.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each slot is a copy of itemprefab added under the grid.
    /// </summary>
    void AddItem(int _num)
    {
        for (int i = 0; i < _num; i++)
        {
            AdvancedCaiLiaoItem go = new AdvancedCaiLiaoItem();

            go.Init(PanelTools.AddChild(mGrid.gameObject, itemprefab));
            items.Add(go);
        }
    }

    /// <summary>
    /// Removes slots from the front; the caller keeps _num no larger than items.Count.
    /// </summary>
    void deleteItem(int _num)
    {
        for (int i = 0; i < _num; i++)
        {
            items[0].DeleteThis();
            items.RemoveAt(0);
        }
    }

    /// <summary>
    /// Relies on the resize leaving one slot per Item entry; Item and ItemNum are parallel arrays.
    /// </summary>
    void UpdateItemShow(CardQualityLevelData data)
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].UpdateItem(data.Item[i], data.ItemNum[i]);
        }
    }

    void UpdateNeedCoinValue()
    {
        Debuger.Log(name + "////UpdateNeedCoinValue");
        lblNeedCoin.text = DataManager.getUiCardAdvancedData().getTupoData().needCoin + "";
    }
    
}

/// <summary>
/// One material slot: the item icon and frame, owned/needed count, an optional collect hint, and a
/// click that opens the item gain panel.
/// </summary>
class AdvancedCaiLiaoItem
{
    UISprite sprKuang;
    UISprite sprDi;
    UISprite sprIcon;
    UILabel lblNum;
    GameObject tishi;
    private GameObject _obj;
    private GameObject collectObj;
    private int itemid;
    private int needCount;
    public void Init(GameObject obj)
    {
        _obj = obj;
        sprKuang = PanelTools.FindChild<UISprite>(obj, "bg");
        sprDi = PanelTools.FindChild<UISprite>(obj, "Di");
        sprIcon = PanelTools.FindChild<UISprite>(obj, "ItemIcon");
        lblNum = PanelTools.FindChild<UILabel>(obj, "Num");

        UIEventListener.Get(obj).onClick = Onclick;
        collectObj = PanelTools.FindChild(obj, "KeShouJi");
    }

    public void UpdateItem(int id, int num)
    {
        ItemData itemdata = Singleton<Table<ItemData>>.me.GetById(id);
        itemid = id;
        ParameterDef.SetItemAtlasAndIcon(sprIcon, itemdata.Icon, false);
        sprKuang.spriteName = CardUtils.getQualityBoxName(itemdata.Quality);
        int ownnum = Singleton<UiBagData>.me.GetDrugCountById(id);
        // The count reads as owned/needed, for example 2/5, in red until owned reaches needed.
        lblNum.text = ownnum + "/" + num;
        needCount = num;
        lblNum.color = ownnum >= num ? Color.green : Utils.getRedColor();
        
        // The background sprite is picked by the 1-based quality index.
        sprDi.spriteName = GameData.m_BgQuality[GameData.GetQulaityInt(itemdata.Quality) - 1];

        if (ownnum < num)
        {
            // The collect hint shows only when the item is short and the UI data reports it
            // collectable; its tween restarts each refresh.
            collectObj.SetActive(DataManager.getUiCardAdvancedData().IsCanCollect(id));
            if (collectObj.activeSelf)
            {
                UITweener collecttween = collectObj.GetComponent <UITweener>();
                collecttween.ResetToBegin();
            }
        }
        else
        {
            collectObj.SetActive(false);
        }
    }

    public void DeleteThis()
    {
        // Detaching first keeps a grid Reposition in the same frame from counting the slot, since
        // Unity destroys objects at the end of the frame.
        _obj.transform.parent = null;
        UnityEngine.Object.Destroy(_obj);
    }

    private void Onclick(GameObject go)
    {
        // The item id and needed count go to UiCardData and the gain panel before the switch, so
        // the gain panel opens on this material.
        UIHeroGain heroGainPanel = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
        Singleton<Client.Data.UiCardData>.me.__itemId = itemid;
        Singleton<Client.Data.UiCardData>.me.__ItemNeedCout = needCount;
        DataMgr.DataManager.getInstaceDescData().isCanSweep = true;
        heroGainPanel.m_GainItemId = itemid;
        heroGainPanel.m_GainTypeNum = 1;

        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null, true);
    }
}

/// <summary>
/// Before or after stat view of the breakthrough tab: the property name and value from its data
/// row, with setMax true when a row exists and false otherwise.
/// </summary>
class TianFuItem : AdvancedItemBase
{
    public override void UpdateShow()
    {
        base.UpdateShow();
        if(data!=null)
        {
            lblProType1.text = Utils.GetProTypeDesc((ENUM_EQUIPATT)data.Property) + ":" + data.Value;
            if (isafter)
            {
                // Only the after item writes the cost, which UpdateNeedCoinValue then shows.
                DataMgr.DataManager.getUiCardAdvancedData().getTupoData().setNeedCoin(data.NeedCoin);
            }
            setMax(true);
        }
        else
        {
            setMax(false);
        }
    }

}
