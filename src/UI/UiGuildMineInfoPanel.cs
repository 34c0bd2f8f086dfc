/*
 * Lists the guild mine entries from GuildMiningData in a recycled scroll grid, and defines
 * MineInfoItem, a row component that locates its labels and head sprites. onShow sets the scroll
 * view's depth and calls UpdateList, which hands m_MineDatas to OptimizeScroll with InitSet as the
 * per-row callback.
 */
using UnityEngine;
using DataMgr;
using Client.Data;
using System.Collections.Generic;

namespace UI
{
    public class UiGuildMineInfoPanel : PanelBase
    {
        private const PanelID id = PanelID.GuildMineInfo;

        UIScrollView mView;
        OptimizeScroll mGrid;
        GameObject prefab;

        bool isDrag = false;

        public UiGuildMineInfoPanel()
        {

        }
        public override PanelID GetPanelID()
        {
            return id;
        }
        public override string GetResPath()
        {
            return "";
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            prefab = prefabs[1];
            mView = PanelTools.FindChild<UIScrollView>(Root, "Scroll View");
            mGrid = PanelTools.FindChild<OptimizeScroll>(mView.gameObject, "Grid");
            m_clostBtn = PanelTools.FindChild(Root, "CloseButton");
            Root.SetActive(false);
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(mView.gameObject);
            UpdateList();
        }

        void UpdateList()
        {
            var list = DataManager.getGuildMiningData().m_MineDatas;
            // isDrag must be set before SetData, because InitSet reads it for every row. Three
            // entries leave the row colliders off, and four turn them on.
            isDrag = list.Count > 3;
            mGrid.SetData(InitSet, list, prefab);
        }

        void InitSet(GameObject obj, int index, object data)
        {
            // A row carries an enabled collider only when the list has more than three entries.
            obj.GetComponent<BoxCollider>().enabled = isDrag;
        }
    }

    public class MineInfoItem : MonoBehaviour
    {
        UILabel lblName;
        UILabel lblLevel;
        UILabel lblPower;
        UILabel lblGloryValue;
        UILabel lblState;

        UISprite sprHeadKuang;
        UISprite sprHeadIcon;
        UISprite sprHeadDi;

        /// <summary>
        /// Caches five labels and three head sprites by path under go. It must run before any of
        /// these fields is used.
        /// </summary>
        public void Init(GameObject go)
        {
            lblName = PanelTools.FindChild<UILabel>(go, "Name");
            lblLevel = PanelTools.Find<UILabel>(go, "Level/Num");
            lblPower = PanelTools.Find<UILabel>(go, "ZhanDouLi/Num");
            lblGloryValue = PanelTools.Find<UILabel>(go, "RongYuZhi/WoFang/Num");
            lblState = PanelTools.FindChild<UILabel>(go, "ZhuangTai");

            sprHeadDi = PanelTools.Find<UISprite>(go, "TouXiang/Di");
            sprHeadIcon = PanelTools.Find<UISprite>(go, "TouXiang/Tu");
            sprHeadKuang = PanelTools.Find<UISprite>(go, "TouXiang/Kuang");
        }

        public void UpdateShow()
        {
        }
    }
}
