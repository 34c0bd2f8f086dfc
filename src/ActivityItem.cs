/*
 * Fills one entry of an activity list. It marks the entry as selected or not by comparing its id
 * with the activity data's selected id, then sets the icon and title from a table row.
 * ShowActivityItem reads the activity table and shows a red point, while ShowRebateActivityItem
 * reads the cash product table and keeps the red point hidden.
 */
using UnityEngine;
using UI;

public class ActivityItem : MonoBehaviour
{
	public string id;
	public GameObject redPoint;
	public GameObject huoBao;
	public UISprite _huiActivity;
	public GameObject _selectState;
	public GameObject _NoSelct;
	public UILabel activity;

	public virtual void ShowActivityItem()
	{
		huoBao.SetActive(false);
		// Exactly one of the two state objects is active, so the entry shows either the selected
		// or the unselected look.
		if (id == DataMgr.DataManager.getAllActivityData().GetSelectID())
		{
			_selectState.SetActive(true);
			_NoSelct.SetActive(false);
		}
		else{
			_selectState.SetActive(false);
			_NoSelct.SetActive(true);
		}
		redPoint.SetActive(DataMgr.DataManager.getAllActivityData().ShowRedPoint(id));
		var activityData = DataMgr.DataManager.getAllActivityData().GetActivityTableData(id,string.Empty);
		// The table's icon name gets the Activity/ folder prefix, and MakePixelPerfect then
		// resizes the sprite to its native size.
		_huiActivity.spriteName = "Activity/" + activityData.IconName;
        _huiActivity.MakePixelPerfect();
		activity.text = activityData.TitleName;
	}

	public void ShowRebateActivityItem()
	{
		redPoint.SetActive(false);
		huoBao.SetActive(false);
		if (id == DataMgr.DataManager.getAllActivityData().GetSelectID())
		{
			_selectState.SetActive(true);
			_NoSelct.SetActive(false);
		}
		else{
			_selectState.SetActive(false);
			_NoSelct.SetActive(true);
		}
		// Rebate entries read the cash product table and use its ButtonText as the title.
		var activityData = DataMgr.DataManager.getAllActivityData().GetCashProductTableData(id);
		_huiActivity.spriteName = "Activity/" + activityData.IconName;
        _huiActivity.MakePixelPerfect();
		activity.text = activityData.ButtonText;
	}

	public virtual void UpdateRedPoint()
	{
	}

	public virtual string GetId()
	{
		return id;
	}
}
