/*
 * Shows one chest reward. It picks the chest sprite, the animation and the received mark from the
 * task's Claimable and Claimed flags, and claims the reward on click.
 */
using UnityEngine;
using UI;
using Net.Data;


public class LegendBoxItem : UiCommon
{
	public UISprite clickBg;
	public GameObject recivedBg;
	public UILabel num;
	public GameObject ani;
	public string Id;

	string[] spNames = new string[]
	{
		"Legend-Summon_chest_1", "Legend-Summon_chest_2"
	};

	public void init(ActivityRewardData  task,ActivityData _activityData)
	{
		recivedBg.SetActive(false);
		// The item resets to the locked look first; only a claimable task binds the click and
		// plays the animation.
		UIEventListener.Get(gameObject).onClick = null;
		ani.SetActive(false);
		if (task.Claimable)
		{
			ani.SetActive(true);
			clickBg.spriteName = spNames[0];
			UIEventListener.Get(gameObject).onClick = new UIEventListener.VoidDelegate(reciveReward);
		}
		else if (task.Claimed)
		{
			clickBg.spriteName = spNames[1];
			recivedBg.SetActive(true);
		}
		else
		{
			clickBg.spriteName = spNames[1];
		}
			num.text = _activityData.Describe;
	}

	public void reciveReward(GameObject go)
	{
        // Claims the task named by the Id field, then switches to the received look at once and
        // unbinds the click.
        DataMgr.DataManager.getAllActivityData().GetRewardByTaskId(Id, null);

		clickBg.spriteName = spNames[1];
		recivedBg.SetActive(true);
		ani.SetActive(false);
		UIEventListener.Get(gameObject).onClick = null;
	}
}
