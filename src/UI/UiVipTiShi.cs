/*
 * Shows a VIP limit message and offers a route to the VIP panel. Callers store the text with
 * SetVipDes, and update copies it to the label. The back button primes UiVip to open on its detail
 * page at an upgrade level, hides all panels and switches to the VIP panel.
 */
using System.Collections.Generic;
using Client;
using Client.Data;
using Common;
using UnityEngine;

namespace UI
{
    public class UiVipTiShi : PanelBase
    {
        private UILabel showLbl;
        public string vipLimitDes;
        private int vipLevel;
        private const PanelID id = PanelID.VipTishiPanel;

        public override string GetResPath()
        {
            return "UiVipTiShi.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.VipTishiPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            showLbl = PanelTools.Find<UILabel>(Root, "ShowLbl");

            m_clostBtn = PanelTools.Find(Root, "CloseButton");

            vipLevel = Singleton<UserData>.me.player.Vip;

            UIEventListener.Get(PanelTools.Find(Root, "ButtonBack")).onClick = OnCashHandle;

            showLbl.text = string.Empty;

            SetVisible(false);
        }

        protected override void onShow()
        {
            // Once initialised, the panel resets mDepthCount and is moved to the top depth layer
            // 25.
            base.onShow();
            vipLevel = Singleton<UserData>.me.player.Vip;
            if (vipLevel > 0)
            {
            }
            if (isInit)
            {
                mDepthCount = 0;
                Singleton<GameUIManager>.me.SetTopPanelDepth(Root, 25);
            }
        }
        public string SetVipDes(string str)
        {
            vipLimitDes = str;
            return vipLimitDes;
        }
        public void _SetVipDes(string str)
        {
            showLbl.text = vipLimitDes;
        }
        public override void update()
        {
            // The label is refreshed on each update while the stored text is non-empty, so text
            // set with SetVipDes appears on the next update; _SetVipDes uses vipLimitDes rather
            // than its argument.
            if (vipLimitDes.Length > 0)
            {
                _SetVipDes(vipLimitDes);
            }
        }
        private void OnCashHandle(GameObject go)
        {
            SetVisible(false);
            UiVip vip = PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel);

            // isInDetails false makes UiVip's next ShowDetails open the detail page, SetVipTishi
            // makes it pick an upgrade level, and the SaoDang level 2 follows
            // PanelManage.isSaoDang.
            vip.SetisInDetails(false);
            vip.SetVipTishi(true);
            if (PanelManage.me.isSaoDang)
            {
                vip.SetSaoDang(true);

            }
            else
            {
                vip.SetSaoDang(false);
            }
            PanelManage.me.HideAll();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
    }

}
