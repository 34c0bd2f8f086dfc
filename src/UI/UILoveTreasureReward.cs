/*
 * Shows the reward items queued in GameData.Ins.RewardItemId as a grid of cells. Each show
 * destroys the previous cells, adds one cell per entry, asks the grid to reposition and then
 * empties the list, so each queued reward is shown once.
 */
using DataMgr;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace UI
{
    public class UILoveTreasureReward : PanelBase
    {
        private const PanelID id = PanelID.LoveRewardTreasurePanel;

        public GameObject ItemPrefab;
        public UIGrid grid;
        /// <summary>
        /// Cells created by the last show, kept so the next show can destroy them.
        /// </summary>
        private List<GameObject> GoArr;

        public UILoveTreasureReward()
        {

        }
        public override string GetResPath()
        { 
            return "UILoveTreasureReward.prefab";
        }
        public override PanelID GetPanelID()
        {
            return id;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            ItemPrefab = prefabs[1];
            GoArr = new List<GameObject>();
            grid = PanelTools.FindChild(Root, "Grid").GetComponent<UIGrid>();
            UIEventListener.Get(PanelTools.FindChild(Root, "ConfirmBtn")).onClick = OnClose;
            this.SetVisible(false);
        }
        private void OnClose(GameObject go)
        {
            this.SetVisible(false);
        }
        protected override void onShow()
        {
            base.onShow();
            for (int i = 0; i < GoArr.Count; i++)
            {
                UnityEngine.Object.Destroy(GoArr[i]);
            }
            GoArr.Clear();
            for (int i = 0; i < GameData.Ins.RewardItemId.Count; i++)
            {
                GameObject itemObject = NGUITools.AddChild(grid.gameObject, ItemPrefab);
                GoArr.Add(itemObject);
                itemObject.name = "reward"+i;
                itemObject.GetComponent<BagItem>().InitShow(GameData.Ins.RewardItemId[i], true);
            }
            // Repositions the cells in the grid on its next update.
            grid.repositionNow = true;
            // Clearing the queue here means a later show without new rewards shows an empty grid.
            GameData.Ins.RewardItemId.Clear();
        }
    }
}
