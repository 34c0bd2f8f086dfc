/*
 * Keeps one data object per NewShopType and routes open, refresh, buy and reward-claim requests to
 * the shop currently being shown. It relays server replies to the shop panel and to registered
 * callbacks. Init must run first because it creates the registry and the open-shop list. The
 * achievement lists are built from reward tables on the first OpenShop. Buy and claim calls read
 * the item last stored by SetBuyItem or SetBuyCjItem, so that must be set beforehand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataMgr;
using Net;
using Net.Data;
using UI;

namespace Client.Data
{
    public class ShopDataManager
    {
        public delegate void OnRefBackDo();

        public delegate void OnBuyBackDo();

        public delegate void OnChangeCoin();

        public delegate void OnBuyCJBackDo();


        /// <summary>
        /// Filled once in Init. Every lookup indexes it directly, so a shop type that was never
        /// registered throws KeyNotFoundException.
        /// </summary>
        private Dictionary<NewShopType, ShopDataBase> shopPanelDatas;
        /// <summary>
        /// Ordered by the numeric value of NewShopType, as CheckOpenShop builds it. OpenNextShop
        /// and OpenPreShop cycle through it.
        /// </summary>
        private List<NewShopType> openShops;
        /// <summary>
        /// Selects which registered shop the Get…Now… methods, getAchievementList and the buy and
        /// refresh calls act on.
        /// </summary>
        public NewShopType nowShowShop;

        /// <summary>
        /// Filled by initACData with one list per achievement shop. A value can be null when its
        /// reward table had no data.
        /// </summary>
        public Dictionary<NewShopType, List<AchievementData>> achievements = new Dictionary<NewShopType, List<AchievementData>>();

        private UiShopItem3 m_Item;

        /// <summary>
        /// Reset to 0 whenever the player steps to the next or previous shop.
        /// </summary>
        public int state;

        public OnChangeCoin changeBackDo;

        public bool isFromShop;

        public Net.Data.Shop m_ShowShopData;

        public void Init()
        {
            shopPanelDatas = new Dictionary<NewShopType, ShopDataBase>();
            shopPanelDatas.Add(NewShopType.HEROSHOP, new HeroShopPanelData());
            shopPanelDatas.Add(NewShopType.PUTONGSHOP, new PuTongShopPanelData());
            shopPanelDatas.Add(NewShopType.LABOURSHOP, new LabourShopPanelData());
            shopPanelDatas.Add(NewShopType.YIJISHOP, new YiJiShopPanelData());
            shopPanelDatas.Add(NewShopType.GAOJISHOP, new GaoJiShopPanelData());
            shopPanelDatas.Add(NewShopType.SEAWAYSHOP, new SeawayShopPanelData());
            shopPanelDatas.Add(NewShopType.ARENASHOP, new ArenaShopPanelData());
            shopPanelDatas.Add(NewShopType.KOF, new KOFShopPanelData());
            shopPanelDatas.Add(NewShopType.QianCengTa, new QianCengTaShopData());
            shopPanelDatas.Add(NewShopType.NGem, new GemShopPanelData());
            shopPanelDatas.Add(NewShopType.ArenaOnline, new ArenaOnlineShopPanelData());
            shopPanelDatas.Add(NewShopType.GuildMine, new GuildMineShopPanelData());
            // These are the same five shop types that initACData builds reward lists for.
            shopPanelDatas[NewShopType.SEAWAYSHOP].setAchievement(true);
            shopPanelDatas[NewShopType.LABOURSHOP].setAchievement(true);
            shopPanelDatas[NewShopType.YIJISHOP].setAchievement(true);
            shopPanelDatas[NewShopType.ArenaOnline].setAchievement(true);
            shopPanelDatas[NewShopType.NGem].setAchievement(true);
            openShops = new List<NewShopType>();
        }

        /// <summary>
        /// Runs only while the dictionary is empty, so the lists are built once. A table that loads
        /// later is not picked up.
        /// </summary>
        public void initACData()
        {
            if (this.achievements.Count == 0)
            {
                this.achievements.Add(NewShopType.SEAWAYSHOP, this.getSeawayReward());
                this.achievements.Add(NewShopType.LABOURSHOP, this.getLabourReward());
                this.achievements.Add(NewShopType.YIJISHOP, this.getExpdReward());
                this.achievements.Add(NewShopType.ArenaOnline,this.getOnLineReward());
                this.achievements.Add(NewShopType.NGem, this.getGemReward());

            }
        }



        /// <summary>
        /// Converts each sea reward row into an AchievementData. needCoin comes from SeaCoin and
        /// tiaoJian from RobberyCount, and the [RewardType, ItemId, Count] triple goes through
        /// Utils.RewardItem. It returns null when the table has no data array and an empty list
        /// when the table has no rows.
        /// </summary>
        private List<AchievementData> getSeawayReward()
        {
            List<AchievementData> list = new List<AchievementData>();
            SeaRewardData[] datas = Singleton<Table<SeaRewardData>>.me.datas;
            if (datas == null)
            {
                return null;
            }
            for (int i = 0; i < datas.Length; i++)
            {
                AchievementData item = new AchievementData();
                item.id = datas[i].Id;
                item.needCoin = datas[i].SeaCoin;
                item.tiaoJian = datas[i].RobberyCount;
                item.decs = datas[i].Desc;
                int[] reward = new int[]
                {
                    datas[i].RewardType,
                    datas[i].ItemId,
                    datas[i].Count
                };
                item.item = Utils.RewardItem(reward);
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Same conversion for the expedition table: needCoin comes from ExpdScore and tiaoJian
        /// from WinCount.
        /// </summary>
        private List<AchievementData> getExpdReward()
        {
            List<AchievementData> list = new List<AchievementData>();
            ExpdReward[] datas = Singleton<Table<ExpdReward>>.me.datas;
            if (datas == null)
            {
                return null;
            }
            for (int i = 0; i < datas.Length; i++)
            {
                AchievementData item = new AchievementData();
                item.id = datas[i].Id;
                item.needCoin = datas[i].ExpdScore;
                item.tiaoJian = datas[i].WinCount;
                item.decs = datas[i].Desc;
                int[] reward = new int[]
                {
                    datas[i].RewardType,
                    datas[i].ItemId,
                    datas[i].Count
                };
                item.item = Utils.RewardItem(reward);
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Same conversion for the glory table: needCoin comes from GloryCoin and tiaoJian from
        /// NeedRank.
        /// </summary>
        private List<AchievementData> getOnLineReward()
        {
            List<AchievementData> list = new List<AchievementData>();
            GloryRewardData[] datas = Singleton<Table<GloryRewardData>>.me.datas;
            if (datas == null)
            {
                return null;
            }
            for (int i = 0; i < datas.Length; i++)
            {
                AchievementData item = new AchievementData();
                item.id = datas[i].Id;
                item.needCoin = datas[i].GloryCoin;
                item.tiaoJian = datas[i].NeedRank;
                item.decs = datas[i].Desc;
                int[] reward = new int[]
                {
                    datas[i].RewardType,
                    datas[i].ItemId,
                    datas[i].Count
                };
                item.item = Utils.RewardItem(reward);
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Same conversion for the gem table: needCoin comes from GemCoin and tiaoJian from
        /// NeedStep. GemShopPanelData compares that value with the mine level.
        /// </summary>
        private List<AchievementData> getGemReward()
        {
            List<AchievementData> list = new List<AchievementData>();
            GemRewardData[] datas = Singleton<Table<GemRewardData>>.me.datas;
            if (datas == null)
            {
                return null;
            }
            for (int i = 0; i < datas.Length; i++)
            {
                AchievementData item = new AchievementData();
                item.id = datas[i].Id;
                item.needCoin = datas[i].GemCoin;
                item.tiaoJian = datas[i].NeedStep;
                item.decs = datas[i].Desc;
                int[] reward = new int[]
                {
                    datas[i].RewardType,
                    datas[i].ItemId,
                    datas[i].Count
                };
                item.item = Utils.RewardItem(reward);
                list.Add(item);
            }
            return list;
        }
        /// <summary>
        /// Same conversion for the labour table: needCoin comes from LabourCoin and tiaoJian from
        /// LabourContribution.
        /// </summary>
        private List<AchievementData> getLabourReward()
        {
            List<AchievementData> list = new List<AchievementData>();
            LabourReardData[] datas = Singleton<Table<LabourReardData>>.me.datas;
            if (datas == null)
            {
                return null;
            }
            for (int i = 0; i < datas.Length; i++)
            {
                AchievementData item = new AchievementData();
                item.id = datas[i].Id;
                item.needCoin = datas[i].LabourCoin;
                item.tiaoJian = datas[i].LabourContribution;
                item.decs = datas[i].Desc;
                int[] reward = new int[]
                {
                    datas[i].RewardType,
                    datas[i].ItemId,
                    datas[i].Count
                };
                item.item = Utils.RewardItem(reward);
                list.Add(item);
            }
            return list;
        }

        public List<AchievementData> getAchievementList()
        {
            // Throws KeyNotFoundException when the current shop has no achievement list, and can
            // return null when its table was empty.
            return achievements[nowShowShop];
        }


        public void AddRefItemBackAction(OnRefBackDo backdo)
        {
            // Removing before adding keeps each handler subscribed once even if it is added
            // repeatedly, because removing an absent delegate changes nothing. The three methods
            // below follow the same pattern.
            refBackDo -= backdo;
            refBackDo += backdo;
        }


        public void AddBuyCJItemBackAction(OnBuyCJBackDo backdo)
        {
            buyCJBackDo -= backdo;
            buyCJBackDo += backdo;
        }

        public void AddBuyItemBackAction(OnBuyBackDo backDo)
        {
            buyBackDo -= backDo;
            buyBackDo += backDo;
        }

        public void AddChnageCoin(OnChangeCoin changeDo)
        {
            changeBackDo -= changeDo;
            changeBackDo += changeDo;
        }

        public void SetBuyItem(UiShopItem3 _item)
        {
            // BuyShopItem later reads this item's getIndex, so it must be set before buying.
            m_Item = _item;
        }

        public UiShopItem4 shopItem4;
        public void SetBuyCjItem(UiShopItem4 _item)
        {
            shopItem4 = _item;
        }

        public UiShopItem3 getItemIndex()
        {
            return m_Item;
        }

        public UiShopItem4 getCJItemIndex()
        {
            return shopItem4;
        }

        public void setShowType(NewShopType type)
        {
            nowShowShop = type;
        }

        public void ClaarShops()
        {
            this.openShops.Clear();
        }

        public void OpenNextShop()
        {
            // If the list is still empty it is rebuilt first. IndexOf gives -1 when the current
            // shop is not listed, which becomes 0 after the increment.
            state = 0;
            if (openShops.Count == 0)
            {
                CheckOpenShop();
            }
           int index= openShops.IndexOf(nowShowShop);
           index++;
           if (index >= openShops.Count)
            {
                index = 0;
            }
           // If the next shop is closed, this skips exactly one more slot and does not loop.
           // Example: with the list [1,2,3,5] and the current shop 3, the index moves to 3 (shop
           // 5). If shop 5 is closed, the index moves to 4 and wraps to 0, opening shop 1.
           if (!getSingleData(openShops[index]).IsOpen())
            {
                index++;
           }
            if (index >= openShops.Count)
            {
                index = 0;
            }
            OpenShop(openShops[index]);
           
        }

        public void OpenPreShop()
        {
            state = 0;
            if (openShops.Count == 0)
            {
                CheckOpenShop();
            }
            int index = openShops.IndexOf(nowShowShop);
            index--;
            if (index < 0)
            {
                index = openShops.Count - 1;
                
            }
            // This mirrors OpenNextShop going backwards. Example: with the list [1,2,3,5] and the
            // current shop 1, the index becomes -1 and wraps to 3, so shop 5 opens. If shop 5 is
            // closed, the index steps back one more, to 2.
            if (!getSingleData(openShops[index]).IsOpen())
            {
                index--;
            }
            if (index < 0)
            {
                index = openShops.Count - 1;
            }
            OpenShop(openShops[index]);

        }

        public List<NewShopType> getOpenList()
        {
            return openShops;
        }

        public void CheckOpenShop()
        {
            openShops.Clear();
            int count = shopPanelDatas.Count;

            // Only enum values 1 through the number of registered shops are tried, so a shop type
            // whose numeric value is above that count is never listed. Example: with 12 shops,
            // values 1–12 are checked.
            for (int i = 1; i <= count; i++)
            {
                NewShopType tmp = (NewShopType)i;
                if (shopPanelDatas.ContainsKey(tmp))
                {
                    // Values 1 to 3 are always listed, even when their IsOpen is false.
                    if (shopPanelDatas[tmp].IsOpen() || i<4)
                    {
                        openShops.Add(tmp);
                    }
                }
            }
        }

        public ShopDataBase GetNowShowShopDataBase()
        {
            return shopPanelDatas[nowShowShop];
        }

        public ShopOriginalModeDataBase GetNowOriginalModeData()
        {
            ShopDataBase shopDataBase = shopPanelDatas[nowShowShop];
           // The as cast gives null when the current shop is a gem-mode shop.
           return   shopDataBase as ShopOriginalModeDataBase;
        }

        public ShopOriginalModeDataBase getSingleDataBase(NewShopType type)
        {
            return shopPanelDatas[type] as ShopOriginalModeDataBase;
        }

        public ShopDataBase getSingleData(NewShopType type)
        {
            return shopPanelDatas[type];
        }

        public T GetShopData<T>(NewShopType shopType) where T : ShopDataBase
        {
            T data = shopPanelDatas[shopType] as T;
            // Returns null when the shop is not open.
            return data.IsOpen() ? data : null;
        }


        public void OpenShop(NewShopType shopType)
        {
            // The current shop is changed even when the shop turns out to be closed. In that case
            // nothing else happens.
            setShowType(shopType);
            ShopDataBase shopDataBase = shopPanelDatas[shopType];
            if (this.achievements.Count == 0)
            {
                this.initACData();
            }
            if (shopDataBase.IsOpen())
            {
                // Server data is requested when there is no cached shop or it has no Items, or
                // when IsRefTime reports that a refresh is due. Otherwise the handler is called
                // directly with null so the cached data is reused.
                if (shopDataBase.getShopData() == null || shopDataBase.getShopData().Items == null)
                {
                    shopDataBase.getNetItemsData(onShopOpenHandler);
                }
                else if (shopDataBase.IsRefTime())
                {
                    shopDataBase.getNetItemsData(onShopOpenHandler);
                }
                else
                {
                    onShopOpenHandler(null);
                }
            }
        }


        public virtual void onShopOpenHandler(List<MsgData> datas)
        {
            // The reply list is ignored, and the panel reads the shop data itself.
            if (PanelManage.me.IsVisiblePanelById(PanelID.ShopMain2))
            {
                PanelManage.me.getPanelById(PanelID.ShopMain2).SetVisible(false);
            }
            if (!PanelManage.me.IsVisiblePanelById(PanelID.NewShopPanel))
            {
                // When the panel is switched in here, the per-section updates below are skipped
                // and openBack is neither called nor cleared.
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.NewShopPanel, null, true);
            }
            else
            {
                UiShopClassPanel panel = PanelManage.me.GetPanel<UiShopClassPanel>(PanelID.NewShopPanel);
                ShopMode mode = GetNowShowShopDataBase().mShopMode;
                panel.UpdateChooseBtn();
                panel.UpdateItem();
                panel.UpdateInfoShow();
                panel.UpdateCoinValue();
                // Only original-mode shops have refresh information to show.
                if (mode == ShopMode.OriginalMode)
                {
                    panel.UpdateRefInfo();
                }
                if (openBack != null)
                {
                    // openBack is one-shot: it is cleared after running, so each SetOpenBack
                    // serves a single open.
                    openBack();
                    openBack = null;
                }
            }
        }

        private void RefShopItemsBack(List<MsgData> datas)
        {
            if (refBackDo != null)
            {
                refBackDo();
            }
        }

        private void BuyShopItemBack(List<MsgData> datas)
        {
            // The reply is handed to the activity data before subscribers are notified, so their
            // handlers see any activity state it updates.
            DataManager.getNewActivityData().MsgBack(datas);
            if (buyBackDo != null)
            {
                buyBackDo();
            }
        }

        private void BuyCJShopItemBack(List<MsgData> datas)
        {
            
            DataManager.getNewActivityData().MsgBack(datas);
            if (buyCJBackDo!=null)
            {
                buyCJBackDo();
            }
        }

        public delegate void OpenShopBack();

        public OpenShopBack openBack;
        public void SetOpenBack(OpenShopBack _openBack)
        {
            openBack = _openBack;
        }

        public void RefShopItemDatas()
        {

            // This works only when the current shop is original-mode, because gem-mode shops give
            // null from GetNowOriginalModeData.
            GetNowOriginalModeData().refShopItemsData(RefShopItemsBack);
        }

        public void BuyShopItem()
        {
            // Needs SetBuyItem to have been called first, because m_Item supplies the slot index.
            GetNowShowShopDataBase().buyShopItem(BuyShopItemBack, m_Item.getIndex()); 
        }

        public void ButCJShopItem()
        {
            // Needs SetBuyCjItem to have been called first, because shopItem4 supplies the reward
            // id.
            GetNowShowShopDataBase().buyCJShopItem(BuyCJShopItemBack, shopItem4.getIndex());
        }

        public event OnRefBackDo refBackDo;

        public event OnBuyBackDo buyBackDo;

        public event OnBuyCJBackDo buyCJBackDo;

        public  bool MainPanelRedPoint()
        {
            // While the shop system is locked, no shop shows a red point.
            if (!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.ShopOpen, false))
            {
                
                return false;
            }
            else
            {
                foreach (ShopDataBase shopDataBase in this.shopPanelDatas.Values)
                {
                    // Returns true as soon as any open registered shop reports a red point, so the
                    // order of iteration does not change the result.
                    if (shopDataBase.IsOpen() && shopDataBase.RedPoint())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
