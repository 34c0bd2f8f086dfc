/*
 * Displays the loot allotment log in a scrolling list. Initimp finds the list collider, the grid
 * with its OptimizeScroll, and the row template. UpdateUi takes a batch of server messages and
 * picks out the loot-log reply. It replaces the shared logData with that reply's entries, sorts
 * them, and hands the list to the scroller. The scroller then calls ItemSet for each row it draws.
 */
using Client;
using Client.Data;
using Common;
using DataMgr;
namespace UI
{
using System.Collections.Generic;
using Net;
using Net.Data;
using UnityEngine;
/// <summary>
/// 分配记录
/// </summary>
public class UiLabourInsAllotRecordPanel : PanelBase
{
    private GameObject allotItem;
    const PanelID id = PanelID.LabourInsAllotRecordPanel;
    private GameObject mGrid;
    private BoxCollider ItemList;
    private OptimizeScroll myScoll;
    public UiLabourInsAllotRecordPanel()
    {
    }
    public override string GetResPath()
    {
        return "UiUiLabourInstanceAllotRecord.prefab";
    }
 

    public override PanelID GetPanelID()
    {
        return PanelID.LabourInsAllotRecordPanel;
    }
    protected override void Initimp(List<GameObject> prefabs)
    {
        ItemList = PanelTools.Find<BoxCollider>(Root, "List");

        mGrid = PanelTools.Find(Root, "List/ScrollView/Grid");
        myScoll = mGrid.GetComponent<OptimizeScroll>();
        m_clostBtn = PanelTools.Find(Root, "ButtonClose ");
        // The second prefab passed in becomes the row template given to the scroller.
        allotItem = prefabs[1];
        SetVisible(false);
    }

     protected override void onShow()
        {
            base.onShow();
            GameUIManager.me.SetUIPanelDepth(mGrid.transform.parent.gameObject);
        }

    protected override void OnCloseBtnClick(GameObject go)
    {
        SetVisible(false);
    }
    
    public void UpdateUi(List<MsgData> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            // Each matching reply replaces logData, so if a batch holds several, the last one
            // wins.
            if (data[i].MsgId == (int)MsgId.ACK_LABOUR_INSTANCE_LOOTS_LOG)
            {
                LabourInsLootsLogMsg msg = MsgJson.JsonDeserializeObject<LabourInsLootsLogMsg>(data[i].Data);
                // Clearing before AddRange keeps an earlier log from piling up under the new one.
                DataManager.getLabourData().logData.Clear();
                DataManager.getLabourData().logData.AddRange(msg.LootsLog);
                DataManager.getLabourData().logData.Sort(Utils.CompareBySeverTime);
                myScoll.SetData<LabourInstanceOrder>(ItemSet, DataManager.getLabourData().logData, allotItem);
                // The grid is repositioned and the scroll view reset so the rebuilt list is laid
                // out again from its start position.
                mGrid.GetComponent<UIGrid>().repositionNow = true;
                mGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
                // The list's collider is enabled only for five or more entries; with four or fewer
                // it is switched off.
                if (DataManager.getLabourData().logData.Count > 4)
                {
                    ItemList.enabled = true;
                }
                else
                {
                    ItemList.enabled = false;
                }
            }
        }
    }
    /// <summary>
    /// index is the row index into logData.
    /// </summary>
    void ItemSet(GameObject go, int index, object rowData)
    {
        // The row is read from logData by index, not from rowData, so logData must still hold the
        // list passed to SetData.
        UiLabourInsAllotItem item = go.GetComponent<UiLabourInsAllotItem>();
        item.UpdateUI(DataManager.getLabourData().logData[index]);
    }
}
}
