/*
 * Drives the gem screen for the card currently selected in UiCardData. The shared GemStoneData
 * holds the active tab (gemType), the card (_card) and the selected gem's detail data, and each
 * refresh reads them from there. One UiCommon view per GemType is registered at init, and
 * UpdateCommon shows the one matching gemType and hides the rest. Tab clicks go through OnTagClick
 * to UpdateTag, which writes gemType first and then refreshes highlights, red points and views.
 * The left/right buttons move to another card and reset to the Detail tab, and closing also resets
 * to Detail. GemTag wraps one tab's toggle, highlight sprite and red point.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
namespace UI
{
    public class GemstoneMain : PanelBase
    {
        private PanelID id = PanelID.GemMain;

        /// <summary>
        /// Filled in Initimp with exactly three entries: Detail, Tupo and Enhance. UpdateCommon and
        /// GetCommon look views up here by gemType.
        /// </summary>
        public System.Collections.Generic.Dictionary<GemType, UiCommon> gemCommons = new System.Collections.Generic.Dictionary<GemType, UiCommon>();
        GemStoneData m_gemData;
        /// <summary>
        /// Fetched from DataMgr on first read and cached after that.
        /// </summary>
        public GemStoneData GemData
        {
            get
            {
                if (m_gemData == null)
                    m_gemData = DataMgr.DataManager.getGemData();
                return m_gemData;
            }
        }

        /// <summary>
        /// Indexed in the same order as tabBtnNames: 0 is Detail, 1 is Tupo, 2 is Enhance.
        /// UpdateTabState and UpdateUi rely on this order.
        /// </summary>
        public GemTag[] tabToggles = new GemTag[3];
        public GemBaseInfo gemBaseInfo;
        GameObject detailParent, uneuipAddBtn, leftBtn, rightBtn;
        public GameObject unequipepParent;
        GameObject btnButtonLeft, btnButtonRight,btnMaster;
        /// <summary>
        /// These names are both the child paths under GemstoneTab and the strings that OnTagClick
        /// switches on, so renaming a node means changing both places.
        /// </summary>
        string[] tabBtnNames = new string[] {"XiangQing", "TuPo", "QiangHua" };
        public GemDetailCommon detailCommon;
        GameObject wearEffect;
        UITweener tween;


        UILabel lblproTiSHi;

        public override string GetResPath()
        {
            return string.Empty;
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            GameObject obj = PanelTools.Find(Root, "GemstoneTalent");
            gemBaseInfo = new GemBaseInfo(obj);
            detailParent = PanelTools.Find(Root, "XiangQing");
            unequipepParent = PanelTools.Find(Root, "Unequipped");
            uneuipAddBtn = PanelTools.Find(unequipepParent, "Gemstone");
            btnMaster = PanelTools.Find(obj, "DaShiButton");
            // The view components are added at runtime. The Detail entry must stay a
            // GemDetailCommon, because UpdatePutOffEffect casts it back to that type.
            gemCommons.Add(GemType.Detail, detailParent.AddComponent<GemDetailCommon>());
            gemCommons.Add(GemType.Tupo, PanelTools.Find(Root, "GemstoneTuPo").AddComponent<GemBreakCommon>());
            gemCommons.Add(GemType.Enhance, PanelTools.Find(Root, "QiangHua").AddComponent<GemEnhanceCommon>());
            for (int i = 0; i < tabBtnNames.Length; i++)
            {
                tabToggles[i] = new GemTag();
                tabToggles[i].Init(PanelTools.Find(Root, "GemstoneTab/" + tabBtnNames[i]));
                // All three tabs share one handler, which tells them apart by the clicked object's
                // name.
                UIEventListener.Get(tabToggles[i].root).onClick = ((GameObject go) => { OnTagClick(go); });
            }
            UIEventListener.Get(uneuipAddBtn).onClick = ((GameObject go) => { SelectHandle(go); });
            btnButtonLeft = PanelTools.Find(Root, "ButtonLeft");
            btnButtonRight = PanelTools.Find(Root, "ButtonRight");
            wearEffect = PanelTools.Find(Root, "Unequipped/WearEffect");
            lblproTiSHi = PanelTools.Find<UILabel>(Root, "Unequipped/WearEffect/ShuXing/Label");
            tween = wearEffect.GetComponent<UITweener>();
            // When the put-off tween ends, TweenFinish hides the effect again.
            tween.onFinished.Add(new EventDelegate(TweenFinish));
            UIEventListener.Get(btnButtonLeft).onClick = ((GameObject go) => { BtnChangeHandle(go); });
            UIEventListener.Get(btnButtonRight).onClick = ((GameObject go) => { BtnChangeHandle(go); });
            UIEventListener.Get(btnMaster).onClick = ((GameObject go) => { OnMasterClick(go); });
            // Loads the shared top money bar prefab, attaches it under this panel and adds its
            // TopMoney component.
            GameObject topMoney=Singleton<ResourcesPoolMgr>.me.GetResource("UIPrefab/TopMoney/UiTopMoney");
            GameObject topRoot = PanelTools.AddChild(Root, topMoney);
            topRoot.AddComponent<TopMoney>();
             // The panel starts hidden and is shown through the panel switching calls.
             SetVisible(false);
        }

        /// <summary>
        /// 选择镶嵌
        /// </summary>
        /// <param name="go"></param>
        void SelectHandle(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GemSelect, null);
        }
        /// <summary>
        /// 点击切换武将
        /// </summary>
        /// <param name="go"></param>
        void BtnChangeHandle(GameObject go)
        {
            // The same handler serves both arrows, so the clicked object picks the direction. Any
            // other object skips the card change but still runs the refresh below.
            if (go == btnButtonLeft.gameObject)
            {
                Singleton<UiCardData>.me.SetPrev();
            }
            else if (go == btnButtonRight.gameObject)
            {
                Singleton<UiCardData>.me.SetNext();
            }
            // Switching card always lands on the Detail tab, written into shared data before
            // UpdateTag reads it.
            DataMgr.DataManager.getGemData().gemType = GemType.Detail;
            UpdateTag(GemType.Detail);
            // The new card is copied into the gem data first. The gem at the remembered
            // indexDetail slot is then turned into the detail data, so the same slot position
            // stays selected across cards.
            DataMgr.DataManager.getGemData()._card = Singleton<UiCardData>.me.card;
            GemStone tmp = DataMgr.DataManager.getGemData().SetGemstone(DataMgr.DataManager.getGemData().indexDetail);
            DataMgr.DataManager.getGemData().SetDetaiData(tmp);
            gemBaseInfo.UpdateModle();
            Singleton<UiCardData>.me.UpdateCard();
            UpdateUi();
        }
        /// <summary>
        /// 前往大师页面
        /// </summary>
        /// <param name="go"></param>
        void OnMasterClick(GameObject go)
        {
            // This panel is hidden before GoToMasterPanel runs.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.GemMain, null);
            GemData.GoToMasterPanel();

        }
        protected override void onShow()
        {
            base.onShow();
            UpdateUi();
        }
        /// <summary>
        /// 更新页面
        /// 主要是更新红点
        /// </summary>
        public void UpdateUi()
        {
            // UpdateTag runs UpdateCommon again when detail data exists. The first call here still
            // refreshes the views when there is no detail data and UpdateTag returns early.
            UpdateCommon();
            gemBaseInfo.updateShow();
            gemBaseInfo.UpdateSelcetState();
            // The card is synced from UiCardData before tab and red point work reads the gem data.
            DataMgr.DataManager.getGemData()._card = Singleton<UiCardData>.me.card;
            UpdateTag(DataMgr.DataManager.getGemData().gemType);
            tabToggles[0].SetRed(GemData.IsDetailRed(DataMgr.DataManager.getGemData()._detailData));
            tabToggles[1].SetRed(gemBaseInfo.IsBreakRed());
        }

        /// <summary>
        /// 更新depth信息
        /// </summary>
        public void UpdateCommon(bool isUpdateDepth=true)
        {
            // Hides the unequipped part, shows only the view whose key equals the current gemType
            // and hides the others. Pass false to skip UpdateDepth on the shown view.
            GemType _type = DataMgr.DataManager.getGemData().gemType;
            unequipepParent.SetActive(false);
            foreach (var item in gemCommons)
            {
                if (item.Key == _type)
                {
                    item.Value.Show();
                    if(isUpdateDepth)
                    {
                        item.Value.UpdateDepth();
                    }
                   
                }
                else
                {
                    item.Value.Hide();
                }
            }
        }



        /// <summary>
        /// With the default false, the detail part is shown and the unequipped part hidden. True
        /// swaps them.
        /// </summary>
        public void SetShowUnEquipPart(bool isShow = false)
        {
            detailParent.SetActive(!isShow);
            unequipepParent.SetActive(isShow);
        }
        /// <summary>
        /// 摘下宝石成功
        /// </summary>
        public void UpdatePutOffEffect()
        {

            // The effect is shown and the tween restarted from its first frame, so a second
            // put-off replays it in full. The label joins a localized prefix with the Detail
            // view's properShow text.
            wearEffect.SetActive(true);
            tween.ResetToBegin();
            tween.PlayForward();
            lblproTiSHi.text = Singleton<StringManager>.me.GetById(StringIndex.Name1486) +   ((GemDetailCommon)gemCommons[GemType.Detail]).properShow;

        }

        void TweenFinish()
        {
            wearEffect.SetActive(false);
        }
        /// <summary>
        /// 切换页面
        /// </summary>
        /// <param name="go"></param>
        void OnTagClick(GameObject go)
        {
          // Without detail data no tab can open. The current tab state is drawn, then every toggle
          // is cleared so no tab looks selected, and a tip is shown for 2.
          if(GemData._detailData==null)
            {
                UpdateTabState();
                for (int i = 0; i < tabToggles.Length; i++)
                {
                    tabToggles[i].Set(false);
                }
                 GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1485),2);
                return;
            }
            // An unknown name falls through with Detail.
            GemType _type = GemType.Detail;
            bool isOpen = true;
            switch (go.name)
            {
                case "XiangQing":
                    _type = GemType.Detail;
                    break;
                case "TuPo":
                    _type = GemType.Tupo;
                    // Tupo needs the GemStonePos2 unlock and Enhance needs GemStonePos4. When
                    // locked, gemType stays unchanged.
                    if (!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GemStonePos2))
                    {
                        isOpen = false;
                    }
                    break;
                case "QiangHua":
                    _type = GemType.Enhance;
                    if (!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GemStonePos4))
                    {
                        isOpen = false;
                    }
                    break;
                default:
                    break;
            }
            if (isOpen)
                UpdateTag(_type);
            // Always redraws from the stored gemType. After a locked tab click this moves the
            // highlight back to the tab that is still active.
            UpdateTabState();

        }

        /// <summary>
        /// 更新当前标签页
        /// </summary>
        /// <param name="_type"></param>
        public void UpdateTag(GemType _type)
        {
            // gemType is written before any refresh, because UpdateTabState and UpdateCommon both
            // read it from shared data.
            DataMgr.DataManager.getGemData().gemType = _type;
            UpdateTabState();
            gemBaseInfo.updateShow(false);
            // With no detail data the tab highlight still moves, but the views are not switched
            // and a tip is shown instead.
            if (GemData._detailData == null)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1485), 2);
                return;
            }
            UpdateCommon();

        }
        /// <summary>
        /// 更新页面状态
        /// </summary>
        public void UpdateTabState()
        {
            GemType _type = DataMgr.DataManager.getGemData().gemType;
            // All tabs are cleared first, so exactly one is selected when gemType is Detail, Tupo
            // or Enhance, and none for any other value.
            ResetToggle();

            switch (_type)
            {
                case GemType.Detail:
                    tabToggles[0].Set(true);
                    break;
                case GemType.Tupo:
                    tabToggles[1].Set(true);
                    break;
                case GemType.Enhance:
                    tabToggles[2].Set(true);
                    // The Enhance red point is cleared whenever that tab is selected and is never
                    // turned on in this class.
                    tabToggles[2].SetRed(false);
                    break;
                default:
                    break;
            }


            // Red points for the Detail and Tupo tabs are recomputed on every state refresh,
            // whichever tab is active.
            tabToggles[0].SetRed(GemData.IsDetailRed(DataMgr.DataManager.getGemData()._detailData));
            tabToggles[1].SetRed(gemBaseInfo.IsBreakRed());
        }

        public void ResetToggle()
        {
            for (int i = 0; i < tabToggles.Length; i++)
            {
                tabToggles[i].Set(false);
            }
        }

        /// <summary>
        /// Returns null for a GemType that was not registered in Initimp.
        /// </summary>
        public UiCommon GetCommon(GemType type)
        {
            if (gemCommons.ContainsKey(type))
            {
                return gemCommons[type];
            }
            return null;
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            // The card index in UiCardData is reset to the card gemBaseInfo reports before the
            // base close runs.
            int cardId = gemBaseInfo.GetCardId();
            Singleton<UiCardData>.me.ResetSetCardIndex(cardId);
            base.OnCloseBtnClick(go);
            Singleton<UiCardData>.me.buttonType = UiCardData.NButtonType.NGemType;
            // Reset so the next open starts on the Detail tab.
            GemData.gemType = GemType.Detail;
        }

    }


    public class GemTag
    {
        public GameObject root;
        GameObject redPoint, spriteChoose;
        public UIToggle toogle;

        public GemTag()
        {

        }
        /// <summary>
        /// Must run before SetRed or Set, which use the children found here.
        /// </summary>
        public void Init(GameObject root)
        {
            this.root = root;
            redPoint = PanelTools.Find(root, "RedPoint");
            spriteChoose = PanelTools.Find(root, "Background");
            toogle = root.GetComponent<UIToggle>();
        }

        public void SetRed(bool isShowRed)
        {
            redPoint.SetActive(isShowRed);
        }

        /// <summary>
        /// Keeps the Background sprite and the UIToggle state together.
        /// </summary>
        public void Set(bool isChoose)
        {
            spriteChoose.SetActive(isChoose);
            toogle.Set(isChoose);
        }
    }




}
