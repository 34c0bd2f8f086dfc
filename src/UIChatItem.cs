/*
 * Label and sprite slots UIChat fills in for each chat row.
 */
using UnityEngine;

public class UIChatItem : UiCommon
{
    public UILabel lvLabel;
    public UILabel nameLabel;
    public UISprite iconSp;
    public UILabel neiRongLabel;
    public UILabel timeLabel;
    public UISprite m_sFrameHead;
}
