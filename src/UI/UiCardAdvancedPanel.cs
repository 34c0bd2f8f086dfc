/*
 * Drives the card advancement panel, with three tabs (TuPo, QiangHua, FuMo) over four content
 * views. All state lives in `DataManager.getUiCardAdvancedData()`. Tab clicks change its `mType`,
 * and the arrow buttons move its card index. Each refresh then shows the view matching the
 * resolved `mType`, updates the base info, and resets the tab red dots. The TuPo and CardQuality
 * views share the first tab, because the data's getter picks one of them per card.
 */
using UnityEngine;
using System.Collections.Generic;
using DataMgr;
using Client;
using Client.Data;
using Common;
namespace UI
{
    public class UiCardAdvancedPanel : PanelBase
    {
        private const PanelID id = PanelID.UICardAdvancedPanel;
        /// <summary>
        /// Slots 0, 1 and 2 follow the order of `tabBtnNames`; `UpdateTabState`, `UpdateTabShow`
        /// and the red-dot paths index into them by that order.
        /// </summary>
        public UIToggle[] tabToggles = new UIToggle[3];
        private string[] tabBtnNames = new string[] { "TuPo", "QiangHua", "FuMo" };
        /// <summary>
        /// Holds four views keyed by type; TuPo and CardQuality are separate entries behind one
        /// tab.
        /// </summary>
        public Dictionary<UiAdvancedType, UiCommon> commons;
        public UiCardAdvBaseInfo baseInfoCommon;
        private GameObject tupoRedPoint;
        private GameObject enchantRedPoint;
        private GameObject strengRedPoint;

        public UiCardAdvancedPanel()
        {
        }

        public override PanelID GetPanelID()
        {
            return PanelID.UICardAdvancedPanel;
        }

        public override string GetResPath()
        {
            return "UiTalent.prefab";
        }


        public GameObject getCloseBtn()
        {
            return m_clostBtn;
        }

        /// <summary>
        /// Steps the panel history back before closing, so the close lands on the panel chosen by
        /// the guide step.
        /// </summary>
        public void GuideClosePanel(int step)
        {
            PanelManage.me.BackPrevPanelDel(step);
            OnCloseBtnClick(null);
        }

        public void HideRedPoint()
        {
            baseInfoCommon.HideRedPoint();
            enchantRedPoint.SetActive(false);
            tupoRedPoint.SetActive(false);
            strengRedPoint.SetActive(false);
        }

        /// <summary>
        /// `prefabs` must hold at least two entries, since the TuPo and FuMo views both take
        /// `prefabs[1]`. The panel is built hidden and is shown later through `onShow`.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            commons = new Dictionary<UiAdvancedType, UiCommon>();
            baseInfoCommon = new UiCardAdvBaseInfo(PanelTools.FindChild(Root, "Talent"));
            UIEventListener.Get(PanelTools.FindChild(Root, "ButtonRight")).onClick = OnLeftOrRight;
            UIEventListener.Get(PanelTools.FindChild(Root, "ButtonLeft")).onClick = OnLeftOrRight;

            UiCardAdvancedCommon tupo = PanelTools.FindChild(Root, "TuPo").AddComponent<UiCardAdvancedCommon>();
            tupo.setPrefab(prefabs[1]);

            UiCardFuMoCommon enchant = PanelTools.FindChild(Root, "FuMo").AddComponent<UiCardFuMoCommon>();
            enchant.setPrefab(prefabs[1]);

            commons.Add(UiAdvancedType.TuPo, tupo);
            commons.Add(UiAdvancedType.CardQuality, PanelTools.FindChild(Root, "YingXiongTuPo").AddComponent<UiCardQualityCommon>());
            commons.Add(UiAdvancedType.Strengthen, PanelTools.FindChild(Root, "QiangHua").AddComponent<UiCardEnhanceCommon>());
            commons.Add(UiAdvancedType.Enchant, enchant);
            for (int i = 0; i < tabBtnNames.Length; ++i)
            {
                tabToggles[i] = PanelTools.Find<UIToggle>(Root, "TalentTab/" + tabBtnNames[i]);
                UIEventListener.Get(tabToggles[i].gameObject).onClick = OnTagClick;
            }
            enchantRedPoint = PanelTools.Find(Root, "TalentTab/" + tabBtnNames[2] + "/RedPoint");
            strengRedPoint = PanelTools.Find(Root, "TalentTab/" + tabBtnNames[1] + "/RedPoint");
            // The TuPo red dot sits under `Background`, unlike the other two tabs.
            tupoRedPoint = PanelTools.Find(Root, "TalentTab/" + tabBtnNames[0] + "/Background/RedPoint");

            //顶部铜币
            UIEventListener.Get(PanelTools.Find(Root, "Talent/DaShiButton")).onClick = OnMasterGrowthBtnClick;

            GameObject topMoneyPerfab = Singleton<ResourcesPoolMgr>.me.GetResource("UIPrefab/TopMoney/UiTopMoney");
            GameObject topMoneyRoot = PanelTools.AddChild(Root, topMoneyPerfab);
            topMoneyRoot.AddComponent<TopMoney>();

            SetVisible(false);
        }

        protected override void onShow()
        {
            // The base info is refreshed first, then the content view, then tab visibility, then
            // the selected tab and the red dots, all from the current `mType` and shown card.
            base.onShow();
            baseInfoCommon.UpdateShow();
            UpdateCommon();
            UpdateTabShow();
            UpdateTabState();
            UpdateRedPoint();
            // The non-forced enchant guide is only checked, after 0.1 seconds, when guide step 84
            // does not start.
            if (!Singleton<GuideManager>.me.StartGuide(GuideType.GuideStep84))
            {
                Game.Ins.InvokeFun(checkNoFGuide, 0.1f);
            }
            baseInfoCommon.updatexuanzhong();

            DataManager.getInstaceDescData().isCanSweep = true;
        }

        void checkNoFGuide()
        {
            GuideBase guide = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.GuideEnchant);
            if (guide.IsFitCondition())
            {
                guide.ProcessGuide();
            }
        }

        public void UpdateTabState()
        {
            // The resolved `mType` is used, so CardQuality also selects the first tab.
            switch (DataMgr.DataManager.getUiCardAdvancedData().mType)
            {
                case UiAdvancedType.Strengthen:
                    tabToggles[1].Set(true);
                    break;
                case UiAdvancedType.Enchant:
                    tabToggles[2].Set(true);
                    break;
                case UiAdvancedType.TuPo:
                case UiAdvancedType.CardQuality:
                    tabToggles[0].Set(true);
                    break;
            }
        }

        private void UpdateTabShow()
        {
            // Tab 2 (FuMo) depends on the `CardEnhant` unlock and tab 1 (QiangHua) on
            // `CardEnchance`.
            tabToggles[2].gameObject.SetActive(Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.CardEnhant));
            tabToggles[1].gameObject.SetActive(Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.CardEnchance));
        }

        private void OnMasterGrowthBtnClick(GameObject go)
        {
            // TuPo and CardQuality both fall through to `CardCultivate`.
            MasterGrowthType type = MasterGrowthType.CardCultivate;
            switch (DataMgr.DataManager.getUiCardAdvancedData().mType)
            {
                case UiAdvancedType.Enchant:
                    type = MasterGrowthType.CardEnchant;
                    break;
                case UiAdvancedType.Strengthen:
                    type = MasterGrowthType.CardEnhance;
                    break;
                default:
                    break;
            }

            DataMgr.DataManager.getMasterGrowthData().OpenMasterGrowData(type, DataMgr.DataManager.getUiCardAdvancedData().m_showCard);
            // This panel is hidden while the master growth view opens.
            SetVisible(false);
        }
        public void UpdateBaseInfo()
        {
            baseInfoCommon.UpdateNetBack();
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
        }

        protected override void onHide()
        {
            base.onHide();
            baseInfoCommon.ResetId();
        }

        //更新各个tab 的界面
        public void UpdateCommon()
        {
            // Each view is compared with the resolved type, so at most one is shown. Only one of
            // the TuPo and CardQuality views can match.
            UiAdvancedType type = DataMgr.DataManager.getUiCardAdvancedData().mType;
            foreach (KeyValuePair<UiAdvancedType, UiCommon> pair in commons)
            {
                if (pair.Key == type)
                {
                    pair.Value.Show();
                }
                else
                {
                    pair.Value.Hide();
                }
            }
        }

        public void UpdateRedPoint()
        {
            // Each tab's dot uses `CheckRedPoint` with one tab type, so no combined check is made
            // here.
            enchantRedPoint.SetActive(
                    DataMgr.DataManager.getUiCardAdvancedData().CheckRedPoint(DataMgr.DataManager.getUiCardAdvancedData().m_showCard, UiAdvancedType.Enchant));
            tupoRedPoint.SetActive(
                    DataMgr.DataManager.getUiCardAdvancedData().CheckRedPoint(DataMgr.DataManager.getUiCardAdvancedData().m_showCard, UiAdvancedType.TuPo));

            strengRedPoint.SetActive(
                    DataMgr.DataManager.getUiCardAdvancedData().CheckRedPoint(DataMgr.DataManager.getUiCardAdvancedData().m_showCard, UiAdvancedType.Strengthen));
            CheckEnhanceRedPoint();
        }

        private void CheckEnhanceRedPoint()
        {
            // If the strengthen tab is already open, its dot is cleared at once and the card's
            // `enchantRed` flag is set.
            if(strengRedPoint.activeSelf && DataManager.getUiCardAdvancedData().mType==UiAdvancedType.Strengthen)
            {
                DataManager.getUiCardAdvancedData().ChangeStrengthRed();
                strengRedPoint.SetActive(false);
            }
        }

        private void OnLeftOrRight(GameObject go)
        {
            // Any button whose name contains "Left" goes back; everything else, such as
            // `ButtonRight`, goes forward.
            if (go.name.Contains("Left"))
            {
                DataManager.getUiCardAdvancedData().PreIndex();
            }
            else
            {
                DataManager.getUiCardAdvancedData().NextIndex();
            }
            // The card changes here, so the base info, the view (which can switch between TuPo and
            // CardQuality) and the red dots are all refreshed.
            baseInfoCommon.UpdateShow();
            UpdateCommon();
            UpdateRedPoint();
        }

        private void OnTagClick(GameObject go)
        {
            Debuger.Log(go.name);
            UiAdvancedType type;
            switch (go.name)
            {
                case "TuPo":
                    type = UiAdvancedType.TuPo;
                    break;
                case "QiangHua":
                    type = UiAdvancedType.Strengthen;
                    break;
                case "FuMo":
                    type = UiAdvancedType.Enchant;
                    break;
                // Unknown object names fall back to TuPo.
                default:
                    type = UiAdvancedType.TuPo;
                    break;
            }
            UpdateTag(type);
            // Runs after `UpdateTag`, so opening the strengthen tab clears its dot in the same
            // click.
            CheckEnhanceRedPoint();
        }

        public void UpdateTag(UiAdvancedType _type)
        {
            // This compares with the resolved value. Clicking TuPo while CardQuality is showing
            // does not return early: it stores TuPo, then the view reloads and resolves to
            // CardQuality again. Red dots are not refreshed on this path.
            if (_type == DataMgr.DataManager.getUiCardAdvancedData().mType)
            {
                return;
            }
            DataMgr.DataManager.getUiCardAdvancedData().mType = _type;
            baseInfoCommon.UpdateShow();
            UpdateCommon();
        }
    }
}
