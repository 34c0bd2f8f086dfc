/*
 * Defines an applicant row component that exposes its widgets and two buttons as public fields.
 */
using UnityEngine;
using Client.Data;
using Common;
public class LabourMgrApplyItem : UiCommon
{
    public int id;
    public UISprite IconSp;
    public UILabel Lv;
    public UILabel ItemName;
    public UILabel Vip;
    public UIButton AgreeBtn;
    public UIButton HulueBtn;
}
