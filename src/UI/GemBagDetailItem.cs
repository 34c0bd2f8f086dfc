/*
 * Shows one item's icon and name from the ItemData table and, when clicked, sets up the gain data
 * and opens the gain panel for that item, after hiding the GemTip and GiftChoose panels.
 */
using UnityEngine;
using Client.Data;
namespace UI
{
    public class GemBagDetailItem
    {
        UISprite iconSpt;
        UILabel nameLbl;
        public GemBagDetailItem(GameObject obj)
        {
            iconSpt = PanelTools.Find<UISprite>(obj, "Icon");
            nameLbl = PanelTools.Find<UILabel>(obj, "Name");
            // The click is bound once here; the item it acts on is whichever id UpdateShow stored
            // last.
            UIEventListener.Get(obj).onClick = (go) => { GetWayHandle(go); };
        }
        int _itemId;
        private void GetWayHandle(GameObject go)
        {
            // The stored id is multiplied by ten before use, so item 305 is passed on as 3050.
            // Before UpdateShow has run, _itemId is still 0 and 0 is passed.
            GetWay(_itemId*10);
        }
        public void UpdateShow(int itemId)
        {
            _itemId = itemId;
            var itemData = Singleton<Table<ItemData>>.me.GetById(itemId);
            iconSpt.spriteName = itemData.Icon;
            nameLbl.text = itemData.Name;

        }
        /// <summary>
        /// The same id goes to both UiCardData and the gain panel, and all gain settings are
        /// written before the panel switches run.
        /// </summary>
        void GetWay(int itemid)
        {
            DataMgr.DataManager.getInstaceDescData().isCanSweep = true;
            UIHeroGain heroGain = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
            heroGain.m_GainTypeNum = 1;
            DataMgr.DataManager.getGainData().SetType(PanelFromType.Bag);
            Singleton<UiCardData>.me.__itemId = itemid;
            heroGain.m_GainItemId = itemid;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.GemTip, null);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.GiftChoose, null);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null);

        }
    }
}
