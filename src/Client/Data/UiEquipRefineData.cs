/*
 * Keeps the shared state for refining and smelting equipment: the selected material ids, an
 * item-id-to-quantity map and the summed coin and point totals. Init creates the list and
 * dictionary fields, so it must run before getItemNum or getItems uses them. getItems,
 * getRongLianCoin and getRefineReward each walk DataManager.getRelifiData()._itemList and cast
 * every entry to Equip. They then read config tables with keys built from that equip's data. The
 * refine panel assigns updateUi and reads itemData and clIndex, and the material slots edit
 * itemIds.
 */
using System.Collections.Generic;
using DataMgr;
using Client.Data;
using UnityEngine;
namespace Client.Data
{
    public class UiEquipRefineData
    {
        /// <summary>
        /// Material most recently picked for a slot; the refine panel reads it together with
        /// clIndex to fill that slot.
        /// </summary>
        public ItemData itemData;
        /// <summary>
        /// Slot index, 0 to 3, that CailiaoItem records before opening the selection panel.
        /// </summary>
        public int clIndex;
        public System.Action updateUi;
        public ItemSynthesis synthData;
        /// <summary>
        /// Ids of the materials placed in slots; a slot click removes only the first matching
        /// occurrence.
        /// </summary>
        public List<int> itemIds;
        /// <summary>
        /// CailiaoItem refuses to open selection for an empty slot while this is 1 or more.
        /// </summary>
        public float refineRate;
        /// <summary>
        /// Item id mapped to total quantity; filled by getItems.
        /// </summary>
        public Dictionary<int, int> items;
        public List<Equip> equipList;
        public int RefineRewardCoin;
        public int UpStarRewardCoin;
        public System.Action<Equip> UpdateSingleItem;
        public int rongheIndex;
        public void Init()
        {
            equipList = new List<Equip>();
            itemIds = new List<int>();
            items = new Dictionary<int, int>();
        }

        /// <summary>
        /// Linear count of matching entries, so itemIds [5, 7, 5] with itemid 5 gives 2, and an
        /// empty list gives 0.
        /// </summary>
        public int getItemNum(int itemid)
        {
            int count = 0;
            for (int i = 0; i < itemIds.Count; i++)
            {
                if (itemIds[i] == itemid)
                {
                    count++;
                }
            }
            return count;
        }

        public void getItems()
        {
            // Cleared first so repeated calls rebuild the totals instead of adding onto the last
            // result.
            items.Clear();
            for (int i = 0; i < DataManager.getRelifiData()._itemList.Count; i++)
            {
                Client.Data.Equip item = DataManager.getRelifiData()._itemList[i] as Client.Data.Equip;
                // Both the item row and the split row use the equip Id times ten as key, e.g. Id
                // 123 reads row 1230.
                int id = item.EquipDatas.Id * 10;
                ItemData ITEM = Singleton<Table<ItemData>>.me.GetById(id);
                EquipmentSplitData split = Singleton<Table<EquipmentSplitData>>.me.GetById(id);
                // The fixed key 100006 accumulates every equip's SmeltPoint, whether or not the
                // key already exists.
                if (items.ContainsKey(100006))
                {
                    items[100006] += item.EquipDatas.SmeltPoint;
                }
                else
                {
                    items.Add(100006, item.EquipDatas.SmeltPoint);
                }

                // Both branches add Item1Count × Value, so any positive probability adds the full
                // amount, e.g. count 2 and Value 3 add 6.
                if (split.Item1Prob > 0)//概率大于0时
                {
                    if (split.Item1Prob == 10000)//100%概率掉落时
                    {
                        if (items.ContainsKey(split.Item1))
                        {
                            items[split.Item1] += split.Item1Count * ITEM.Value;
                        }
                        else
                        {
                            items.Add(split.Item1, split.Item1Count * ITEM.Value);
                        }
                    }
                    else
                    {
                        if (!items.ContainsKey(split.Item1))
                        {
                            items.Add(split.Item1, ITEM.Value *split.Item1Count);
                        }
                        else
                        {
                            items[split.Item1] += ITEM.Value * split.Item1Count;
                        }
                    }
                }
                // Same accumulation for the second split slot.
                if (split.Item2Prob > 0)//概率大于0时
                {
                    if (split.Item2Prob == 10000)//100%概率掉落时
                    {
                        if (items.ContainsKey(split.Item2))
                        {
                            items[split.Item2] += split.Item2Count * ITEM.Value;
                        }
                        else
                        {
                            items.Add(split.Item2, split.Item2Count * ITEM.Value);
                        }
                    }
                    else
                    {
                        if (!items.ContainsKey(split.Item2))
                        {
                            items.Add(split.Item2, ITEM.Value * split.Item2Count);
                        }
                        else
                        {
                            items[split.Item2] += ITEM.Value * split.Item2Count;
                        }
                    }
                }
            }
        }

        public long getRongLianCoin()
        {
            // Each equip adds Coin × 0.6 rounded up plus its SellCoin, e.g. Coin 101 gives
            // ceil(60.6) = 61, and with SellCoin 20 the entry adds 81.
            float rate = 0.6f;
            long coin = 0;
            long sellCoin = 0;
            for (int i = 0; i < DataManager.getRelifiData()._itemList.Count; i++)
            {
                Client.Data.Equip item = DataManager.getRelifiData()._itemList[i] as Client.Data.Equip;
                // Rounding happens per equip, before summing, so each fraction is rounded up on
                // its own.
                coin += (long)Mathf.Ceil(item.equip.Coin * rate);
                sellCoin += DataManager.getRelifiData()._itemList[i].item.SellCoin;
            }
            return coin + sellCoin;
        }

        public void getRefineReward()
        {
            // Both totals reset so every call recomputes from zero.
            RefineRewardCoin = 0;
            UpStarRewardCoin = 0;
            for (int i = 0; i < DataManager.getRelifiData()._itemList.Count; i++)
            {
                Client.Data.Equip item = DataManager.getRelifiData()._itemList[i] as Client.Data.Equip;
                // Refine level 0 contributes nothing; level L reads SmeltPoint[L - 1], e.g. level
                // 3 reads index 2.
                if (item.equip.RefineLevel != 0)
                {
                    EquipmentRefinement data = Singleton<Table<EquipmentRefinement>>.me.GetByStrId(item.EquipDatas.Quality, "Quality");
                    RefineRewardCoin += data.SmeltPoint[item.equip.RefineLevel - 1];
                }
                // Star row key is Quality × 100 + Star, e.g. quality 4 and star 2 give 402; every
                // equip adds this, including star 0.
                int starid = item.EquipDatas.Quality * 100 + item.equip.Star;
                UpStarRewardCoin += Singleton<Table<EquipStarLevelData>>.me.GetById(starid).SmeltPoint;
            }
        }
    }
}
