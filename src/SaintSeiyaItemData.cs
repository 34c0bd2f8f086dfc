/*
 * Shows one card reward: the card portrait and talent grade, a description, and a claim button,
 * recharge-jump button or progress display depending on task state. init builds the row from an
 * activity task and takes the card from its first gift. initStable builds a fixed entry from a
 * card id and a claimed flag, with its jump target picked by isShun or isXingShi. Pressing the
 * portrait shows card tips for itemId, which both init paths set.
 */
using UnityEngine;
using DataMgr;
using Client.Data;
using Net.Data;
using UI;
using System.Collections.Generic;

public class SaintSeiyaItemData : UiCommon
{

    public UILabel descriptLabel;
	
	public UILabel valueLabel;
	
	public GameObject clickBtn;

	public GameObject goClickBtn;

	public GameObject recivedBg;

    public UISlider slider;

	public UISprite head;

	public UISprite grade;

    public GameObject progressLabel;

	private string Id;

	private int itemId;


	public void init(ActivityRewardData task, ActivityData _activityData) {
        descriptLabel.text = _activityData.Describe;
        Id = task.Id;
		List<Gift> itemDatas = DataManager.getAllActivityData().GetGifts(_activityData);
		// Only the first gift is used, so the activity needs at least one gift, and its ItemId
		// must be a card id in the card table.
		itemId=itemDatas[0].ItemId;
		grade.spriteName = Utils.GetTalentIconByCardId (itemDatas [0].ItemId);
		head.spriteName = Singleton<Table<CardTableData>>.me.GetById(itemDatas[0].ItemId).Card2DFigure;

		clickBtn.SetActive (false);
		goClickBtn.SetActive (false);
		recivedBg.SetActive (false);
        progressLabel.SetActive(false);
        UIEventListener.Get (clickBtn).onClick =this.onClickReward;
        UIEventListener.Get(goClickBtn).onClick = this.onJumptoCharge;
        UIEventListener.Get(head.gameObject).onPress = this.onPressTips;

		if (task.Claimable) {
			clickBtn.SetActive (true);
		} else if (task.Claimed) {
			recivedBg.SetActive (true);
		} else if(Id!="HD06"){
            goClickBtn.SetActive(true);
		}else{
            progressLabel.SetActive(true);
        }
        string[] progress = task.Progress.Split('|');
        // Same "done|target|fraction" format: "3|10|0.3" shows "3/10" and a slider at 0.3; shorter
        // strings clear both.
        if (progress.Length >= 3)
        {
            slider.value = float.Parse(progress[2], System.Globalization.CultureInfo.InvariantCulture);
            valueLabel.text = progress[0] + '/' + progress[1];
        }
        else
        {
            slider.value = 0;
            valueLabel.text = string.Empty;
        }
    }

	public void initStable(int _id,bool _claimed,bool isShun=true,bool isXingShi=false){
		itemId = _id;
		UIEventListener.Get(head.gameObject).onPress = this.onPressTips;
		head.spriteName = Singleton<Table<CardTableData>>.me.GetById(_id).Card2DFigure;
		grade.spriteName = Utils.GetTalentIconByCardId (_id);
		clickBtn.SetActive (false);
		goClickBtn.SetActive (false);
		recivedBg.SetActive (false);
		progressLabel.SetActive (false);
        descriptLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
		// isShun is checked first, so it wins when both flags are true; with both false the
		// description text is left as it was.
		if (isShun) {
			descriptLabel.text="Continuous login the second day";
		}else if (isXingShi)
        {
			descriptLabel.text="Legend Summon";
        }


		if (_claimed) {
			recivedBg.SetActive (true);
		} else {
			goClickBtn.SetActive (true);
			// With both flags false the jump button is shown but keeps whatever click handler it
			// had before.
			if(isShun){
				UIEventListener.Get (goClickBtn).onClick = this.onJumptoLogin;
			}else if(isXingShi){
                UIEventListener.Get(goClickBtn).onClick = this.onJumptoLegendSummon;
			}
        }

		valueLabel.text = string.Empty;

	}

	public void onPressTips(GameObject go,bool b)
	{
		UiHeadTips tipsPanel = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
		if (b) {
            CardTableData itemDetail = Singleton<Table<CardTableData>>.me.GetById(itemId);
            // Tips are anchored to the pressed object and use the card's own level; releasing the
            // press hides them.
            tipsPanel.Display(itemDetail, itemDetail.Level, go, 120);
		} else {
			tipsPanel.Hide();
		}
	}

    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="go"></param>
	public void onClickReward(GameObject go)
	{
		DataManager.getAllActivityData ().GetRewardByTaskId (Id);
		clickBtn.SetActive (false);
		goClickBtn.SetActive (false);
		recivedBg.SetActive (true);

	}
	public void onJumptoCharge(GameObject go)
	{    
		PanelManage.me.GetPanel<UiVip> (PanelID.VipPanel).SetisInDetails (true);
		// The Saint Seiya activity panel is hidden before switching to the VIP panel in detail
		// mode.
		PanelManage.me.getPanelById (PanelID.ActivitySaintSeiya).SetVisible (false);
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel);
    }
	public void onJumptoLogin(GameObject go)
	{
		DataManager.getAllActivityData().OpenActivityPanel(UiAllActivity.SevenDayLoginID);
        
    }
    public void onJumptoLegendSummon(GameObject go)
    {
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LegendSummon);
        PanelManage.me.getPanelById(PanelID.ActivitySaintSeiya).SetVisible(false);
    }
}
