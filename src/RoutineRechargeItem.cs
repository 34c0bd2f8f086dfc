/*
 * Shows one recharge-task row: a progress bar and "done/target" text parsed from the task's
 * Progress string, a description, a state chosen from Claimed and Claimable, and up to three
 * centred gift icons. Claiming sends the task id and switches the row to the claimed look with the
 * mask on. The jump button opens the VIP panel in its detail view.
 */
using UnityEngine;
using System.Collections.Generic;
using DataMgr;
using Client.Data;
using UI;
using Net.Data;
using Item = Client.Data.Item;

public class RoutineRechargeItem : UiCommon
{

    public UISlider slider;
	
	public UILabel describe;
	
	public GameObject reciveClickBtn;

	public GameObject normalClickBtn;

	public GameObject recivedBg;

	public GameObject itemList;

    public GameObject mask;

    public Item _item;

    public UILabel progressLabel;

	private string id;//唯一标示


    List<GameObject> itemArr;

    public void init(ActivityRewardData task, ActivityData _activityData)
    {

        if (itemArr == null) itemArr = new List<GameObject>();
        string[] progress = task.Progress.Split('|');
        // Progress is read as "done|target|fraction"; e.g. "3|10|0.3" shows "3/10" with the slider
        // at 0.3. With fewer than three fields the bar is emptied and the text cleared. The
        // fraction is parsed with the invariant culture so a '.' decimal works under any locale.
        if (progress.Length >= 3)
        {
            slider.value = float.Parse(progress[2], System.Globalization.CultureInfo.InvariantCulture);
            progressLabel.text = progress[0] + '/' + progress[1];
        }
        else
        {
            slider.value = 0;
            progressLabel.text = string.Empty;
        }
        // The one-day recharge activity shows no progress bar or progress text.
        if (_activityData.ActivityId == UiAllActivity.OneDayRechargeID)
        {
            slider.gameObject.SetActive(false);
            progressLabel.gameObject.SetActive(false);
        }

        UIEventListener.Get(reciveClickBtn).onClick = this.reciveReward;

        UIEventListener.Get(normalClickBtn).onClick = this.jumpto;
        recivedBg.SetActive(false);
        reciveClickBtn.SetActive(false);
        normalClickBtn.SetActive(false);
        describe.text = _activityData.Describe;
        if (task.Claimed)
        {
            recivedBg.SetActive(true);
            mask.SetActive(true);
        }
        else if (task.Claimable)
        {
            reciveClickBtn.SetActive(true);
            mask.SetActive(false);
        }
        else
        {
            string id=DataManager.getAllActivityData().GetSelectID();
            // While the BP package or upgrade package activity is selected, unfinished tasks get
            // no jump button.
            if(id==UiAllActivity.BpPackageID ||id==UiAllActivity.UpgradePackageID){

            }else{
                normalClickBtn.SetActive(true);
            }
            mask.SetActive(false);

        }
        // Stores the task id in the field; the local id above only lived inside the else block.
        id = task.Id;
        List<Gift> itemDatas = DataManager.getAllActivityData().GetGifts(_activityData);
        createItemList(itemDatas);
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="go"></param>
	public void reciveReward(GameObject go)
	{ 	
		DataManager.getAllActivityData ().GetRewardByTaskId (id);
		recivedBg.SetActive (true);
		reciveClickBtn.SetActive (false);
        normalClickBtn.SetActive(false);
        mask.SetActive(true);
	}
    public void jumpto(GameObject go)
    {
		// Detail mode is set on the VIP panel before switching, so it opens in that view.
		PanelManage.me.GetPanel<UiVip> (PanelID.VipPanel).SetisInDetails (true);
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel);
    }



	void ClearItems()
	{
		for (int i = 0; i < itemArr.Count; i++)
		{
			GameObject item = itemArr[i];
			Destroy(item);
		}
		
		itemArr.Clear();
	}
	
	
	
	void createItemList(List<Gift> _gifts)
	{
		ClearItems();
		for (int i = 0; i < _gifts.Count; i++)
		{
            GameObject item = null;
            Item cItem = DataManager.getAllActivityData().CreateItemByGift(_gifts[i]);
            if (cItem != null)
            {
                item = PanelTools.AddChild(itemList, Game.Ins.mBagItemPrefab);

                UIEventListener.Get(item).onPress = DataManager.getAllActivityData().onPressTips;
                item.GetComponent<BagItem>().InitShow(cItem, true, BagItem.BagItemPanelType.Default);
                item.transform.localScale = Vector3.one * 0.9f;
                // Offsets centre one to three icons on x 72: three sit at 0, 72, 144; two at 36,
                // 108; one at 72. Any other count gets no position set here.
                if (_gifts.Count == 3)
                {
                    item.transform.localPosition = new Vector3(72 * i, 2, 0);
                }
                else if (_gifts.Count == 2)
                {
                    item.transform.localPosition = new Vector3(72 * i + 36, 2, 0);
                }
                else if (_gifts.Count == 1)
                {
                    item.transform.localPosition = new Vector3(72 * i + 72, 2, 0);
                }

                itemArr.Add(item);
            }
		}

	}
}
