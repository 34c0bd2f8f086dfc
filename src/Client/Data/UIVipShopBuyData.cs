/*
 * Holds the VIP shop item the player tapped. UIVipShop's buy handler fills this shared singleton
 * just before it switches to the VIP shop buy panel.
 */
using Net.Data;
using UI;
namespace Client.Data
{
    public class UIVipShopBuyData : Singleton<UIVipShopBuyData>
    {
        public ItemData m_itemData;
        public int mId;
        public int pos;
        public int type;
        public string name;
        public string iconName;
        public string moneyIconName;
        public int value;
        public string desc;
        public string haveCount;
        public string buyCount;
        public int nums;
        public UIButton sureBtn;
        public string KuangQuality;
		public string DiQuality;
        public void Init() { }
    }
}
