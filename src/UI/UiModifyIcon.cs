/*
 * Head-icon picker panel. Each time it is shown, it rebuilds a grid with one cell for each entry
 * in the team info data's usable head list. Each cell is instantiated from the second prefab and
 * wrapped in a HeadTeamItem, which sets its sprite and forwards a click with that head's id to
 * ChangeHead.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using DataMgr;
using Common;
namespace UI
{
    public class UiModifyIcon : PanelBase
    {
        private GameObject mItemGridItem;
        private GameObject mItem;
        private GameObject mScrollView;
        private List<GameObject> mGameObjectList;
        private const PanelID id = PanelID.TeamNameHeadPanel;

        public override string GetResPath()
        {
            return "UiModifyIcon.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.TeamNameHeadPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mGameObjectList = new List<GameObject>();
            // The cell template is the second prefab, so the prefab list needs at least two
            // entries.
            mItem = prefabs[1];
            m_clostBtn = PanelTools.FindChild(Root, "ButtonBack");
            mScrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView");
            mItemGridItem = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");

            SetVisible(false);
        }
        protected override void onShow()
        {
            base.onShow();
            
            // Depth for the scroll view is set on every show, before the cells are added.
            GameUIManager.me.SetUIPanelDepth(mScrollView);
            CreateList();
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        private void CreateList()
        {
            // Old cells are destroyed before rebuilding, so repeated shows do not stack duplicate
            // grids.
            PanelTools.DestroyGameObject(mGameObjectList);
            mGameObjectList.Clear();
            List<HeadListData> listData = DataManager.getTeamInfoData().GetCanUseHeadList();
            for (int i = 0; i < listData.Count; i++)
            {
                GameObject go = PanelTools.AddChild(mItemGridItem, mItem);
                mGameObjectList.Add(go);
                // Four columns 120 units apart, with rows going downward; for example, i = 5 gives
                // column 1 and row 1, at (120, -120, 0).
                go.transform.localPosition = new Vector3((i % 4) * 120, -(i / 4) * 120, 0);
                // The wrapper is not stored; the click delegate it registers on the cell is what
                // keeps it reachable.
                new HeadTeamItem(go, listData[i],OnClick);
            }
        }
        
        private void OnClick(int id)
        {
             // The head id is passed on as is; this panel neither closes nor rebuilds the grid
             // after the change.
             DataManager.getTeamInfoData().ChangeHead(id);
        }

        /// <summary>
        /// Binds one grid cell to one head id and shows that head's icon on the cell's "TouXiang"
        /// sprite.
        /// </summary>
        class HeadTeamItem
        {
            private int mId;
            public OnDelegateHandle OnClick;
            public HeadTeamItem(GameObject go,HeadListData datas,OnDelegateHandle onClick)
            {
                OnClick = onClick;              
                mId = datas.id;
                UIEventListener.Get(go).onClick = OnClickHandle;
                PanelTools.Find<UISprite>(go, "TouXiang").spriteName = datas.icon;
            }

            void OnClickHandle(GameObject go)
            {
                OnClick(mId);
            }

            public delegate void OnDelegateHandle(int id);
        }
    }
}
