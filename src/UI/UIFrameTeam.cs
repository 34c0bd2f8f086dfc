/*
 * Shows the frame list panel: each time it is shown it rebuilds a vertical list of pooled items,
 * one per non-null row of the frame table, with the player's current frame moved to the top. Each
 * item's ShowView adds the bonuses of frames the player has or uses to shared frame data held by
 * DataMgr, so the label under the list is filled from the last item's SetString after all items
 * are shown. When the player owns more frames than the shared count records, the totals are zeroed
 * and every item is shown again, so the label matches the new set. Hiding the panel calls
 * RestValue on that shared data.
 */
using UnityEngine;
using System.Collections.Generic;
using Client;
using Client.Data;
using Common;
namespace UI
{
    public class UIFrameTeam : PanelBase
    {
        const PanelID id = PanelID.FrameTeamPanel;

        private GameObject m_gScrollView = null;
        private GameObject m_gGrid = null;
        private GameObject m_item = null;

        /// <summary>
        /// Items currently shown, in the same order as m_frameList; index i of one matches index i
        /// of the other.
        /// </summary>
        private List<GameObject> m_items = null;
        private List<FrameTeamData> m_frameList = null;
        /// <summary>
        /// Hidden items kept for reuse; GetGoByPool takes from here before creating new ones.
        /// </summary>
        private List<GameObject> m_itemPools = null;

        private UILabel desLable;
        public override string GetResPath()
        {
            return "Team/UiTeamFrameMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.FrameTeamPanel;
        }

        /// <summary>
        /// Expects at least two prefabs; index 1 is the item template cloned by GetGoByPool. The
        /// panel starts hidden.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            m_item = prefabs[1];

            m_items = new List<GameObject>();
            m_frameList = new List<FrameTeamData>();
            m_itemPools = new List<GameObject>();

            mIsCanEase = true;
            desLable = PanelTools.Find<UILabel>(Root, "ShuXing/GongJi");
            m_gScrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView");
            m_gGrid = PanelTools.FindChild(m_gScrollView, "Grid");

            UIEventListener.Get(PanelTools.FindChild(Root, "ButtonClose")).onClick = OnBackHandle;
            this.SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(m_gScrollView);
            // The whole list is rebuilt on every show, so changes to owned or current frames since
            // the last show appear.
            ShowGridList();
        }

        public void ShowGridList()
        {
            // Returns all shown items to the pool first, so the loop below reuses them instead of
            // adding new children to the grid.
            ClearList();
            m_frameList.Clear();

            FrameTeamData[] tableTeamFrame = Singleton<Table<FrameTeamData>>.me.datas;
            for (int i = 0; i < tableTeamFrame.Length; i++)
            {
                if (tableTeamFrame[i] != null)
                {
                    m_frameList.Add(tableTeamFrame[i]);
                }
            }

            FrameTeamData dataTemp = null;
            for (int j = 0; j < m_frameList.Count; j++)
            {
                // The match is removed and reinserted at index 0; for example table ids 3, 5, 7
                // with current frame 5 become 5, 3, 7.
                if (m_frameList[j].Id == Singleton<UserData>.me.player.User.Frame)
                {
                    dataTemp = m_frameList[j];
                    m_frameList.RemoveAt(j);
                }
            }

            // If no frame matches, nothing is inserted at the top and the list keeps table
            // order.
            if (dataTemp != null)
            {
                m_frameList.Insert(0, dataTemp);
            }
            for (int i = 0; i < m_frameList.Count; i++)
            {
                GameObject obj = GetGoByPool();
                // Items are laid out 120 units apart downward: item 0 at y 0, item 2 at y -240.
                obj.transform.localPosition = new Vector3(0, -120 * i, 0);
                UIFrameTeamItem noteS = obj.GetComponent<UIFrameTeamItem>();

                // Pooled or new items may lack the component, so it is added on first use.
                if (noteS == null)
                {
                    noteS = obj.AddComponent<UIFrameTeamItem>();
                }

                noteS.ShowView(m_frameList[i]);
                m_items.Add(obj);
                // Only the last item's SetString is used: by then every earlier ShowView has added
                // its bonuses to the shared totals, and SetString clears the collected property
                // codes after reading them.
                if (i == m_frameList.Count - 1)
                {
                    desLable.text = noteS.SetString();
                }

            }

            // Runs when the player has gained frames beyond the recorded count: the totals are
            // zeroed, the count is updated so this branch is skipped until more are gained, and
            // each item is shown again so the totals are summed afresh.
            if (Singleton<UserData>.me.player.Achievements.Frames.Count > DataMgr.DataManager.getFrameData().frameLengh)
            {
                desLable.text = string.Empty;
                DataMgr.DataManager.getFrameData().addHp = 0;
                DataMgr.DataManager.getFrameData().addCrit = 0;
                DataMgr.DataManager.getFrameData().addAttack = 0;
                DataMgr.DataManager.getFrameData().addPhyDefence = 0;
                DataMgr.DataManager.getFrameData().addMagicDefece = 0;

                DataMgr.DataManager.getFrameData().frameLengh = Singleton<UserData>.me.player.Achievements.Frames.Count;
                for (int i = 0; i < m_frameList.Count; i++)
                {
                  
                    // m_items and m_frameList were filled together above, so index i refers to the
                    // same frame in both.
                    m_items[i].GetComponent<UIFrameTeamItem>().ShowView(m_frameList[i]);
                    if (i == m_frameList.Count - 1)
                    {
                        desLable.text = m_items[i].GetComponent<UIFrameTeamItem>().SetString();
                    }
                }
            }
        }

        protected override void onHide()
        {
            base.onHide();
            DataMgr.DataManager.getFrameData().RestValue();
        }

        private void OnBackHandle(GameObject go)
        {
            this.SetVisible(false);
        }

        /// <summary>
        /// Takes the first pooled item and reactivates it; with an empty pool a new item is cloned
        /// from m_item under the grid.
        /// </summary>
        private GameObject GetGoByPool()
        {
            if (m_itemPools.Count > 0)
            {
                GameObject poolGo = m_itemPools[0];
                poolGo.SetActive(true);
                m_itemPools.RemoveAt(0);
                return poolGo;
            }
            return PanelTools.AddChild(m_gGrid, m_item);
        }

        private void ClearList()
        {
            // Deactivates each shown item and moves it to the pool, leaving m_items empty.
            for (int i = 0; i < m_items.Count; i++)
            {
                m_items[i].SetActive(false);
                m_itemPools.Add(m_items[i]);
            }
            m_items.Clear();
        }
    }
}
