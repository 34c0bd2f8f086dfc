/*
 * Fills the ranking list from the new-activity zhanLiData through OptimizeScroll, which calls
 * OnItemBack so each row's PaiMingItem is filled with its entry.
 */
using Client.Data;
using DataMgr;
using UI;
using UnityEngine;

public class UiZhanLiPaiMing : UiCommon
{

    public OptimizeScroll mScroll;
    public UIScrollView mScrollView;
    public UIGrid mGrid;
    public GameObject ItemPrefab;
    public UiZhanLiPaiMing()
        : base()
    {

    }

    public override void UpdateUi()
    {
        
        Common.GameUIManager.me.SetUIPanelDepth(mScrollView.gameObject);
        mScroll.SetData<Net.Data.EventFp>(OnItemBack, DataManager.getNewActivityData().zhanLiData, ItemPrefab);

        mScrollView.ResetPosition();
        mGrid.Reposition();
    }

    void OnItemBack(GameObject go, int index, object obj)
    {
        PaiMingItem item = go.GetComponent<PaiMingItem>();
        // The 0-based list index becomes the 1-based rank, so entry 0 shows the first-place medal.
        item.UpdateUi(DataManager.getNewActivityData().zhanLiData[index], index + 1);
    }
}
