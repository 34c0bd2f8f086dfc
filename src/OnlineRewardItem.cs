/*
 * Shows one online-time reward row in one of three states (claimable, claimed, not yet reached)
 * and lays out its gift icons in a line. reciveReward sends the claim by the stored task id and
 * switches the row to the claimed look. setClaimable lets the owner unlock a row later without
 * rebuilding it.
 */
using UnityEngine;
using UI;
using DataMgr;
using Client.Data;
using Net.Data;
using System.Collections.Generic;
using Item = Client.Data.Item;

public class OnlineRewardItem : MonoBehaviour
{

    public GameObject recieve;


    public GameObject recieved;

    public UILabel timeLabel;

    public GameObject itemList;

    public GameObject labelObject;
    
    
    private List<GameObject> itemArr;

	private string id;//唯一标示

	
	public void init(ActivityRewardData task, ActivityData _activityData)
	{
		id = task.Id;
        timeLabel.text = _activityData.Describe;
        if (itemArr == null) itemArr = new List<GameObject>();
		// Cleared first so the += below adds exactly one handler even when init runs again on the
		// same row.
		UIEventListener.Get (recieve).onClick = null;
		if (task.Claimable) {
			labelObject.SetActive(false);
			recieved.SetActive(false);
			recieve.SetActive(true);
			UIEventListener.Get (recieve).onClick += this.reciveReward;//领取奖励
		} else if (task.Claimed) {
			labelObject.SetActive(true);
			recieved.SetActive(true);
			recieve.SetActive(false);
		} else {
			labelObject.SetActive(true);
			recieved.SetActive(false);
			recieve.SetActive(false);
		}
	
		List<Gift> itemDatas =DataManager.getAllActivityData().GetGifts(_activityData);
        createItemList(itemDatas);

        

    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="go"></param>
	public void reciveReward(GameObject go)
	{ 	
		DataManager.getAllActivityData().GetRewardByTaskId (id);
		recieved.SetActive (true);
		recieve.SetActive (false);
		labelObject.SetActive (true);
		// Removing the handler stops a second click from sending the claim again.
		UIEventListener.Get (recieve).onClick = null;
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

	public  void setClaimable(){
		// A row already showing the claimed mark is not turned back into a claimable one.
		if (recieved.activeSelf) {
			return;
		}
		labelObject.SetActive (false);
		recieved.SetActive (false);
		recieve.SetActive (true);
		UIEventListener.Get (recieve).onClick = this.reciveReward;//领取奖励
	}



    void createItemList(List<Gift> _gifts)
    {
        ClearItems();
        for (int i = 0; i < _gifts.Count; i++)
        {
            GameObject item=null;
            Item cItem = DataManager.getAllActivityData().CreateItemByGift(_gifts[i]);
            if (cItem != null)
            {
                 item = PanelTools.AddChild(itemList, Game.Ins.mBagItemPrefab);

                UIEventListener.Get(item).onPress = DataManager.getAllActivityData().onPressTips;
                item.GetComponent<BagItem>().InitShow(cItem, true, BagItem.BagItemPanelType.Default);
                // Icons are spaced 75 units apart by gift index, so a gift that yields no item
                // leaves a gap at its slot; e.g. items from gifts 0 and 2 sit at x 0 and 150.
                item.transform.localScale = Vector3.one * 1.22f;
                item.transform.localPosition = new Vector3(75 * i, -10, 0);

                itemArr.Add(item);
            }

        }

    }

}
