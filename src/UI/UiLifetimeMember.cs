/*
 * Shows whether the lifetime member product has been bought and offers a buy button if not.
 * Initimp finds the buttons and price label and wires the buy click; each onShow calls
 * UpdateState, which shows exactly one of the buy or purchased buttons based on the player's
 * MonthCard. UpdateShow is the callback for the monthcard request: it forwards any returned
 * messages to the activity data, refreshes the state and updates the action panel's red point.
 */
using UnityEngine;
using System.Collections.Generic;
using DataMgr;
using Net.Data;
using UI;
using Common;
using Client.Data;
using Net;

namespace UI
{
    public class UiLifetimeMember : PanelBase
    {
        public UILabel priceText;
        public GameObject buyBtn;
        public GameObject purchasedBtn;
        /// <summary>
        /// One product id is used for the price lookup, the purchase and the "t" request parameter.
        /// </summary>
        int productId = 15;
        #region 面板通用属性

        private PanelID id = PanelID.LifeTimeMember;

        public override PanelID GetPanelID()
        {
            return id;
        }

        public override string GetResPath()
        {
            return "UiLifetimeMember.prefab";
        }

        #endregion


        #region 面板初始化

        protected override void Initimp(List<GameObject> prefabs)
        {
            buyBtn = PanelTools.Find(Root, "clickBtn");
            priceText = PanelTools.Find(buyBtn, "num").GetComponent<UILabel>();
            purchasedBtn = PanelTools.Find(Root, "purchased");
            // Only the buy button gets a click handler here.
            UIEventListener.Get(buyBtn).onClick = OnGouMaiClick;
        }

        #endregion

        protected override void onShow()
        {
            base.onShow();
            UpdateState();
        }

        public void UpdateState()
        {
            // Both buttons are hidden first so that only the branch below turns one back on.
            buyBtn.SetActive(false);
            purchasedBtn.SetActive(false);

            Net.Data.MonthCard month = Singleton<UserData>.me.player.Privilege.MonthCard;


            // A FinalStartTime of zero or less counts as not yet purchased.
            if (month.FinalStartTime <= 0)
            {

                buyBtn.SetActive(true);

                ProductData pd= Singleton<Table<ProductData>>.me.GetById(productId);
                // A price of 30 shows as "#30"; a missing table row leaves the label empty.
                priceText.text = pd != null ? "#" + pd.Price : string.Empty;
            }
            else
            {
                purchasedBtn.SetActive(true);
            }
        }

        public void UpdateShow(List<MsgData> data)
        {
            // Null data skips the forwarding, but the state and red point are still refreshed.
            if (data != null)
            {
                DataManager.getNewActivityData().MsgBack(data);
            }
            UpdateState();
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.LifeTimeCard);
            //获取最后的红点  然后刷新是否显示
        }

        private void OnGouMaiClick(GameObject go)
        {
            // The product row from the same table lookup as the price is passed to the VIP data
            // for payment.
            DataManager.getVipData().PayForProduct(Singleton<Table<ProductData>>.me.GetById(productId));
        }

        void OnLingQuClick(GameObject go)
        {
            bool boo = IsCanGetReward();

            // When IsFinalGot is already true the handler stops, so the request goes out only
            // before that reward is taken.
            if (boo)
            {
                return;
            }
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("event/monthcard", UpdateShow, false, UrlParam.GenParams("t", productId));
        }

        private bool IsCanGetReward()
        {
            Net.Data.MonthCard month = Singleton<UserData>.me.player.Privilege.MonthCard;
            return month.IsFinalGot;
        }
    }
}
