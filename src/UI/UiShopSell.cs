/*
 * Popup that offers to sell every type-3 bag item for coins. Each show clears the old entries,
 * refetches the list from UiShopSellData, shows the coin total and lays out one entry per item.
 * Confirming posts "item/groceries", hides the popup and empties the cached list. The reply's
 * ACK_COIN message drives a fly-text effect showing the change and a coin refresh on NewShopPanel.
 * The back button and the dark background both just hide the popup.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using UnityEngine;
using UI;
using Net;
using System.Linq;
using Common;
using DataMgr;

namespace UI
{
    /// <summary>
    /// 物品出售提示界面
    /// </summary>
    public class UiShopSell : PanelBase
    {
        private UIScrollView ScrollView;
        private List<Item> plist;
        private UILabel SellCoinLabel;  //可获得的金币数量号
        private int Coin;//可获得的金币
        private const PanelID id = PanelID.ShopSellPanel;
        private List<GameObject> ShopSellItemArr;
        private GameObject iconParent;
        private GameObject ItemPrefab;
        private GameObject Heidi;
        private GameObject go;

        public UiShopSell() { }

        public override string GetResPath()
        {
            return "UiShopSell.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.ShopSellPanel;
        }
        //初始化
        protected override void Initimp(List<GameObject> prefabs)
        {
            // prefabs[1] is the entry prefab, so the list needs at least two entries.
            ItemPrefab = prefabs[1];
            ShopSellItemArr = new List<GameObject>();
            m_clostBtn = PanelTools.FindChild(Root, "ButtonBack");
            Heidi = PanelTools.Find(Root, "Bg/HeiDi");
            UIEventListener.Get(PanelTools.FindChild(Root, "ButtonQueDing")).onClick = OnButtonQueDingClick;
            UIEventListener.Get(Heidi).onClick = OnBack;
            iconParent = PanelTools.Find(Root, "ScrollViewDaoJu/ScrollView/Grid");
            ScrollView = PanelTools.Find<UIScrollView>(Root, "ScrollViewDaoJu/ScrollView");
            SellCoinLabel = PanelTools.Find<UILabel>(Root, "XinXi/JinQian");
            SetVisible(false);
        }

        void OnBack(GameObject go)
        {
            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onHide()
        {
            base.onHide();
        }

        //出售一键处理(类型3的杂物)
        void OnButtonQueDingClick(GameObject go)
        {
            SellAllType3();
            SetVisible(false);
            // The callback uses the server's coin message, not this list, so emptying the list
            // here does not change how the reply is handled.
            Singleton<UiShopSellData>.me.Clear();
        }

        //卖出物品 3
        void SellAllType3()
        {
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0017", AudioManager.ChannelName.Sound, false, false);
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("item/groceries", SellCallBack, false);
        }

        //卖出回调
        private void SellCallBack(List<MsgData> jsonList)
        {
            // Set before the reply is scanned, whether or not the reply holds a coin message.
            DataManager.getUiMainData().IfCoinSure = true;
            foreach (MsgData data in jsonList)
            {
                // Message ids are compared as ints through Net.Convert.MsgId2Int.
                if (data.MsgId == Net.Convert.MsgId2Int(MsgId.ACK_COIN))
                {
                    Net.Data.Coin fcoin = MsgJson.JsonDeserializeObject<Net.Data.Coin>(data.Data);
                    UIEffectCommon com = PanelManage.me.GetPanel<UIEffectCommon>(PanelID.EffectCommonPanel);
                    // The effect panel is switched in before ShowEffectFlyText is called on it.
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EffectCommonPanel, null, true);
                    com.ShowEffectFlyText(Singleton<StringManager>.me.GetById(StringIndex.Name123) + fcoin.Changed + " ");
                    PanelManage.me.GetPanel<UiShopClassPanel>(PanelID.NewShopPanel).UpdateCoinValue();
                }
            }
            SetVisible(false);
        }

        void AddIrem(int index, int nums, string moneys, ItemData itemData)
        {
            go = PanelTools.AddChild(iconParent, ItemPrefab);
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            // Entries sit in two columns 280 apart, with rows 170 down from y 23.8; index 3 lands
            // at (280, -146.2).
            go.transform.localPosition = new Vector3(index % 2 * 280, 23.8f - index / 2 * 170, 0);
            ShopSellItemArr.Add(go);

            ShopItem subItem = go.GetComponent<ShopItem>();
            subItem.m_SellNum = nums;
            subItem.index = index;
            subItem.mItemData = itemData;

            // The name is followed by an X and the absolute value of the stack size.
            subItem.nameLabel.text = itemData.Name + "X" + System.Math.Abs(nums);

            ParameterDef.SetItemAtlasAndIcon(subItem.ItemIcon, itemData.Icon, false);
            subItem.numsLabel.text = string.Empty;
            subItem.ValueLabel.text = moneys;
            // m_BgQuality is indexed by the table row's Quality - 1, so that Quality must be at
            // least 1.
            subItem.Di.spriteName = GameData.m_BgQuality[Singleton<Table<ItemData>>.me.GetById(itemData.Id).Quality - 1];
            subItem.suiPian.SetActive(itemData.ItemType == 9 ? true : false);

            PanelTools.Find<UISprite>(go, "WuPinTu/TuPian/Kuang").spriteName = CardUtils.getQualityBoxName(itemData.Quality);
        }

        protected override void onShow()
        {
            // Old entries are destroyed first, so a repeated show does not stack them.
            ClearItems();
            base.onShow();
            mDepthCount++;
            Singleton<GameUIManager>.me.SetUIPanelDepth(ScrollView.gameObject);
            // Fetching the list first refreshes the cache that GetCoinSum totals.
            plist = Singleton<UiShopSellData>.me.GetAllCanSell();
            Coin = Singleton<UiShopSellData>.me.GetCoinSum();
            SellCoinLabel.text = Coin.ToString();

            for (int i = 0; i < plist.Count; i++)
            {
                AddIrem(i, plist[i].count, plist[i].item.SellCoin.ToString(), plist[i].item);
            }
            ScrollView.ResetPosition();
            // Scrolling is turned on only when there are more than three entries.
            ScrollView.enabled = plist.Count <= 3 ? false : true;
        }

        public void ClearItems()
        {
            for (int i = 0; i < ShopSellItemArr.Count; i++)
            {
                var item = ShopSellItemArr[i];
                UnityEngine.Object.Destroy(item);
            }
            ShopSellItemArr.Clear();
        }

    }
}
