using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// One screen. PanelManage makes it through the factory PanelInit registers for its PanelID,
    /// puts an instance of its first prefab under the UI root as Root and hands all its prefabs
    /// to Initimp, which finds the screen's parts (and usually hides it). SetVisible shows and
    /// hides Root and calls onShow/onHide; while it is visible PanelManage passes it update and
    /// OnGui each frame. The close button a screen keeps in m_clostBtn calls OnCloseBtnClick.
    /// </summary>
    public abstract class PanelBase
    {
        private GameObject m_root;

        /// <summary>Set once Initimp has run.</summary>
        protected bool isInit;

        /// <summary>The screen's close button; clicking it calls OnCloseBtnClick.</summary>
        protected GameObject m_clostBtn;

        /// <summary>When set, each show puts the screen above the screens shown before it.</summary>
        protected bool m_IsCanSetDepth;

        /// <summary>How often a pop-up has been raised since its depth was last reset (the screens keep it).</summary>
        protected int mDepthCount;

        /// <summary>Set by the pop-ups that open and close with an ease.</summary>
        protected bool mIsCanEase;

        public GameObject Root
        {
            get { return m_root; }
        }

        public abstract string GetResPath();

        public abstract PanelID GetPanelID();

        /// <summary>Destroys an object of the screen (the screens call it as a MonoBehaviour would).</summary>
        protected static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }

        protected abstract void Initimp(List<GameObject> prefabs);

        /// <summary>
        /// Builds the screen on root from its prefabs (PanelManage calls it once).
        /// </summary>
        public void Init(GameObject root, List<GameObject> prefabs)
        {
            m_root = root;
            Initimp(prefabs);
            if (m_clostBtn != null)
            {
                UIEventListener listener = UIEventListener.Get(m_clostBtn);
                // A screen that gave its close button its own handler keeps it.
                if (listener.onClick == null)
                {
                    listener.onClick = OnCloseBtnClick;
                }
            }
            isInit = true;
            onInitView();
        }

        public virtual void SetVisible(bool value)
        {
            if (m_root == null)
            {
                return;
            }
            bool wasVisible = m_root.activeSelf;
            m_root.SetActive(value);
            if (value)
            {
                if (!wasVisible)
                {
                    onEnable();
                }
                if (m_IsCanSetDepth)
                {
                    Singleton<Common.GameUIManager>.me.SetUIPanelDepth(m_root);
                }
                onShow();
            }
            else if (wasVisible)
            {
                onHide();
            }
        }

        public bool IsVisible()
        {
            return m_root != null && m_root.activeSelf;
        }

        public virtual void Hide()
        {
            SetVisible(false);
        }

        /// <summary>Called once the screen has been built (after Initimp).</summary>
        protected virtual void onInitView()
        {
        }

        /// <summary>Called when the screen turns visible, before onShow.</summary>
        protected virtual void onEnable()
        {
        }

        /// <summary>Called each time the screen is shown.</summary>
        protected virtual void onShow()
        {
        }

        /// <summary>Called when a visible screen is hidden.</summary>
        protected virtual void onHide()
        {
        }

        /// <summary>Each frame while the screen is visible.</summary>
        public virtual void update()
        {
        }

        /// <summary>Each GUI pass while the screen is visible.</summary>
        public virtual void OnGui()
        {
        }

        /// <summary>
        /// A pop-up over the screen last switched to, while that screen shows, is only hidden; closing
        /// any other screen (that screen itself, or a fight's result shown alone) goes back to the one before.
        /// </summary>
        protected virtual void OnCloseBtnClick(GameObject go)
        {
            PanelID id = GetPanelID();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, id, null, GameData.m_panelId != id && PanelManage.me.IsVisiblePanelById(GameData.m_panelId));
        }
    }
}
