/*
 * Shows the exchange activity panel. onShow reads the exchange configuration, rebuilds one
 * ExchangeItem row per entry, starts the end-time countdown, and fills the title and description
 * from the CFExchange activity record. UpdateListShow is also the callback ExchangeItem registers
 * before an exchange request, so every exchange destroys and recreates all rows. Rows are ordered
 * by ascending gift key, with entries whose used count has reached the limit moved to the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UI;
using Net;
using Net.Data;
using Common;
using Client.Data;

namespace UI
{
    public class UiCfExchangePanel : PanelBase
    {
        private const PanelID id = PanelID.ExchangePanel;

        private List<GameObject> _objeList = new List<GameObject>();
        private UILabel lblDecs;
        private UILabel lblCDTime;
        private GameObject objScroll;
        private GameObject prefabObj;
        private GameObject objView;

        private ConfEvent listData;
        List<ExchangeItem> exchangeItem = new List<ExchangeItem>();
        List<ExchangeGift> exchangeList = new List<ExchangeGift>();

        public UiCfExchangePanel()
        {
           

        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        public override string GetResPath()
        {
            return "UiExchange.prefab";
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            lblCDTime = PanelTools.FindChild<UILabel>(Root, "Time");
            lblDecs = PanelTools.FindChild<UILabel>(Root, "MiaoShu");
            objScroll = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            objView = PanelTools.Find(Root, "ScrollViewBody/ScrollView");
            // prefabs[1] is the row prefab cloned once per exchange entry, so prefabs needs at
            // least two entries.
            prefabObj = prefabs[1];
            SetVisible(false);

        }

        protected override void onShow()
        {
            base.onShow();
            Singleton<GameUIManager>.me.SetUIPanelDepth(objView);
            listData = DataMgr.DataManager.getNewActivityData().getCfExchangeData();
            UpdateListShow();

            // Removing before adding keeps a single subscription when the panel is shown
            // repeatedly.
            Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
            Game.Ins.UpdateCDTimeDo += UpdateActivityTime;
            Game.Ins.InvokeRepet();
            PanelTools.Find<UILabel>(Root, "Bg /Label").text = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CFExchange].mData.Name;
            lblDecs.text = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CFExchange].mData.Desc;
        }

        /// <summary>
        /// 更新活动倒计时
        /// </summary>
        void UpdateActivityTime()
        {
            // Remaining time is the end time minus server time; at zero or below the label is set
            // once more and the handler unsubscribes itself, which stops the countdown.
            long ec = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CFExchange].endTime - Singleton<ServerTime>.me.serverTime;
            if (ec > 0)
            {
                lblCDTime.text = Utils.GetTimeActivity(ec);
            }
            else
            {
                lblCDTime.text = Utils.GetTimeActivity(ec);
                Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
            }

        }

        #region//创建活动列表
        /// <summary>
        /// Destroys the row objects and drops their wrappers together, so indices in exchangeItem
        /// always match freshly created rows.
        /// </summary>
        public void ClearObjects()
        {
            for (int i = 0; i < _objeList.Count; i++)
            {
                GameObject.Destroy(_objeList[i]);
            }
            _objeList.Clear();
            exchangeItem.Clear();
        }

        void CreateList()
        {
            ClearObjects();
            int count = listData.Exchange.Count;

            for (int i = 0; i < count; i++)
            {
                GameObject ga = PanelTools.AddChild(objScroll, prefabObj);
                // Rows are stacked 110 units apart downward, e.g. the fourth row sits at y -330.
                ga.transform.localPosition = new Vector3(0, -110 * i, 0);
                _objeList.Add(ga);
                ExchangeItem it = new ExchangeItem();
                it.Init(ga);
                exchangeItem.Add(it);
            }

        }

        public void UpdateListShow()
        {
            CreateList();
            exchangeList.Clear();
            int _index = 0;
            // Keys are copied and sorted to give a fixed ascending display order.
            List<int> keys = new List<int>(listData.Exchange.Keys);
            keys.Sort();
            for (int i = 0; i < keys.Count; i++)
            {
                ExchangeGift it = listData.Exchange[keys[i]];
                // Gifts whose used count equals the limit are held back in exchangeList and placed
                // after all others, e.g. keys 1, 2, 3 with 2 exhausted display as 1, 3, 2.
                if (Singleton<UserData>.me.player.Event.CnfExchange.ContainsKey(keys[i]) && Singleton<UserData>.me.player.Event.CnfExchange[keys[i]] == it.LimitTimes)
                {
                    exchangeList.Add(it);
                }
                else
                {
                    // _index counts the rows filled so far; the two loops together fill exactly
                    // one row per key.
                    exchangeItem[_index].UpdateShow(it);
                    _index++;
                }
            }
            for (int j = 0; j < exchangeList.Count; j++)
            {
                exchangeItem[_index].UpdateShow(exchangeList[j]);
                _index++;
            }
            
        }
        #endregion
       
                                             
    }
}
