/*
 * Shop panel with seven tabs, each backed by the Shop in mShops at the same position as its name
 * in tabBtnName. Both arrays are indexed by ShopType's integer value. Initimp sets up every shop
 * on the same root and item prefab, wires each tab's click, and gives each TabBtnItem an unlock
 * index. onShow picks the shop from the static mType, marks the matching tab as chosen and redraws
 * the tabs. A tab click checks that the tab is open, swaps the shown shop and redraws. update runs
 * the VIP shop trigger countdown on the two time labels and locks the GaoJi tab when it ends,
 * unless VIP is 5 or more.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client.Data;

namespace UI
{
    public class UIShopManager : PanelBase
    {
        private PanelID id = PanelID.ShopPanel;

        /// <summary>
        /// Static so other code can choose the tab before the panel shows. UIVipShop.onShow sets it
        /// to GaoJi, and onShow reads it to pick the shop.
        /// </summary>
        public static ShopType mType = ShopType.PuTong;

        /// <summary>
        /// Order must follow ShopType's integer values and tabBtnName. For example, UIVipShop at
        /// position 5 pairs with "GaoJi", and with tabBtnItems[5], which update and UpdateTime
        /// treat as the GaoJi tab.
        /// </summary>
        private Shop[] mShops = new Shop[] {new UiShop(), new UIArenaShop(), new UiLabourShop(), new UiCrusadeShop(), 
                    new UIGreatShopPanel(), new UIVipShop(), new UiEquipRongLianShop() };

        public Shop mShowShop;

        public UILabel timeLeft;
		public UILabel timeRight;
        public GameObject scroollView;
		public Action ClosePanelDo;

        /// <summary>
        /// Remaining trigger cooldown, computed as VIPShopTriggerCD minus server time; it turns
        /// negative once the cooldown has ended.
        /// </summary>
        private int shopTrrigerCd;

		private UITexture m_tex;

        string[] tabBtnName = new string[7]{ "PuTong", "JingJiChang", "GongHui", "YiJi", "HaiShangHeiShi" , "GaoJi", "RongLian" };

        GameObject[] tabBtn = new GameObject[7];
        TabBtnItem[] tabBtnItems = new TabBtnItem[7];

        public override string GetResPath()
        {
            return "UiShopMain.prefab";
        }
        public override PanelID GetPanelID()
        {
            return id;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            for (int i = 0; i < mShops.Length; i++)
            {
                // Every shop shares the panel root and uses prefabs[1] as its item prefab.
                mShops[i].Init(Root, prefabs[1]);
            }
			m_tex = PanelTools.Find<UITexture>(Root, "BgPic");
			Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Shop/ShopBg1", "ShopBg1");

            timeLeft = PanelTools.Find<UILabel>(Root, "Bg/BeiJingZu/TimeLeft");
			timeRight = PanelTools.Find<UILabel>(Root, "BiaoQian/GaoJi/TimeRight");
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
			scroollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView");

			// Both countdown labels start hidden; a tab click or HighShop shows one of them.
			timeLeft.gameObject.SetActive(false);
			timeRight.gameObject.SetActive(false);

            for (int k = 0; k < tabBtnName.Length; k++)
            {
                // Button object names must equal the tabBtnName entries, because TabBtnClick
                // identifies the tab by comparing go.name.
                tabBtn[k] = PanelTools.Find(Root, "BiaoQian/" + tabBtnName[k]);

                UIEventListener.Get(tabBtn[k]).onClick = TabBtnClick;

                tabBtnItems[k] = new TabBtnItem();
                tabBtnItems[k].Init(tabBtn[k]);
            }

            SetVisible(false);
            // TabBtnItem.IsOpen casts these values to SystemUnlockType. The exceptions are 1000,
            // checked against VIP level and the trigger cooldown, and 11, which is also closed
            // when the player's Labour id is 0.
            tabBtnItems[0].index = 9;
            tabBtnItems[1].index = 4;
            tabBtnItems[2].index = 11;
            tabBtnItems[3].index = 12;
            tabBtnItems[4].index = 14;
            tabBtnItems[5].index = 1000;
            tabBtnItems[6].index = 13;
        }

        protected override void onShow()
        {
            base.onShow();

            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).FirstOpenShop();

            mDepthCount = 18;
            scroollView.GetComponent<UIPanel>().depth = mDepthCount;

            // Null on the first show. Later shows clear the previous shop's items before another
            // shop is picked.
            if (mShowShop != null)
            {
                mShowShop.ClearItems();
            }

            mShowShop = mShops[(int)mType];
            mShowShop.onShow();

            for (int i = 0; i < tabBtnName.Length; i++)
            {
                if (i == (int)mType)
                {
                    tabBtnItems[i].isChose = true;
                }
                else
                {
                    tabBtnItems[i].isChose = false;
                }
            }

            // RefTab recomputes each tab's isOpen silently, and SetTab then draws each tab from
            // it. The order matters because ShowTab reads isOpen.
            RefTab();
            SetTab();
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);

            // When the gain data has a nonzero panel type and its panel id matches the current
            // panel, closing returns to the gain panel.
            if (DataMgr.DataManager.getGainData().m_panelType != 0 && GameData.m_curPanelId == DataMgr.DataManager.getGainData().m_panelId)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel);
            }

			// One-shot callback: it is cleared after running so a later close does not repeat it.
			if (ClosePanelDo != null)
			{
                ClosePanelDo();
				ClosePanelDo = null;
			}
        }


		public void SetClosePanelDo(Action action)
        {
			ClosePanelDo = action;
		}

        void TabBtnClick(GameObject go)
        {
            // If no tab name matches, id stays -1 and the open check is skipped.
            int id = -1;
            for (int i = 0; i < tabBtnName.Length; i++)
            {
                if (tabBtnName[i] == go.name)
                {
                    id = i;
                }
            }
            if (id != -1)
            {
                // IsOpen(true) may show a tip explaining the lock. A locked tab leaves the
                // selection unchanged.
                if (!tabBtnItems[id].IsOpen(true))
                {
                    return;
                }
            }

            // While the cooldown runs, clicking GaoJi shows the left label and any other tab shows
            // the right one. After it ends, neither branch runs and the labels keep their state.
            if (id == (int)ShopType.GaoJi && Convert.ToInt32((Singleton<UserData>.me.player.DailyCDS.VIPShopTriggerCD - Singleton<ServerTime>.me.serverTime)) > 0)
            {
				timeLeft.gameObject.SetActive(true);
				timeRight.gameObject.SetActive(false);
			}
            else if (id != (int)ShopType.GaoJi && Convert.ToInt32((Singleton<UserData>.me.player.DailyCDS.VIPShopTriggerCD - Singleton<ServerTime>.me.serverTime)) > 0)
            {
				timeLeft.gameObject.SetActive(false);
				timeRight.gameObject.SetActive(true);
			}

            for (int i = 0; i < tabBtnName.Length; i++)
            {
                if (tabBtnName[i] == go.name)
                {
                    // Clicking the already chosen tab does not reload its shop.
                    if (!tabBtnItems[i].isChose)
                    {
                        tabBtnItems[i].isChose = true;
                        ShowShop(i);
                    }
                }
                else
                {
                    tabBtnItems[i].isChose = false;
                }
            }

            SetTab();
        }

        public void UpdateTime()
        {
            shopTrrigerCd= Convert.ToInt32((Singleton<UserData>.me.player.DailyCDS.VIPShopTriggerCD - Singleton<ServerTime>.me.serverTime));
            timeLeft.text = Utils.GetTimeDiffFormatString(shopTrrigerCd);
			timeRight.text = Utils.GetTimeDiffFormatString(shopTrrigerCd);

            // VIP 5 or more keeps the GaoJi tab open whatever the cooldown, and its selected or
            // unselected child is set directly here.
            if (Singleton<UserData>.me.player.Vip >= 5)
            {
                tabBtnItems[5].isOpen = true;
                tabBtnItems[5].WeiKaiQi.SetActive(false);
                if (tabBtnItems[5].isChose)
                {
                    tabBtnItems[5].XuanZhong.SetActive(true);
                    tabBtnItems[5].WeiXuanZhong.SetActive(false);
                }
                else
                {
                    tabBtnItems[5].XuanZhong.SetActive(false);
                    tabBtnItems[5].WeiXuanZhong.SetActive(true);
                }
            }
        }

        public override void update()
        {
            // Once the cooldown ends, the GaoJi tab is locked every frame. For VIP 5 or more,
            // UpdateTime below reopens it in the same frame.
            if (Singleton<UserData>.me.player.DailyCDS.VIPShopTriggerCD - Singleton<ServerTime>.me.serverTime < 0)
            {
				timeRight.gameObject.SetActive(false);
				timeLeft.gameObject.SetActive(false);
                tabBtnItems[5].isOpen = false;
                tabBtnItems[5].ShowTab();
            }

            UpdateTime();

            // The left label may stay visible only while the GaoJi shop is shown.
            if (mType != ShopType.GaoJi && timeLeft != null)
            {
                timeLeft.gameObject.SetActive(false);
            }

            // Players at VIP 5 or more never see either countdown label.
            if (Singleton<UserData>.me.player.Vip >= 5)
            {
				timeLeft.gameObject.SetActive(false);
				timeRight.gameObject.SetActive(false);
            }
        }
		
		public void HighShop()
        {
			if (timeRight.gameObject.activeSelf)
			{
				timeRight.gameObject.SetActive(false);
			}
			
			timeLeft.gameObject.SetActive(true);
		}
 
		public void ShowShop(int i)
        {
            // Requires mShowShop to have been set by onShow. The old shop's items are cleared
            // before the swap.
            mShowShop.ClearItems();
            mShowShop = mShops[i];
            mShowShop.onShow();
        }
		
		void SetTab () 
		{
            for (int i = 0; i < tabBtnItems.Length; i++)
            {
                tabBtnItems[i].ShowTab();
            }
		}

        void RefTab()
        {
            // The fixed count 7 matches the lengths of tabBtnName and tabBtnItems.
            for (int i = 0; i < 7; i++)
            {
                tabBtnItems[i].IsOpen(false);
            }
        }
    }

    /// <summary>
    /// Per-tab state with three child objects. ShowTab leaves exactly one of them active: WeiKaiQi
    /// when the tab is not open, XuanZhong when it is chosen, and WeiXuanZhong otherwise.
    /// </summary>
    class TabBtnItem
    {
        public int index;
        public GameObject XuanZhong;
        public GameObject WeiXuanZhong;
        public GameObject WeiKaiQi;
        public bool isOpen;
        public bool isChose;

        public void Init(GameObject btn)
        {
            XuanZhong = PanelTools.Find(btn, "XuanZhong");
            WeiXuanZhong = PanelTools.Find(btn, "WeiXuanZhong");
            WeiKaiQi = PanelTools.Find(btn, "WeiKaiQi");
        }

        /// <summary>
        /// Stores the result in isOpen and returns it. isShow only controls whether a tip explains
        /// a closed tab.
        /// </summary>
        public bool IsOpen(bool isShow)
        {
            if (index == 1000)
            {
                // The tab is open while VIP is 5 or more or the trigger cooldown is still running.
                if (Singleton<UserData>.me.player.Vip >= 5
                    || Singleton<UserData>.me.player.DailyCDS.VIPShopTriggerCD - Singleton<ServerTime>.me.serverTime > 0)
                {
                    isOpen = true;
                }
                else
                {
                    isOpen = false;
                }

                if (isShow && !isOpen)
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name708), ErrorID.Def);
                }

                return isOpen;
            }

            if (index == 11 && Singleton<UserData>.me.player.Labour.Id == 0)
            {
                if (isShow)
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name709), ErrorID.Def);
                }
                isOpen = false;
                return isOpen;
            }

            // All other indices are decided by SystemUnlockShowData, which receives isShow as
            // well.
            isOpen = Singleton<SystemUnlockShowData>.me.CanOpen((SystemUnlockType)index, isShow);
            return isOpen;
        }

        public void ShowTab()
        {
            // All three children are hidden first, so only the one activated below stays visible.
            resTab();
            if (!isOpen)
            {
                WeiKaiQi.SetActive(true);
                return;
            }
            else if (isChose)
            {
                XuanZhong.SetActive(true);
            }
            else
            {
                WeiXuanZhong.SetActive(true);
            }
        }

        void resTab()
        {
            XuanZhong.SetActive(false);
            WeiXuanZhong.SetActive(false);
            WeiKaiQi.SetActive(false);
        }
    }
}
