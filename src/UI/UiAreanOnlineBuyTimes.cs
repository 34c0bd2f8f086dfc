/*
 * Confirmation prompt for arena purchases. ShowUiPromopts fills in the times text, refresh
 * description and diamond cost, stores the confirm callback and turns off arena camera dragging
 * through isCanMove. Hiding the panel turns dragging back on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UiAreanOnlineBuyTimes : PanelBase
    {

        private const PanelID id = PanelID.UiPromopts;
        private UILabel lblTimes;                 //购买次数
        private UILabel lblNeedDiamond;           //需要钻石花费
        private UILabel lblRefDesc;               //刷新描述

        /// <summary>
        /// Replaced by each ShowUiPromopts call; the confirm button runs it but does not hide the
        /// panel.
        /// </summary>
        private Action SureDo;                    //确认回掉

        public override PanelID GetPanelID()
        {
            return id;
        }

        public override string GetResPath()
        {
            return "UiPromopts.prefab";
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            lblTimes = PanelTools.Find<UILabel>(Root,    "Time/Num");
            lblNeedDiamond = PanelTools.Find<UILabel>(Root,  "Cost/Num");
            m_clostBtn = PanelTools.Find(Root, "CloseButton");
            lblRefDesc = PanelTools.Find<UILabel>(Root,"Cost/Label1");
            GameObject sureBtn = PanelTools.FindChild(Root, "Confirm");
            UIEventListener.Get(sureBtn).onClick = OnSureClick;

            SetVisible(false);
        }

        /// <summary>
        /// Only fills and arms the prompt; it does not make the panel visible itself.
        /// </summary>
        public void ShowUiPromopts(string text, string refDesc, int needDiamond,Action sureDo)
        {
            DataMgr.DataManager.getArenaOnlineData().isCanMove = false;
            lblTimes.text = text;
            lblRefDesc.text = refDesc;
            lblNeedDiamond.text = needDiamond.ToString();
            SureDo = sureDo;
        }

        private void OnSureClick(GameObject go)
        {
            if (SureDo != null)
            {
                SureDo();
            }
        }

        protected override void onHide()
        {
            base.onHide();
            // Restores dragging whenever the panel hides, whichever way it was closed.
            DataMgr.DataManager.getArenaOnlineData().isCanMove = true;
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

    }
}
