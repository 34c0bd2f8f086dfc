/*
 * Shows one timed-login reward with a title sprite, a time text taken from the activity's
 * CondValue1, and a line of gift icons. The click button gets a handler only in the claimable
 * state. reciveReward sends the claim by task id and shows the check mark, and setClaimable lets
 * the owner unlock the row later.
 */
using UnityEngine;
using UI;
using DataMgr;
using Client.Data;
using Net.Data;
using System.Collections.Generic;
using Item = Client.Data.Item;

public class TimedLoginItem : MonoBehaviour
{
    public GameObject clickBtn;


	public UISprite title;

    public GameObject mask;

    public UILabel timeLabel;

    public GameObject notReciveLable;

    public GameObject correct;



    public GameObject scroll;
    
    private List<GameObject> itemArr;

	public string id;

    public void init(ActivityRewardData task, ActivityData _activityData,string titleTxt)
    {
        id = task.Id;
        // Reset so only a claimable row reacts to clicks; claimed and locked rows keep no handler.
        UIEventListener.Get(clickBtn).onClick = null;
		title.spriteName = titleTxt;
        timeLabel.text = _activityData.CondValue1;

        if (itemArr == null) itemArr = new List<GameObject>();


        if (task.Claimable)
        {
            mask.SetActive(false);
            UIEventListener.Get(clickBtn).onClick = this.reciveReward;
            correct.SetActive(false);
            notReciveLable.SetActive(false);
        }
        else if (task.Claimed)
        {
            mask.SetActive(false);
            correct.SetActive(true);
            notReciveLable.SetActive(false);
        }
        else
        {
            mask.SetActive(true);
            correct.SetActive(false);
            notReciveLable.SetActive(true);
        }
        List<Gift> itemDatas = DataManager.getAllActivityData().GetGifts(_activityData);
        createItemList(itemDatas);

    }
	/// <summary>
	/// 将控件变为可领取
	/// </summary>
	public void setClaimable(){
		// A row already showing the check mark is never made claimable again.
		if (correct.activeSelf) {
			return;
		}
		mask.SetActive(false);
		UIEventListener.Get(clickBtn).onClick = this.reciveReward;
		correct.SetActive(false);
		notReciveLable.SetActive(false);
	}

    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="go"></param>
    private void reciveReward(GameObject go)//领取奖励
    {
        DataManager.getAllActivityData().GetRewardByTaskId(id);
        mask.SetActive(false);
        correct.SetActive(true);
        notReciveLable.SetActive(false);
        // Dropping the handler stops repeat clicks from sending the claim twice.
        UIEventListener.Get(clickBtn).onClick = null;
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


    /// <summary>
    /// 创建item列表
    /// </summary>
    /// <param name="_gifts"></param>
    void createItemList(List<Gift> _gifts)
    {
        ClearItems();
        for (int i = 0; i < _gifts.Count; i++)
        {
            GameObject item = null;
            // A gift for which CreateItemByGift returns null is skipped, but its index still
            // advances and leaves a gap.
            Item cItem = DataManager.getAllActivityData().CreateItemByGift(_gifts[i]);
            if (cItem != null)
            {
                item = PanelTools.AddChild(scroll, Game.Ins.mBagItemPrefab);

                UIEventListener.Get(item).onPress = DataManager.getAllActivityData().onPressTips;
                item.GetComponent<BagItem>().InitShow(cItem, true, BagItem.BagItemPanelType.Default);
                // Icons go 75 units apart by gift index at y 2; e.g. three gifts sit at x 0, 75,
                // 150.
                item.transform.localPosition = new Vector3(75 * i, 2, 0);

                itemArr.Add(item);
            }

        }
    }
}
