/// <summary>
/// 战斗结束界面
/// </summary>

using System.Collections.Generic;
using UnityEngine;
using Common;
using DataMgr;


using Client.Data;
namespace UI
{
    public class UiLabourInsFinish : PanelBase
    {
        private const PanelID id = PanelID.LabourInsBattleFinishPanel;

        /// <summary>
        /// Scroll areas whose panels each get a depth in onShow.
        /// </summary>
        private GameObject scrollRewardsObj;
        private GameObject scrollBossIconObj;
        private UILabel labelCoin;
        private UILabel labelOnceDamage;
        private UILabel labelBossHpPersent;
        private UILabel labelAddedDamage;

        private UISlider sliderBossHpPersent;


        public UiLabourInsFinish()
        {

        }

        public override string GetResPath()
        {
            return "UiLabourInstanceWin.prefab";
        }
        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            scrollRewardsObj = PanelTools.FindChild(Root, "Rewards");
            scrollBossIconObj = PanelTools.FindChild(Root, "BossIcon");

            labelCoin = PanelTools.FindChild<UILabel>(Root, "JinBiShu");
            labelOnceDamage = PanelTools.FindChild<UILabel>(Root, "DanCiShangHai");
            labelBossHpPersent = PanelTools.Find<UILabel>(Root, "ShengYuXueLiang/Label");
            labelAddedDamage = PanelTools.FindChild<UILabel>(Root, "LeiJiShangHai");

            sliderBossHpPersent = PanelTools.FindChild<UISlider>(Root, "ShengYuXueLiang");

            // One button opens the damage statistics panel; the back button leaves the instance
            // flow for the chapter panel.
            UIEventListener.Get(PanelTools.FindChild(Root, "Button")).onClick = onButttonStatHandle;
            UIEventListener.Get(PanelTools.Find(Root, "AnchorTopLeft/ButtonBack")).onClick = onButttonBackHandle;

            SetVisible(false);
        }


        /// <summary>
        /// 伤害统计点击
        /// </summary>
        /// <param name="go"></param>
        void onButttonStatHandle(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsBattleFinishStatsPanel, null);
        }

        void onButttonBackHandle(GameObject go)
        {
            //返回两层
            PanelManage.me.BackPrevPanelDel(2);
            // Hidden after the panel stack is unwound; the jump state is then cleared before the
            // main scene is switched back to the chapter panel.
            SetVisible(false);

            Game.Ins.BackJumpInitNull();

            Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel,PanelID.LabourInsChapter, GameData.MainSceneName);
        }

        protected override void onShow()
        {
            base.onShow();

            // The inherited mDepthCount is incremented before each of the two scroll areas gets
            // its depth.
            ++mDepthCount;
            GameUIManager.me.SetUIPanelDepth(scrollRewardsObj);

            ++mDepthCount;
            GameUIManager.me.SetUIPanelDepth(scrollBossIconObj);

            // Values are read again from the finish data on every show.
            UpdateUI();
        }

        private void UpdateUI()
        {
            labelCoin.text = DataManager.getLabourInsFinishData().curCoin.ToString();
            labelOnceDamage.text = DataManager.getLabourInsFinishData().onceDamage.ToString();
            // bossHpPersent is a 0 to 1 fraction: 0.4567 shows as 45.67%, while the slider takes
            // the raw 0.4567.
            labelBossHpPersent.text = (DataManager.getLabourInsFinishData().bossHpPersent * 100).ToString("0.00") + "%";
            labelAddedDamage.text =DataManager.getLabourInsFinishData().allDamage.ToString();

            sliderBossHpPersent.value = DataManager.getLabourInsFinishData().bossHpPersent;
        }

    }

}
