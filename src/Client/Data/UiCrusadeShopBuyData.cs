/*
 * Shared singleton holding the shop item chosen for purchase; UiCrusadeShopBuy reads these fields
 * each time it is shown and sends pos as the buy address.
 */
using Client;
using Client.Data;
using Common;
using Net.Data;
using UI;
using UnityEngine;

namespace Client.Data
{
    public class UiCrusadeShopBuyData : Singleton<UiCrusadeShopBuyData>
    {
        //装备的id
        public int mId;
        //位置
        public int pos;
        //物品的类型
        public int type;
        public string name;
        public string iconName;
        public string moneyIconName;
        /// <summary>
        /// Shown as label text, then parsed back from that label when buying.
        /// </summary>
        public int value;
        public string desc;
        public string haveCount;
        public string buyCount;
        //购买数量
        public int nums;
        public UIButton sureBtn;
        public ItemData m_itemData;
        public string KuangQuality;
        public string Di;
    }
}
