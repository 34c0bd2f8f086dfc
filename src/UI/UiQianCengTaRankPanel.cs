/*
 * Panel listing every tower step reward as a horizontal row of cards. Initimp builds one
 * TowerRankRewardItem per table row from prefab index 1 and wires the arrow buttons. onShow sets
 * the best-progress label, and then UpdatePos sorts the cards by claim state and Id, repositions
 * them and shows the claimed totals. Arrow clicks snap the scroll view two cards at a time with
 * SpringPanel. Closing hides the panel and refreshes the tower panel's red point.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client;
using Client.Data;
using UI;

namespace UI
{
    public class UiQianCengTaRankPanel : PanelBase
    {
        GameObject prefab1;  
        private const PanelID id = PanelID.QianCengTaRank;

        GameObject m_listPanelObj;   //滑动容器
        UIScrollView scrollview;

        private GameObject listParent;  //item列表父物体

        private UILabel labelCoin;      //累计金币
        private UILabel labelDiamond;   //钻石
        private UILabel labelTopRank;   //最高排名
        List<TowerRankRewardItem> pItemList;
        private const int scrollIndex = 280;

        private int countIndex;
        private UILabel lblItemCount;
        UITexture m_tex;
        public override string GetResPath()
        {
            return string.Empty;
        }

        public override PanelID GetPanelID()
        {
            return PanelID.QianCengTaRank;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            prefab1 = prefabs[1];
            m_tex = PanelTools.Find<UITexture>(Root, "Bg/BgPic");
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Mission/BgMission", "BgMission");
            m_clostBtn = PanelTools.FindChild(Root, "CloseButton");
            listParent = PanelTools.Find(Root, "ScrollViewList/Grid");
            m_listPanelObj = PanelTools.FindChild(Root, "ScrollViewList");
            scrollview = m_listPanelObj.GetComponent<UIScrollView>();
            labelCoin = PanelTools.Find<UILabel>(Root, "ZongShouYi/Coin/Label");
            labelDiamond = PanelTools.Find<UILabel>(Root, "ZongShouYi/Diamond/Label");
            labelTopRank = PanelTools.FindChild<UILabel>(Root, "ZuiGaoPaiMing");
            lblItemCount = PanelTools.Find<UILabel>(Root, "ZongShouYi/Item/Label");
            pItemList = new List<TowerRankRewardItem>();

            UIEventListener.Get(PanelTools.Find(Root, "AnchorRight/ButtonYou")).onClick = OnRightCick;
            UIEventListener.Get(PanelTools.Find(Root, "AnchorLeft/ButtonZuo")).onClick = OnLeftCick;
            // countIndex is the highest card index the view may snap to: the table count minus 3.
            // For example, 10 rows give 7.
            countIndex = Singleton<Table<TowerStepReward>>.me.count-3;
            InitTaskItems();
            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
            PanelManage.me.GetPanel<UiQianCengTaPanel>(PanelID.QianCengTaPanel).UpdateRedPoint();
        }

        private void OnRightCick(GameObject go)
        {
            MoveScroll(2);
        }

        private void OnLeftCick(GameObject go)
        {
            MoveScroll(-2);
        }
        private void InitTaskItems()
        {
            List<TowerStepReward> dataList = Singleton<Table<TowerStepReward>>.me.GetAllDataList();
            pItemList.Clear();
            for (int i = 0; i < dataList.Count; i++)
            {
                GameObject obj = PanelTools.AddChild(listParent, this.prefab1);
                TowerRankRewardItem item = obj.AddComponent<TowerRankRewardItem>();
                item._data = dataList[i];
                item.InitItemUI();
                pItemList.Add(item);
            }
        }

        

        protected override void onShow()
        {
            base.onShow();
            mDepthCount++;
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(m_listPanelObj);
            UpdateUI();
            // ResetPosition runs after UpdateUI has re-placed the cards, so the view returns to
            // its start against the new layout.
            scrollview.ResetPosition();
        }

        private void MoveScroll(int moveIndex)
        {
            // Turns the view's x offset into a card index: negate x, add 20 and half a card (140),
            // divide by 280, then add moveIndex. For example, x = -540 gives (560+140)/280 = 2, so
            // a right click targets card 4, clamped to 0..countIndex.
            float tempdata = scrollview.gameObject.transform.localPosition.x * -1 + 20;
            int tempZhuangtai = ((int)tempdata + 140) / scrollIndex+moveIndex;
                int tempDirectToPos = Mathf.Clamp(tempZhuangtai, 0, countIndex);
                // The target x is 20 minus index*280, the inverse of the step above, so index 4
                // springs to -1100 with strength 8.
                SpringPanel.Begin(scrollview.gameObject, new Vector3(20 - tempDirectToPos * scrollIndex, scrollview.gameObject.transform.localPosition.y, 0), 8);
        }

        private void UpdateUI()
        {
            // Shows the larger of HistoryProgress and OneceProgress; on a tie, HistoryProgress is
            // used.
            int bestProgress = Singleton<UserData>.me.player.Tower.HistoryProgress >= Singleton<UserData>.me.player.Tower.OneceProgress ? Singleton<UserData>.me.player.Tower.HistoryProgress : Singleton<UserData>.me.player.Tower.OneceProgress;
            labelTopRank.text = bestProgress.ToString();
            UpdatePos();
        }


        public void UpdatePos()
        {
            // Positions come from each card's new list index, so the sort order decides
            // left-to-right order.
            pItemList.Sort(CompareForRankReward);
            // Totals must be reset first because each claimed card's SetZhuangTaiAndPos adds to
            // them; otherwise they would grow on every refresh.
            DataMgr.DataManager.getQCTdata().Resetcumulative();
            for (int i = 0; i < pItemList.Count; i++)
            {
                pItemList[i].SetZhuangTaiAndPos(i);
            }
            labelCoin.text = DataMgr.DataManager.getQCTdata().cumulativeCoin.ToString();
            labelDiamond.text = DataMgr.DataManager.getQCTdata().cumulativeDia.ToString();
            lblItemCount.text = DataMgr.DataManager.getQCTdata().cumulativeItemcount.ToString();
        }



        /// <summary>
        /// Orders by reward state ascending (0, then 1, then 2), then by Id ascending, since
        /// negating y-versus-x equals comparing x to y. For example, two claimable cards with Id 3
        /// and 5 put 3 first.
        /// </summary>
        public static int CompareForRankReward(TowerRankRewardItem x, TowerRankRewardItem y)
        {
            int result = DataMgr.DataManager.getQCTdata().GetArenaPosRewardType(x._data).CompareTo(DataMgr.DataManager.getQCTdata().GetArenaPosRewardType(y._data));
            if (result != 0) return result;  //领取
            result = y._data.Id.CompareTo(x._data.Id);  //台阶大小
            return -result;
        }
    }
}
