/*
 * Shows the local player's own ranking entry, with head, name, team level, HistoryFp, frame and
 * rank text, all read from UserData and the new-activity data on every update.
 */
using Client.Data;
using DataMgr;
using UI;
using UnityEngine;

public class UiZhanLiMyPaiMing : UiCommon
{
    public UISprite Icon;
    public UILabel Name;
    public UILabel level;
    public UILabel fp;
    public UILabel mPaiMingLab;
    public UISprite kuang;

    public UiZhanLiMyPaiMing()
        : base()
    {

    }

    public override void UpdateUi()
    {
        UpdateShow();
    }

    public void UpdateShow()
    {
        Icon.spriteName = Utils.GetHeadName(UserData.me.player.User.HeadPort);
        Name.text = UserData.me.player.User.Nick;
        level.text = UserData.me.player.TeamLevel.ToString();
        fp.text = UserData.me.player.HistoryFp.ToString();
        kuang.spriteName = "Team/" + Table<FrameTeamData>.me.GetById(UserData.me.player.User.Frame).FrameFigure;

        // An mPos of -1 means the player has no rank and shows the Name877 text. Any other value
        // is formatted with Name875, the same format PMRewardItem uses for single positions.
        if (DataManager.getNewActivityData().mPos == -1)
        {
            mPaiMingLab.text = StringManager.me.GetById(StringIndex.Name877);
        }
        else
        {
            mPaiMingLab.text = string.Format(StringManager.me.GetById(StringIndex.Name875), DataManager.getNewActivityData().mPos);
        }
    }
}
