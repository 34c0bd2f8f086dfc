/*
 * Shows a damage ranking list with two tabs, single-hit and cumulative. Showing the panel or
 * clicking a tab goes through UpdateScroll, which rebuilds the shared mDamageData list in the
 * labour data from one of two id-to-damage maps. It then sorts the list, stores the top damage as
 * maxDamage, hands the list to the OptimizeScroll with Init as the row callback, and flips the two
 * tab highlights. Each row component reads its entry and maxDamage back from the labour data.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Client.Data;
using Client;
using UnityEngine.UI;
using System.Linq;

namespace UI
{
    public class UiLabourInsRank : PanelBase
    {
        private const PanelID id = PanelID.LabourInsRank;
        private GameObject mRankItem;
        LabourRankTabItem danCI;
        LabourRankTabItem leiJi;
        private GameObject grid;
        private OptimizeScroll mScroll;
        UIScrollView _view;
        public UiLabourInsRank() : base()
        {
        }

        public override string GetResPath()
        {
            return "UiLabourInstanceRank.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LabourInsRank;
        }

        /// <summary>
        /// prefabs[1] is the row template for the scroll, and the panel starts hidden until it is
        /// shown.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            _view = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");
            grid = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            mScroll = grid.GetComponent<OptimizeScroll>();
            mRankItem = prefabs[1];
            m_clostBtn = PanelTools.Find(Root, "ButtonClose");
            danCI = new LabourRankTabItem();
            danCI.Init(PanelTools.Find(Root, "DanCiRank"), OnTabClick);
            leiJi = new LabourRankTabItem();
            leiJi.Init(PanelTools.Find(Root, "LeiJiRank"), OnTabClick);
            SetVisible(false);
        }
        protected override void onShow()
        {
            base.onShow();
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(_view.gameObject);
            // Every opening starts on the single-hit tab.
            UpdateScroll(true);
        }

        private void UpdateScroll(bool b)
        {
            if (b) { UpdateOneShangHai(); }
            else { UpdateAddShangHai(); }
            UpdateTab(b);
        }

        private void UpdateOneShangHai()
        {
            // The list and maxDamage are cleared first, so an empty map leaves an empty list with
            // maxDamage still 0.
            DataMgr.DataManager.getLabourData().mDamageData.Clear();
            DataMgr.DataManager.getLabourData().maxDamage = 0;

            foreach (KeyValuePair<Int64, Int64> pair in DataMgr.DataManager.getLabourData().mInsChapterData.InstanceData.OnceDamageTopData)
            {
                Debuger.Log(pair.Key);
                DamageData dd = new DamageData();
                dd.damage = pair.Value;
                dd.Pid = pair.Key;
                DataMgr.DataManager.getLabourData().mDamageData.Add(dd);
            }
            // Entry 0 after sorting is taken as the top damage, which holds only if the comparer
            // puts the largest first; with values 300, 900 and 500, maxDamage becomes 900 only in
            // that case.
            DataMgr.DataManager.getLabourData().mDamageData.Sort(Utils.CompareByLabourInsDamage);
            if (DataMgr.DataManager.getLabourData().mDamageData.Count > 0)
            {
                DataMgr.DataManager.getLabourData().maxDamage = DataMgr.DataManager.getLabourData().mDamageData[0].damage;
            }
            mScroll.SetData<DamageData>(Init, DataMgr.DataManager.getLabourData().mDamageData, mRankItem);
            // After new data the grid is repositioned and the scroll view is reset to its start.
            grid.GetComponent<UIGrid>().repositionNow = true;
            _view.ResetPosition();
        }
        /// <summary>
        /// This is the row callback. obj is ignored and the entry is read from the shared list by
        /// index, so that list must not change while rows are still being filled. The rank shown is
        /// one-based: index 0 gives rank 1.
        /// </summary>
        private void Init(GameObject go, int index, System.Object obj)
        {
            UiLabourInsRankItem comp = go.GetComponent<UiLabourInsRankItem>();
            comp.UpdateUi(DataMgr.DataManager.getLabourData().mDamageData[index], index + 1);
        }
        /// <summary>
        /// Same steps as UpdateOneShangHai, but fed from DamageTopData.
        /// </summary>
        private void UpdateAddShangHai()
        {
            DataMgr.DataManager.getLabourData().maxDamage = 0;
            DataMgr.DataManager.getLabourData().mDamageData.Clear();
            foreach (var pair in DataMgr.DataManager.getLabourData().mInsChapterData.InstanceData.DamageTopData)
            {
                DamageData dd = new DamageData();
                dd.damage = pair.Value;
                dd.Pid = pair.Key;
                DataMgr.DataManager.getLabourData().mDamageData.Add(dd);
            }
            DataMgr.DataManager.getLabourData().mDamageData.Sort(Utils.CompareByLabourInsDamage);
            if (DataMgr.DataManager.getLabourData().mDamageData.Count > 0)
            {
                DataMgr.DataManager.getLabourData().maxDamage = DataMgr.DataManager.getLabourData().mDamageData[0].damage;
            }
            mScroll.SetData<DamageData>(Init, DataMgr.DataManager.getLabourData().mDamageData, mRankItem);
            grid.GetComponent<UIGrid>().repositionNow = true;
            _view.ResetPosition();
        }
        private void UpdateTab(bool b)
        {
            danCI.UpdateTab(b);
            leiJi.UpdateTab(!b);
        }
        /// <summary>
        /// Tabs are told apart by a substring of the clicked object's name, and a name containing
        /// neither substring does nothing.
        /// </summary>
        void OnTabClick(GameObject go)
        {
            if (go.name.Contains("DanCiRank"))
            {
                UpdateScroll(true);
            }
            if (go.name.Contains("LeiJiRank"))
            {
                UpdateScroll(false);
            }
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
    }

    /// <summary>
    /// A tab button with a selected child and an unselected child; after UpdateTab exactly one of
    /// them is active.
    /// </summary>
    class LabourRankTabItem
    {
        private GameObject xuanzhong;
        private GameObject weixuanzhong;
        public LabourRankTabItem()
        {
        }
        public void Init(GameObject tab, UIEventListener.VoidDelegate click)
        {
            xuanzhong = PanelTools.Find(tab, "XuanZhong");
            weixuanzhong = PanelTools.Find(tab, "WeiXuanZhong");
            UIEventListener.Get(tab).onClick = click;
        }

        public void UpdateTab(bool boolen)
        {
            if (boolen)
            {
                xuanzhong.SetActive(true);
                weixuanzhong.SetActive(false);
            }
            else
            {
                xuanzhong.SetActive(false);
                weixuanzhong.SetActive(true);
            }
        }
    }

    /// <summary>
    /// One ranking entry: a player id, used as the key into the labour member map, and that
    /// player's damage.
    /// </summary>
    public class DamageData
    {
        public Int64 Pid;
        public Int64 damage;

    }
}
