/*
 * Shows one recharge activity. onShow asks the activity data to load the selected activity and
 * passes UpdateUI as the callback, so the rows are built only when that load reports back.
 * UpdateUI reads the selected id again and sets the title and background from the table row whose
 * task id is empty. It then destroys the previous rows and adds one cloned row per task. itemArr
 * is the only record of those clones, which lets ClearItems remove them before each rebuild.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using Common;
using DataMgr;
using Net.Data;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Screen of a recharge activity (one-day, accumulated, multiple recharge ...): the selected
    /// activity's title and one RoutineRechargeItem row per task, each with its progress, rewards
    /// and claim or go-to-VIP button. It reloads the activity when shown.
    /// </summary>
    public class UIRoutineRechargeEvents : PanelBase
    {
        private UILabel titleText;
        private UITexture bg;
        private UIGrid grid;
        private GameObject rechargeItem;
        /// <summary>
        /// Every row cloned by UpdateUI; ClearItems destroys these and empties the list.
        /// </summary>
        private List<GameObject> itemArr = new List<GameObject>();

        public override PanelID GetPanelID()
        {
            return PanelID.RoutineRechargeEvent;
        }

        public override string GetResPath()
        {
            return "UiRoutineRechargeEvents.prefab";
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // prefabs[1] is the template that UpdateUI clones once per task.
            rechargeItem = prefabs[1];
            bg = PanelTools.Find<UITexture>(Root, "Bg/tu");
            titleText = PanelTools.Find<UILabel>(Root, "Bg/WenZi");
            grid = PanelTools.Find<UIGrid>(Root, "scrollview/Grid");
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // UpdateUI is handed over as the callback instead of being called here, so it runs
            // only when GetSingleActivityById invokes it.
            DataManager.getAllActivityData().GetSingleActivityById(DataManager.getAllActivityData().GetSelectID(), new Action(UpdateUI));
        }

        public void UpdateUI()
        {
            string id = DataManager.getAllActivityData().GetSelectID();
            ActivityData title = DataManager.getAllActivityData().GetActivityTableData(id, string.Empty);
            if (title != null)
            {
                titleText.text = title.TitleName;
                bg.mainTexture = Resources.Load<Texture>("UiTexUseCode/Activity/" + title.TitleBgName);
            }
            ClearItems();
            List<ActivitySingleData> list = DataManager.getAllActivityData().GetDataByAllActvityType(DataManager.getAllActivityData().GetAllActivityTypeById(id));
            // If no activity of that type has this id, the grid stays empty after ClearItems.
            ActivitySingleData activity = list.Find(a => a.Id == id);
            if (activity != null)
            {
                for (int i = 0; i < activity.Tasks.Length; i++)
                {
                    GameObject root = PanelTools.AddChild(grid.gameObject, rechargeItem);
                    root.SetActive(true);
                    // Each row gets its task and the table row keyed by the activity id and that
                    // task's id.
                    root.GetComponent<RoutineRechargeItem>().init(activity.Tasks[i], DataManager.getAllActivityData().GetActivityTableData(id, activity.Tasks[i].Id));
                    itemArr.Add(root);
                }
            }
            grid.Reposition();
        }

        private void ClearItems()
        {
            for (int i = 0; i < itemArr.Count; i++)
            {
                GameObject.Destroy(itemArr[i]);
            }
            itemArr.Clear();
        }
    }
}
