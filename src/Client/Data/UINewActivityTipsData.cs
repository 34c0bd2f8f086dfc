using System.Collections.Generic;

namespace Client.Data
{
    /// <summary>
    /// The queue of "new activity" tips: the hint entries the activity data found open, shown one
    /// after the other and dropped as the player goes on.
    /// </summary>
    public class UINewActivityTipsData
    {
        public List<MEventData> activityList
        {
            get { return DataMgr.DataManager.getNewActivityData()._activityOpenList; }
        }
    }
}
