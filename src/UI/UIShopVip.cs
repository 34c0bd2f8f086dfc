/*
 * Panel for the VipShopPanel id, loaded from UiShopMain.prefab. Initimp binds the widgets and the
 * refresh and back buttons, then starts the panel hidden. Each show runs UpdateUi, which clears
 * the spawned items and calls UpdateUiFromShop with player.Shop. The refresh button posts
 * "shop/ref" with id 1, and a non-null reply replaces player.Shop before UpdateUiFromShop is
 * called. Spawned items are tracked in ShopItemArr so that ClearItems can destroy them.
 */
using UnityEngine;
using System.Collections.Generic;
using Net;
using Client.Data;
namespace UI
{
    /// <summary>
    /// 积分商店
    /// </summary>
    public class UiShopVip : PanelBase
    {
        public UIDragScrollView ScrollGo;
        public UIScrollView ScrollView;
        public GameObject Grid;


        public UILabel ShuanxinLabell;

        /// <summary>
        /// Target type for the refresh reply; only its shop member is read.
        /// </summary>
        class Shop
        {
            public Net.Data.Shop shop;
        }

        public GameObject ItemPrefab;

        /// <summary>
        /// Every spawned item goes here, and ClearItems destroys and empties it, so the list must
        /// be created in Initimp before any show.
        /// </summary>
        public List<GameObject> ShopItemArr;

        private GameObject iconParent;
        private const PanelID id = PanelID.VipShopPanel;

        private UITexture m_tex;

        public UiShopVip() { }

        public override string GetResPath()
        {
            return "UiShopMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.VipShopPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // prefabs[1] is the item prefab, so the list must hold at least two entries.
            ItemPrefab = prefabs[1];
            m_tex = PanelTools.Find<UITexture>(Root, "BgPic");
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Shop/ShopBg1", "ShopBg1");
            iconParent = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            ShopItemArr = new List<GameObject>();
            ScrollGo = PanelTools.FindChild(Root, "ScrollViewBody").GetComponent<UIDragScrollView>();
            ScrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView").GetComponent<UIScrollView>();
            Grid = PanelTools.Find(Root, "Grid");
            UIEventListener.Get(PanelTools.FindChild(Root, "ShuanXin").gameObject).onClick = ShuanxinClick;
            UIEventListener.Get(PanelTools.Find(Root, "AnchorTopLeft/ButtonBack").gameObject).onClick = BackClick;
            SetVisible(false);
        }



        protected override void onShow()
        {
            base.onShow();
            UpdateUi();
        }

        //刷新商店
        public void UpdateUi()
        {
            ClearItems();
            UpdateUiFromShop(Singleton<UserData>.me.player.Shop);
        }

        //根据获得Shop刷新界面
        public void UpdateUiFromShop(Net.Data.Shop shop)
        {
            ClearItems();
        }

        //刷新按钮点击
        void ShuanxinClick(GameObject go)
        {
            // The "id" parameter of 1 and the false flag are passed as given; the reply goes to
            // OnShopRefHandler.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("shop/ref", OnShopRefHandler, false, UrlParam.GenParams("id", 1));
        }

        //刷新
        void OnShopRefHandler(List<MsgData> listData)
        {
            // Only the first message of the reply is read, so an empty list would throw here.
            Shop shop = MsgJson.JsonDeserializeObject<Shop>(listData[0].Data);

            // The player's shop is replaced by the reply when the reply is not null.
            if (shop != null)
            {
                Singleton<UserData>.me.player.Shop = shop.shop;
                UpdateUiFromShop(shop.shop);
            }
        }

        //返回回调
        void BackClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.VipShopPanel, null, true);
        }

        void AddItem(int index, string iconName, int money, string icon, int nums)
        {
            GameObject go = PanelTools.AddChild(iconParent, ItemPrefab);
            ShopItemArr.Add(go);
            // Items are laid out in three columns 370 apart, with rows 250 down; index 4 lands at
            // (370, -250).
            go.transform.localPosition = new Vector3(index % 3 * 370, -(index / 3 * 250), 0);
            ShopItem subItem = go.GetComponent<ShopItem>();
            subItem.nameLabel.text = iconName;
            subItem.ValueLabel.text = money.ToString();
            subItem.ItemIcon.spriteName = icon;
            subItem.numsLabel.text = nums.ToString();
        }

        void ClearItems()
        {
            for (int i = 0; i < ShopItemArr.Count; i++)
            {
                GameObject go = ShopItemArr[i];
                Object.Destroy(go);
            }
            ShopItemArr.Clear();
        }

    }

}
