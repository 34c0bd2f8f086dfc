/*
 * Displays a reward list from the reward data's item list in a grid of six columns. UpdateUIList
 * adds views without removing old ones, so callers clear with ClearUI first. The background is
 * sized for at most three rows, and scrolling with clipping is turned on only past 18 items.
 * Pressing an item shows card head tips for a single card and item tips otherwise. Clicking the
 * background closes the panel and runs the one-shot deleClick callback. If the call-reward data
 * then holds cards, the acquire-talk panel opens with a back callback that reopens it while cards
 * remain and detaches itself once the list is empty.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using UnityEngine;

namespace UI
{
    /// <summary> 奖励物品展示面板 </summary>
    public class UIRewardBase : PanelBase
    {
        //自己的ID
        private const PanelID id = PanelID.RewardBase;

        /// <summary> 物品生成物 </summary>
        private GameObject mItemPrefab;

        /// <summary> 存放生成物体的UIGrid组件 </summary>
        private GameObject grid;

        UIPanel viewPanel;
        UIScrollView view;
        private GameObject tip;
        /// <summary> 灰色背景 </summary>
        private UISprite Bg;
        /// <summary> UI创建的物体数组，用于删除 </summary>
        private List<GameObject> GoArr;

        // 按按钮时的回调
        public delegate void DeleClick();
        /// <summary>
        /// Invoked once on close and then reset to null, so each assignment fires at most once.
        /// </summary>
        public DeleClick deleClick;

        public override string GetResPath()
        {
            return "UiMailReward.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.RewardBase;
        }
        private UiItemTips tips;
        private UiHeadTips headtips;

        protected override void Initimp(List<GameObject> prefabs)
        {
            // Index 1 of the prefab list is the item template, so Initimp requires at least two
            // prefabs.
            mItemPrefab = prefabs[1];

            GoArr = new List<GameObject>();

            Bg = PanelTools.Find<UISprite>(this.Root, "Bg");
            view = PanelTools.Find<UIScrollView>(this.Root, "gridPos/Scroll View");
            grid = PanelTools.Find(this.Root, "gridPos/Scroll View/Grid");

            UIEventListener.Get(PanelTools.FindChild(this.Root, "bgClick")).onClick = OnPressCloseHandle;
            viewPanel = view.GetComponent<UIPanel>();
            tip = PanelTools.Find(this.Root, "Bg/Label");
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // 这里比较特殊，会关闭界面，有别于普通界面，所以使用这个函数进行层级调整
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(view.gameObject);
        }

        /// <summary> 清除已生成的物体 </summary>
        public void ClearUI()
        {
            PanelTools.DestroyGameObject(GoArr);
            GoArr.Clear();
        }

        /// <summary> 显示面板的物品列表 </summary>
        public void UpdateUIList()
        {
            List<Item> items = DataMgr.DataManager.getRewardBaseData().mItemList;
            for (int i = 0, max = items.Count; i < max; ++i)
            {
                GameObject go = PanelTools.AddChild(grid, mItemPrefab);
                GoArr.Add(go);
                UIEventListener.Get(go).onPress = onPressTips;
                go.GetComponent<BagItem>().InitShow(items[i], true, BagItem.BagItemPanelType.Default);
                // A single item is placed at the grid origin, so it sits in the middle of the
                // fixed-width background, and the loop ends.
                if (items.Count == 1)
                {
                    go.transform.localPosition = Vector3.zero;
                    break; //单个物品时调整位置并结束循环
                }
                // Items fill rows of six, 100 units apart horizontally and 120 units apart
                // vertically. For example, item 7 lands at (100, -120).
                go.transform.localPosition = new Vector3((i % 6) * 100, -(i / 6) * 120);
            }
           
            // 显示的物品过多(>18个)时，需要开启UIScrollView进行GRID的显示，不满足时则不需要
            viewPanel.clipping = items.Count > 18 ? UIDrawCall.Clipping.SoftClip : UIDrawCall.Clipping.None;
           
            // The scroll view, its collider and the hint label all share the same threshold of
            // more than 18 items.
            view.enabled = items.Count > 18;
            view.GetComponent<BoxCollider>().enabled = items.Count > 18;
            tip.SetActive(items.Count > 18);

            // xLine is the row count, rounded up and capped at 3. For example, 8 items give
            // (7/6)+1 = 2 rows, and 25 items give 5 rows, capped to 3.
            int xLine = (items.Count - 1) / 6 + 1;
            xLine = xLine >= 3 ? 3 : xLine;
            Bg.height = xLine * 120 + 50;
            // The width covers at most six columns plus a 20-unit margin. With 8 items it is 620
            // and the height is 2*120+50 = 290.
            Bg.width = (items.Count > 6 ? 6 : items.Count) * 100 + 20;
            Debuger.Log((Bg.height - 50 - 120) / 2);
            // The grid is offset so that column 0 is centred. With 8 items it sits at x = -300+50
            // = -250 and y = (290-170)/2 = 60. With a single item both values are 0, which matches
            // the origin placement above.
            grid.transform.localPosition = new Vector3(-(Bg.width - 20) / 2 + 50, (Bg.height - 50 - 120) / 2, 0);
        }

        private void onPressTips(GameObject go, bool b)
        {
            tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            headtips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
            if (b)
            {
               Item item =  go.GetComponent<BagItem>().ItemData as Item;
               // Only a card whose count is exactly 1 gets head tips built from its table row and
               // level; a stack of cards falls through to the item tips.
               if (item.IsCard && item.count == 1)
               {
                   CardTableData cardTable = Singleton<Table<CardTableData>>.me.GetById(item.item.Id);
                   headtips.Display(cardTable, cardTable.Level, go, 120);
               }
               else
               {
                   int itemCount = 0;
                   if (Singleton<Client.Data.UserData>.me.player.Bag.Item.ContainsKey(item.item.Id))
                   {
                       itemCount = Singleton<Client.Data.UserData>.me.player.Bag.Item[item.item.Id];
                   }
                   // A few ids show a localised string in place of their name. The result is
                   // written back into item.item.Name, so the change persists on that object after
                   // the tip closes.
                   string replaceStr = item.item.Name;
                   if (item.item.Id == 100002)//替换原名，勿删
                   {
                       replaceStr = Singleton<StringManager>.me.GetById(StringIndex.Name577);
                   }
                   else if (item.item.Id == 100003)
                   {
                       replaceStr = Singleton<StringManager>.me.GetById(StringIndex.Name579);
                   }
                   else if (item.item.Id == 100010)
                   {
                       replaceStr = Singleton<StringManager>.me.GetById(StringIndex.Name582);
                   }
                   else if (item.item.Id == 100007)
                   {
                       replaceStr = Singleton<StringManager>.me.GetById(StringIndex.Name583);
                   }
                   item.item.Name = replaceStr;
                   tips.Display(itemCount, item.item, go, 0, 40, false);
               }
                
            }
            else
            {
                // Release hides both kinds of tip, because either one may have been shown on
                // press.
                tips.Hide();
                headtips.Hide();

            }
        }
        /// <summary> 关闭按钮 </summary>
        private void OnPressCloseHandle(GameObject go)
        {
            // The scroll position is reset before hiding, so the next show starts at the top of
            // the list.
            view.ResetPosition();
            SetVisible(false);

            if (deleClick != null)
            {
                // 调用生成时指定的回收函数（一般是回收装备面板）
                deleClick();
                deleClick = null;
            }

            // The flag is reset on every close, whether or not any cards follow.
            DataMgr.DataManager.getCallRewardData().isShiKongShiLian = false;
            if (DataMgr.DataManager.getCallRewardData().mCardList.Count > 0)
            {
                PanelManage.me.GetPanel<UiAccquireTalk>(PanelID.AccquireTalkPanel).m_actionBackFun = onBackFun;
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.AccquireTalkPanel, null, true);
            }
            // The card list is cleared right after the talk panel is requested, on every close.
            DataMgr.DataManager.getCallRewardData().mCardList.Clear();
        }

        /// <summary>
        /// The talk panel calls this when it returns. It reopens the talk panel while cards are
        /// still listed, and otherwise removes the callback so later uses of that panel do not come
        /// back here.
        /// </summary>
        private void onBackFun(ActionObject aobj)
        {
            if (DataMgr.DataManager.getCallRewardData().mCardList.Count > 0)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.AccquireTalkPanel, null, true);
            }
            else
            {
                PanelManage.me.GetPanel<UiAccquireTalk>(PanelID.AccquireTalkPanel).m_actionBackFun = null;
            }
        }

        protected override void onHide()
        {
            base.onHide();
            if (tips != null)
            {
                tips.Hide();
            }
            if (headtips != null)
            {
                headtips.Hide();
            }
            
        }
    }
}
