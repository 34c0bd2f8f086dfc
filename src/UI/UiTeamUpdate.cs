/*
 * Team level-up panel that shows previous and new values side by side: team level, vigour limit,
 * the label named VigourReturn, hero level cap and god-beast level cap. SetTeamData fills these
 * from two LevelData rows, and onShow raises the panel and shows the god-beast row only when that
 * system can be opened. Closing hides the panel and reports guide steps based on which instance
 * IDs are present in the player's instance data. It then triggers the system-unlock display,
 * either at once or, when the level-up came from a task, after the task reward panel closes.
 */
using UnityEngine;
using System.Collections.Generic;
using DataMgr;
using Client;
using Client.Data;

namespace UI
{
    public class UiTeamUpdate : PanelBase
    {
        private UILabel TeamLv;
        private UILabel NextTeamLv;
        private UILabel VigourLimit;
        private UILabel NextVigourLimit;
        private UILabel VigourReturn;
        private UILabel NextVigourReturn;
        private UILabel HeroLvLimit;
        private UILabel NextHeroLvLimit;
        private UILabel GodLvLimit;
        private UILabel NextGodLvLimit;
        private GameObject m_godLabel;

        const PanelID id = PanelID.TeamUpdatePanel;

        public override string GetResPath()
        {
            return "UiTeamUpdate.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.TeamUpdatePanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            GameObject LvInfo = PanelTools.FindChild(Root, "XinXi");
            TeamLv = PanelTools.FindChild(LvInfo, "Dengji").GetComponent<UILabel>();
            NextTeamLv = PanelTools.FindChild(LvInfo, "NextDengji").GetComponent<UILabel>();
            VigourLimit = PanelTools.FindChild(LvInfo, "TiLi").GetComponent<UILabel>();
            NextVigourLimit = PanelTools.FindChild(LvInfo, "NextTiLi").GetComponent<UILabel>();
            VigourReturn = PanelTools.FindChild(LvInfo, "TiLiHuiFu").GetComponent<UILabel>();
            NextVigourReturn = PanelTools.FindChild(LvInfo, "NextTiLiHuiFu").GetComponent<UILabel>();
            HeroLvLimit = PanelTools.FindChild(LvInfo, "YingXiongDengJiShangXian").GetComponent<UILabel>();
            NextHeroLvLimit = PanelTools.FindChild(LvInfo, "NextYingXiongDengJiShangXian").GetComponent<UILabel>();
            // The god-beast labels live under their own child, so onShow can hide or show the
            // whole row with one SetActive.
            m_godLabel = PanelTools.FindChild(LvInfo, "godAnimal");
            GodLvLimit = PanelTools.FindChild(m_godLabel, "ShenShouDengJiShangXian").GetComponent<UILabel>();
            NextGodLvLimit = PanelTools.FindChild(m_godLabel, "NextShenShouDengJiShangXian").GetComponent<UILabel>();
           
            // This is stored in the inherited close-button field, and OnCloseBtnClick below
            // overrides the base close handling.
            m_clostBtn = PanelTools.FindChild(Root, "ButtonQueDing");
            m_IsCanSetDepth = true;
            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
            // Each check pairs an instance ID the player has with the next one they lack and
            // reports the matching guide step. The checks are independent, so more than one can
            // fire on a single close.
            if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(10102)
            && Singleton<UserData>.me.player.Instance.Instances.ContainsKey(10101))
            {
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V21);
            }
            if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(10103)
            && Singleton<UserData>.me.player.Instance.Instances.ContainsKey(10102))
            {
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V28);
            }
            if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(10104)
            && Singleton<UserData>.me.player.Instance.Instances.ContainsKey(10103))
            {
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V34);
            }

            if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(10106)
                && Singleton<UserData>.me.player.Instance.Instances.ContainsKey(10105))
            {
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V59);
            }
            if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(10107)
                && Singleton<UserData>.me.player.Instance.Instances.ContainsKey(10106))
            {
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V65);
            }
            if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(10110)
                && Singleton<UserData>.me.player.Instance.Instances.ContainsKey(10109))
            {
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V87);
            }

            // When the level-up came from a task, the unlock display is passed to the task reward
            // panel's WaitClose so it appears after that panel closes, and the source flag is
            // cleared. Other sources show it at once and leave the flag unchanged.
            if(GameData.Ins.m_TeamUpdteFrom == TeamUpdtaFromType.Task)
            {
                PanelManage.me.GetPanel<UiTaskReward>(PanelID.TaskRewardPanel).WaitClose(Singleton<SystemUnlockShowData>.me.ShowSystemOpen);
                GameData.Ins.m_TeamUpdteFrom = TeamUpdtaFromType.Null;
            }
            else 
            {
                Singleton<SystemUnlockShowData>.me.ShowSystemOpen();
            }
        }

        protected override void onShow()
        {
            if (isInit)
            {
                mDepthCount = 0;
                Singleton<Common.GameUIManager>.me.SetTopPanelDepth(Root, 10);
                // This is decided on every showing, so the god-beast row follows the current
                // unlock state each time the panel opens.
                if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GodSystemOpen, false))
                {
                    m_godLabel.SetActive(true);
                }
                else
                {
                    m_godLabel.SetActive(false);
                }
            }
        }

        // 设置当前数据
        public void SetTeamData(int _prevlv, int _curlv, int _curvigour, int _addvigour)
        {
            // Rows are looked up by level ID: the previous-level row feeds the left labels and the
            // current-level row feeds the Next labels.
            LevelData prevleveT = Singleton<Table<LevelData>>.me.GetById(_prevlv);
            LevelData curlevelT = Singleton<Table<LevelData>>.me.GetById(_curlv);
            TeamLv.text = _prevlv.ToString();
            NextTeamLv.text = _curlv.ToString();
            VigourLimit.text = prevleveT.Vigour_Max.ToString();
            NextVigourLimit.text = curlevelT.Vigour_Max.ToString();
            // These labels show the value before and after: with _curvigour 120 and _addvigour 20
            // the panel reads 100, then 120.
            VigourReturn.text = (_curvigour - _addvigour).ToString();
            NextVigourReturn.text = _curvigour.ToString();
            HeroLvLimit.text = prevleveT.CardLvl_Max.ToString();
            NextHeroLvLimit.text = curlevelT.CardLvl_Max.ToString();

            GodLvLimit.text = prevleveT.AnimalLvl_Max.ToString();
            NextGodLvLimit.text = curlevelT.AnimalLvl_Max.ToString();
        }
    }
}
