/*
 * Fills one guard row in the convoy list and sends an invite when its button is pressed. InitShow
 * writes every label and the icon from the guard data, and StateString shows the invite button
 * only for state 0. A reply through MsgBackDo closes the list panel.
 */
using Client.Data;
using Common;
using DataMgr;
using UI;
using UnityEngine;

public class UISeawayLabourConvoyItem : MonoBehaviour
{
	public long Pid;
	public UILabel nameLab;	//名称
	public UILabel todayTimes;				//今日次数
	public UILabel winTimes;		//胜利次数
	public UILabel chengonglvLab;	//胜率
	public UILabel stateLab;			//探险状态
	public UILabel levelLab;
	public UILabel fpLab;
	public UISprite icon;				//头像
	public GameObject ShenQingBtn;		//申请
	public UILabel lblBtn;

	private void Start()
	{
		UIEventListener.Get(ShenQingBtn).onClick = ShenQingClick;
	}

	public void InitShow(Net.Data.SeawayGuard newGuard)
	{
		lblBtn.text = StringManager.me.GetById(StringIndex.Name1102);
		Pid = newGuard.PID;
		nameLab.text = newGuard.Nick;
		levelLab.text = newGuard.TeamLevel.ToString();
		// Both branches build the same name from the digits after the first two. For example,
		// 1000004 gives "00004", so the sprite becomes "C0000004".
		if (newGuard.HeadPort / 10000000 > 0)
		{
			icon.spriteName = "C00" + newGuard.HeadPort.ToString().Substring(2);
		}
		else
		{
			icon.spriteName = "C00" + newGuard.HeadPort.ToString().Substring(2);	//屏蔽小于 3 个字节 与服务器对齐 1000004 变成001 1000007 变成004;
		}
		winTimes.text = StringManager.me.GetById(StringIndex.Name542) + newGuard.WinTimes.ToString();	//胜利次数;
		stateLab.text = StateString(newGuard.State, newGuard.Target);
		todayTimes.text = StringManager.me.GetById(StringIndex.Name543)+ newGuard.DailyGuard + "/5";
		// Zero wins shows 0% even when there are no losses. Wins with no losses show 100%.
		// Otherwise, for example, 3 wins and 1 loss give 3 / 4 = 0.75, shown as "75%".
		if (newGuard.WinTimes == 0)
		{
			Debuger.Log(newGuard.Nick + "----------------------------WinTimes==0---------------------------");
			chengonglvLab.text = StringManager.me.GetById(StringIndex.Name544) + "0" + "%";
		}
		else if (newGuard.LoseTimes == 0)
		{
			Debuger.Log(newGuard.Nick + "----------------------------LoseTimes==0---------------------------");
			chengonglvLab.text = StringManager.me.GetById(StringIndex.Name544) + "100" + "%";
		}
		else
		{
			Debuger.Log(newGuard.Nick + "---------------------------" + newGuard.WinTimes + "/" + newGuard.LoseTimes + "/" + (float)newGuard.WinTimes / (float)(newGuard.WinTimes + newGuard.LoseTimes));
			float winLv = ((float)newGuard.WinTimes / (float)(newGuard.WinTimes + newGuard.LoseTimes));
			chengonglvLab.text = StringManager.me.GetById(StringIndex.Name544) + (winLv * 100).ToString("0") + "%";	
		}
		fpLab.text = StringManager.me.GetById(StringIndex.Name152) + UserData.getPowerStr(newGuard.FP);		//战力 
	}
	
	/// <summary>
	/// 状态描述
	/// </summary>
	/// <param fontSize="type"></param>
	/// <param fontSize="target"></param>
	/// <returns></returns>
	private string StateString(int type, string target = null)
	{
		string stateString = string.Empty;
		// A type other than 0, 1 or 2 returns an empty string and leaves the button as it was.
		switch (type)
		{
			case 0:
				stateString = StringManager.me.GetById(StringIndex.Name545);
				ShenQingBtn.SetActive(true);
				break;
			case 1:
				stateString =StringManager.me.GetById(StringIndex.Name546) + target + StringManager.me.GetById(StringIndex.Name774);
				ShenQingBtn.SetActive(false);
				break;	
			case 2:
				stateString = StringManager.me.GetById(StringIndex.Name547);	//帮助完成;
				ShenQingBtn.SetActive(false);
				break;
		}
		return stateString;
	}
	
	/// <summary>
	/// 申请点击
	/// </summary>
	/// <param fontSize="go"></param>
	private void ShenQingClick(GameObject go)
	{
		// Removing before adding keeps a single ClosePanel subscription however many times the
		// button is pressed.
		DataMgr.DataManager.getSeawayData().MsgBackDo -= ClosePanel;
		DataMgr.DataManager.getSeawayData().MsgBackDo += ClosePanel;
		DataMgr.DataManager.getSeawayData().SendInviteGuardMsg(Pid);      //押运申请
	}

	private void  ClosePanel()
	{
		// Switches the convoy list away and then hides that panel through the panel manager.
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.GreatLabourConvoy, null, false);
		PanelManage.me.getPanelById(PanelID.GreatLabourConvoy).SetVisible(false);
    }
}
