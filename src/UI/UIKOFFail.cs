/*
 * Builds the arena defeat screen each time it is shown. Initimp caches the titles, the three
 * result bodies and the coin label, and wires two buttons: one opens the battle stats panel, the
 * other returns to the arena main panel. onShow hides every title and body, rolls the coin label
 * down, then reads the shared arena data to turn on exactly one title and one body: loss stats, or
 * per-match marks for a promotion or relegation series. Initimp must run before onShow, because
 * onShow calls SetActive on every cached field.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using EnumType;

namespace UI
{
    /// <summary>
    /// Defeat screen for the arena: plain loss stats, or the promotion or relegation series
    /// results.
    /// </summary>
    public class UIKOFFail : PanelBase
    {
        /// <summary>
        /// Holds the same value that GetPanelID returns.
        /// </summary>
        private const PanelID id = PanelID.KOFFailPanel;

        /// <summary>
        /// Attached to coinobj on the first show; it stays null until then.
        /// </summary>
        private NumberRolling numRoll;

        #region 失败
        //变量
        private UILabel m_lComboWinCount;        //连胜轮数
        private UILabel m_lWinScore;              //获胜积分
        /// <summary>
        /// Body for a plain loss. The streak and score labels are looked up under it.
        /// </summary>
        private GameObject m_gFail;
        /// <summary>
        /// Body for a promotion series. Its JieGuo/n children hold one match mark each.
        /// </summary>
        private GameObject m_gpromotionFail;
        /// <summary>
        /// Body for a relegation series. It uses the same JieGuo/n layout as the promotion body.
        /// </summary>
        private GameObject m_gStayedFail;
        /// <summary>
        /// Of the three title objects, each branch of onShow turns on only one.
        /// </summary>
        private GameObject m_gFailTitle;
        private GameObject m_gpromotionFailTitle;
        private GameObject m_gStayedFailTitle;
        /// <summary>
        /// Found by the path Gold/Label and animated by numRoll.
        /// </summary>
        private GameObject coinobj;

        #endregion



        public UIKOFFail()
        {

        }

        public override string GetResPath() { return "UiKOF/UiKOFFail.prefab"; }
        public override PanelID GetPanelID() { return PanelID.KOFFailPanel; }

        /// <summary>
        /// prefabs is not read here; every object comes from a path lookup under Root, so each path
        /// must exist in the prefab.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {


            // Opens the battle stats panel over this one.
            UIEventListener.Get(PanelTools.Find(Root, "CountButton")).onClick = OnDamagePaiHangBtnClick;
            
                //失败面板
            m_gFailTitle = PanelTools.Find(Root,"Sprite_tile/Sprite_wenzi");
            m_gpromotionFailTitle = PanelTools.Find(Root, "Sprite_tile/Sprite_JinJi");
            m_gStayedFailTitle = PanelTools.Find(Root, "Sprite_tile/Sprite_BaoJi");
            m_gFail = PanelTools.FindChild(Root, "Bg");
            m_gpromotionFail = PanelTools.FindChild(Root, "JinJiSai");
            m_gStayedFail = PanelTools.FindChild(Root, "BaoJiSai");
            // Looked up under m_gFail rather than Root, so these names only need to be unique
            // inside that body.
            m_lComboWinCount = PanelTools.FindChild <UILabel>(m_gFail, "ChangShu");
            m_lWinScore = PanelTools.FindChild<UILabel>(m_gFail, "JiFen");
            coinobj = PanelTools.Find(Root, "Gold/Label");
            // Leaves the defeat screen and goes back to the arena main panel.
            UIEventListener.Get(PanelTools.FindChild(Root, "ButtonNext")).onClick = OnBackHandle;

            //完成
            SetVisible(false);
        }

        //界面关闭回调
        private void OnBackHandle(GameObject go)
        {
            // Hides this panel first, then switches with a scene clear to the default scene.
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.KOFMainPanel, GameData.DefSceneName, true);
        }

        private void OnDamagePaiHangBtnClick(GameObject go)
        {
            //这边是前往查看排行榜的方法 监听事件和玩家信息等等
            GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_KOF;//这是专门打开排行榜的界面标志
            // Order matters here: the scene-type flag is written before the switch, so it is
            // already set when the stats panel opens.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsBattleFinishStatsPanel, null, true);
        }

        protected override void onShow()
        {
            base.onShow();
            //全部初始化
            m_gFailTitle.SetActive(false);
            m_gpromotionFailTitle.SetActive(false);
            m_gStayedFailTitle.SetActive(false);
            // The bodies are cleared as well, because each branch below turns on only its own body
            // and would otherwise leave an earlier show's body visible.
            m_gFail.SetActive(false);
            m_gpromotionFail.SetActive(false);
            m_gStayedFail.SetActive(false);

            // The rolling component is added once and reused on later shows.
            if (numRoll == null)
            {numRoll = coinobj.AddComponent<NumberRolling>();}
            // Rolls the coin label from the current coin count down to 0 over 2 seconds.
            numRoll.ItweenValueTo(coinobj, DataMgr.DataManager.getKofData().KofCoin, 0, 2f);

            // 0 means neither a promotion nor a relegation state was reached, 2 a promotion
            // series, and anything else a relegation series; mBonType then chooses which series
            // panel a plain loss shows.
            if (DataMgr.DataManager.getKofData().IsPromtionOrStayed() == 0)
            {
                // In this branch the plain defeat title is shown even when a series body is chosen
                // below.
                m_gFailTitle.SetActive(true);
                // An mBonType of 1 picks the promotion body, -1 the relegation body, and any other
                // value the plain loss stats.
                if(DataMgr.DataManager.getKofData().mBonType == 1)
                {
                    m_gpromotionFail.SetActive(true);
                    // Each match slot JieGuo/1..n shows one mark: 0 empty, 1 a win, anything else
                    // a loss; the prefab must hold as many slots as mBonResult has entries.
                    for(int i=0;i<DataMgr.DataManager.getKofData().mBonResult.Length;i++)
                    {
                        // All three marks in a slot are hidden first, so only the one chosen below
                        // stays on; for i = 0 the path is JieGuo/1.
                        PanelTools.Find(m_gpromotionFail, "JieGuo/" + (1 + i) + "/Kong").SetActive(false);
                        PanelTools.Find(m_gpromotionFail, "JieGuo/" + (1 + i) + "/Sheng").SetActive(false);
                        PanelTools.Find(m_gpromotionFail, "JieGuo/" + (1 + i) + "/Bai").SetActive(false);
                        // For example, an mBonResult of {1, 2, 0} shows Sheng in slot 1, Bai in
                        // slot 2 and Kong in slot 3.
                        if (DataMgr.DataManager.getKofData().mBonResult[i] == 0)
                        {
                            PanelTools.Find(m_gpromotionFail, "JieGuo/" + (1 + i) + "/Kong").SetActive(true);
                        }
                        else if (DataMgr.DataManager.getKofData().mBonResult[i] == 1)
                        {
                            PanelTools.Find(m_gpromotionFail, "JieGuo/" + (1 + i) + "/Sheng").SetActive(true);
                        }
                        else
                        {
                            PanelTools.Find(m_gpromotionFail, "JieGuo/" + (1 + i) + "/Bai").SetActive(true);
                        }
                } 
                }
                else if(DataMgr.DataManager.getKofData().mBonType == -1)
                {
                    // Fills the relegation body with the same mark rules as the promotion body
                    // above.
                    m_gStayedFail.SetActive(true);
                    for (int i = 0; i < DataMgr.DataManager.getKofData().mBonResult.Length; i++)
                    {
                        PanelTools.Find(m_gStayedFail, "JieGuo/" + (1 + i) + "/Kong").SetActive(false);
                        PanelTools.Find(m_gStayedFail, "JieGuo/" + (1 + i) + "/Sheng").SetActive(false);
                        PanelTools.Find(m_gStayedFail, "JieGuo/" + (1 + i) + "/Bai").SetActive(false);
                        if (DataMgr.DataManager.getKofData().mBonResult[i] == 0)
                        {
                            PanelTools.Find(m_gStayedFail, "JieGuo/" + (1 + i) + "/Kong").SetActive(true);
                        }
                        else if (DataMgr.DataManager.getKofData().mBonResult[i] == 1)
                        {
                            PanelTools.Find(m_gStayedFail, "JieGuo/" + (1 + i) + "/Sheng").SetActive(true);
                        }
                        else
                        {
                            PanelTools.Find(m_gStayedFail, "JieGuo/" + (1 + i) + "/Bai").SetActive(true);
                        }
                    }
                }
                else 
                {
                    // Plain loss with no series: shows the losing streak and the current score.
                    m_gFail.SetActive(true);
                    // The losing streak count comes first, followed by a localized suffix string.
                    m_lComboWinCount.text = DataMgr.DataManager.getKofData().mKofFightResultData.ComboLoseTimes + Singleton<StringManager>.me.GetById(StringIndex.Name788);
                    // The score is read from Top.CurScore, followed by its own localized suffix.
                    m_lWinScore.text = DataMgr.DataManager.getKofData().GetKofData.Top.CurScore + Singleton<StringManager>.me.GetById(StringIndex.Name787);
                }
            }
            else if (DataMgr.DataManager.getKofData().IsPromtionOrStayed() == 2)
            {
                // A promotion state shows the promotion title together with the promotion body,
                // unlike the plain-title pairing in the first branch.
                m_gpromotionFailTitle.SetActive(true);
                m_gpromotionFail.SetActive(true);
                for (int i = 0; i < DataMgr.DataManager.getKofData().mBonResult.Length; i++)
                {
                    // The slot marks follow the same 0, 1 and other mapping as in the mBonType
                    // branches.
                    PanelTools.Find(m_gpromotionFail, "JieGuo/" + (1 + i) + "/Kong").SetActive(false);
                    PanelTools.Find(m_gpromotionFail, "JieGuo/" + (1 + i) + "/Sheng").SetActive(false);
                    PanelTools.Find(m_gpromotionFail, "JieGuo/" + (1 + i) + "/Bai").SetActive(false);
                    if (DataMgr.DataManager.getKofData().mBonResult[i] == 0)
                    {
                        PanelTools.Find(m_gpromotionFail, "JieGuo/" + (1 + i) + "/Kong").SetActive(true);
                    }
                    else if (DataMgr.DataManager.getKofData().mBonResult[i] == 1)
                    {
                        PanelTools.Find(m_gpromotionFail, "JieGuo/" + (1 + i) + "/Sheng").SetActive(true);
                    }
                    else
                    {
                        PanelTools.Find(m_gpromotionFail, "JieGuo/" + (1 + i) + "/Bai").SetActive(true);
                    }
                }
            }
            else
            { 
                // This branch covers any nonzero state other than 2, and shows the relegation
                // title and body.
                m_gStayedFailTitle.SetActive(true);
                m_gStayedFail.SetActive(true);
                for (int i = 0; i < DataMgr.DataManager.getKofData().mBonResult.Length; i++)
                {
                    PanelTools.Find(m_gStayedFail, "JieGuo/" + (1 + i) + "/Kong").SetActive(false);
                    PanelTools.Find(m_gStayedFail, "JieGuo/" + (1 + i) + "/Sheng").SetActive(false);
                    PanelTools.Find(m_gStayedFail, "JieGuo/" + (1 + i) + "/Bai").SetActive(false);
                    if (DataMgr.DataManager.getKofData().mBonResult[i] == 0)
                    {
                        PanelTools.Find(m_gStayedFail, "JieGuo/" + (1 + i) + "/Kong").SetActive(true);
                    }
                    else if (DataMgr.DataManager.getKofData().mBonResult[i] == 1)
                    {
                        PanelTools.Find(m_gStayedFail, "JieGuo/" + (1 + i) + "/Sheng").SetActive(true);
                    }
                    else
                    {
                        PanelTools.Find(m_gStayedFail, "JieGuo/" + (1 + i) + "/Bai").SetActive(true);
                    }
                }
            }
        }

    }
}
