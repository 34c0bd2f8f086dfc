/*
 * Activity list entry that copies its widget references from another ActivityItem and then fills
 * them from the new-activity data keyed by its id: icon sprite, name, selected or unselected
 * state, hot label and red point. The ShowActivityItem and UpdateRedPoint overrides drive that
 * refresh.
 */
using UnityEngine;
public class   SingleActivityData : ActivityItem
{
    public int id;



    /// <summary>
    /// Must run before ShowState, because ShowState uses the copied references; a null source
    /// leaves every reference unset.
    /// </summary>
    public void OnInit(ActivityItem item)
    {
        if (item == null)
            return;
        
        redPoint = item.redPoint;
        huoBao = item.huoBao;
       
        _huiActivity = item._huiActivity;
       
        _selectState = item._selectState;
       
        _NoSelct = item._NoSelct;
        activity = item.activity;

        _huiActivity.MakePixelPerfect();
    }

    public void ShowState()
    {
        EventData tempdata = DataMgr.DataManager.getNewActivityData().activityIds[id].mData;
        _huiActivity.spriteName = "Activity/" + tempdata.ImageId;
        _huiActivity.MakePixelPerfect();
        activity.text = tempdata.Name;
        // Exactly one of the selected and unselected objects is active, chosen by whether this id
        // is the one currently shown.
        if(DataMgr.DataManager.getNewActivityData().IsNowShow(id))
        {
            _selectState.SetActive(true);
            _NoSelct.SetActive(false);
        }else{
            _selectState.SetActive(false);
            _NoSelct.SetActive(true);
        }
       
        // The hot label is visible only when the event's Label equals 1.
        huoBao.SetActive(tempdata.Label == 1);
        UpdateRedPoint();
    }

    public override void ShowActivityItem()
    {
        ShowState();
    }

    public override void UpdateRedPoint()
    {
        redPoint.SetActive((DataMgr.DataManager.getNewActivityData().CheckRedPoint((Client.Data.ActivityType)id)));
    }
    public override string GetId()
    {
        return id.ToString();
    }
}
