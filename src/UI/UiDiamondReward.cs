/*
 * Shows the list of diamond reward entries for the player's current round of this activity, with a
 * countdown to the activity's end. onShow reads the player's event id, takes the round number from
 * that event's RewardParam, and CreateList builds one row object for every DiamondRollRewardData
 * whose RewardParam matches. UpdateList then sorts the data and hands each entry to the row with
 * the same index, so itemList, _ObjList and listData must stay the same length and order. The
 * countdown runs by subscribing UpdateActivityTime to Game.Ins.UpdateCDTimeDo; it is removed on
 * hide or when time runs out.
 */
using DataMgr;
using System;
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Common;

namespace UI
{ 
   public class UiDiamondReward : PanelBase
    {
       const PanelID id = PanelID.DiamondReward;  
      GameObject rewardItem;
      UIGrid mGrid;
      GameObject mScrollView;
      UILabel cdTime;
      int eventId = 0;
      int rewardLunCount = 0;
      UiItemTips tips;
      UiHeadTips tipscard;
    /// <summary>
    /// Row controllers, kept index-aligned with _ObjList and listData; UpdateList pairs itemList[i]
    /// with listData[i].
    /// </summary>
    List<DiamondRewardItem> itemList = new List<DiamondRewardItem>();
      List<DiamondRollRewardData> listData = new List<DiamondRollRewardData>();
      /// <summary>
      /// Rows filtered for the current round; CreateList rebuilds it from scratch each time the
      /// panel is shown.
      /// </summary>
      List<DiamondRollRewardData> rechageDataList = new List<DiamondRollRewardData>();
      private List<GameObject> _ObjList = new List<GameObject>();

        public override PanelID GetPanelID()
        {
            return PanelID.DiamondReward;
        }
        public override string GetResPath()
        {
            return "UiDiamondCallReward.prefab";
        }

        protected override void Initimp(List<UnityEngine.GameObject> prefabs)
       {
         PanelTools.Find<UILabel>(Root, "Bg /Label").text = DataManager.getNewActivityData().activityIds[(int)ActivityType.DiamondCallRewards].mData.Name;
         PanelTools.Find<UILabel>(Root, "MiaoShu").text = DataManager.getNewActivityData().activityIds[(int)ActivityType.DiamondCallRewards].mData.Desc;
         cdTime = PanelTools.Find<UILabel>(Root, "Time");
         m_clostBtn = PanelTools.Find(Root,"CloseButton");
         rewardItem = prefabs[1];
         mGrid = PanelTools.Find<UIGrid>(Root, "ScrollViewBody/ScrollView/Grid");
         mScrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView");
         SetVisible(false);
       }
        
       protected override void onShow()
       {
           base.onShow();
           // If the player has no entry for this activity, TryGetValue sets eventId to 0 before
           // the table lookup.
           Singleton<Client.Data.UserData>.me.player.Event.EventIds.TryGetValue((int)ActivityType.DiamondCallRewards, out eventId);
           EventData eventData = Singleton<Table<EventData>>.me.GetById(eventId);
           rewardLunCount = eventData.RewardParam;
           CreateList();
           Singleton<GameUIManager>.me.SetUIPanelDepth(mScrollView);
           // Removing the handler before adding it keeps exactly one subscription; without this,
           // each reopen would add another handler and the label would be updated several times
           // per tick.
           Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
           Game.Ins.UpdateCDTimeDo += UpdateActivityTime;
           Game.Ins.InvokeRepet();
           UpdateList();
       }
       /// <summary>
       /// Registers UpdateList with the activity data so it can refresh the rows from outside this
       /// panel.
       /// </summary>
       public void SetCallBack()
       {
           DataMgr.DataManager.getNewActivityData().SetCallBack(UpdateList);
       }
       public void ClosePanel()
       {
           Game.Ins.RestPanel();
           SetVisible(false);
           PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();
       }
      void UpdateActivityTime()
        {
            // Remaining time is account creation time plus EndTime[0] times 3600, minus server
            // time; e.g. CreateTime 1000, EndTime[0] 48 and serverTime 100000 give 1000 + 172800 -
            // 100000 = 72800 seconds left.
            long currentTime = Singleton<Client.Data.UserData>.me.player.User.CreateTime + DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.DiamondCallRewards].mData.EndTime[0] * 3600 - Singleton<Client.Data.ServerTime>.me.serverTime;
            if (currentTime > 0)
            {
                cdTime.text = Utils.GetTimeActivity(currentTime);
            }
            else
            {
                cdTime.text = Utils.GetTimeActivity(currentTime);
                // Once the remaining time reaches zero or below, the last value is shown and the
                // handler unsubscribes itself, so the label stops changing.
                Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
            }
        }
       /// <summary>
       /// 创建列表
       /// </summary>
      void CreateList()
      {
          // Clears the previous rows and all four lists first, so showing the panel again does not
          // stack duplicate rows or data.
          ClearGameobjects();
          System.Collections.ArrayList tempsData = Singleton<Table<DiamondRollRewardData>>.me.GetAllData();
          for (int i = 0; i < tempsData.Count; i++)
          {
              if ((tempsData[i] as DiamondRollRewardData).RewardParam == rewardLunCount)
              {
                  rechageDataList.Add(tempsData[i] as DiamondRollRewardData);
              }
          }
        for(int i = 0;i< rechageDataList.Count;i++)
        {
          // Each matching row adds one entry to _ObjList, itemList and listData in the same step,
          // which keeps the three lists aligned.
          GameObject temp = PanelTools.AddChild(mGrid.gameObject,rewardItem);
              _ObjList.Add(temp);
              DiamondRewardItem tempItem = new DiamondRewardItem();
              tempItem.Init(temp, OnItemPress);
              listData.Add(rechageDataList[i]);
              itemList.Add(tempItem);
        }
        // The scroll position is reset and the grid laid out again only after all children exist,
        // so the new rows start at the top.
        mScrollView.GetComponent<UIScrollView>().ResetPosition();
        mGrid.Reposition();        
        }
      public void ClearGameobjects()
      {
          for (int i = 0; i < _ObjList.Count; i++)
          {
              // DestroyImmediate removes the rows at once rather than at the end of the frame, so
              // the Reposition that follows in CreateList does not lay out the old rows.
              UnityEngine.Object.DestroyImmediate(_ObjList[i]);
          }
          itemList.Clear();

          _ObjList.Clear();
          listData.Clear();
          rechageDataList.Clear();
      }
       /// <summary>
       /// 更新列表
       /// </summary>
       void UpdateList()
       {
            // Sorting only listData is enough because the rows are generic and get their content
            // by index; the order shown follows Utils.CompareByDiamRoll, not table order.
            listData.Sort(Utils.CompareByDiamRoll);
            for (int i = 0; i < itemList.Count;i++)
            {
                itemList[i].UpdateRewardData(listData[i]);
            }
            // Refreshes this activity's red-point marker on the action panel after the data
            // changes.
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.DiamondCallRewards);
       }

       protected override void OnCloseBtnClick(GameObject go)
       {
           base.OnCloseBtnClick(go);
           PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();       
       }

       protected override void onHide()
       {
           base.onHide();
           // Stops the countdown while the panel is hidden and closes any tip that was left open.
           Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
           if (tips != null)
           { tips.Hide(); }
           if (tipscard != null)
           { tipscard.Hide(); }
       }

       /// <summary>
       /// Press down opens a tip and release closes both tips. A card with count 1 gets the card
       /// tip built from its card table row. Any other item gets the item tip with the count held
       /// in the bag, or 0 if the bag has no entry.
       /// </summary>
       private void OnItemPress(GameObject go, Boolean boolen)
       {
           Client.Data.Item temp = go.GetComponent<BagItem>().ItemData;

           // Stored in fields so onHide can close whichever tip is still showing.
           tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
           tipscard = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);

           if (boolen)
           {
               if (temp.IsCard && temp.count == 1)
               {
                   CardTableData data = Singleton<Table<CardTableData>>.me.GetById(temp.item.Id);
                   tipscard.Display(data, data.Level, go, 120);
               }
               else
               {
                   int amount = Singleton<Client.Data.UserData>.me.player.Bag.Item.ContainsKey(temp.item.Id) ? Singleton<Client.Data.UserData>.me.player.Bag.Item[temp.item.Id] : 0;
                   tips.Display(amount, temp.item, go, 0, 40, false);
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
