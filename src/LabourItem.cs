/*
 * Defines a UI row component that exposes its labels, sprites, worship button and member data as
 * public fields for other code to fill in.
 */
using UnityEngine;
using DataMgr;
using Common;
using Client;
using Client.Data;
public class LabourItem : UiCommon
{
    public int TeamLevel;
    public UISprite IconSp;
    public UILabel Lv;
    public UILabel ItemName;
    public UILabel ZhiWei;
    public UILabel IfOnline;
    public UIButton mWorshipBtn;
    public long mPid;
    public GameObject pMoBai;
    public UILabel labourDailyExp;
    public UILabel JinRiGongXian;
    public UISprite m_frameHead;
    public long time;
    public byte isOnline;

    /// <summary>
    /// Only toggles the worship button's GameObject; the rest of the row stays visible.
    /// </summary>
    public void UpdateWroShipBtn(bool isShow)
    {
        mWorshipBtn.gameObject.SetActive(isShow);
    }
}
