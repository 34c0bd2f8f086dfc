/*
 * Shows one daily sign-in reward in one of three states, plus a line of gift icons. A claimable
 * reward shows the highlight frame and a click area that sends the claim. A claimed reward shows
 * both state sprites. Otherwise the normal sprite shows with a muted title. set7DaySize widens the
 * row for a wider layout.
 */
using UnityEngine;
using DataMgr;
using UI;
using Client.Data;
using Net.Data;
using System.Collections.Generic;
using Item = Client.Data.Item;

public class SignDayItem : UiCommon
{

    public GameObject recieve;


    public GameObject recieved;

	public GameObject normal;

	public UILabel titleLabel;

	public GameObject itemParent;

	public GameObject click;

	public GameObject kuang;

    private List<GameObject> itemArr;

    private string id;//唯一标示



    public void init(ActivityRewardData task, ActivityData _activityData)
    {
        id = task.Id;
        titleLabel.text = _activityData.Describe;
		// Title colour and outline are reset on every init because the not-yet state below changes
		// them, and a reused row would otherwise keep that look.
		titleLabel.color = new Color(1.0f,1.0f,1.0f);
		titleLabel.effectStyle=UILabel.Effect.Outline;
		titleLabel.effectColor=new Color(0.62f,0.22f,0.06f);
        if (itemArr == null) itemArr = new List<GameObject>();
        // Cleared so the += below leaves exactly one handler after repeated init calls.
        UIEventListener.Get(click).onClick = null;
		click.SetActive (false);
		if (task.Claimable) {

			
			recieved.SetActive(false);
			recieve.SetActive(true);
			normal.SetActive(false);
			kuang.SetActive(true);
			click.SetActive(true);
			UIEventListener.Get (click).onClick += this.reciveReward;//领取奖励
		} else if (task.Claimed) {
			
			recieved.SetActive(true);//亮的
			recieve.SetActive(true);//暗的
			normal.SetActive(false);
			click.SetActive(false);
			kuang.SetActive(false);
		} else {

			recieved.SetActive(false);
			recieve.SetActive(false);
			click.SetActive(false);
			normal.SetActive(true);
			kuang.SetActive(false);
			titleLabel.color=new Color(0.8156863f,0.69411767f ,0.5647059f);
			titleLabel.effectStyle = UILabel.Effect.None;
		}

        List<Gift> itemDatas = DataManager.getAllActivityData().GetGifts(_activityData);
        createItemList(itemDatas);

    }

	public void set7DaySize(){
		recieve.GetComponent<UISprite> ().width = 336;
		recieved.GetComponent<UISprite> ().width = 336;
		normal.GetComponent<UISprite> ().width = 336;
		// The collider is set to the same width so the whole widened row accepts clicks.
		click.GetComponent<BoxCollider> ().size = new Vector3 (336f,170f,0f);
	}


    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="go"></param>
	public void reciveReward(GameObject go)//领取奖励
	{ 	

		DataManager.getAllActivityData ().GetRewardByTaskId (id);
		// Matches the claimed look from init; removing the handler keeps a second click from
		// sending the claim again.
		recieved.SetActive(true);
		recieve.SetActive(true);
		normal.SetActive(false);
		kuang.SetActive(false);
		click.SetActive(false);
		UIEventListener.Get (click).onClick = null;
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
            GameObject item =null;
            Item cItem = DataManager.getAllActivityData().CreateItemByGift(_gifts[i]);
            if (cItem != null)
            {
                item = PanelTools.AddChild(itemParent, Game.Ins.mBagItemPrefab);

                UIEventListener.Get(item).onPress = DataManager.getAllActivityData().onPressTips;
                item.GetComponent<BagItem>().InitShow(cItem, true, BagItem.BagItemPanelType.Default);
                // Icons are placed 75 units apart by gift index; a gift with no item leaves its
                // slot empty.
                item.transform.localPosition = new Vector3(75 * i, -5, 0);

                itemArr.Add(item);
            }

	
		}
	}

}
