using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Net;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The equipment smelting (prefab UiEquip2/UiEquipRongLian): the equipment picked in the
    /// picker, one bag item each, and the smelting coins held; smelting sends the picked
    /// equipment and shows what comes back. The smelting shop opens from here.
    /// </summary>
    public class UiEquipRongLianPanel : PanelBase
    {
        const PanelID id = PanelID.EquipRongLian;

        private GameObject m_bagItemPrefab;
        private GameObject m_grid;
        private UILabel m_coinLabel;
        private List<GameObject> m_items = new List<GameObject>();

        public override string GetResPath()
        {
            return "UiEquipRongLian.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_bagItemPrefab = prefabs[1];
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            m_grid = PanelTools.Find(Root, "ScrollView/Grid");
            m_coinLabel = PanelTools.Find<UILabel>(Root, "Coin/Label");
            UIEventListener.Get(PanelTools.FindChild(Root, "ButtonSelect")).onClick = OnSelectClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "ButtonRongLian")).onClick = OnSmeltClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "ButtonShop")).onClick = OnShopClick;
            m_IsCanSetDepth = true;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            DataManager.getRelifiData()._tapType = TapType.equip;
            UpdatePicked();
        }

        /// <summary>Shows the picked equipment and the smelting coins.</summary>
        public void UpdatePicked()
        {
            PanelTools.DestroyGameObject(m_items);
            m_items.Clear();
            List<Item> picked = DataManager.getRelifiData()._itemList;
            for (int i = 0; i < picked.Count; i++)
            {
                GameObject go = PanelTools.AddChild(m_grid, m_bagItemPrefab);
                go.GetComponent<BagItem>().InitShow(picked[i], false);
                m_items.Add(go);
            }
            m_grid.GetComponent<UIGrid>().Reposition();
            m_coinLabel.text = Singleton<UserData>.me.player.SmeltCoin.ToString();
        }

        private void OnSelectClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipRongLianSelect, null, true);
        }

        private void OnShopClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipRongLianShop, null, true);
        }

        /// <summary>Smelts the picked equipment ("id-id").</summary>
        private void OnSmeltClick(GameObject go)
        {
            List<Item> picked = DataManager.getRelifiData()._itemList;
            if (picked.Count == 0)
            {
                return;
            }
            List<string> ids = new List<string>();
            for (int i = 0; i < picked.Count; i++)
            {
                Equip equip = picked[i] as Equip;
                ids.Add(equip != null ? equip.equip.Id.ToString() : picked[i].item.Id.ToString());
            }
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg(ReqURL.EQUIP_SMELT, delegate (List<MsgData> listData)
            {
                UtilsRewards.ReceiveRewardsCallBack(listData);
                DataManager.getRelifiData()._itemList.Clear();
                UpdatePicked();
            }, false, UrlParam.GenParams("ids", string.Join("-", ids.ToArray())));
        }
    }
}
