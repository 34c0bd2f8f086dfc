using Client.Data;
using DataMgr;

namespace UI
{
    /// <summary>
    /// The refresh pop-up of the smelting shop (prefab UiShop/UiShopRefresh): the VIP shop's
    /// refresh pop-up, showing how often the smelting shop was refreshed and what the next
    /// refresh costs (the price the shop page worked out); on confirm it calls back the shop
    /// page that registered.
    /// </summary>
    public class UiRongLianShopRef : UIVipShopRef
    {
        public override PanelID GetPanelID()
        {
            return PanelID.RongLianShopRef;
        }

        public override void UpdateUi()
        {
            Net.Data.Shop shop = Singleton<UserData>.me.player.SmeltShop;
            PanelTools.FindChild<UILabel>(Root, "shuaxinCount").text = (shop == null ? 0 : shop.RefNum).ToString();
            diamondLabel.text = DataManager.getRongLianShopData().ShopRefValue.ToString();
        }
    }
}
