/*
 * Panel that buys skill points with diamonds. UpdateUI shows the price and purchase count, and the
 * button sends exchange request type 3. The reply is not read; it refreshes the card panel's skill
 * view and hides this panel.
 */
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Net;
using Net.Data;
using UnityEngine;

namespace UI
{
    public class UiDiamondToSkillPoint:PanelBase
    {
        private UILabel mShowLbl;
        int mTotalExchangeCount;
        GameObject mItem;
        int mCount;
        private const PanelID id = PanelID.ChangeToSkillPoint;
        public UiDiamondToSkillPoint()
        { }

        public override string GetResPath()
        {
            return "UiDiamondToSkillPoint.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ChangeToSkillPoint;
        }

        protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs)
        {
            mIsCanEase = true;
            m_clostBtn = PanelTools.Find(Root, "ButtonBack");
            mShowLbl = PanelTools.Find<UILabel>(Root,"ShowLbl");
            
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
            UpdateUI();
        }

        private void UpdateUI()
        {
            // VIP 4 and above get 20 daily purchases; lower levels get 10.
            int countSum = Singleton<UserData>.me.player.Vip >= 4 ? 20 : 10;
            // The price grows by 20 per purchase; for example, with BuyTimes at 2 the next
            // purchase costs (2 + 1) * 20 = 60.
            mShowLbl.text = Singleton<StringManager>.me.GetById(StringIndex.Name300) + (Singleton<UserData>.me.player.SkillPoint.BuyTimes + 1) * 20 + string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name476), countSum) + Singleton<UserData>.me.player.SkillPoint.BuyTimes + Singleton<StringManager>.me.GetById(StringIndex.Name302);

        }

        private void OnCashHandle(GameObject go)
        {
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("item/exchange", AddSkillPointCallBack, false, UrlParam.GenParams("type", 3));
        }
        private void AddSkillPointCallBack(List<Net.MsgData> allData)
        {
            // The card skill UI is refreshed so it picks up the updated skill points after the
            // reply.
            PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).uiCardSkill.UpdateUi();
            SetVisible(false);
        }
    }
}
