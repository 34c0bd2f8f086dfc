using System;
using System.Collections.Generic;
using Net;
using UI;

namespace Client.Data
{
    /// <summary>
    /// The rebirth and smelting screens: which tab is open, what the player picked to smelt, the
    /// hero being reborn, the gem being broken down or reborn, and what the last preview returns.
    /// </summary>
    public class UiRelifeData
    {
        public TapType _tapType = TapType.suiPian;
        public SusType _sType = SusType.None;
        /// <summary>
        /// Items picked to smelt on the open tab.
        /// </summary>
        public List<Item> _itemList = new List<Item>();
        /// <summary>
        /// Ids of the player's gold (quality 5) hero fragments, which are asked about before they
        /// are picked.
        /// </summary>
        public List<int> _fp5 = new List<int>();
        public Card _tempCard;
        public bool isFromRelife;
        public GemStone gemStoneData;
        /// <summary>
        /// What the last preview request said the player would get back.
        /// </summary>
        public List<Item> _previewList = new List<Item>();

        private const int GOLD_QUALITY = 5;

        public void Init()
        {
            _itemList.Clear();
            _fp5.Clear();
            _previewList.Clear();
            _tempCard = null;
            isFromRelife = false;
            gemStoneData = null;
        }

        public void Get5FPCard()
        {
            _fp5.Clear();
            foreach (KeyValuePair<int, int> pair in Singleton<UserData>.me.player.Bag.Item)
            {
                ItemData data = Singleton<Table<ItemData>>.me.GetById(pair.Key);
                if (data != null && data.ItemType == (int)ItemTypeEnum.ITEM_TYPE_HEROSOUL && data.Quality == GOLD_QUALITY)
                {
                    _fp5.Add(data.Id);
                }
            }
        }

        /// <summary>
        /// Picks the item, or puts it back when it is picked already. Equipment is told apart by
        /// its own id, other items by their item id.
        /// </summary>
        public void UpdateSingleItem(Item item, bool isEquip)
        {
            for (int i = 0; i < _itemList.Count; i++)
            {
                bool same = isEquip
                    ? (_itemList[i] as Equip) != null && (item as Equip) != null && ((Equip)_itemList[i]).equip.Id == ((Equip)item).equip.Id
                    : _itemList[i].item.Id == item.item.Id;
                if (same)
                {
                    _itemList.RemoveAt(i);
                    return;
                }
            }
            _itemList.Add(item);
        }

        /// <summary>
        /// A gem nothing was spent on (not enhanced, not broken through) is broken down without
        /// asking first.
        /// </summary>
        public bool CanBreakGem()
        {
            return gemStoneData == null || (gemStoneData.gemStone.EnhanceLevel == 0 && gemStoneData.gemStone.BreakLevel == 0);
        }

        /// <summary>
        /// Sends the gem request of the given kind; a preview fills _previewList, the real one
        /// hands out the rewards and clears the pick. done runs after the reply.
        /// </summary>
        public void SendMsg(Action done, RelifeMsgType type)
        {
            if (gemStoneData == null)
            {
                return;
            }
            string url;
            bool isPreview = false;
            switch (type)
            {
                case RelifeMsgType.GemBreakPv:
                    url = ReqURL.Gem_BreakPreview;
                    isPreview = true;
                    break;
                case RelifeMsgType.GemBreak:
                    url = ReqURL.Gem_Break;
                    break;
                case RelifeMsgType.GemRebornPV:
                    url = ReqURL.Gem_RebornPV;
                    isPreview = true;
                    break;
                default:
                    url = ReqURL.Gem_Reborn;
                    break;
            }
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg(url, (List<MsgData> listData) =>
            {
                if (isPreview)
                {
                    // The mail list gets the items and the gem coins a breakdown gives.
                    DataMgr.DataManager.getMailData().mItemList.Clear();
                    UtilsRewards.ReceiveRewardsCallBack(listData, false);
                    _previewList = new List<Item>(DataMgr.DataManager.getMailData().mItemList);
                    DataMgr.DataManager.getMailData().mItemList.Clear();
                }
                else
                {
                    UtilsRewards.ReceiveRewardsCallBack(listData);
                    gemStoneData = null;
                }
                if (done != null)
                {
                    done();
                }
            }, false, UrlParam.GenParams("id", gemStoneData.gemStone.Id));
        }
    }
}
