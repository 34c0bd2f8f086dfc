/*
 * Panel with two scroll lists, "Scroll ViewZhu" and "Scroll ViewFu", each holding its own grid,
 * plus two row templates taken from prefabs 1 and 2. Initimp caches these and hides the root.
 * Showing adds nothing beyond the base class, and closing only hides the panel.
 */
using UnityEngine;
using Client.Data;
using System.Collections.Generic;
using DataMgr;

namespace UI
{
    public class UiGuildMineHostileForces : PanelBase
    {
        private const PanelID id = PanelID.GuildMineHostileForces;
        GameObject mprefab1;
        GameObject mprefab2;

        UIScrollView hostileForceView;
        UIScrollView gloryVime;
        UIGrid hostileForceGrid;
        UIGrid gloryGrid;

        public UiGuildMineHostileForces() { }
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
            // prefabs[0] is not read here.
            this.mprefab1 = prefabs[1];
            this.mprefab2 = prefabs[2];
            this.m_clostBtn = PanelTools.FindChild(Root, "CloseButton");
            this.hostileForceView = PanelTools.FindChild<UIScrollView>(Root,"Scroll ViewZhu");
            // Both grids share the name "Grid", so each is looked up under its own scroll view.
            this.hostileForceGrid = PanelTools.FindChild<UIGrid>(this.hostileForceView.gameObject, "Grid");
            this.gloryVime = PanelTools.FindChild<UIScrollView>(this.Root, "Scroll ViewFu");
            this.gloryGrid = PanelTools.FindChild<UIGrid>(this.gloryVime.gameObject, "Grid");
            Root.SetActive(false);
        }
        /// <summary>
        /// Closing only hides the panel, so the cached widgets are still in place for the next
        /// show.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
        }
    }
}
