using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Makes and keeps the screens. PanelInit registers a factory (AddPanelFactory) and the prefab
    /// paths under Resources/UIPrefab (addResource) for each PanelID; the first getPanelById of an
    /// id makes the screen from its factory, puts an instance of its first prefab under the UI root
    /// and initialises it with all its prefabs. Game.SwitchPanel pushes the screen it leaves on a
    /// stack (AddpanelToStack); BackPrevPanel closes the current one and switches back to the
    /// screen on top of the stack.
    /// </summary>
    public class PanelManage : Singleton<PanelManage>
    {
        private const string UI_ROOT_NAME = "UI Root";
        private const string PREFAB_PATH = "UIPrefab/";

        private readonly Dictionary<PanelID, PanelFactoryBase> m_factorys = new Dictionary<PanelID, PanelFactoryBase>();
        private readonly Dictionary<PanelID, List<string>> m_resources = new Dictionary<PanelID, List<string>>();
        private readonly Dictionary<PanelID, PanelBase> m_panels = new Dictionary<PanelID, PanelBase>();
        private readonly List<OpenPanels> m_openPanels = new List<OpenPanels>();

        private GameObject m_root;
        private GameObject m_tipsObj;
        private Dictionary<string, string> m_prebTexts;

        /// <summary>Read by the VIP hint screen; nothing sets it.</summary>
        public bool isSaoDang;

        public void AddPanelFactory(PanelID id, PanelFactoryBase factory)
        {
            m_factorys[id] = factory;
        }

        /// <summary>Adds a prefab (path under Resources/UIPrefab) to the screen id; the first is its root.</summary>
        public void addResource(PanelID id, string path)
        {
            List<string> list;
            if (!m_resources.TryGetValue(id, out list))
            {
                list = new List<string>();
                m_resources[id] = list;
            }
            list.Add(path);
        }

        /// <summary>The UI root that screens are put under.</summary>
        public GameObject getRoot()
        {
            if (m_root == null)
            {
                m_root = GameObject.Find(UI_ROOT_NAME);
            }
            return m_root;
        }

        /// <summary>The screen id, made on first use; null if no factory is registered for it.</summary>
        public PanelBase getPanelById(PanelID id)
        {
            PanelBase panel;
            if (m_panels.TryGetValue(id, out panel))
            {
                return panel;
            }
            PanelFactoryBase factory;
            if (!m_factorys.TryGetValue(id, out factory))
            {
                Debuger.LogError("PanelManage: no factory for panel " + id);
                return null;
            }
            panel = factory.create();
            m_panels[id] = panel;

            List<GameObject> prefabs = new List<GameObject>();
            List<string> paths;
            if (m_resources.TryGetValue(id, out paths))
            {
                foreach (string path in paths)
                {
                    prefabs.Add(Resources.Load<GameObject>(PREFAB_PATH + path));
                }
            }
            // The instance keeps its clone name ("UiMain2(Clone)"): screens find each other by it.
            GameObject root = prefabs.Count > 0 && prefabs[0] != null
                ? UnityEngine.Object.Instantiate(prefabs[0]) as GameObject
                : new GameObject(id.ToString());
            PanelTools.AddChildGameObject(getRoot(), root);
            ChangePrebText(root);
            panel.Init(root, prefabs);
            return panel;
        }

        public T GetPanel<T>(PanelID id) where T : PanelBase
        {
            return getPanelById(id) as T;
        }

        /// <summary>Whether screen id has been made and is shown (asking makes no screen).</summary>
        public bool IsVisiblePanelById(PanelID id)
        {
            PanelBase panel;
            return m_panels.TryGetValue(id, out panel) && panel.IsVisible();
        }

        public void HideAll()
        {
            foreach (PanelBase panel in new List<PanelBase>(m_panels.Values))
            {
                if (panel.IsVisible())
                {
                    panel.SetVisible(false);
                }
            }
        }

        /// <summary>Remembers the screen Game.SwitchPanel leaves, to come back to it.</summary>
        public void AddpanelToStack(SwitchPanelType switchType, PanelID id, string scene)
        {
            if (id == PanelID.Null)
            {
                return;
            }
            OpenPanels open = new OpenPanels();
            open.m_panelId = id;
            open.m_switchType = switchType;
            open.m_scene = scene;
            m_openPanels.Add(open);
        }

        /// <summary>
        /// Hides the screen last switched to and switches back to the one on top of the stack, the
        /// way it was opened (in its scene).
        /// </summary>
        public void BackPrevPanel()
        {
            PanelBase current;
            if (m_panels.TryGetValue(GameData.m_curPanelId, out current) && current.IsVisible())
            {
                current.SetVisible(false);
            }
            // Entries of the screen being left (the tower switched to again as its buff shop closes) would only show it again.
            while (m_openPanels.Count > 0 && m_openPanels[m_openPanels.Count - 1].m_panelId == GameData.m_curPanelId)
            {
                m_openPanels.RemoveAt(m_openPanels.Count - 1);
            }
            if (m_openPanels.Count == 0)
            {
                return;
            }
            OpenPanels prev = m_openPanels[m_openPanels.Count - 1];
            m_openPanels.RemoveAt(m_openPanels.Count - 1);
            SwitchPanelType switchType = prev.m_switchType == SwitchPanelType.NULL ? SwitchPanelType.SwitchOnlyPanel : prev.m_switchType;
            Game.Ins.SwitchPanel(switchType, prev.m_panelId, prev.m_scene);
        }

        /// <summary>Forgets the last count screens of the stack, so going back skips them.</summary>
        public void BackPrevPanelDel(int count = 1)
        {
            for (int i = 0; i < count && m_openPanels.Count > 0; i++)
            {
                m_openPanels.RemoveAt(m_openPanels.Count - 1);
            }
        }

        /// <summary>Forgets screen id in the stack.</summary>
        public void BackPrevPanelIDDel(PanelID id)
        {
            m_openPanels.RemoveAll(open => open.m_panelId == id);
        }

        public void ClearOpenPanels()
        {
            m_openPanels.Clear();
        }

        /// <summary>Back at the login screen there is nothing to go back to.</summary>
        public void LoginReset()
        {
            ClearOpenPanels();
        }

        /// <summary>Puts the login animation under a login screen's root.</summary>
        public void LoginAnimLoad(GameObject root)
        {
            GameObject obj = null;
            string resName = "LoginAnim";
            if (ResourceLoadConfig.IsUseBundle())
            {
                SimpleResource res = Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Simple, resName) as SimpleResource;
                obj = res.mainData as GameObject;
                ParameterDef.SetGameOjbectMaterialsReset(obj);
            }
            else
            {
                obj = Resources.Load<GameObject>(PREFAB_PATH + resName);
            }
            PanelTools.AddChildGameObject(root, UnityEngine.Object.Instantiate(obj) as GameObject);
        }

        /// <summary>
        /// Remembers the tip now shown (item, head, skill tips); a tip shown before it is hidden.
        /// </summary>
        public void SetTipsObj(GameObject tips)
        {
            if (m_tipsObj != null && m_tipsObj != tips)
            {
                foreach (PanelBase panel in m_panels.Values)
                {
                    if (panel.Root == m_tipsObj && panel.IsVisible())
                    {
                        panel.SetVisible(false);
                    }
                }
            }
            m_tipsObj = tips;
        }

        #region tips and prompts

        /// <summary>A short notice that fades out by itself (PromptPanel).</summary>
        public void ShowCommonTips(string msg, ErrorID id = ErrorID.Def)
        {
            UiPromopt panel = GetPanel<UiPromopt>(PanelID.PromptPanel);
            panel.SetPromopt(msg, id);
            panel.SetVisible(true);
            panel.SetTween();
        }

        /// <summary>A notice the player confirms (PromptPanel2); id says where confirming leads.</summary>
        public void ShowCommonTips_2(string msg, ErrorID id = ErrorID.Def)
        {
            UiPrompt2 panel = GetPanel<UiPrompt2>(PanelID.PromptPanel2);
            panel.SetPromopt2(msg, id);
            panel.SetVisible(true);
        }

        /// <summary>
        /// A question with confirm and cancel (PromptPanel3): back runs on confirm, cancelBack on
        /// cancel, which closes the dialog only when isClose.
        /// </summary>
        public void ShowCommonTips_3(string msg, ErrorID id, Action back = null, Action cancelBack = null, bool isClose = true)
        {
            UiPrompt3 panel = GetPanel<UiPrompt3>(PanelID.PromptPanel3);
            panel.SetPromopt3(msg, id, back, cancelBack, isClose);
            panel.SetVisible(true);
        }

        /// <summary>Confirm and cancel, each with its action (PromptPanel3).</summary>
        public void ShowCommonTipsTwoAction(string msg, ErrorID id, Action back, Action cancelBack)
        {
            ShowCommonTips_3(msg, id, back, cancelBack, true);
        }

        /// <summary>A notice with one confirm button whose action is back (promptPanelNew).</summary>
        public void ShowCommonTipsNew(string msg, ErrorID id, Action back = null)
        {
            UiPromptnew panel = GetPanel<UiPromptnew>(PanelID.promptPanelNew);
            panel.SetPromopt3(msg, id, back);
            panel.SetVisible(true);
        }

        /// <summary>The online reward question, which also offers recharging (NewOnLineThiShi).</summary>
        public void ShowCommonTips_OnlineReward(string msg, ErrorID id, Action back = null, Action cancelBack = null, bool isClose = true)
        {
            UiNewOnlineTiShiPanel panel = GetPanel<UiNewOnlineTiShiPanel>(PanelID.NewOnLineThiShi);
            panel.SetPromopt3(msg, id, back, cancelBack, isClose);
            panel.SetVisible(true);
        }

        /// <summary>
        /// A limit the player's VIP level sets (VipTishiPanel), offering the VIP screen; saoDang
        /// says the limit is the one on sweeping, so that the VIP screen opens on it.
        /// </summary>
        public void ShowCommonError(string msg, bool saoDang)
        {
            isSaoDang = saoDang;
            UiVipTiShi panel = GetPanel<UiVipTiShi>(PanelID.VipTishiPanel);
            panel.SetVipDes(msg);
            panel.SetVisible(true);
        }

        /// <summary>
        /// Whether taking more items would overflow the bag, in which case the player is asked
        /// first and goOn runs when he goes on; false means the caller goes on at once. The client
        /// holds no bag capacity (the server refuses what does not fit), so it never asks.
        /// </summary>
        public bool OpenBagOverflow(Action goOn)
        {
            return false;
        }

        /// <summary>Where to get needCount more of item itemId (GainPanel).</summary>
        public void ShowGainPanel(int itemId, long needCount)
        {
            UIHeroGain panel = GetPanel<UIHeroGain>(PanelID.GainPanel);
            panel.m_GainTypeNum = 1;
            panel.m_GainItemId = itemId;
            Singleton<Client.Data.UiCardData>.me.__itemId = itemId;
            Singleton<Client.Data.UiCardData>.me.__ItemNeedCout = (int)needCount;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null, true);
        }

        #endregion

        /// <summary>
        /// Puts the translations of the prefab text table (PrebText) on the labels of go that
        /// show a text of the table; the Chinese releases show the prefab's own text.
        /// </summary>
        public void ChangePrebText(GameObject go)
        {
            if (go == null || Game.Ins == null
                || Game.Ins.eReleaseVersion == EReleaseVersion.CHINA || Game.Ins.eReleaseVersion == EReleaseVersion.MALAYSIA)
            {
                return;
            }
            if (m_prebTexts == null)
            {
                PrebTextTableData[] datas = Singleton<Table<PrebTextTableData>>.me.datas;
                if (datas == null)
                {
                    return;
                }
                m_prebTexts = new Dictionary<string, string>();
                foreach (PrebTextTableData data in datas)
                {
                    if (data.StrValue != null && data.StrValueTranslate != null)
                    {
                        m_prebTexts[data.StrValue] = data.StrValueTranslate;
                    }
                }
            }
            foreach (UILabel label in go.GetComponentsInChildren<UILabel>(true))
            {
                string text;
                if (label.text != null && m_prebTexts.TryGetValue(label.text, out text))
                {
                    label.text = text;
                }
            }
        }

        /// <summary>Each frame: the visible screens' update.</summary>
        public void update()
        {
            foreach (PanelBase panel in new List<PanelBase>(m_panels.Values))
            {
                if (panel.IsVisible())
                {
                    panel.update();
                }
            }
        }

        /// <summary>Each GUI pass: the visible screens' OnGui.</summary>
        public void OnGui()
        {
            foreach (PanelBase panel in new List<PanelBase>(m_panels.Values))
            {
                if (panel.IsVisible())
                {
                    panel.OnGui();
                }
            }
        }

        /// <summary>Destroys the screen id (its root) so that the next use makes it again.</summary>
        public static void ReleaseSingle(PanelID id, GameObject root)
        {
            me.m_panels.Remove(id);
            if (root != null)
            {
                UnityEngine.Object.Destroy(root);
            }
        }

        /// <summary>Destroys every screen and forgets the registrations (PanelInit is gone).</summary>
        public static void Release()
        {
            foreach (PanelBase panel in me.m_panels.Values)
            {
                if (panel.Root != null)
                {
                    UnityEngine.Object.Destroy(panel.Root);
                }
            }
            me = null;
        }
    }
}
