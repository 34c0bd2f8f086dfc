/*
 * A dialog to buy one more chest opening with diamonds. Each time it is shown, it sets the chest
 * icon, the price and the "opened/maximum" count. The price is read from the TowerBoxNeed row of
 * the refresh cost table, using the number of chests already bought as the index. Buying checks
 * the diamonds against the price shown and then asks the shared QCT data for the reward. Closing
 * hides the dialog and tells the QCT data the panel state is off.
 */
using UnityEngine;
using UI;
using DataMgr;
using Client.Data;
using Net;

namespace UI
{
    public class UiQianCengTaOpenReward :PanelBase
    {
        private const PanelID id = PanelID.QCTBuyReward;
        private UILabel needDiamond;
        private UISprite icon;
        private UILabel labelCount;
        public override PanelID GetPanelID()
        {
            return PanelID.QCTBuyReward;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs)
        {
            mIsCanEase = true;
            SetVisible(false);
            m_clostBtn = PanelTools.Find(Root, "QuXiao");
            labelCount = PanelTools.Find<UILabel>(Root, "OpenCount/OpenCount");
            UIEventListener.Get(PanelTools.Find(Root, "KaiQi")).onClick = OnBuyRewardClick;
            needDiamond = PanelTools.Find<UILabel>(Root, "Diamond/JiaGe");
            icon = PanelTools.Find<UISprite>(Root, "BaoXiang/BaoXiangWuPin");
        }
        protected override void onShow()
        {
            base.onShow();
            UpdateShow();
        }
        public void UpdateShow()
        {
            Debuger.Log("更新显示");
            icon.spriteName = "QianCengTa/QianCeng11";
            needDiamond.text = getNeedDiamon().ToString();
            // Shows how many chests have been opened so far out of the tower's MaxBoxNum.
            labelCount.text = DataManager.getQCTdata().needDiaond + "/" + UserData.me.player.Tower.MaxBoxNum;
            Debuger.Log(UserData.me.player.Tower.MaxBoxNum);
        }
        

        /// <summary>
        /// Picks the price by indexing NeedMoney with the number of chests already bought, and once
        /// past the end uses the last entry. E.g. with NeedMoney {10, 20, 50}, a count of 1 gives
        /// 20 and a count of 5 gives 50.
        /// </summary>
        int getNeedDiamon()
        {
            int num = 0;
            SystemRefreshCostData cfg = Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.TowerBoxNeed);
            if (DataManager.getQCTdata().needDiaond >= cfg.NeedMoney.Length)
            {
                num= cfg.NeedMoney[cfg.NeedMoney.Length - 1];
            }
            else
            {
                num = cfg.NeedMoney[DataManager.getQCTdata().needDiaond];
            }
      
            return num;
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
            DataManager.getQCTdata().UpdatePanelState(false);
        }

        void OnBuyRewardClick(GameObject go)
        {
            // The price is parsed back from the label, so UpdateShow must have run first; if the
            // player has fewer diamonds, the Name17 tip is shown and nothing is sent.
            if( int.Parse(needDiamond.text)>UserData.me.player.Diamond)
            {
                PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name17), ErrorID.Def);
                return;
            }
            // The false argument sets this paid purchase apart from the main panel's free chest,
            // which passes true.
            DataManager.getQCTdata().GetReward(false);
            // Puts delegeteHandle in the shared QCT data as the callback that switches the chest
            // sprite.
            DataManager.getQCTdata().delege = delegeteHandle;
        }
        void delegeteHandle()
        {
            icon.spriteName = "QianCengTa/QianCeng12";
        }
        void deleClick()
        {
            // Puts back the sprite that UpdateShow sets.
            icon.spriteName = "QianCengTa/QianCeng11";
        }
    }
}
