/*
 * A popup that lists star rewards. Each show calls UpdateUi, which destroys the previous rows and
 * adds one prefab row per entry in DataManager.getStarRewardsData().myListItem. Each row is filled
 * by testing the entry's runtime type: coin, diamond, item or new equipment. The background's
 * height and position are then fitted to the entry count. The confirm button and the close button
 * both just hide the panel.
 */
using DataMgr;
using Net.Data;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace UI
{
    public class UiStarRewardPanel : PanelBase
    {
        public UISprite bg;
        public UIButton btn;
        public GameObject grid;
        public GameObject taskItem;
        public GameObject pConfirm;

        /// <summary>
        /// The row template, taken from the second loaded prefab.
        /// </summary>
        private GameObject pRewardItem;
        /// <summary>
        /// The rows created by the last UpdateUi call, kept so that ClearItem can destroy them
        /// before the next rebuild.
        /// </summary>
        private List<GameObject> goArr;
        private Action mBack;
        const PanelID id = PanelID.UiStarRewardPanel;

        public override string GetResPath()
        {
            return "UiTaskReward.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.UiStarRewardPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            // Requires at least two prefabs; a shorter list throws here.
            pRewardItem = prefabs[1];

            // Must exist before the first UpdateUi, because ClearItem iterates it.
            goArr = new List<GameObject>();
            // These lookups replace any Inspector values in the public fields.
            bg = PanelTools.Find<UISprite>(Root, "Bg/Background");
            btn = PanelTools.Find<UIButton>(Root, "BtnPos/Button");
            grid = PanelTools.Find(Root, "gridPos/Grid");
            UIEventListener.Get(btn.gameObject).onClick = SureBtnClick;

            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            UpdateUi();
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);

        }


        public void UpdateUi()
        {
            // Without this, every show would stack a new set of rows on top of the old ones.
            ClearItem();
            for (int i = 0; i < DataManager.getStarRewardsData().myListItem.Count; ++i)
            {
                GameObject bar = PanelTools.AddChild(grid, pRewardItem);
                bar.SetActive(true);
                goArr.Add(bar);
                // Rows step down 60 units each: for example, i = 2 gives y = -120.
                bar.transform.localPosition = new Vector3(0, -i * 60, 0);
                Client.Data.Item item;
                // Each as cast yields null unless the entry is of, or derives from, that type.
                // Non-matching branches are skipped, and an entry matching none leaves the row
                // with its prefab defaults.
                Net.Data.Coin coin = (DataManager.getStarRewardsData().myListItem[i] as Net.Data.Coin);
                if (coin != null)
                {
                    item = new Client.Data.Item();
                    // The displayed amount is passed separately to UpdateUi, so the item's own
                    // count stays 0.
                    item.count = 0;
                    item.item = new ItemData();
                    item.item.Quality = Utils.UpdateCoinOrDiamondQuality(10000, coin.Changed, 100002);
                    item.item.Icon = "100000" ;
                    item.item.Name = Singleton<StringManager>.me.GetById(StringIndex.Name174);
                    UiTaskRewarditem itemInfo = bar.GetComponent<UiTaskRewarditem>();
                    // Coin and diamond rows set the common atlas explicitly. Item and equipment
                    // rows keep whatever atlas the row's sprite already has.
                    itemInfo.mSprite.atlas = Game.Ins.m_atlasALlPrefab.atlasCommon;
                    itemInfo.UpdateUi(item, coin.Changed, false);
                }
                Net.Data.Diamond diamond = (DataManager.getStarRewardsData().myListItem[i] as Net.Data.Diamond);
                if (diamond != null)
                {
                    item = new Client.Data.Item();
                    item.count = 0;
                    item.item = new ItemData();
                    item.item.Quality = Utils.UpdateCoinOrDiamondQuality(10001, diamond.Changed, 100001);
                    item.item.Icon = "ZuanShi01";
                    item.item.Name =  Singleton<StringManager>.me.GetById(StringIndex.Name173);
                    UiTaskRewarditem itemInfo = bar.GetComponent<UiTaskRewarditem>();
                    itemInfo.mSprite.atlas = Game.Ins.m_atlasALlPrefab.atlasCommon;
                    itemInfo.UpdateUi(item, diamond.Changed, false);
                }

                Net.Data.Item item1 = (DataManager.getStarRewardsData().myListItem[i] as Net.Data.Item);
                if (item1 != null)
                {
                    item = new Client.Data.Item();
                    item.count = 0;
                    // Item and equipment rows take their display data from the ItemData table by
                    // id, instead of building it by hand.
                    item.item = Singleton<Table<ItemData>>.me.GetById(item1.Id);
                    UiTaskRewarditem itemInfo = bar.GetComponent<UiTaskRewarditem>();
                    itemInfo.UpdateUi(item, item1.Changed, false);
                }
                Net.Data.NewEquip newequip = (DataManager.getStarRewardsData().myListItem[i] as Net.Data.NewEquip);
                if (newequip != null)
                {
                    item = new Client.Data.Item();
                    item.count = 0;
                    item.item = Singleton<Table<ItemData>>.me.GetById(newequip.Equip.EquipId) ;
                    UiTaskRewarditem itemInfo = bar.GetComponent<UiTaskRewarditem>();
                    // Equipment rows always show an amount of 1.
                    itemInfo.UpdateUi(item, 1, false);
                }
            }
            // With fewer than 3 entries, the background uses a fixed size.
            if (DataManager.getStarRewardsData().myListItem.Count < 3)
            {
                bg.height = 290;
                bg.transform.localPosition = new Vector3(0, 15, 0);
            }
            else
            {
                // For 3 or more entries the height grows by 40 and the y position falls by 25 per
                // entry. For example, 4 entries give height 370 at y = -35.
                bg.height = 210 + DataManager.getStarRewardsData().myListItem.Count * 40;
                bg.transform.localPosition = new Vector3(0, 65 - 25 * DataManager.getStarRewardsData().myListItem.Count, 0);
            }
        }

        public void SureBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        void ClearItem()
        {
            for (int i = 0; i < goArr.Count; ++i)
            {
                // Unity destroys these at the end of the frame, but the list is cleared right
                // away, so the rows are no longer tracked.
                GameObject.Destroy(goArr[i]);
            }

            goArr.Clear();
        }

    }
}
