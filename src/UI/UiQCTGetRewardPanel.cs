/*
 * Shows the tower reward list as a grid of item icons, six per row, and sizes the background to
 * fit the items. UpdateUIList reads the reward items from the tower data, places each one and
 * turns scrolling on only when there are more than 18 items. Pressing an item shows either a card
 * tip or an item tip, and releasing it hides both. Closing the list either opens the box purchase
 * panel or refreshes it if it is already visible.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using Client.Data;
using DataMgr;

namespace UI
{
    public class UiQCTGetRewardPanel :PanelBase
    {
        public delegate void DeleClick();
        /// <summary>
        /// Public callback slot; nothing in this class invokes it.
        /// </summary>
        public DeleClick deleClick;

        private GameObject mItemPrefab;
        
        private GameObject grid;
        private UISprite Bg;
        private List<GameObject> GoArr;
        private UIScrollView view;
        public GameObject m_objBgClick;
        private UIPanel viewPanel;
        private GameObject tip;

        private const PanelID id = PanelID.QianCengTaGetReward;
        UiItemTips tips;
        UiHeadTips headtips;
        public override string GetResPath()
        {
            return "UiMailReward.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.QianCengTaGetReward;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // The item prefab is the second loaded prefab; index 0 is not used here.
            mItemPrefab = prefabs[1];
            GoArr = new List<GameObject>();
            Bg = PanelTools.Find<UISprite>(Root, "Bg");
            grid = PanelTools.Find(Root, "gridPos/Scroll View/Grid");
            view = PanelTools.Find<UIScrollView>(Root, "gridPos/Scroll View");
            m_objBgClick = PanelTools.FindChild(Root, "bgClick");
            UIEventListener.Get(m_objBgClick).onClick = OnPressCloseHandle;
            viewPanel = view.GetComponent<UIPanel>();
            tip = PanelTools.Find(Root, "Bg/Label");
            // The panel starts hidden after setup; it is shown later through the panel system.
            SetVisible(false);
        }

        public void ClearUI()
        {
            // Destroys every icon that UpdateUIList added. The list must be cleared afterwards, or
            // the next fill would keep references to destroyed objects.
            PanelTools.DestroyGameObject(GoArr);
            GoArr.Clear();
        }

        protected override void onShow()
        {
            base.onShow();
            GameUIManager.me.SetUIPanelDepth(view.gameObject);
        }

        /// <summary>
        /// Adds icons without clearing old ones, so ClearUI has to run between fills.
        /// </summary>
        public void UpdateUIList()
        {
            List<Item> finaldatas = DataMgr.DataManager.getQCTdata().mItemList;
            for (int i = 0; i < finaldatas.Count; i++)
            {
                GameObject newItem = PanelTools.AddChild(grid, mItemPrefab);
                GoArr.Add(newItem);
                UIEventListener.Get(newItem).onPress = onPressTips;
                newItem.GetComponent<BagItem>().InitShow(finaldatas[i], true, BagItem.BagItemPanelType.Default);
                // A single item is placed in column 1 instead of column 0. Setting i to 1 also
                // ends the loop, since i++ makes it 2.
                if (finaldatas.Count == 1)
                {
                    i = 1;
                }
                // Items are laid out in rows of six at 100 units across and 120 down, e.g. item 7
                // goes to column 1, row 1 at (100, -120).
                newItem.transform.localPosition = new Vector3((i % 6) * 100, -(i / 6) * 120, 0);
            }
            // Above 18 items (three full rows) the hint, soft clipping, scroll view and its
            // collider are turned on; otherwise everything stays visible without scrolling.
            tip.SetActive(finaldatas.Count > 18);
            viewPanel.clipping = finaldatas.Count > 18 ? UIDrawCall.Clipping.SoftClip : UIDrawCall.Clipping.None;
            view.enabled = finaldatas.Count > 18;
            view.GetComponent<BoxCollider>().enabled = finaldatas.Count > 18;

            // The row count is rounded up and capped at 3, e.g. 8 items gives 2 rows, so the
            // height is 2*120+50 = 290.
            int row = (finaldatas.Count - 1) / 6 + 1;
            row = row >= 3 ? 3 : row;
            Bg.height = row * 120 + 50;
            // The width covers at most six columns, e.g. 4 items gives 4*100+20 = 420.
            Bg.width = ((finaldatas.Count > 6 ? 6 : finaldatas.Count) * 100) + 20;
            Debuger.Log((Bg.height - 50 - 120) / 2);
            Debuger.LogWarning(-(Bg.width - 20) / 2 + 50 + "///" + Bg.width);
            if (finaldatas.Count == 2)
            {
                // With two items the grid moves to -50, so the icons at 0 and 100 sit at -50 and
                // 50.
                grid.transform.localPosition = new Vector3(-50, (Bg.height - 50 - 120) / 2, 0);
            }
            else
            {
                // Moves the grid left by half the used width, e.g. 6 items gives width 620 and x =
                // -300+50 = -250. The y offset is 0 for one row and 120 for three rows.
                grid.transform.localPosition = new Vector3(-(Bg.width - 20) / 2 + 50, (Bg.height - 50 - 120) / 2, 0);
            }
           
        }

        private void onPressTips(GameObject go, bool b)
        {
            tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            headtips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
            // b is true on press and false on release. A press shows a tip and a release hides
            // both kinds.
            if (b)
            {
                Item item = go.GetComponent<BagItem>().ItemData;
                    // A single card opens the hero tip at its table level; everything else opens
                    // the item tip with the owned count from the bag, or 0 when the bag has none.
                    if (item.IsCard && item.count == 1)
                    {
                        CardTableData data = Table<CardTableData>.me.GetById(item.item.Id);
                        headtips.Display(data, data.Level, go, 120);
                     }
                    else
                    {
                        int count = UserData.me.player.Bag.Item.ContainsKey(item.item.Id) ? UserData.me.player.Bag.Item[item.item.Id] : 0;
                        string name = item.item.Name;
                        if(item.item.Id == 100002)
                        {
                            //金币
                            name = StringManager.me.GetById(StringIndex.Name577);
                        }
                        else if (item.item.Id == 100003)
                        {
                            //钻石
                            name = StringManager.me.GetById(StringIndex.Name579);
                        }
                        else if(item.item.Id == 100010)
                        {
                            //勃朗克银行
                            name = StringManager.me.GetById(StringIndex.Name582);
                        }
                        else if (item.item.Id == 100007)
                        {
                            //技能
                            name = StringManager.me.GetById(StringIndex.Name583);
                        }
                        // Writes the chosen display name back into the item data object before
                        // showing the tip; ids not listed keep their own name.
                        item.item.Name = name;
                        tips.Display(count, item.item, go,0,40,false);
                    }
            }
            else
            {
                tips.Hide();
                headtips.Hide();
            }
        }

        //关闭列表界面重新打开宝藏界面
        public void OnPressCloseHandle(GameObject go)
        {
            // Resets the scroll position first, so the list opens at its top the next time.
            view.ResetPosition();
            SetVisible(false);
            Debuger.Log("弹出开宝藏界面");
            // Opens the box purchase panel when it is not shown; if it is already visible, it is
            // only refreshed.
            if(!PanelManage.me.IsVisiblePanelById(PanelID.QCTBuyReward))
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QCTBuyReward, null, true);
            }
            else
            {
                PanelManage.me.GetPanel<UiQianCengTaOpenReward>(PanelID.QCTBuyReward).UpdateShow();
            }          
        }

        protected override void onHide()
        {
            base.onHide();
            // Tips may still be showing if the panel closes during a press, so both are hidden
            // when they were ever fetched.
            if (tips != null)
            {
                tips.Hide();
            }
            if(headtips != null)
            {
                headtips.Hide();
            }
        }
    }
}
