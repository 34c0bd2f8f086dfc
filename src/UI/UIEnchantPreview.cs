/*
 * Lists every distinct item the current chest can drop. On each show it takes the chest's preview
 * ids and looks each one up as a DropItemData. It merges their item ids without duplicates,
 * destroys the previous slots and rebuilds the grid from the jilvObj template. Slots are enlarged,
 * laid out six per row, and show a card or item tooltip while held, using the same rules as the
 * enchant chest panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UI;
using Common;

namespace UI
{
    public class UIEnchantPreview : PanelBase
    {
        #region new_declare
        private const PanelID id = PanelID.EnchantPreview;

        public GameObject _btnCLose;
        public GameObject jilvObj;
        public GameObject jilvGrid;
        public GameObject scroll;
        List<Client.Data.Item> _itemList;
        /// <summary>
        /// These are the drop ids of the current chest, copied into an array on each show.
        /// </summary>
        int[] intArray = new int[0];
        /// <summary>
        /// These are the distinct item ids across all drops, in first-seen order.
        /// </summary>
        List<int> _totalInt = new List<int>();
        List<GameObject> _rewardObjList = new List<GameObject>();
        /// <summary>
        /// These are the slots made by the last UpdateReward. They are destroyed at the start of
        /// the next one.
        /// </summary>
        List<GameObject> _objList = new List<GameObject>();


        #endregion

        public override string GetResPath()
        {
            return string.Empty;
        }
        public override PanelID GetPanelID()
        {
            return id;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            jilvObj = prefabs[1];
            _btnCLose = PanelTools.Find(Root, "CloseButton");
            jilvGrid = PanelTools.Find(Root, "Scroll View/grid");
            scroll = PanelTools.Find(Root, "Scroll View");
            if (_btnCLose != null)
                UIEventListener.Get(_btnCLose).onClick = OnCloseBtnClick;
            SetVisible(false);
        }
        #region  PopSet
        protected override void onShow()
        {
            base.onShow();
            mDepthCount++;
            // GetNowChesetData throws unless the manager's current chest type is registered, so
            // this panel can only be shown after a chest has been selected.
            intArray = DataMgr.DataManager.getChestManager().GetNowChesetData().getPreviewIds().ToArray();
            UpdateReward();
            // The scroll position is reset after the rebuild, so the view lines up with the new
            // content.
            scroll.GetComponent<UIScrollView>().ResetPosition();
            Singleton<GameUIManager>.me.SetUIPanelDepth(scroll);
        }

        private void ClearGameList()
        {
            for (int i = 0; i < _objList.Count; i++)
            {
                // DestroyImmediate removes the old slots from jilvGrid before new ones are added
                // to the same grid.
                Object.DestroyImmediate(_objList[i]);
            }
            _objList.Clear();
        }
        private void UpdateReward()
        {
            ClearGameList();
            _totalInt.Clear();
            for (int i = 0; i < intArray.Length; i++)
            {
                DropItemData dropData = Singleton<Table<DropItemData>>.me.GetById(intArray[i]);
                // Drop ids with no DropItemData row are skipped.
                if (dropData != null)
                {
                    for (int j = 0; j < dropData.Items.Length; j++)
                    {
                        // Duplicates are dropped by a linear Contains check. Drops [1,2] and [2,3]
                        // yield 1, 2, 3.
                        if (!_totalInt.Contains(dropData.Items[j]))
                        {
                            _totalInt.Add(dropData.Items[j]);
                        }
                    }
                }
            }

            int count = 0;
            for (int i = 0; i < _totalInt.Count; i++)
            {
                GameObject itemObj = PanelTools.AddChild(jilvGrid, jilvObj);
                BagItem bagItem = itemObj.GetComponent<BagItem>();
                // Each slot is scaled to 1.3, and its NameLabel is moved down, shrunk to size 14
                // and set to grow in height.
                itemObj.transform.localScale = new Vector3(1.3f, 1.3f, 1);
                PanelTools.Find<UILabel>(itemObj, "NameLabel").transform.localPosition = new Vector3(0, -58, 0);
                PanelTools.Find<UILabel>(itemObj, "NameLabel").fontSize = 14;
                PanelTools.Find<UILabel>(itemObj, "NameLabel").overflowMethod = UILabel.Overflow.ResizeHeight;
                Client.Data.Item item = new Client.Data.Item();
                // The slot is tracked before the ItemData check, so even slots left unfilled are
                // destroyed on the next rebuild.
                _objList.Add(itemObj);
                item.ShowName = true;
                item.item = Singleton<Table<ItemData>>.me.GetById(_totalInt[i]);
                if (item.item != null)
                {
                    UIEventListener.Get(itemObj).onPress = onTipsPressHandle;
                    bagItem.InitShow(item, true, BagItem.BagItemPanelType.Default);
                }
                // Slots are laid out six per row, 130 units wide and 150 units tall. Slot 7 goes
                // to x = 10 + 1*130 = 140, y = -10 - 1*150 = -160.
                itemObj.transform.localPosition = new Vector3(10 + count % 6 * 130, -10 - count / 6 * 150, 0);
                count++;
            }
        }

        private void onTipsPressHandle(GameObject go, bool b)
        {
            BagItem itemBag = go.GetComponent<BagItem>();
            // A single card (IsCard with count 1) gets the head tip at level 1. Any other item
            // gets the item tip with the player's bag count, or 0 if the bag has no entry.
            if (itemBag.ItemData.IsCard && itemBag.ItemData.count == 1)
            {
                UiHeadTips tips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
                if (b)
                {
                    CardTableData cardData = Singleton<Table<CardTableData>>.me.GetById(itemBag.ItemData.item.Id);
                    cardData.Level = 1;
                    tips.Display(cardData, cardData.Level, go, 120);
                }
                else
                {
                    tips.Hide();
                }

            }
            else
            {
                UiItemTips tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
                if (b)
                {
                    int ItemCount = Singleton<Client.Data.UserData>.me.player.Bag.Item.ContainsKey(itemBag.ItemData.item.Id) ? Singleton<Client.Data.UserData>.me.player.Bag.Item[itemBag.ItemData.item.Id] : 0;
                    tips.Display(ItemCount, itemBag.ItemData.item.Name, itemBag.ItemData.item.NeedLevel, itemBag.ItemData.item.Desc, itemBag.ItemData.item.SellCoin, itemBag.ItemData.item.Icon, itemBag.ItemData.item.ItemType, go, itemBag.ItemData.item.Quality, 0, 40);
                    tips.Display(ItemCount, itemBag.ItemData.item, go, 0, 40, false);
                }
                else
                {
                    tips.Hide();
                }
            }
        }

        #endregion
        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
        }
    }
}
