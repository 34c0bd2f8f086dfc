using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The activity hall (prefab UiActivityMain4): one entry per activity, locked until its
    /// system opens; the go button opens the chosen one. The entries stand in the order of the
    /// activity guide's ids (GuideManager.m_curCanOpenId): while a newly opened activity is
    /// being introduced, the hall picks it and the guide points at the go button.
    /// </summary>
    public class UiActivityMainScene : PanelBase
    {
        private static readonly SystemUnlockType[] s_types =
        {
            SystemUnlockType.SeawayInstanceOpen, SystemUnlockType.ExpedOpen, SystemUnlockType.TrialOpen,
            SystemUnlockType.ArenaOpen, SystemUnlockType.TrainOpen, SystemUnlockType.GodInstanceOpen,
            SystemUnlockType.KOFOpen, SystemUnlockType.QianCengT, SystemUnlockType.ArenaOnlie,
            SystemUnlockType.WorldBoss, SystemUnlockType.JewelHole
        };

        /// <summary>The tower's scene: its stage (QianCengTaScene) under the tower screen, where its fights are fought too.</summary>
        public const string TowerSceneName = "qiancengta";

        /// <summary>The button that opens the chosen activity (the guide points at it).</summary>
        public GameObject m_GotoBtn;

        private GameObject[] m_items = new GameObject[s_types.Length];
        private int m_selectIndex;

        public override string GetResPath()
        {
            return "UiActivityMain4.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ActivityMainScenePanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/Button_Back");
            m_GotoBtn = PanelTools.FindChild(Root, "GoTo");
            UIEventListener.Get(m_GotoBtn).onClick = OnGotoHandle;
            for (int i = 0; i < m_items.Length; i++)
            {
                m_items[i] = PanelTools.Find(Root, "Grid/Item" + i);
                UIEventListener.Get(m_items[i]).onClick = OnItemClick;
            }
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            for (int i = 0; i < m_items.Length; i++)
            {
                PanelTools.FindChild(m_items[i], "Suo").SetActive(!Singleton<SystemUnlockShowData>.me.CanOpen(s_types[i], false));
            }
            int guideId = Singleton<GuideManager>.me.m_curCanOpenId;
            Select(guideId >= 0 && guideId < m_items.Length ? guideId : m_selectIndex);
            if (guideId != -1)
            {
                Singleton<GuideManager>.me.ActivityIntoGuide();
            }
        }

        private void OnItemClick(GameObject go)
        {
            Select(System.Array.IndexOf(m_items, go));
        }

        private void Select(int index)
        {
            m_selectIndex = index;
            for (int i = 0; i < m_items.Length; i++)
            {
                PanelTools.FindChild(m_items[i], "XuanZhong").SetActive(i == index);
            }
        }

        /// <summary>Opens the chosen activity once its system is open.</summary>
        public void OnGotoHandle(GameObject go)
        {
            if (!Singleton<SystemUnlockShowData>.me.CanOpen(s_types[m_selectIndex], true))
            {
                return;
            }
            switch (s_types[m_selectIndex])
            {
                case SystemUnlockType.SeawayInstanceOpen:
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.GreatRoute, GameData.SeaWaySceneName);
                    break;
                case SystemUnlockType.ExpedOpen:
                    // The expedition asks for its stages and opens in its scene, as the card screen goes back to it.
                    ExpedBeforeBattle.me.StartExpedMain(true);
                    break;
                case SystemUnlockType.TrialOpen:
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ActivityTrialPanel);
                    break;
                case SystemUnlockType.ArenaOpen:
                    GameData.Ins.m_isRefreshArenaTimes = true;
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaPanel);
                    break;
                case SystemUnlockType.TrainOpen:
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ActivityTrainPanel);
                    break;
                case SystemUnlockType.GodInstanceOpen:
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ActivityGodAnimalPanel);
                    break;
                case SystemUnlockType.KOFOpen:
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.KOFMainPanel);
                    break;
                case SystemUnlockType.QianCengT:
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.QianCengTaPanel, TowerSceneName);
                    break;
                case SystemUnlockType.ArenaOnlie:
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.ArenaOnline, "ArenaOnlineScreen");
                    break;
                case SystemUnlockType.WorldBoss:
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.WorldBossMain);
                    break;
                default:
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MineMainPanel);
                    break;
            }
        }
    }
}
