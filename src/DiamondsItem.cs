/*
 * Shows one level-gated diamond reward and lets the player claim it. init picks one of three looks
 * from the task: claimable, with the claim marker shown and the click bound to reciveReward;
 * already claimed; or not yet reached. reciveReward sends the claim and switches to the claimed
 * look at once.
 */
using UnityEngine;
using Net.Data;
using System.Collections.Generic;
using Client.Data;

public class DiamondsItem : UiCommon
{
	public GameObject recieve;
	public GameObject recieved;
	public UISprite diamondsSp;
	public UILabel titleLabel;
	public UILabel decriLable;
	public UILabel numLabel;
	public GameObject particle;
	List<GameObject> itemArr;
	string id;
	public void init(ActivityRewardData  task, ActivityData _activityData, string spName)
	{
		id = task.Id;
		titleLabel.text = "LV"+_activityData.CondValue1;
		itemArr = new List<GameObject>();
		// The click handler is cleared first, so a reused item stays clickable only when the task
		// is claimable.
		UIEventListener.Get(gameObject).onClick = null;
		particle.SetActive(true);
		diamondsSp.spriteName = spName;
		if (task.Claimable)
		{
			titleLabel.gameObject.SetActive(false);
			recieved.SetActive(false);
			recieve.SetActive(true);
			UIEventListener.Get(gameObject).onClick = new UIEventListener.VoidDelegate(reciveReward);
		}
		else if (task.Claimed)
		{
			titleLabel.gameObject.SetActive(true);
			recieved.SetActive(true);
			recieve.SetActive(false);
			particle.SetActive(false);
		}
		else
		{
			titleLabel.gameObject.SetActive(true);
			recieved.SetActive(false);
			recieve.SetActive(false);
		}
		numLabel.text = "*"+_activityData.GiftNum1;
	}
    
	public void reciveReward(GameObject go)
	{
        // The claim is sent with a null callback, and the view changes without waiting for a
        // reply. Clearing onClick afterwards allows one claim per init.
        DataMgr.DataManager.getAllActivityData().GetRewardByTaskId(id,null);
		recieved.SetActive(true);
		recieve.SetActive(false);
		particle.SetActive(false);
		titleLabel.gameObject.SetActive(false);
		UIEventListener.Get(gameObject).onClick = null;
	}
}
