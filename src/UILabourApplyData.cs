/*
 * Keeps the applicant list for the guild management panel. GetLabourApplyListMsg requests one page
 * from "/labour/applylist". The reply handler stores the list, rebuilds a Pid-keyed dictionary,
 * copies the page count and current page, and then refreshes UiLabourMgrApply through PanelManage.
 */
using System;
using System.Collections.Generic;
using Net;
using Net.Data;
using UI;

public class UILabourApplyData
{
    public int mCountPage;
    public int mCurPage;
    public LabourMemList mLabourApplyList;
    /// <summary>
    /// Starts as null until Init runs. The dictionary below is created with the object.
    /// </summary>
    public List<LabourApplyer> applyers;
    public Dictionary<int, LabourApplyer> applyerDic = new Dictionary<int, LabourApplyer>();

    public void Init()
    {
        applyers = new List<LabourApplyer>();
    }

    public void GetLabourApplyListMsg(int page)
    {
        // Requesting page 0 also resets the panel's own page index, so its display and paging
        // start over.
        if (page == 0)
        {
            PanelManage.me.GetPanel<UiLabourMgrApply>(PanelID.LabourMgrApplyPanel).mPage = 0;
        }
        HttpMgr.me.SendMsg("/labour/applylist", OnLabourApplyHandle, false, UrlParam.GenParams("page", page));
    }

    private void OnLabourApplyHandle(List<MsgData> jsonList)
    {
        for (var i = 0; i < jsonList.Count; i++)
        {
            // Only ACK_LABOUR_APPLY_LIST messages are handled; all others are skipped.
            if (jsonList[i].MsgId != Convert.ToInt32(MsgId.ACK_LABOUR_APPLY_LIST))
            {
                continue;
            }

            mLabourApplyList = MsgJson.JsonDeserializeObject<LabourMemList>(jsonList[i].Data);
            // With no applicants both the list and the dictionary become empty.
            if (mLabourApplyList.Applyers != null)
            {
                applyers = mLabourApplyList.Applyers;
                applyerDic.Clear();
                foreach (LabourApplyer applyer in applyers)
                {
                    // Dictionary.Add throws if two applicants in one reply share a Pid.
                    applyerDic.Add(applyer.Pid, applyer);
                }
            }
            else
            {
                applyers = new List<LabourApplyer>();
                applyerDic.Clear();
            }

            UiLabourMgrApply panel = PanelManage.me.GetPanel<UiLabourMgrApply>(PanelID.LabourMgrApplyPanel);
            // The count is stored both here and on the panel before ShowYeShu, so the page label
            // uses the new total.
            mCountPage = mLabourApplyList.PageCount;
            panel.countPage = mLabourApplyList.PageCount;
            mCurPage = mLabourApplyList.CurPage;
            panel.ShowYeShu();
            panel.UpdateUiFromLabour();
        }
    }
}
