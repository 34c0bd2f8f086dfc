/*
 * Lists the goods picked for smelting from the shared relife data list, one BagItem row each, and
 * shows the player's smelting coins. onShow sets the shared tab type to equipment before anything
 * else runs, so the select button opens a picker that lists bag equipment, and that picker calls
 * UpdatePicked when it hides. The smelt button sends every picked id in one request; the reply
 * shows the rewards, empties the list and redraws the panel.
 */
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
    public class UiEquipRongLianPanel : UIListPopup
    {
        /// <summary>
        /// Set only in UpdatePicked, so the coin count changes on show, after the picker closes,
        /// and after a smelt reply.
        /// </summary>
        private UILabel m_coinLabel;

        public UiEquipRongLianPanel()
            : base(PanelID.EquipRongLian, "UiEquipRongLian.prefab")
        {
        }

        /// <summary>
        /// The three buttons are found by child name; m_itemPrefab, ClearRows, AddRow and
        /// Reposition come from UIListPopup.
        /// </summary>
        protected override void InitParts(List<GameObject> prefabs)
        {
            m_coinLabel = PanelTools.Find<UILabel>(Root, "Coin/Label");
            UIEventListener.Get(PanelTools.FindChild(Root, "ButtonSelect")).onClick = OnSelectClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "ButtonRongLian")).onClick = OnSmeltClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "ButtonShop")).onClick = OnShopClick;
        }

        protected override void onShow()
        {
            base.onShow();
            // The picker reads this value to choose between equipment, artifacts and hero
            // fragments, so it must be set before the select button is used.
            DataManager.getRelifiData()._tapType = TapType.equip;
            UpdatePicked();
        }

        /// <summary>Shows the picked equipment and the smelting coins.</summary>
        public void UpdatePicked()
        {
            // Rows are rebuilt from nothing on every call, so repeated calls never add duplicate
            // rows.
            ClearRows();
            List<Item> picked = DataManager.getRelifiData()._itemList;
            for (int i = 0; i < picked.Count; i++)
            {
                AddRow(m_itemPrefab).GetComponent<BagItem>().InitShow(picked[i], false);
            }
            Reposition();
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
            // An empty pick list sends no request and leaves the panel as it is.
            if (picked.Count == 0)
            {
                return;
            }
            List<string> ids = new List<string>();
            for (int i = 0; i < picked.Count; i++)
            {
                // Equip entries send the equipment id and other goods their item id; e.g. picked
                // ids 7 and 9 are sent as "7-9".
                Equip equip = picked[i] as Equip;
                ids.Add(equip != null ? equip.equip.Id.ToString() : picked[i].item.Id.ToString());
            }
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg(ReqURL.EQUIP_SMELT, delegate (List<MsgData> listData)
            {
                // The picked list is cleared only inside the reply callback, after the rewards are
                // handed on.
                UtilsRewards.ReceiveRewardsCallBack(listData);
                DataManager.getRelifiData()._itemList.Clear();
                UpdatePicked();
            }, false, UrlParam.GenParams("ids", string.Join("-", ids.ToArray())));
        }
    }
}
