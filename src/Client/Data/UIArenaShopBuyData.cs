using UnityEngine;
using Common;
using Client.Data;
using UI;

namespace Client.Data
{
    /// <summary>
    /// Hand-off between the shop grid and the buy dialog. It is overwritten on every tile click.
    /// </summary>
    public class UIArenaShopBuyData
		: Singleton<UIArenaShopBuyData>
	{
        public int mId;                 //物品ID
        /// <summary>
        /// Slot index in the shop list, sent as "addr".
        /// </summary>
        public int pos;
        public int type;                //货币类型 1金币 2钻石 3记功堂勋章         
		public string name;					//名字
		public string iconName;				//图标
		public string moneyIconName;		//图标货币
		public int value;					//商品价格
		public string desc;					//商品简讲
		public string haveCount;			//你有几个
		public string buyCount;				//购买数量
		public int nums;					//数量
		public UIButton sureBtn;
        public ItemData m_itemData;         //物品信息
        public string KuangQuality;
        public string DiQuality;
    }

}
