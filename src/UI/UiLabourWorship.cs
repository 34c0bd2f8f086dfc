/*
 * Shows the worship coin income and the remaining worship count, and lets the player claim the
 * coins. Initimp binds the labels and the claim button and starts hidden, so it must run before
 * UpdateUi or a claim. UpdateUi takes the remaining count and income from its caller and gets the
 * total count from the VIP table row for the player's VIP level. Claiming reads the coin label
 * back: a positive amount asks the labour data to take the coins and hides the panel, while zero
 * shows a tip instead.
 */
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 产出领取界面
    /// </summary>
    public class UiLabourWorship : PanelBase
    {
        private UILabel CoinLabel;
        private UILabel RemainCount;
        private const PanelID id = PanelID.LabourWorshipPanel;

        public UiLabourWorship()
        {
            
        }

        public override string GetResPath()
        {
            return "UiLabourWorshipMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LabourWorshipPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            CoinLabel = PanelTools.FindChild<UILabel>(Root, "JinBIShuLiang");
            RemainCount = PanelTools.Find<UILabel>(Root, "Bg/WenZi 4");
            m_clostBtn = PanelTools.FindChild(Root, "CloseBtn");
            UIEventListener.Get(PanelTools.FindChild(Root, "LingQuButton")).onClick = OnGetWorshipReward;
            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();     
        }

        private void OnGetWorshipReward(GameObject go)
        {
            // The amount comes from the label that UpdateUi filled from _income, so UpdateUi must
            // have written an integer first, because int.Parse throws on text that is not a
            // number.
            if (int.Parse(CoinLabel.text)>0)
            {
                DataManager.getLabourData().GetTakeWorshipCoin();
                SetVisible(false);
            }
            else
            {
                GameData.Ins.ShowTips(StringManager.me.GetById(StringIndex.Name60),2);
            }            
        }

        public void UpdateUi(int _remain, int _income)
        {           
            int count = 0;
            // Scans every VIP row; if several rows match the player's level the last one wins, and
            // if none match the total stays 0.
            for (int i = 0; i < Table<VipData>.me.GetAllData().Count; i++)
            {
                VipData data = Table<VipData>.me.GetAllData()[i] as VipData;
                if (data.Level==UserData.me.player.Vip)
                {
                    // Labour is read from datas at the same index i used on GetAllData, so both
                    // must list the rows in the same order.
                    count = Table<VipData>.me.datas[i].Labour;
                }                
            }
            // Shows used over total, for example a total of 5 with _remain 2 gives "3/5".
            RemainCount.text = (count - _remain) + "/" + count;           
            CoinLabel.text = _income.ToString();
        }
    }
}
