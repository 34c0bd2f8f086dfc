/*
 * Turns a head object into a button. Built from a card row, a click hides the UIVipDraw panel and
 * switches to HeroTuJian for that card. Built from an item row, pressing shows the item tips with
 * the bag count and releasing hides them. Each instance sets only one of cardData or itemData.
 */
using UnityEngine;
using Client.Data;
using DataMgr;

namespace UI
{
    public class VipHeroBtn
	{
	    private CardTableData cardData;//显示的英雄
	    private ItemData itemData;
	    private GameObject _go;
	    public VipHeroBtn(GameObject go, CardTableData data)
	    {
            cardData = data;
	        _go = go;
	        UIEventListener.Get(go).onClick = OnTujianClick;
	    }

        public VipHeroBtn(GameObject go, ItemData data)
        {
            itemData = data;
            _go = go;
            UIEventListener.Get(go).onPress = OnPressItemHandle;
        }

	    private void OnTujianClick(GameObject go)
	    {
            DataManager.getHeroTuJianData().InitCardData(cardData.Id);
	        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.UIVipDrawPanel);
	        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel,PanelID.HeroTuJian);
	    }

        private void OnPressItemHandle(GameObject go, bool isPressed)
        {
            UiItemTips itemTips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            if (isPressed)
            {
                int quality = itemData.Quality;
                // The count falls back to 0 when the item is not in the bag.
                int count = (Client.Data.UserData.me.player.Bag.Item.ContainsKey(itemData.Id) ? Client.Data.UserData.me.player.Bag.Item[itemData.Id] : 0);
                itemTips.Display(count, itemData, go, -200);
            }
            else
            {
                itemTips.Hide();
            }
        }
	}
}
