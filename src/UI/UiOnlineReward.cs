/*
 * Shows the online-time reward panel. On show, it asks the activity data manager for the selected
 * activity and passes UpdateUI as the callback. UpdateUI sets the title and background, destroys
 * the old reward items, then builds one item per task of the matching activity, recording each
 * task's target seconds in timeList at the same index as itemArr. Each frame, update advances curT
 * by Time.deltaTime, shows it as hh:mm:ss and, on checked frames, marks items claimable once their
 * target has passed. Initimp must run before UpdateUI or update, since it creates itemArr and
 * finds the widgets.
 */
using System;
using Client.Data;
using Common;
using DataMgr;
using Net.Data;
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    public class UiOnlineReward : PanelBase
    {
        public UISprite bg;
        public UILabel titleText;
        public UILabel timeLabel;
        public GameObject gridParent;

        private List<GameObject> itemArr;
        private GameObject onlineRewardItem;

        private PanelID id = PanelID.OnlineReward;

        /// <summary>
        /// Target times in seconds, indexed in step with itemArr; cleared and refilled on each
        /// UpdateUI.
        /// </summary>
        List<float> timeList = new List<float>();

        /// <summary>
        /// Elapsed seconds shown by the timer; reset from task data in UpdateUI and increased each
        /// frame in update.
        /// </summary>
        private float curT;

        /// <summary>
        /// Frames counted since the last UpdateUI; resetting it to zero there makes the unlock
        /// check run again on the next frame.
        /// </summary>
        int timeCount;

        public UiOnlineReward()
        {

        }

        public override PanelID GetPanelID()
        {
            return this.id;
        }

        public override string GetResPath()
        {
            return "UiOnlineReward.prefab";
        }

        /// <summary>
        /// prefabs[1] is kept as the template cloned for each reward item; the widgets are looked
        /// up by path under Root.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            this.onlineRewardItem = prefabs[1];
            this.itemArr = new List<GameObject>();
			bg = PanelTools.Find<UISprite> (Root, "Bg/tu");
			titleText = PanelTools.Find<UILabel> (Root, "Bg/WenZi");
			timeLabel = PanelTools.Find<UILabel> (Root, "Bg/timeLabel/tipLabel");
			gridParent = PanelTools.Find (Root, "Grid");
        }

		protected override void onShow()
		{
			base.onShow ();
			Action act = UpdateUI;
			// Items are built only when this request calls back into UpdateUI.
			DataManager.getAllActivityData().GetSingleActivityById(DataManager.getAllActivityData().GetSelectID(), act);
		}

		public void UpdateUI()
        {
			string id = DataManager.getAllActivityData ().GetSelectID ();
			AllActivityType allType=DataManager.getAllActivityData ().GetAllActivityTypeById (id);
			List<ActivitySingleData> list=DataManager.getAllActivityData().GetDataByAllActvityType(allType);
			titleText.text=DataManager.getAllActivityData().GetActivityTableData(id,string.Empty).TitleName;
			bg.spriteName = DataManager.getAllActivityData().GetActivityTableData(id,string.Empty).TitleBgName;
            ClearItems();
            for(int i=0;i<list.Count;i++)
            {
                // Only the entry whose Id equals the selected id builds items; with no match the
                // grid stays empty after ClearItems.
                if(id==list[i].Id)
                {
					ActivityRewardData[] rewardData=list [i].Tasks;
                    int copyCount = 0;
                    int row=3;
                    float height=170;
                    float width=224;
					// Progress holds "elapsed|target" in minutes; the first task's elapsed value,
					// times 60, starts the timer in seconds.
					curT = float.Parse(rewardData[0].Progress.Split('|')[0])*60;
                    timeCount = 0;
                    timeList.Clear();
					for (int j=0;j<rewardData.Length;j++)
                    {
						// Each task's target minutes become seconds, at the same index as its item
						// in itemArr.
						timeList.Add(float.Parse(rewardData[j].Progress.Split('|')[1])*60);
                        GameObject root=PanelTools.AddChild(gridParent,onlineRewardItem);
                        root.SetActive(true);

                        // Items are laid out three per row, 224 wide and 170 tall; item 4 sits at
                        // column 1 of row 1, at (224, -170).
                        root.transform.localPosition=new Vector3(copyCount%row*width,-(copyCount/row)*height,0);

                        OnlineRewardItem item=root.GetComponent<OnlineRewardItem>();
						ActivityData data=DataManager.getAllActivityData().GetActivityTableData(id,rewardData[j].Id);
                        item.init(rewardData[j],data);
                        itemArr.Add(root);
                        copyCount++;

                    }
                }
            }
        }

        public override void update()
        {
            base.update();
            // The timer runs once a start time or reward items are set, since it only advances
            // inside this check.
            if (curT != 0 || (itemArr != null && itemArr.Count > 0))
            {
                if(timeLabel)
                {
                    // For curT = 3725 this shows 01:02:05: 3725/3600 gives 1 hour, 125/60 gives 2
                    // minutes and 3725%60 gives 5 seconds.
                    timeLabel.text = String.Format("{0,2:D2}:{1,2:D2}:{2,2:D2}", (int)(curT / 3600), (int)(curT %3600) / 60, (int)(curT % 60));
                }
                curT += Time.deltaTime;
                // Unlock checks run on the first frame and then every 15000 frames, not on a fixed
                // time.
                if(timeCount%15000==0)
                {
                    for(int i=0;i<itemArr.Count;i++)
                    {
                        // The comparison is strict, so an item with a target of 600 unlocks only
                        // once curT goes above 600.
                        if(curT>timeList[i])
                        {
                            GameObject go = itemArr[i];
                            OnlineRewardItem item = go.GetComponent<OnlineRewardItem>();
                            item.setClaimable();
                        }
                    }
                }
                timeCount++;
            }
        }

        /// <summary>
        /// Destroys every built item and empties itemArr so UpdateUI starts from an empty grid;
        /// timeList is cleared separately in UpdateUI.
        /// </summary>
        void ClearItems()
        {
            for(int i=0;i<itemArr.Count;i++)
            {
                GameObject go=itemArr[i];
                GameObject.Destroy(go);
            }
            itemArr.Clear();
        }
    }
}
