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
    public class UiEquipRongLianSelect : PanelBase
    {
        const PanelID id = PanelID.EquipRongLianSelect;

        private GameObject m_itemPrefab;
        private GameObject m_grid;
        private List<GameObject> m_items = new List<GameObject>();

        public override string GetResPath()
        {
            return "UiEquipSelect.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_itemPrefab = prefabs[1];
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            m_grid = PanelTools.Find(Root, "ScrollView/Grid");
            m_IsCanSetDepth = true;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            PanelTools.DestroyGameObject(m_items);
            m_items.Clear();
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
                GameObject go = PanelTools.AddChild(m_grid, m_itemPrefab);
                go.GetComponent<UiEquipRongLianSelectItem>().UpdateEquipRonglian(goods[i], tap == TapType.equip, tap == TapType.artifact);
                m_items.Add(go);
            }
            m_grid.GetComponent<UIGrid>().Reposition();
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
