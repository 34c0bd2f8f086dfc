/*
 * Confirmation popup for relife actions. Each button reads the current _sType from the relife data
 * to decide what to do. Confirm runs the callback stored by SetAct or calls a send method on
 * UIReLifeMaster. Cancel undoes the pending choice for some types. Both buttons hide the popup
 * afterwards, and the message shown comes from SetString.
 */
using Client.Data;
using Common;
using DataMgr;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace UI
{
    /// <summary>
    /// 再造提示
    /// </summary>
    public class TipRelife : PanelBase
    {
        private const PanelID id = PanelID.UIRelifeTip;
        GameObject sureBtn;
        GameObject cancelBtn;
        UILabel tipLable;
        Action suipian;
        public TipRelife()
        {

        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        public override PanelID GetPanelID()
        {
            return PanelID.UIRelifeTip;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            UIEventListener.Get(PanelTools.Find(Root, "QueDing")).onClick = OnSureBtn;
            UIEventListener.Get(PanelTools.Find(Root, "QuXiao")).onClick = OnCancleBtn;
            tipLable = PanelTools.Find<UILabel>(Root, "Label");
            // The label starts blank and is filled later through SetString.
            tipLable.text = string.Empty;
        }

        private void OnCancleBtn(GameObject go)
        {
            switch (DataManager.getRelifiData()._sType)
            {
                // For fragment collection, cancel only hides the popup.
                case SusType.suipianshouji:
                    break;
                case SusType.suipianA:
                case SusType.cailiaoD:
                    // The chosen items are dropped and the master panel reset so the player starts
                    // the selection again.
                    DataManager.getRelifiData()._itemList.Clear();
                    PanelManage.me.GetPanel<UIReLifeMaster>(PanelID.UIRelifeMaster).Reset();
                    break;
                case SusType.heroRelifFpG:
                    // The temporary card is cleared and the master panel told to drop its card
                    // view.
                    DataManager.getRelifiData()._tempCard = null;
                    PanelManage.me.GetPanel<UIReLifeMaster>(PanelID.UIRelifeMaster).ChaK(false, null);
                    break;
                default:
                    break;
            }
            SetVisible(false);
        }

       
        protected override void onShow()
        {
            base.onShow();
            // Depth is reapplied on every show so the popup sits above the panel that opened it.
            Singleton<GameUIManager>.me.SetUIPanelDepth(Root);
        }
        public void SetString(string str)
        {
            tipLable.text = str;
        }
        /// <summary>
        /// 碎片收集执行同一个操作
        /// </summary>
        /// <param name="suipian"></param>
        public void SetAct(Action suipian)
        {
            // The stored action is invoked only when confirming in suipianshouji mode, so it must
            // be set before the popup is confirmed in that mode.
            this.suipian = suipian;
        }
        /// <summary>
        ///   字符对应按钮，不要随意改变存储字符技巧，否则按照实际的去对应
        /// </summary>
        /// <param name="go"></param>
        private void OnSureBtn(GameObject go)
        {
            switch (DataManager.getRelifiData()._sType)
            {
                case SusType.suipianshouji:
                    suipian();
                    break;
                case SusType.suipianA:
                    PanelManage.me.GetPanel<UIReLifeMaster>(PanelID.UIRelifeMaster).SendMSG();
                    break;
                case SusType.cailiaoD:
                    PanelManage.me.GetPanel<UIReLifeMaster>(PanelID.UIRelifeMaster).SendMSG();
                    break;
                case SusType.heroRelifFpG:
                    PanelManage.me.GetPanel<UIReLifeMaster>(PanelID.UIRelifeMaster).HeroSendMsg();
                    break;
                default:
                    break;
            }
            SetVisible(false);
        }
    }
}
