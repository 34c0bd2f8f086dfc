/*
 * Shows one break material slot: icon, frame and base sprites from the item's quality, plus an
 * owned/needed count. Clicking the icon opens the gain panel for the id and count stored by the
 * last UpdateItem. Until then both are 0.
 */
using UnityEngine;
using Client.Data;
using Common;
using UI;
public class GemBreakNeedItem
{
    UISprite mKuang;
    UISprite mIcon;
    UISprite mDi;
    UILabel mNumLbl;
    int _itemId;
    int _needCount;

    public GemBreakNeedItem(GameObject root)
    {
        mKuang = PanelTools.Find<UISprite>(root, "IconBianKuang");
        mIcon = PanelTools.Find<UISprite>(root, "Icon");
        mNumLbl = PanelTools.Find<UILabel>(root, "Num");
        mDi = PanelTools.Find<UISprite>(root, "Base");
        UIEventListener.Get(mIcon.gameObject).onClick = ClickHandle;
    }

   

    void ClickHandle(GameObject go)
    {
        GetWay(_itemId, _needCount);
    }

    public void UpdateItem(int itemId, int needCount)
    {
        _itemId = itemId;
        _needCount = needCount;
        ItemData item = Singleton<Table<ItemData>>.me.GetById(itemId);
        ParameterDef.SetItemAtlasAndIcon(mIcon, item.Icon);
        mKuang.spriteName = CardUtils.getQualityBoxName(item.Quality);
        long haveCount = Singleton<UiBagData>.me.GetDrugCountById(itemId);
        mDi.spriteName = CardUtils.GetQulityToDiName(item.Quality);
        // For example, owning 3 of 5 needed shows "3/5" in red. Owning 5 or more turns it green.
        mNumLbl.text = haveCount + "/" + needCount;
        mNumLbl.color = haveCount >= needCount ? Color.green : Color.red;
    }

    /// <summary>
    /// Sets up the gain panel the same way as the break panel's handler does, but shows no tip
    /// first.
    /// </summary>
    void GetWay(int itemid, int needCount)
    {
        DataMgr.DataManager.getInstaceDescData().isCanSweep = true;
        UIHeroGain uiHeroGain = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
        uiHeroGain.m_GainTypeNum = 1;
        DataMgr.DataManager.getGainData().SetType(PanelFromType.Bag);
        Singleton<UiCardData>.me.__itemId = itemid;
        Singleton<UiCardData>.me.__ItemNeedCout = needCount;
        uiHeroGain.m_GainItemId = itemid;
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null);
    }
}
