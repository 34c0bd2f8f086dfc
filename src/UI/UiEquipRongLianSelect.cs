using System.Collections.Generic;
using Client.Data;
using DataMgr;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The picker of the smelting screens (prefab UiEquip2/UiEquipSelect with its rows): the bag
    /// goods of the open tab (equipment, artifacts, hero fragments), one UiEquipRongLianSelectItem
    /// each; a row's choose button picks it and closes the picker, and the smelting screen
    /// shows the picked goods.
    /// </summary>
    public class UiEquipRongLianSelect : UIListPopup
    {
        public UiEquipRongLianSelect()
            : base(PanelID.EquipRongLianSelect, "UiEquipSelect.prefab")
        {
        }

        protected override void onShow()
        {
            base.onShow();
            ClearRows();
            TapType tap = DataManager.getRelifiData()._tapType;
            List<Item> goods;
            if (tap == TapType.equip)
            {
                goods = Singleton<UiBagData>.me.GetAllEquipsDataFromBag();
            }
            else if (tap == TapType.artifact)
            {
                goods = Singleton<UiBagData>.me.GetAllArtifactFromBag();
            }
            else
            {
                goods = Singleton<UiBagData>.me.GetAllItemsByItemType((int)ItemTypeEnum.ITEM_TYPE_HEROSOUL);
            }
            for (int i = 0; i < goods.Count; i++)
            {
                AddRow(m_itemPrefab).GetComponent<UiEquipRongLianSelectItem>().UpdateShow(goods[i], true);
            }
            Reposition();
        }

        protected override void onHide()
        {
            base.onHide();
            if (PanelManage.me.IsVisiblePanelById(PanelID.EquipRongLian))
            {
                PanelManage.me.GetPanel<UiEquipRongLianPanel>(PanelID.EquipRongLian).UpdatePicked();
            }
            if (PanelManage.me.IsVisiblePanelById(PanelID.UIRelifeMaster))
            {
                PanelManage.me.GetPanel<UIReLifeMaster>(PanelID.UIRelifeMaster).Reset();
            }
        }
    }
}
