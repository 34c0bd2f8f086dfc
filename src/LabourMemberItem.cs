/*
 * Defines a UI row component that holds a member's display widgets and identifying values as
 * public fields.
 */
using UnityEngine;
using DataMgr;
using Common;
using Client;
using Client.Data;
public class LabourMemberItem : UiCommon
{
    public UISprite IconSp;
    public UILabel Lv;
    public UILabel ItemName;
    public UILabel Zhiwu;
    public UILabel TimeLabel;
    public int id;
    public long Pid;
    public long time;
    public byte isOnline;
}
