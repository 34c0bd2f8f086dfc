/*
 * Shows the result screen after a won KOF fight. Initimp looks up the groups, titles and coin
 * label once, wires the two buttons and hides the panel; onShow relies on all of those references.
 * Each showing restarts the win music, hides every group and title, replays the coin roll, then
 * chooses one title and one content group from IsPromtionOrStayed and, in state 0, from mBonType.
 * One button opens the damage stats panel on top of the current scene; the other returns to the
 * KOF main panel and clears the scene.
 */
using Net.Data;
using UnityEngine;
using DataMgr;
using EnumType;


namespace UI
{
    /// <summary>
    /// Victory screen: a rolling coin count, plus either the normal win group or the per-match
    /// results of a promotion or relegation series.
    /// </summary>
    public class UIKOFWin : PanelBase
    {
        const PanelID id = PanelID.KOFWinPanel;

        private GameObject m_gWin;  //胜利组界面
        private UILabel m_lComboWinCount;  //胜利次数
        private UILabel m_lWinScore;  //本次积分

        private GameObject m_gPromotionWin;  //晋级胜利界面
        private GameObject m_gStayedWin;    //保级胜利界面
        private GameObject m_gWinTitle;  //胜利标题
        private GameObject m_gPromotionWinTitle;    //晋级胜利标题
        private GameObject m_gStayedWinTitle;   //保级胜利标题
        /// <summary>
        /// Label object that the coin count is rolled on; the NumberRolling component for it is
        /// added lazily in onShow, not here.
        /// </summary>
        GameObject coinObj;
        NumberRolling numRoll;

        public override string GetResPath()
        {
            return "UiKOF/UiKOFWin.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.KOFWinPanel;
        }

        /// <summary>
        /// onShow calls SetActive on every group and title found here without a null check, so each
        /// path must exist in the prefab.
        /// </summary>
        protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs)
        {
            //按钮事件
            UIEventListener.Get(PanelTools.Find(Root, "CountButton")).onClick = OnDamagePaiHangBtnClick;

            //常规战胜利成员
            m_gWin = PanelTools.FindChild(Root, "winGroup");
            m_lComboWinCount = PanelTools.FindChild<UILabel>(m_gWin, "ChangShu");
            m_lWinScore = PanelTools.FindChild<UILabel>(m_gWin, "JiFen");

            //晋级组界面
            m_gPromotionWin = PanelTools.FindChild(Root, "JinJiSai");

            //保级战界面
            m_gStayedWin = PanelTools.FindChild(Root, "BaoJiSai");

            m_gWinTitle = PanelTools.Find(Root, "Sprite_title/Sprite_wenzi");
            m_gPromotionWinTitle = PanelTools.Find(Root, "Sprite_title/Sprite_JinJi");
            m_gStayedWinTitle = PanelTools.Find(Root, "Sprite_title/Sprite_BaoJi");
            UIEventListener.Get(PanelTools.FindChild(Root, "ButtonNext")).onClick = OnBackHandle;
            this.coinObj = PanelTools.Find(Root, "Gold/Label");
            SetVisible(false);
        }

        /// <summary>
        /// The scene type is set to Battle_Result_To_KOF before the switch, and the switch uses
        /// SwitchOnlyPanel, so unlike the back button it leaves the current scene in place.
        /// </summary>
        private void OnDamagePaiHangBtnClick(GameObject go)
        {
            GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_KOF;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsBattleFinishStatsPanel);
        }

        /// <summary>
        /// This panel hides itself first, then switches to the KOF main panel with
        /// SwitchPanelAndClearScene, loading GameData.DefSceneName.
        /// </summary>
        private void OnBackHandle(GameObject go)
        {
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.KOFMainPanel, GameData.DefSceneName);

        }

        protected override void onShow()
        {
            base.onShow();

            // All audio is stopped first, then the win track is started on the background music
            // channel and tied to this panel's id.
            SingletonMonoBehaviour<AudioManager>.me.StopAll();
            SingletonMonoBehaviour<AudioManager>.me.PlayRegistPanel("Audios/bgm/uibgm/battlewin", GetPanelID(), AudioManager.ChannelName.BgMusic);

            // Every group and title is hidden first, so exactly the ones chosen below are shown,
            // even if the panel was opened before in another state.
            m_gWin.SetActive(false);
            m_gPromotionWin.SetActive(false);
            m_gStayedWin.SetActive(false);
            m_gWinTitle.SetActive(false);
            m_gPromotionWinTitle.SetActive(false);
            m_gStayedWinTitle.SetActive(false);

            // The rolling component is added once and reused on later showings, so the coin label
            // never gets a second copy.
            if (numRoll == null)
            {
                numRoll = coinObj.AddComponent<NumberRolling>();
            }
            // Runs on every showing, so the coin count animates again each time the panel opens,
            // toward the current KofCoin value.
            numRoll.ItweenValueTo(coinObj, DataManager.getKofData().KofCoin, 0, 2, null);

            // State 0 shows the normal title. mBonType then chooses the content: 1 shows the
            // promotion results, -1 the stay results, and any other value the win streak and
            // score.
            if (DataManager.getKofData().IsPromtionOrStayed() == 0)
            {
                m_gWinTitle.SetActive(true);
                if (DataManager.getKofData().mBonType == 1)
                {
                    m_gPromotionWin.SetActive(true);
                    // Result slot i is the child "JieGuo/(i + 1)". Value 0 shows Kong, 1 shows
                    // Sheng and any other value shows Bai. All three are hidden first, so only one
                    // stays on.
                    for (int i = 0; i < DataManager.getKofData().mBonResult.Length; i++)
                    {
                        PanelTools.Find(m_gPromotionWin, "JieGuo/" + (i + 1) + "/Kong").SetActive(false);
                        PanelTools.Find(m_gPromotionWin, "JieGuo/" + (i + 1) + "/Sheng").SetActive(false);
                        PanelTools.Find(m_gPromotionWin, "JieGuo/" + (i + 1) + "/Bai").SetActive(false);
                        if (DataManager.getKofData().mBonResult[i] == 0)
                        {
                            PanelTools.Find(m_gPromotionWin, "JieGuo/" + (i + 1) + "/Kong").SetActive(true);
                        }
                        else if (DataManager.getKofData().mBonResult[i] == 1)
                        {
                            PanelTools.Find(m_gPromotionWin, "JieGuo/" + (i + 1) + "/Sheng").SetActive(true);
                        }
                        else
                        {
                            PanelTools.Find(m_gPromotionWin, "JieGuo/" + (i + 1) + "/Bai").SetActive(true);
                        }
                    }
                }
                else if (DataManager.getKofData().mBonType == -1)
                {
                    m_gStayedWin.SetActive(true);
                    // Same slot rules as the promotion loop above, applied to the stay group: 0
                    // shows Kong, 1 shows Sheng, any other value shows Bai.
                    for (int i = 0; i < DataManager.getKofData().mBonResult.Length; i++)
                    {
                        PanelTools.Find(m_gStayedWin, "JieGuo/" + (i + 1) + "/Kong").SetActive(false);
                        PanelTools.Find(m_gStayedWin, "JieGuo/" + (i + 1) + "/Sheng").SetActive(false);
                        PanelTools.Find(m_gStayedWin, "JieGuo/" + (i + 1) + "/Bai").SetActive(false);
                        if (DataManager.getKofData().mBonResult[i] == 0)
                        {
                            PanelTools.Find(m_gStayedWin, "JieGuo/" + (i + 1) + "/Kong").SetActive(true);
                        }
                        else if (DataManager.getKofData().mBonResult[i] == 1)
                        {
                            PanelTools.Find(m_gStayedWin, "JieGuo/" + (i + 1) + "/Sheng").SetActive(true);
                        }
                        else
                        {
                            PanelTools.Find(m_gStayedWin, "JieGuo/" + (i + 1) + "/Bai").SetActive(true);
                        }
                    }
                }
                else
                {
                    // Neither series group is shown on this path, so the result slots are not
                    // touched.
                    m_gWin.SetActive(true);
                    // The text is the streak count followed by string Name786; a ComboWinTimes of
                    // 3 gives "3" plus that string.
                    m_lComboWinCount.text = DataManager.getKofData().mKofFightResultData.ComboWinTimes + Singleton<StringManager>.me.GetById(StringIndex.Name786);
                    // The score shown is Top.CurScore read from the Kof data, followed by string
                    // Name787; it is not taken from the fight result data used on the line above.
                    m_lWinScore.text = DataManager.getKofData().GetKofData.Top.CurScore + Singleton<StringManager>.me.GetById(StringIndex.Name787);
                }
            }
            else if (DataManager.getKofData().IsPromtionOrStayed() == 1)
            {
                m_gPromotionWin.SetActive(true);
                m_gPromotionWinTitle.SetActive(true);
                for (int i = 0; i < DataManager.getKofData().mBonResult.Length; i++)
                {
                    PanelTools.Find(m_gPromotionWin, "JieGuo/" + (i + 1) + "/Kong").SetActive(false);
                    PanelTools.Find(m_gPromotionWin, "JieGuo/" + (i + 1) + "/Sheng").SetActive(false);
                    PanelTools.Find(m_gPromotionWin, "JieGuo/" + (i + 1) + "/Bai").SetActive(false);
                    if (DataManager.getKofData().mBonResult[i] == 0)
                    {
                        PanelTools.Find(m_gPromotionWin, "JieGuo/" + (i + 1) + "/Kong").SetActive(true);
                    }
                    else if (DataManager.getKofData().mBonResult[i] == 1)
                    {
                        PanelTools.Find(m_gPromotionWin, "JieGuo/" + (i + 1) + "/Sheng").SetActive(true);
                    }
                    else
                    {
                        PanelTools.Find(m_gPromotionWin, "JieGuo/" + (i + 1) + "/Bai").SetActive(true);
                    }
                }
            }
            else
            {
                m_gStayedWinTitle.SetActive(true);
                m_gStayedWin.SetActive(true);
                for (int i = 0; i < DataManager.getKofData().mBonResult.Length; i++)
                {
                    // All three markers are hidden before one is turned on, so a slot keeps no
                    // marker from an earlier showing.
                    PanelTools.Find(m_gStayedWin, "JieGuo/" + (i + 1) + "/Kong").SetActive(false);
                    PanelTools.Find(m_gStayedWin, "JieGuo/" + (i + 1) + "/Sheng").SetActive(false);
                    PanelTools.Find(m_gStayedWin, "JieGuo/" + (i + 1) + "/Bai").SetActive(false);
                    if (DataManager.getKofData().mBonResult[i] == 0)
                    {
                        PanelTools.Find(m_gStayedWin, "JieGuo/" + (i + 1) + "/Kong").SetActive(true);
                    }
                    else if (DataManager.getKofData().mBonResult[i] == 1)
                    {
                        PanelTools.Find(m_gStayedWin, "JieGuo/" + (i + 1) + "/Sheng").SetActive(true);
                    }
                    else
                    {
                        PanelTools.Find(m_gStayedWin, "JieGuo/" + (i + 1) + "/Bai").SetActive(true);
                    }
                }
            }

        }
    }
}
