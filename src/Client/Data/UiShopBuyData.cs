/*
 * Holds the state shared between a shop list and its purchase popup. The singleton is filled field
 * by field before the popup panel is switched in, as UiShop.OnShopBuyHandler does for
 * UiShopBuyData. UiRongLianShopBuyData has the same shape without atlasName.
 */
using UnityEngine;
using Client.Data;

namespace Client.Data
{
    /// <summary>
    /// UI普通商店购买弹窗
    /// </summary>
    public class UiShopBuyData : Singleton<UiShopBuyData>
    {

        public ItemData m_itemData;

        public int mId;                  //商品ID
        public int pos;                  //位置
        public int type;                 //类型
        public string name;              //名称
        public string iconName;          //icon名称
        public string moneyIconName;     //此次购买所需货币的icon名称
        public string atlasName;         //icon图集名称
        /// <summary>
        /// In UiShop this value is parsed back from the item's price label text.
        /// </summary>
        public int value;                //价值
        public string desc;              //描述
        /// <summary>
        /// haveCount and buyCount are display text built by wrapping a number in localized strings,
        /// not numeric counts.
        /// </summary>
        public string haveCount;         //已有数量
        public string buyCount;          //购买数量
        /// <summary>
        /// UiShop copies the item's m_SellNum here, which is positive for any item that can open
        /// the popup.
        /// </summary>
        public int nums;                 //输入框内购买数
        public UIButton sureBtn;         //确认购买按钮

        public string KuangQuality;      //物品框背景
        public string DiQuality;         //物品颜色背景
        public UiShopBuyData()
        {

        }

        //初始化
        public void Init()
        {

        }
    }

    /// <summary>
    /// 融炼商店购买弹窗
    /// </summary>
    public class UiRongLianShopBuyData : Singleton<UiRongLianShopBuyData>
    {
        public ItemData m_itemData;

        public int mId;                  //商品Id
        public int pos;                  //位置
        public int type;                 //类型
        public string name;              //名称
        public string iconName;          //icon名称
        public string moneyIconName;     //此次购买所需货币的icon名称
        public int value;                //价值
        public string desc;              //描述
        public string haveCount;         //已有数量
        public string buyCount;          //购买数量
        public int nums;                 //输入据内购买数

        public UIButton sureBtn;        //确认购买按钮

        public string KuangQuality;      //物品框背景
        public string DiQuality;         //物品颜色背景
        public UiRongLianShopBuyData()
        {

        }

        //初始化
        public void Init()
        {

        }

    }
}
