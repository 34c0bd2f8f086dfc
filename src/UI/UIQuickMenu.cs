/*
 * Runs a collapsible shortcut panel. Initimp finds its children, hooks the content tween's finish
 * and the two shortcut buttons, then hides the panel. onShow resets the arrow and mask and
 * recomputes the red dots. OnMenuClick flips the open state and plays the content and arrow tweens
 * forward or in reverse, and further taps are blocked until onFinish unlocks them. Each shortcut
 * hides the panel named by m_parentID and then opens its target panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;

namespace UI
{
    /// <summary>
    /// Collapsible shortcut menu; red dots on the collapsed button sum up the ones inside.
    /// </summary>
    public class UIQuickMenu : PanelBase
    {
        private const PanelID id = PanelID.QuickMenu;
        /// <summary>
        /// Names the panel that each shortcut hides before it opens its own target.
        /// </summary>
        public PanelID m_parentID;
        /// <summary>
        /// Set by a menu tap and cleared only by onFinish, so it blocks taps while the slide is
        /// running.
        /// </summary>
        private bool IsLockMenu = false;
        private TweenPosition m_tp;
        /// <summary>
        /// Flipped at tap time rather than when the tween ends, so onFinish reads the state that
        /// was requested.
        /// </summary>
        private bool m_openStat = false;
        private TweenScale m_arrow;
        private GameObject m_mask;
        private GameObject redPoint0_1;
        private GameObject redPoint0_2;
        private GameObject redPoint0_3;
        private GameObject redPoint1;
        private GameObject redPoint1_1;
        private GameObject redPoint2;
        public GameObject mMenuBtn;
        public GameObject mMenuCardBtn;
        public GameObject mMenuTaskBtn;
        private bool isRtHeroNew = false;
        private bool isRtHeroCard = false;
        private bool isRtTask = false;
        public override string GetResPath() { return "UiQuickList.prefab"; }
        public override PanelID GetPanelID() { return PanelID.QuickMenu; }
        protected override void Initimp(List<GameObject> prefabs)
        {
            mMenuBtn = PanelTools.FindChild(Root, "menu");
            m_tp = PanelTools.FindChild<TweenPosition>(Root, "content");
            // NGUI raises onFinished at the end of both forward and reverse plays, so closing the
            // menu also unlocks it.
            m_tp.onFinished.Add(new EventDelegate(onFinish));

            m_arrow = PanelTools.Find<TweenScale>(Root, "menu/JianTou");

            m_mask = PanelTools.FindChild(Root, "mask");

            // These outer dots sit on the collapsed menu. The Find calls below get the dots on the
            // inner buttons.
            redPoint0_1 = PanelTools.FindChild(Root, "RedPoint_1");
            redPoint0_2 = PanelTools.FindChild(Root, "RedPoint_2");
            redPoint0_3 = PanelTools.FindChild(Root, "RedPoint_3");
            redPoint1 = PanelTools.Find(Root,"content/YingXiongButton/RedPoint");
            redPoint1_1 = PanelTools.Find(Root,"content/YingXiongButton/RedPoint1");
            redPoint2 = PanelTools.Find(Root, "content/RenWuButton/RedPoint");
            mMenuCardBtn = PanelTools.Find(Root, "content/YingXiongButton");
            mMenuTaskBtn = PanelTools.Find(Root, "content/RenWuButton");

            UIEventListener.Get(mMenuCardBtn).onClick = OnMenuCardClick;
            UIEventListener.Get(mMenuTaskBtn).onClick = OnMenuTaskClick;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // The arrow is flipped to match the collapsed state.
            m_arrow.transform.localScale = new Vector3(1, -1f, 1f);
            // Hidden because onShow treats the menu as collapsed.
            m_mask.SetActive(false);
            RefreshRedPoint();
            RefreshRedPointChild();
        }

        private void RefreshRedPoint()
        {
            // The same three checks run again in RefreshRedPointChild, so each refresh stays
            // current when called alone.
            isRtHeroNew = Singleton<UiListHeroData>.me.CheckHeroFrag();
            isRtHeroCard = Singleton<UiCardData>.me.CheckRedPointForMain();
            isRtTask = DataMgr.DataManager.getQuestData().CheckRedPoint();

            UpdateRedPoint(redPoint0_3, isRtHeroNew);
            UpdateRedPoint(redPoint0_2, isRtTask);
            // The main dot combines all three sources, while the hero-button dot covers only the
            // two hero checks.
            UpdateRedPoint(redPoint0_1, isRtHeroNew || isRtHeroCard || isRtTask);
        }

        /// <summary>
        /// 刷新子红点
        /// </summary>
        private void RefreshRedPointChild()
        {
            isRtHeroNew = Singleton<UiListHeroData>.me.CheckHeroFrag();
            isRtHeroCard = Singleton<UiCardData>.me.CheckRedPointForMain();
            isRtTask = DataMgr.DataManager.getQuestData().CheckRedPoint();

            // The hero button's main dot shows for fragments or cards, while RedPoint1 shows for
            // fragments only.
            UpdateRedPoint(redPoint1, isRtHeroNew || isRtHeroCard);
            UpdateRedPoint(redPoint1_1, isRtHeroNew);
            UpdateRedPoint(redPoint2, isRtTask);
        }

        private void UpdateRedPoint(GameObject pRedObj, bool p)
        {
            pRedObj.SetActive(p);
        }

        public void OnMenuTaskClick(GameObject go)
        {
            // The parent is hidden first and the task panel is then opened as the only panel.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, m_parentID, null, true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.TaskPanel, null, true);
        }

        public void OnMenuCardClick(GameObject go)
        {
            // Resets the gain data's type before the hero list opens.
            DataMgr.DataManager.getGainData().ResetType();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, m_parentID, null, true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.HeroListPanel, null, true);
        }

        /// <summary>
        /// 点击菜单
        /// </summary>
        public void OnMenuClick(GameObject go)
        {
            // Taps are ignored while the slide tween runs; onFinish unlocks.
            if (IsLockMenu)
            {
                return;
            }
            // The lock is taken before either branch, so an open tap and a close tap both wait for
            // onFinish.
            IsLockMenu = true;
            if (!m_openStat)
            {
                m_openStat = true;
                m_tp.PlayForward();
                m_arrow.PlayForward();
                // Once opened, the outer dots are cleared and the inner ones show the current
                // state.
                redPoint0_1.SetActive(false);
                redPoint0_2.SetActive(false);
                redPoint0_3.SetActive(false);
                RefreshRedPointChild();
            }
            else
            {
                m_openStat = false;
                m_tp.PlayReverse();
                m_arrow.PlayReverse();               
            }
            // The mask follows the new state. For example, a tap while closed sets m_openStat to
            // true and shows the mask.
            m_mask.SetActive(m_openStat);
        }

        /// <summary>
        /// 播放完成
        /// </summary>
        void onFinish()
        {
            
            // Also runs after a reverse play, so the menu unlocks once it has closed.
            IsLockMenu = false;
            if (m_openStat == true)
            {
                //开启引导
                //检测到展开菜单栏  开始检测引导组
                if (Singleton<GuideManager>.me.StartGuide(GuideType.QuickMenuHeroList3) == false) {
                    // The second guide type is tried only when StartGuide returns false for the
                    // first.
                    if (Singleton<GuideManager>.me.StartGuide(GuideType.QuickMenuHeroList4) == false) {
                    } 
                }
            }
        }


        protected override void onHide()
        {
            // Only the flag is reset; the tween keeps its position, so after hiding while open the
            // next tap plays forward again from there.
            m_openStat = false;
            base.onHide();
        }        
    }
}
