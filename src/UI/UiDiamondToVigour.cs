/*
 * Panel that buys vigour with diamonds. Each show resets the click guard, reads the VIP level's
 * daily vigour limit and displays the next price with a used/limit count. The button sends
 * exchange request type 2 only once per show, raises a main UI flag and hides the panel at once.
 * The reply callback does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Net;
using Net.Data;

namespace UI
{
    public class UiDiamondToVigour : PanelBase
    {
        private UILabel mShowLbl;
        private UILabel TitleLabel;
        public int mTotalExchangeCount;
        GameObject mItem;
        int mCount;
        /// <summary>
        /// Reset in onShow; it lets only one request go out per showing of the panel.
        /// </summary>
        bool isHadClick;
        private const PanelID id = PanelID.ChangeToVigour;
        public UiDiamondToVigour()
        { }

        public override string GetResPath()
        {
            return "UiDiamondToCoin.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ChangeToVigour;
        }

        protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs)
        {
            mIsCanEase = true;
            mCount = Singleton<Table<VipData>>.me.GetAllData().Count;
            m_clostBtn = PanelTools.Find(Root, "ButtonBack");
            mShowLbl = PanelTools.Find<UILabel>(Root,"ShowLbl");
            TitleLabel = PanelTools.Find<UILabel>(Root, "Bg/Label");
            UIEventListener.Get(PanelTools.Find(Root, "Button1")).onClick = OnCashHandle;
            SetVisible(false);
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
        protected override void onShow()
        {
            base.onShow();
            isHadClick = false;
            getVigourBuyTimes();
            UpdateUI();
        }

        private void UpdateUI()
        {
            TitleLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name477);
            // The price comes from the VigourData row after the purchases already made; for
            // example, with BuyTimes at 4 it reads row 5 and shows 4 against the limit.
            mShowLbl.text = Singleton<StringManager>.me.GetById(StringIndex.Name300) + "[FFF024]" + Singleton<Table<VigourData>>.me.GetById(Singleton<UserData>.me.player.Vigour.BuyTimes + 1).Diamond +
                Singleton<StringManager>.me.GetById(StringIndex.Name301) + Singleton<UserData>.me.player.Vigour.BuyTimes + "/" + mTotalExchangeCount + Singleton<StringManager>.me.GetById(StringIndex.Name302);
        }
        void getVigourBuyTimes()
        {
            for (int i = 0; i < Singleton<Table<VipData>>.me.GetAllData().Count; i++)
            {
                VipData vipdata = Singleton<Table<VipData>>.me.GetAllData()[i] as VipData;
                if (vipdata.Level == Singleton<UserData>.me.player.Vip)
                {
                    // Every VIP row is scanned, so the last row matching the player's level sets
                    // the limit.
                    mTotalExchangeCount = Singleton<Table<VipData>>.me.datas[i].Vigour;
                }
            }
        }
        private void OnCashHandle(GameObject go)
        {
            if (isHadClick)
                return;
            isHadClick = true;
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("item/exchange", AddCoinCallBack, false, UrlParam.GenParams("type", 2));
            DataManager.getUiMainData().IfVigourSure = true;
            // The panel hides right after sending, without waiting for the reply.
            SetVisible(false);
        }
        private void AddCoinCallBack(List<Net.MsgData> allData)
        {

        }
    }
}
