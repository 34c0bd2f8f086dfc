/*
 * Sweep panel with three sub-views laid side by side in one Container: the reward, buff-purchase
 * and box-purchase views, at x 1500, 0 and -1500. onShow jumps the container to the view chosen by
 * the tower data's sweepIndex. ResetTweener shows view index+1, slides to it, and hides view index
 * when the tween finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using Client;
using Client.Data;

namespace UI
{
    public class UiQianCengTaSaoDangPanel : PanelBase
    {
        private const PanelID id = PanelID.QCTSaoDang;
        TweenPosition tweener;
        public GameObject itemObj;
        public UiCommon[] commons = new UiCommon[3];
        /// <summary>
        /// pos[i] is the container x that centers commons[i]. ResetPos accepts index 0..2, and
        /// ResetTweener accepts only 0..1 because it reads index+1.
        /// </summary>
        int[] pos = new int[3] { 1500, 0, -1500 };


        public override PanelID GetPanelID()
        {
            return PanelID.QCTSaoDang;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            itemObj = prefabs[1];
            tweener = PanelTools.Find<TweenPosition>(Root, "Container");
            commons[0] = PanelTools.Find<UiQCTOneKeySweepReward>(Root, "Container/JiangLi");
            commons[1] = PanelTools.Find<UiQCTSweepBuffBuy>(Root, "Container/Buff");
            commons[2] = PanelTools.Find<UiQCTBoxBuyPanel>(Root, "Container/BaoXiangTip");
            GameObject topMoneyPrefab = Singleton<ResourcesPoolMgr>.me.GetResource("UIPrefab/TopMoney/UiTopMoney");
            GameObject topMoney = PanelTools.AddChild(Root, topMoneyPrefab);
            topMoney.AddComponent<TopMoney>();
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            ResetPos(DataMgr.DataManager.getQCTdata().sweepIndex);
        }

        void ResetPos(int index)
        {
            tweener.gameObject.transform.localPosition = new Vector3(pos[index], 0, 0);
            commons[index].Show();
        }

        public void ResetTweener(int index)
        {
            commons[index + 1].Show();
            tweener.from = new Vector3(pos[index], 0, 0);
            tweener.to = new Vector3(pos[index + 1], 0, 0);
            // Rewinding before PlayForward makes each call start from the newly set from value
            // rather than from where the last tween ended.
            tweener.ResetToBeginning();
            tweener.PlayForward();
            tweener.SetOnFinished(commons[index].Hide);
        }
    }
}
