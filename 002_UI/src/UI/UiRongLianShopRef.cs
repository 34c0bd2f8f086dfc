using System.Collections.Generic;
using Client.Data;
using DataMgr;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The refresh pop-up of the smelting shop (prefab UiShop/UiShopRefresh): shows how often
    /// the shop was refreshed and what the next refresh costs (the price the shop page worked
    /// out), and on confirm calls back the shop page that registered.
    /// </summary>
    public class UiRongLianShopRef : PanelBase
    {
        private BackHandle mBackHandle;
        private UILabel diamondLabel;
        private UILabel countLabel;
        private bool isHadClick;
        private const PanelID id = PanelID.RongLianShopRef;

        public override string GetResPath()
        {
            return "UiShopRefresh.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            m_clostBtn = PanelTools.FindChild(Root, "Button1");
            diamondLabel = PanelTools.FindChild<UILabel>(Root, "diamondCount");
            countLabel = PanelTools.FindChild<UILabel>(Root, "shuaxinCount");
            UIEventListener.Get(PanelTools.FindChild(Root, "Button")).onClick = SureRefClick;
            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            isHadClick = false;
            Net.Data.Shop shop = Singleton<UserData>.me.player.SmeltShop;
            countLabel.text = (shop == null ? 0 : shop.RefNum).ToString();
            diamondLabel.text = DataManager.getRongLianShopData().ShopRefValue.ToString();
        }

        public void AddEvent(BackHandle handle)
        {
            mBackHandle = handle;
        }

        private void SureRefClick(GameObject go)
        {
            if (isHadClick)
            {
                return;
            }
            isHadClick = true;
            mBackHandle(0);
            SetVisible(false);
        }

        public delegate void BackHandle(int id);
    }
}
