/*
 * Shows the guild mining list in a recycled scroll grid that reads the same m_MineDatas as the
 * info panel. The panel starts hidden, and closing only hides it.
 */
using Client.Data;
using System.Collections.Generic;
using DataMgr;
using UnityEngine;

namespace UI
{
    public class UiGuildMineRecordPanel : PanelBase
    {
         private const PanelID id = PanelID.GuildMineRecord;

        UIScrollView mView;
        OptimizeScroll mGrid;
        GameObject prefab;

        bool isDrag = false;

        public UiGuildMineRecordPanel()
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
            // Set before SetData, because InitSet reads it for each row. Rows get an enabled
            // collider only when there are more than three entries.
            isDrag = list.Count > 3;
            mGrid.SetData(InitSet, list, prefab);
        }

        void InitSet(GameObject obj, int index, object data)
        {
            obj.GetComponent<BoxCollider>().enabled = isDrag;
        }
    }
}
