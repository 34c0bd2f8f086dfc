/*
 * Shows the time left in the ForcsRewards activity, updated on the game's shared CD tick. UpdateUi
 * subscribes UpdateTime after removing any earlier subscription. UpdateTime writes the remaining
 * seconds and unsubscribes once the end time has passed, and Hide also unsubscribes.
 */
using Client.Data;
using DataMgr;
using UI;
using UnityEngine;

public class UiZhanLiDaoJiShi : UiCommon
{
    public UILabel leftTimeLab;
    public UiZhanLiDaoJiShi()
        : base()
    {

    }

    public override void UpdateUi()
    {
        Game.Ins.UpdateCDTimeDo -= UpdateTime;
        Game.Ins.UpdateCDTimeDo += new Game.UpdateCD(UpdateTime);
        Game.Ins.InvokeRepet();
    }

    void UpdateTime()
    {
        long time = DataManager.getNewActivityData().GetActiviyEndTime(ActivityType.ForcsRewards) - ServerTime.me.serverTime;

        if (time >= 0)
        {
            leftTimeLab.text = Utils.GetTimeActivity(time);
        }
        else
        {
            leftTimeLab.text = Utils.GetTimeActivity(time);

            Game.Ins.UpdateCDTimeDo -= UpdateTime;
        }
    }

    public override void Hide()
    {
        base.Hide();

        Game.Ins.UpdateCDTimeDo -= UpdateTime;
    }
}
