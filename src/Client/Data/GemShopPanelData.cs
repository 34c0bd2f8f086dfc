/*
 * Gem shop priced in GemCoin, with GemExchangeToken as its second currency, backed by the player's
 * GemShop data. Opening, buying and claiming rewards go to gem endpoints with the caller's reply
 * handler, and buying also sends the inherited buyNum as count. Its red point comes only from the
 * reward list that ShopDataManager builds for NGem, compared with the player's mine level and
 * claimed-reward bits.
 */
using System.Collections.Generic;
using Client;
using DataMgr;
using Net;
using Net.Data;
using UI;
using UnityEngine;

namespace Client.Data
{
    /// <summary>
    /// 宝石商店数据类
    /// </summary>
    public class GemShopPanelData : ShopGemModeDataBase
    {
        public override void Init()
        {
            SetShopType(NewShopType.NGem);
            currencyType = CurrencyType.GemCoin;
            currencyType2 = CurrencyType.GemExchangeToken;
            base.Init();
        }
        /// <summary>
        /// 名称描述
        /// </summary>
        /// <returns></returns>
        public override string getShopDesc()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name1556);
        }
        /// <summary>
        /// 名称
        /// </summary>
        /// <returns></returns>
        public override string getShopName()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name1496);
        }
        /// <summary>
        /// 获取商店数据
        /// </summary>
        /// <returns></returns>
        public override Net.Data.Shop getShopData()
        {
            return Singleton<UserData>.me.player.GemShop;
        }
        /// <summary>
        /// 商店是否开启
        /// </summary>
        /// <returns></returns>
        public override bool IsOpen()
        {
            bool isOpen = Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GemStoneOpen, false);
            return isOpen;

        }
        /// <summary>
        /// 获取网络信息
        /// </summary>
        /// <param name="openShop"></param>
        public override void getNetItemsData(MsgCallBackHandler openShop)
        {
            HttpMgr.me.SendMsg("gem/shopopen", openShop, false);
        }

        public override void buyShopItem(MsgCallBackHandler buyItemBack, int index)
        {
            // buyNum is read when the request is sent, so the quantity must be set before this
            // call.
            HttpMgr.me.SendMsg("gem/shopbuy", buyItemBack, false, UrlParam.GenParams("addr", index), UrlParam.GenParams("count", buyNum));
        }
        public override void buyCJShopItem(MsgCallBackHandler buyItemBack, int index)
        {
            // Here index is a reward id, sent as itemId, not a shop slot.
            HttpMgr.me.SendMsg("gem/gemreward", buyItemBack, false, UrlParam.GenParams("itemId", index));
        }
        /// <summary>
        /// 商店红点
        /// </summary>
        /// <returns></returns>
        public override bool RedPoint()
        {
            
            return this.checkCJRedPoint();
        }

        public override bool checkCJRedPoint()
        {
            bool result = false;
            ShopDataManager shopDataManager = DataManager.getShopDataManager();
            PlayerMine playerMine = Singleton<UserData>.me.player.playMine;
            if (playerMine == null)
            {
                return false;
            }
            // The NGem list exists only after ShopDataManager.initACData has run, which happens on
            // the first OpenShop. Before then this reports no red point.
            if (shopDataManager.achievements.ContainsKey(NewShopType.NGem))
            {
                List<AchievementData> list = shopDataManager.achievements[NewShopType.NGem];
                // getGemReward stores null here when its table has no data array.
                if (list == null)
                {
                    return false;
                }
                for (int i = 0; i < list.Count; i++)
                {
                    // A reward is claimable when its required step is reached and its bit is still
                    // unset. Example: tiaoJian 3 with MineLevel 5 and bit 7 clear for id 7 sets
                    // true. With the bit set, the loop keeps looking at later rows.
                    if (list[i].tiaoJian <= playerMine.MineLevel && !playerMine.MineBitSet.Get(list[i].id))
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 货币
        /// </summary>
        /// <returns></returns>
        public override long getCoin()
        {
            return Singleton<UserData>.me.player.GemCoin;
        }

        public override long GetCoin2()
        {
            // Overrides the base default of 1000 with the player's GemToken.
            return Singleton<UserData>.me.player.GemToken;
        }

        public override SystemRefreshTime getRefTime()
        {
            return Singleton<Table<SystemRefreshTime>>.me.GetById(12);
        }
    }
}
