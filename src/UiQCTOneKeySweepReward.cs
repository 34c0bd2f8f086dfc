/*
 * Lists the one-key sweep rewards from the tower data as item icons and steps the sweep panel's
 * tweener from its Next button. UpdateUi adds one icon per reward and allows dragging only above
 * 24 icons, and Hide destroys the icons again so the next showing starts empty.
 */
using Common;
using UI;
using UnityEngine;

public class UiQCTOneKeySweepReward : UiCommon
{

    public GameObject itemObj;
    public UIScrollView view;
    public UIGrid grid;
    public GameObject nextBtn;
    public override void Init()
    {
        base.Init();
        Debuger.Log("One   Key   Sweep  Reward   Init");
        UIEventListener.Get(nextBtn).onClick = OnNextBtn;
    }

    public override void UpdateUi()
    {
        GameUIManager.me.SetUIPanelDepth(view.gameObject);
        int showCount = DataMgr.DataManager.getQCTdata().sweepRewards.Count;
        // Icons are added on top of what the grid holds, so Hide must have cleared it first.
        for(int i = 0;i < showCount;i++)
        {
            GameObject obj = PanelTools.AddChild(grid.gameObject, itemObj);
            obj.GetComponent<BagItem>().InitShow(DataMgr.DataManager.getQCTdata().sweepRewards[i], true, BagItem.BagItemPanelType.Default);
            // Icons and the view allow dragging only above 24 rewards.
            obj.GetComponent<UIDragScrollView>().enabled = showCount <= 24 ? false : true;
        }
        view.GetComponent<UIDragScrollView>().enabled = showCount <= 24 ? false : true;
        view.ResetPosition();
        grid.Reposition();
    }

    public override void Hide()
    {
        base.Hide();
        // Destroy is deferred, so the child count stays fixed during the loop and every icon is
        // removed.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            Destroy(grid.transform.GetChild(i).gameObject);
        }
    }

    void OnNextBtn(GameObject go)
    {
        // Resets the sweep index to 0, restarts the sweep panel's tweener at 0, then leaves the
        // index at 1 for the next step.
        DataMgr.DataManager.getQCTdata().sweepIndex = 0;
        PanelManage.me.GetPanel<UiQianCengTaSaoDangPanel>(PanelID.QCTSaoDang).ResetTweener(DataMgr.DataManager.getQCTdata().sweepIndex);
        DataMgr.DataManager.getQCTdata().sweepIndex++;
    }
}
