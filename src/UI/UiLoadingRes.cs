/*
 * Runs the startup loading screen while the data tables load, then hands over to a login panel.
 * Each show resets the slider, turns on one random tip and sets the picture and hero name. It then
 * starts the TableManager.Init coroutine, registers the progress and completion listeners once,
 * and reads the table count. Every LoadCsvProgress event moves the slider one table forward.
 * update raises LoadCsvComplete once GameData reports the CSV load is complete with no threads
 * left, and onLoadComplete preloads effects and panels before choosing the login panel. The slider
 * is split into a table share and a download share, which SetDownLoadProgress combines.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UiLoadingRes : PanelBase
    {
        /// <summary>
        /// Only the array's length is used here, as the range for the random hero-name index.
        /// </summary>
        string[] textureNames;
        private UISlider sliderProcess;
        private const PanelID id = PanelID.LoadingRes;
        private UITexture m_banShenTexture;
        private UITexture m_bgTexture;
        private UITexture m_2DTexture;
        private UILabel loadValueLable;
        private UILabel heroName;

        /// <summary>
        /// Counts the progress events received since the last OnDelay reset.
        /// </summary>
        private int m_iCurProgress = 0;
        private bool m_bListenersAdded = false;
        /// <summary>
        /// Denominator for progress fractions, kept at least 1 by OnDelay.
        /// </summary>
        private int m_iProgressTotal = 1;
        /// <summary>
        /// Part of the slider given to table loading; the rest (1 - this) belongs to download
        /// progress.
        /// </summary>
        private float m_fTableProgressPer = 1.0f;

        private List<Texture2D> textures = new List<Texture2D>();
        public GameObject[] tips = new GameObject[5];
        public UiLoadingRes()
        {
           
        }

        public override string GetResPath()
        {
            return "UiLoadingResMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LoadingRes;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // The ENGLISH list has 10 entries and every other release has 12, which matches the 12
            // indices GetName covers.
            if (Game.Ins.eReleaseVersion == EReleaseVersion.ENGLISH)
            {
                this.textureNames = new string[]
                {
                    "w001_nvdi",
                    "w001_sanli",
                    "w001_chunri",
                    "w001_kuangsan",
                    "m001_baihuzi",
                    "m001_liweier",
                    "m001_jinmuyan",
                    "m001_feiying"
                    ,
                    "m001_suolong",
                    "m001_xiangjishi"
                };
            }
            else
            {
                this.textureNames = new string
                [12]
                {
                    "w001_yubanmeiqin",
                    "w001_nvdi",
                    "w001_sanli",
                    "w001_chunri",
                    "w001_kuangsan",
                    "m001_baihuzi",
                    "m001_liweier",
                    "m001_jinmuyan",
                    "m001_feiying",
                    "m001_yihui",
                    "m001_suolong",
                    "m001_xiangjishi"
                };
            }
            sliderProcess = PanelTools.Find<UISlider>(Root, "Loading");
            m_banShenTexture = PanelTools.Find<UITexture>(Root, "Texture (1)");
            m_bgTexture = PanelTools.Find<UITexture>(Root, "Bg/Bg2");
            m_2DTexture = PanelTools.Find<UITexture>(Root, "YingXiongXiang/Model");
            loadValueLable = PanelTools.Find<UILabel>(Root, "Loading/ShuZi");
            heroName = PanelTools.Find<UILabel>(Root, "XinXi/MingZi/XingMing");
            // Tip slots 0 to 4 are bound to children named LoadingTips1 to LoadingTips5, and all
            // start inactive.
            for (int i = 0; i < tips.Length; i++)
            {
                tips[i] = PanelTools.Find(Root, "Loading/LoadingTips" + (i + 1));
                tips[i].SetActive(false);
            }
            // With bundles, tables fill 80% of the slider and downloads fill the remaining 20%;
            // without bundles, tables fill the whole slider.
            if (ResourceLoadConfig.IsUseBundle())
            {
                m_fTableProgressPer = 0.8F;
            }
            SetVisible(false);
        }

        public override void update()
        {
            base.update();

            // The flag is cleared before the event is sent, so LoadCsvComplete fires once for each
            // time GameData sets it.
            if (GameData.Ins.mIsCsvLoadingComplete && GameData.Ins.numThreads == 0) 
            {
                GameData.Ins.mIsCsvLoadingComplete = false;
                ObserverEvent.SendEvent(SLG.eEventType.LoadCsvComplete, null);
            }
        }

        /// <summary>
        /// Registers listeners on the first show only, so each table advances progress by one
        /// step.
        /// </summary>
        void OnDelay()
        {
            // The counter is reset on every show so that a second load starts again from zero.
            m_iCurProgress = 0;
            Game.Ins.starupStartCoroutine(TableManager.me.Init());


            if (!m_bListenersAdded)
            {
                m_bListenersAdded = true;
                ObserverEvent.AddEventListener(SLG.eEventType.LoadCsvComplete, onLoadComplete);

                ObserverEvent.AddEventListener(SLG.eEventType.LoadCsvProgress, onLoadPress);
            }

            // The count is read after Init has started and is clamped to 1, so the divisions in
            // onLoadPress and SetDownLoadProgress never divide by zero.
            m_iProgressTotal = TableManager.me.GetLoadTablesCount();

            if (m_iProgressTotal <= 0)
            {
                m_iProgressTotal = 1;
            }
        }

        void onLoadComplete(ObserverEventArgs args)
        {
            Debuger.Log("UiLoadingRes.onLoadComplete:");
            // Preloads one instance of each of six effect prefabs before the loading screen is
            // hidden.
            ResourcesPoolMgr.me.PreInstantiateObjects(1, "UIPrefab/Effect/UI_Effect/", "Card_Effect1", true);
            ResourcesPoolMgr.me.PreInstantiateObjects(1, "UIPrefab/UiEquip2/",         "ui_effect_equip_enhance", true);
            ResourcesPoolMgr.me.PreInstantiateObjects(1, "UIPrefab/UiEquip2/",         "Effect_EquipStrength_New", true);
            ResourcesPoolMgr.me.PreInstantiateObjects(1, "UIPrefab/Effect/UI_Effect/", "Effect_ZhuangBei_XiLian_Lv", true);
            ResourcesPoolMgr.me.PreInstantiateObjects(1, "UIPrefab/Effect/UI_Effect/", "Effect_ZhuangBei_XiLian_Lan", true);
            ResourcesPoolMgr.me.PreInstantiateObjects(1, "UIPrefab/Effect/UI_Effect/", "Effect_ZhuangBei_XiLian_Zi", true);
            PanelManage.me.getPanelById(PanelID.BagPanel);
            PanelManage.me.getPanelById(PanelID.HeroListPanel);
            PanelManage.me.getPanelById(PanelID.TaskPanel);
            PanelManage.me.getPanelById(PanelID.CallHeroPanel);
            PanelManage.me.getPanelById(PanelID.InstancePanel);
            PanelManage.me.getPanelById(PanelID.ActivityMainScenePanel);
            PanelManage.me.getPanelById(PanelID.CardPanel);

            Hide();
            PanelManage.me.BackPrevPanelDel(100);  

            // When mMultiplatform is set, no login panel is opened here.
            if (Game.Ins.mMultiplatform)
            {
            }
            else
            {
                Hide();
                // A login type not listed here opens no panel. Under UseOther the release version
                // decides: Vietnam shares the default LoginPanel, and any version not named falls
                // back to ChinaMainPanel.
                switch (Game.Ins.m_eLoginType)
                {
                    case ELoginType.UseDefault:
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LoginPanel,null,true);
                        break;
                    case ELoginType.UseU8SDK:
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LoginSDKPanel,null,true);
                        break;
                    case ELoginType.UseOther:
                        if (Game.Ins.eReleaseVersion == EReleaseVersion.CHINATAIWAN)
                        {
                            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.TwAccountManager, null, true);
                        }
                        else if (Game.Ins.eReleaseVersion == EReleaseVersion.MALAYSIA)
                        {
                            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MlLoginMain, null, true);
                        }
                        else if (Game.Ins.eReleaseVersion == EReleaseVersion.THAILAND)
                        {
                            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ThaiLoginMain, null, true);
                        }
                        else if (Game.Ins.eReleaseVersion == EReleaseVersion.Vietnam)
                        {
                            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LoginPanel, null, true);
                        }
                        else
                        {
                            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaMainPanel, null, true);
                        }
                        break;
                }
            }
        }

        void onLoadPress(ObserverEventArgs args)
        {
            m_iCurProgress++;

            // Example: 3 of 10 tables with bundles gives fT 0.3, the slider at 0.24 and the label
            // "30%", because the label shows the unscaled table fraction.
            float fT = (float)m_iCurProgress / (float)m_iProgressTotal;
            sliderProcess.value = fT*m_fTableProgressPer;
            loadValueLable.text = (System.Math.Round(fT, 2) * 100) + "%";
        }

        protected override void onShow()
        {
            base.onShow();
            sliderProcess.value = 0;
            for (int i = 0; i < tips.Length; i++)
            {
                tips[i].SetActive(false);
            }
            // The integer Random.Range excludes its upper bound, so one of the five tips, index 0
            // to 4, is turned on.
            tips[UnityEngine.Random.Range(0, tips.Length)].SetActive(true);
            onShowRefresh();
        }

        private void onShowRefresh()
        {
            ShowTexRand();
            OnDelay();
        }

        public void ShowTexRand()
        {
            // The texture and labels are only bound after Initimp, so nothing is done before
            // initialisation.
            if (isInit)
            {
                Debuger.Log("UiTexUseCode/Loading/loading");
                Texture2D banShenTexture = UnityEngine.Resources.Load<Texture2D>("UiTexUseCode/Login/loading");
                m_banShenTexture.mainTexture = banShenTexture;

                // The random index only picks the hero name and is not used to choose a texture.
                int index = UnityEngine.Random.Range(0, textureNames.Length);
                
              // Only the CHINA release shows a name; its 12-entry list keeps the index within
              // GetName's cases.
              if(Game.Ins.eReleaseVersion != EReleaseVersion.CHINA) {
                    heroName.gameObject.SetActive(false);
                } else {
                    heroName.text = GetName(index);
                }
            }
        }

        /// <summary>
        /// Maps indices 0 to 11 to fixed display names; any other index returns string.Empty.
        /// </summary>
        public string GetName(int index)
        {
            string str = string.Empty;
            switch (index)
            {
                case 0:
                    str="炮姐";
                    break;
                case 1:
                    str = "女帝";
                    break;
                case 2:
                    str = "三爷";
                    break;
                case 3:
                    str = "团长";
                    break;
                case 4:
                    str = "时崎狂三";
                    break;
                case 5:
                    str = "白胡船长";
                    break;
                case 6:
                    str = "兵长";
                    break;
                case 7:
                    str = "金木研";
                    break;
                case 8:
                    str = "邪眼";
                    break;
                case 9:
                    str = "不死鸟";
                    break;
                case 10:
                    str = "索隆";
                    break;
                case 11:
                    str = "黑足山治";
                    break;
            }
            return str;
        }
        /// <summary>
        /// Sets the slider directly and ignores the split between table and download shares.
        /// </summary>
        public void SetLoadingProcess(float percent)
        {
            sliderProcess.value = percent;
        }

        /// <summary>
        /// Always switches to LoginPanel, whatever the login type, and turns every tip off.
        /// </summary>
        public void OnFinished()
        {
            Hide();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LoginPanel,null,true);
            for (int i = 0; i < tips.Length; i++)
            {
                tips[i].SetActive(false);
            }
        }

        public void SetDownLoadProgress(float fProgress)
        {
            // Example: with bundles, 8 of 10 tables and fProgress 0.5 give fT = 0.64 and fT1 =
            // 0.1, so the slider shows 0.74; when both are complete it shows 0.8 + 0.2 = 1.
            float fT = (float)m_iCurProgress / (float)m_iProgressTotal * m_fTableProgressPer;

            float fT1 = fProgress * (1 - m_fTableProgressPer);


            sliderProcess.value = fT + fT1;
        }
    }
}
