/*
 * One row in an equipment lookup list. After mEquipData is set, UpdataItem draws the row's icon,
 * quality frame, background and name. The info button opens the detail popup for the same
 * template. The icon opens the gain panel for its item and registers the card equipment tab as the
 * return point.
 */
using UnityEngine;
using UI;
using Client.Data;
using DataMgr;
public class UIEquipQueryItem : MonoBehaviour {
    public UISprite EquipIcon;
    public UISprite Equipkuang;
    public UISprite Di;
    public UILabel EquipName;
    public GameObject TuBiao;
    public GameObject ChaXunBtn;
    public EquipmentData mEquipData;
    ItemData _item;



	// Use this for initialization
	void Start () {
        UIEventListener.Get(TuBiao).onClick = OnTuBiaoClick;
        UIEventListener.Get(ChaXunBtn).onClick = OnChaXunBtnClick;
	}
    /// <summary>
    /// 更新item
    /// </summary>
    public void UpdataItem()
    {
        // The icon changes only when an ItemData row exists; otherwise _item keeps its previous
        // value.
        if (Table<ItemData>.me.GetById(mEquipData.Id) != null)
        {
            _item = Table<ItemData>.me.GetById(mEquipData.Id);
            ParameterDef.SetItemAtlasAndIcon(EquipIcon, _item.Icon);
        }
        Equipkuang.spriteName = CardUtils.getQualityBoxName(mEquipData.Quality);
        Di.spriteName = GameData.m_BgQuality[mEquipData.Quality - 1];
        EquipName.text = mEquipData.Name;
    }

    private void OnChaXunBtnClick(GameObject go)
    {
        UIEquipQueryDetail ui = PanelManage.me.GetPanel<UIEquipQueryDetail>(PanelID.EquipQueryDetail);
        ui.SetVisible(true);
        ui.mEquip = this.mEquipData;
        ui.UpdataUI();
    }

    private void OnTuBiaoClick(GameObject go)
    {
       
        UIHeroGain UiGain = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
        UiGain.m_GainTypeNum = 1;
        // _item is set only by UpdataItem.
        UiGain.m_GainItemId = _item.Id;
        DataManager.getGainData().SetType(PanelFromType.Card, UiCardData.Tab.EquipArea, PanelID.EquipQuery);
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null, true);
    }
}
