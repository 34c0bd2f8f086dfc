/*
 * Shows the player's current tower rank text and the reward for the rank band that contains it.
 * onShow finds the first TowerReward row whose LevelTop to LevelBottom range holds the rank, and
 * UpdateShow fills four slots from it: gold in the first slot and up to three table items in the
 * rest. Pressing a slot shows a card or item tip, and releasing it hides both.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using Client.Data;
using DataMgr;

namespace UI
{
    public class UiQCTRolePanel : PanelBase
    {
        private const PanelID id = PanelID.QCTRule;
        private GameObject view;
        /// <summary>
        /// Four fixed slots: slot 0 is always gold and slots 1 to 3 map to reward items 0 to 2.
        /// </summary>
        BagItem[] items = new BagItem[4];
        UILabel[] itemNum = new UILabel[4];
        UILabel des;
        UiItemTips tips;
        UiHeadTips tipscard;

        public override PanelID GetPanelID()
        {
            return PanelID.QCTRule;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            view= PanelTools.Find(Root, "ScrollViewBody/ScrollView");
            m_clostBtn= PanelTools.Find(Root, "ButtonClose");
            for (int i = 0; i < 4; i++)
            {
                // The slot objects are found as Item1 to Item4; each slot's parent object is what
                // UpdateShow hides.
                items[i] = PanelTools.Find<BagItem>(Root, "Item" + (i + 1) + "/UiBagItem");
                itemNum[i] = PanelTools.Find<UILabel>(Root, "Item" + (i + 1) + "/Num");
                UIEventListener.Get(items[i].gameObject).onPress = onRewardPressHandle;
            }
            des = PanelTools.Find<UILabel>(Root, "PaiMingJiangLi");
            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            int rank = DataMgr.DataManager.getQCTdata().mIndex;
            if(rank==-1)
            {
                // A rank of -1 shows the unranked text and is replaced by 99999 so the band lookup
                // still finds a row. Only a local copy changes, so later opens show the same text.
                rank = 99999;
                des.text = StringManager.me.GetById(StringIndex.Name1029);
            }
            else
            {
                des.text = string.Format(StringManager.me.GetById(StringIndex.Name1028), DataManager.getQCTdata().mIndex);
            }
            GameUIManager.me.SetUIPanelDepth(view);
            TowerReward[] tableDatas =  Table<TowerReward>.me.datas;
            // Takes the first row whose inclusive band holds the rank, e.g. rank 15 matches a row
            // 11 to 20. If no row matches, the slots keep whatever they showed before.
            for(int i = 0;i < tableDatas.Length;i++)
            {
                if(rank >= tableDatas[i].LevelTop && rank <= tableDatas[i].LevelBottom)
                {
                    UpdateShow(tableDatas[i]);
                    break;
                }
            }
        }

        void UpdateShow(TowerReward data)
        {
            // Gold is shown through a client item built for display, with the coin amount as its
            // count.
            Client.Data.Item fakeItem = Utils.CreateClientItem(data.Coin, 100002,StringManager.me.GetById(StringIndex.Name577), "JinBi01", 10000, false, 1);
            items[0].InitShow(fakeItem, false, BagItem.BagItemPanelType.Default);
            itemNum[0].text = "X" + data.Coin;

            for(int i = 1;i < 4;i ++)
            {
                // Hides the slots that have no reward item, e.g. two items shows slots 1 and 2 and
                // hides slot 3.
                if(i >= data.Item.Length+1)
                {            
                    items[i].transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    items[i].transform.parent.gameObject.SetActive(true);
                    Client.Data.Item fakeItem1 = new Client.Data.Item();
                    // ItemCount is read at the same index as Item, so both arrays must be at least
                    // as long as the items shown.
                    fakeItem1.item = Table<ItemData>.me.GetById(data.Item[i - 1]);
                    fakeItem1.count = data.ItemCount[i - 1];
                    fakeItem1.ShowName = false;
                    items[i].InitShow(fakeItem1, false, BagItem.BagItemPanelType.Default);
                    itemNum[i].text = "X" + data.ItemCount[i - 1];
                }
                
            }
        }

        private void onRewardPressHandle(GameObject go, bool b)
        {
            Item item = go.GetComponent<BagItem>().ItemData;
            tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            tipscard = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
            // b is true on press and false on release; a press chooses the tip type and a release
            // hides both tips.
            if (b)
            {
                    if (item.IsCard && item.count == 1)
                    {
                        CardTableData data = Table<CardTableData>.me.GetById(item.item.Id);
                        tipscard.Display(data, data.Level, go,120);
                    }
                    else
                    {
                        // The tip shows how many the player owns, taken from the bag, or 0 when
                        // the id is absent.
                        int count = UserData.me.player.Bag.Item.ContainsKey(item.item.Id) ? UserData.me.player.Bag.Item[item.item.Id] : 0;
                        tips.Display(count, item.item, go, 0, 40, false);
                    }
            }
            else
            {
                tips.Hide();
                tipscard.Hide();
            }
        }
    }
}
