/*
 * Drives one row of the exchange list. Init looks up the row's label, button and two item
 * containers, and loads the bag-item prefab. UpdateShow fills the row from an ExchangeGift. It
 * shows the used and limit counts from the player's CnfExchange map, grows the cost and result
 * slot lists on demand, and checks each cost against what the player holds. Two flags carry the
 * result to OnDuiHuanClick: b blocks clicks once the limit is reached, and isCanDuiHuan turns a
 * click into a tip naming the short items instead of sending the event/exchange request. Pressing
 * a slot shows an item tip or a card tip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UI;
using Net;
using Net.Data;
using Common;
using Client.Data;
using Item = Client.Data.Item;

namespace UI
{
    public class ExchangeItem
    {

        private UILabel lblTimes;
        private ExchangeGift mData;
        /// <summary>
        /// Slot lists only grow: AddBagItem adds children when a gift needs more slots than exist,
        /// and UpdateItem hides the surplus ones.
        /// </summary>
        List<BagItem> needBagItems = new List<BagItem>();
        List<BagItem> targetBagItems = new List<BagItem>();
        private GameObject needItemParent;
        private GameObject targetItemParent;
        /// <summary>
        /// False once the used count equals the limit; checked first in OnDuiHuanClick, so a
        /// sold-out row ignores clicks.
        /// </summary>
        private bool b = true;
        private UILabel lblBtnName;
        /// <summary>
        /// Rebuilt by every UpdateItem call together with str, which holds the comma-joined names
        /// of the cost items the player lacks.
        /// </summary>
        private bool isCanDuiHuan = true;
        private string str = string.Empty;
        GameObject itemObj;
        private GameObject objSellOver;
        private GameObject objBtn;


        public ExchangeItem()
        {

        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        /// <param name="go"></param>
        public void Init(GameObject go)
        {
            lblTimes = PanelTools.Find<UILabel>(go, "DuiHuanNum");
            needItemParent = PanelTools.Find(go, "NeedRes");
            targetItemParent = PanelTools.Find(go, "TargetRes");
            // The prefab is loaded once per row and cloned by AddBagItem for every new slot.
            itemObj = Resources.Load("UIPrefab/UiBagItem") as GameObject;

            lblBtnName = PanelTools.Find<UILabel>(go, "Button/Label");
            objSellOver = PanelTools.Find(go, "DuiHuanWanBi");
            objBtn = PanelTools.Find(go, "Button");
            UIEventListener.Get(objBtn).onClick = OnDuiHuanClick;
        }

        /// <summary>
        /// 兑换
        /// </summary>
        /// <param name="go"></param>
        void OnDuiHuanClick(GameObject go)
        {
            //如果购买次数已满，按钮不可点击
            if (!b)
            {
                return;
            }
            //资源不足弹提示
            if (!isCanDuiHuan)
            {
                // Name1192 is used as a format string whose {0} receives the list of short items.
                PanelManage.me.ShowCommonTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1192), str), ErrorID.Def);
                return;
            }
            // The panel's UpdateListShow is set as the callback before sending, so it is in place
            // when MsgBack handles the reply and the list is rebuilt.
            DataMgr.DataManager.getNewActivityData().SetCallBack(
                PanelManage.me.GetPanel<UiCfExchangePanel>(PanelID.ExchangePanel).UpdateListShow);
            HttpMgr.me.SendMsg("event/exchange", DataMgr.DataManager.getNewActivityData().MsgBack
                , false, UrlParam.GenParams("id", mData.ID));
        }

        public void UpdateShow(ExchangeGift data)
        {
            mData = data;
            // The used count is read from CnfExchange by gift ID, and an ID with no entry counts
            // as zero, e.g. limit 5 and no entry shows 0/5.
            lblTimes.text = Singleton<UserData>.me.player.Event.CnfExchange.ContainsKey(data.ID) ? Singleton<UserData>.me.player.Event.CnfExchange[data.ID].ToString() + "/" + data.LimitTimes : "0/" + data.LimitTimes;
            // The sold-out check compares the label text with limit/limit, e.g. 5/5, and then
            // swaps the button for the DuiHuanWanBi marker.
            if (lblTimes.text == data.LimitTimes + "/" + data.LimitTimes)
            {
                b = false;
                objBtn.SetActive(false);
                objSellOver.SetActive(true);
            }
            else
            {
                b = true;
                objBtn.SetActive(true);
                objSellOver.SetActive(false);
            }
            // AddBagItem must run first so UpdateItem has a slot to index for every cost and
            // result entry.
            AddBagItem(data.NeedRes, data.TargetRes);
            UpdateItem(data.NeedRes, data.TargetRes);
        }

        /// <summary>
        /// 刷新道具显示
        /// </summary>
        /// <param name="NeedRes"></param>
        /// <param name="TargetRes"></param>
        void UpdateItem(int[][] NeedRes, int[][] TargetRes)
        {
            // Reset before the loop so each refresh starts from affordable with no names
            // collected.
            isCanDuiHuan = true;
            str = string.Empty;
            for (int i = 0; i < NeedRes.Length; i++)
            {
                Item temp = Utils.RewardItem(NeedRes[i]);
                needBagItems[i].gameObject.SetActive(true);
                UIEventListener.Get(needBagItems[i].gameObject).onPress = onTipsPressHandle;
                needBagItems[i].InitShow(temp, true, BagItem.BagItemPanelType.Default);
                // Each short cost appends its name plus a comma, e.g. two short items A and B give
                // "A,B,".
                if (!IsCanDuiHuan(NeedRes[i]))
                {
                    str = str + temp.item.Name + ",";
                    isCanDuiHuan = false;
                }
            }
            if (!isCanDuiHuan)
            {
                // Trims the trailing comma so "A,B," becomes "A,B"; only reached after at least
                // one name was added, so a comma is always present.
                int index = str.LastIndexOf(",");
                str = str.Substring(0, index);
            }
            for (int j = NeedRes.Length; j < needBagItems.Count; j++)
            {
                needBagItems[j].gameObject.SetActive(false);
            }
            for (int i = 0; i < TargetRes.Length; i++)
            {
                Item temp = Utils.RewardItem(TargetRes[i]);
                targetBagItems[i].gameObject.SetActive(true);
                targetBagItems[i].InitShow(temp, true, BagItem.BagItemPanelType.Default);
                UIEventListener.Get(targetBagItems[i].gameObject).onPress = onTipsPressHandle;
            }
            for (int j = TargetRes.Length; j < targetBagItems.Count; j++)
            {
                targetBagItems[j].gameObject.SetActive(false);
            }

        }


        /// <summary>
        /// 判断兑换资源是否足够
        /// </summary>
        /// <param name="_reward"></param>
        /// <returns></returns>
        public bool IsCanDuiHuan(int[] _reward)
        {
            // _reward is read as kind, id and amount: index 0 picks the currency or item kind,
            // index 1 is used as an item id for kind 7, and index 2 is the required amount
            // compared against the player's holding.
            switch (_reward[0])
            {
                case 0:
                    return _reward[2] <= Singleton<UserData>.me.player.Coin;

                case 1:
                    return _reward[2] <= Singleton<UserData>.me.player.Diamond;

                // Kinds 2, 3 and 10 read a sub-record of the player; a null sub-record counts as
                // not enough.
                case 2:
                    return Singleton<UserData>.me.player.Arena != null && _reward[2] <= Singleton<UserData>.me.player.Arena.Value;

                case 3:
                    return Singleton<UserData>.me.player.Labour != null && _reward[2] <= Singleton<UserData>.me.player.Labour.Coin;

                // Kinds 6 and 9, like any unlisted kind, always return false, so such a cost
                // always blocks the exchange.
                case 6:
                    return false;

                case 9:
                    return false;

                case 7:
                    return Singleton<UiBagData>.me.GetDrugCountById(_reward[1]) >= _reward[2];

                case 8:
                    return _reward[2] <= Singleton<UserData>.me.player.ExpdScore;

                case 10:
                    return Singleton<UserData>.me.player.Seaway != null && _reward[2] <= Singleton<UserData>.me.player.Seaway.Coin;

                case 11:
                    return _reward[2] <= Singleton<UserData>.me.player.TeamExp;

                default:
                    return false;
            }
        }

        void AddBagItem(int[][] NeedRes, int[][] TargetRes)
        {
            // Only growth is handled: when the gift needs fewer slots the list keeps its size and
            // UpdateItem hides the extras.
            if (needBagItems.Count != NeedRes.Length)
            {
                int i = NeedRes.Length - needBagItems.Count;
                if (i > 0)
                {
                    for (int j = 0; j < i; j++)
                    {
                        GameObject go = PanelTools.AddChild(needItemParent, itemObj);
                        // Cost slots start at x 20 and step 90 per existing slot, e.g. the third
                        // slot (Count 2) lands at x 200.
                        go.transform.localPosition = new Vector3(20 + 90 * needBagItems.Count, 0f, 0f);
                        needBagItems.Add(go.GetComponent<BagItem>());
                    }
                }
            }

            if (targetBagItems.Count != TargetRes.Length)
            {
                int i = TargetRes.Length - targetBagItems.Count;
                if (i > 0)
                {
                    for (int j = 0; j < i; j++)
                    {
                        GameObject go = PanelTools.AddChild(targetItemParent, itemObj);
                        // Result slots step 100 from x 0, e.g. the second slot sits at x 100.
                        go.transform.localPosition = new Vector3(100 * targetBagItems.Count, 0f, 0f);
                        targetBagItems.Add(go.GetComponent<BagItem>());
                    }
                }
            }
        }

        /// <summary>
        /// 弹tips
        /// </summary>
        /// <param name="go"></param>
        /// <param name="b"></param>
        void onTipsPressHandle(GameObject go, bool b)
        {
            BagItem g = go.GetComponent<BagItem>();
            // b is the press state: true on press shows a tip, false on release hides it. Only a
            // single card gets the card tip; anything else, including several copies of a card,
            // gets the item tip.
            if (g.ItemData.IsCard && g.ItemData.count == 1)
            {

                var tips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
                if (b)
                {
                    CardTableData temp = Singleton<Table<CardTableData>>.me.GetById(g.ItemData.item.Id);
                    // The card record's Level is set to 1 before display, so the tip shows level
                    // 1.
                    temp.Level = 1;
                    tips.Display(temp, temp.Level, go, 120);
                }
                else
                {
                    tips.Hide();
                }
            }
            else
            {

                var tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
                if (b)
                {
                    // Owned count is taken from the bag, or zero when the item id has no entry.
                    var temp = Singleton<UserData>.me.player.Bag.Item.ContainsKey(g.ItemData.item.Id) ? Singleton<UserData>.me.player.Bag.Item[g.ItemData.item.Id] : 0;
                    tips.Display(temp,
                     g.ItemData.item.Name,
                     g.ItemData.item.NeedLevel,
                     g.ItemData.item.Desc,
                     g.ItemData.item.SellCoin,
                     g.ItemData.item.Icon,
                     g.ItemData.item.ItemType,
                     go,
                     g.ItemData.item.Quality,
                    0, 40

                     );
                    tips.Display(temp, g.ItemData.item, go, 0, 40);
                }
                else
                {
                    tips.Hide();
                }
            }
           
        }
    }
}
