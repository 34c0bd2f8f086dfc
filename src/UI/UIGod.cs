/*
 * Runs the god-animal panel: a stacked list of god cards, a talent tab with eight talent slots, a
 * property tab with computed stats and two skills, an experience bar for levelling, and an
 * "obtain" view for gods the player does not own. Initimp must run first, because it looks up the
 * widgets and wires every button. onShow builds the list once from the god data's card list and
 * only refreshes ownership on later shows. Clicking an item goes through onCenter, which stores
 * the selection in m_curGodData and in the god data's mCardData, restacks the list and switches
 * between the owned and unowned views. Talent, property and upgrade views all read that shared
 * selection, and propertyState remembers which tab is chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Client;
using DataMgr;
using Common;
using Client.Data;

namespace UI
{
    public class UIGod : PanelBase
    {
        const PanelID id = PanelID.GodPanel;
        /// <summary>
        /// Resolved once when the panel object is constructed. updateGodProperty indexes it by
        /// mCurGodIndex, so property tips exist only for gods at list positions 0 to 2.
        /// </summary>
        string[] m_godAnimalTips = { Singleton<StringManager>.me.GetById(StringIndex.Name702), Singleton<StringManager>.me.GetById(StringIndex.Name703), Singleton<StringManager>.me.GetById(StringIndex.Name704) };

        /// <summary>
        /// Cloned once per god when onShow first builds the list; it is taken from prefabs[1].
        /// </summary>
        GameObject itemPrefab;

        /// <summary>
        /// Kept in the same order as the god data's sorted m_cardGods, and each item's id equals
        /// its index here. An empty list means onShow has not built the list yet.
        /// </summary>
        List<GodItem> m_items = null;

        List<GameObject> mListGos = null;

        UIPanel m_listPanel = null;

        UICenterOnChild m_center = null;

        /// <summary>
        /// Number of gods found when the list was built. It serves as the loop bound for later
        /// refreshes and as the base for the draw-depth values in updateDepth.
        /// </summary>
        int m_maxDepth = 0;


        // list
        List<GodTanlentItem> m_godSkillItems;

        /// <summary>
        /// Table row of the selected god. It stays null until the first onCenter, so the property
        /// and talent code that reads it must run after a selection.
        /// </summary>
        CardTableData m_curGodData;
        /// <summary>
        /// Index of the talent slot last clicked. It is passed back into slot updates so the
        /// selection survives a refresh, and onCenter resets it to 0 when the god changes.
        /// </summary>
        int m_index = 0;
        /// <summary>
        /// Position of the selected god in m_items, set by updateDepth.
        /// </summary>
        int mCurGodIndex = 0;

        GodModel _godmodel = null;
        UISprite m_godIcon;
        UILabel m_godNameLable;
        UILabel m_godSoulLable;
        UILabel m_skillNameLable;
        UILabel m_skillLevelLable;
        UILabel m_skillCurDesc;
        UILabel m_skillNextDesc;
        public UIButton m_activationBtn;
        UILabel m_activationCoinLable;

        GameObject m_propertyBtn;
        GameObject m_TianFuBtn;
        GameObject m_propertyPanel, m_tanlentPanel, m_soulPanel, m_skillParent, m_unHaveGodPanel, m_TianFuPanel;

        UITexture m_godImg;
        UILabel m_godImgLabel;
        UILabel m_Name;
        UILabel m_des;

        GameObject m_FragPlusBtn;
        GameObject m_unOpenLable;
        GameObject m_GodStrengthTip;
        /// <summary>
        /// Tip prefab from prefabs[2]. onDelayFun clones it into m_GodStrengthTip the first time
        /// the guide tip is needed.
        /// </summary>
        GameObject mTipItem;
        GameObject m_effectUpgrade;

        /// <summary>
        /// Opens the item-gain panel for curItemId, which updateSingleSkillInfo sets to the
        /// material needed by the talent last shown. It is 0 if no talent has been shown yet.
        /// </summary>
        private void OnOpenGainPanel(GameObject go)
        {
            UIHeroGain gain = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
            gain.m_GainTypeNum = 1;
            //获取
            DataManager.getGainData().SetType(PanelFromType.GodAnimal);
            gain.m_GainItemId = curItemId;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel);
        }

        // detail

        GameObject m_proGodSkill1, m_proGodSkill2;

        UISprite m_proGodQuality, m_proGodIcon;

        UILabel m_proGodName, m_proGodDesc, m_proGodHp, m_proGodAttack,
            m_proGodDef, m_proGodMagicDef, m_proGodSpeed, m_proGodCrit, m_proGodBeCrit, m_proGodBeHit, m_proGodDodge;

        UILabel m_GodLevelMax;


        UISprite m_skill1_icon, m_skill2_icon;
        UILabel m_skill1_name, m_skill1_level, m_skill2_name, m_skill2_level;


        GameObject m_uplevelPanel;

        UISlider m_expSlider;
        UILabel m_level, m_expNum, m_lTips;

        GameObject godUpLevelEffect;
        /// <summary>
        /// Experience needed to finish the current god level, read from the level table by
        /// updateUplevel.
        /// </summary>
        int _totalExp;

        /// <summary>
        /// True while the guide tip should be kept visible. It is set with the tip in onDelayFun,
        /// so whenever it is true m_GodStrengthTip already exists, and OnActivationHandle clears
        /// it.
        /// </summary>
        bool isShowStrengthTip = false;
        /// <summary>
        /// Bag item id for the shown talent's cost, used by the gain panel.
        /// </summary>
        int curItemId;

        /// <summary>
        /// True while the property tab is selected. onCenter and UpdateAll keep it, so switching
        /// gods stays on the same tab, while onHide resets it to the talent tab.
        /// </summary>
        bool propertyState = false;

        public override string GetResPath()
        {
            return "UiGodAnimalMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.GodPanel;
        }

        /// <summary>
        /// Expects prefabs[1] to be the list item and prefabs[2] to be the guide tip. It caches
        /// every fixed widget by hierarchy path, so a renamed child in the prefab breaks the lookup
        /// here. The panel then starts hidden with the talent tab selected.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            itemPrefab = prefabs[1];
            mTipItem = prefabs[2];

            m_clostBtn = PanelTools.Find(Root, "Back/BackButton");

            m_listPanel = PanelTools.FindChild<UIPanel>(Root, "Panel");

            m_center = PanelTools.FindChild<UICenterOnChild>(m_listPanel.gameObject, "Grid");


            m_items = new List<GodItem>();

            mListGos = new List<GameObject>();

            m_godSkillItems = new List<GodTanlentItem>();

            m_godNameLable = PanelTools.Find<UILabel>(Root, "GodAnimalName/Name");
            m_soulPanel = PanelTools.Find(Root, "TianFuPanel/ShenHunZongShu");
            m_godSoulLable = PanelTools.FindChild<UILabel>(m_soulPanel, "ShenhunLabel");
            m_godIcon = PanelTools.FindChild<UISprite>(m_soulPanel, "Bg");


            m_tanlentPanel = PanelTools.Find(Root, "TianFuPanel/ShenHun");
            m_skillNameLable = PanelTools.FindChild<UILabel>(m_tanlentPanel, "TianFuMing");
            m_skillLevelLable = PanelTools.FindChild<UILabel>(m_tanlentPanel, "TianFuDengJi");
            m_skillCurDesc = PanelTools.FindChild<UILabel>(m_tanlentPanel, "DangQianMiaoShu");
            m_skillNextDesc = PanelTools.FindChild<UILabel>(m_tanlentPanel, "XiaJiMiaoShu");
            m_activationBtn = PanelTools.Find<UIButton>(m_tanlentPanel, "TianFuXiangQing/JiHuoButton");
            // The cost label and upgrade effect are children of the activation button, so they are
            // found under the button rather than under Root.
            m_activationCoinLable = PanelTools.FindChild<UILabel>(m_activationBtn.gameObject, "ShuLiang");
            m_effectUpgrade = PanelTools.Find(m_activationBtn.gameObject, "TuBiao/Effect_DianShuXiaoHao");

            m_propertyPanel = PanelTools.Find(Root, "UiAnchorLeft");

            m_propertyBtn = PanelTools.Find(Root, "ShuXingButton");
            m_TianFuBtn = PanelTools.Find(Root, "TianFuButton");

            m_FragPlusBtn = PanelTools.Find(Root, "TianFuPanel/ShenHunZongShu/ShenHunHuoQu");
            m_TianFuPanel = PanelTools.Find(Root, "TianFuPanel");

            UIEventListener.Get(m_FragPlusBtn).onClick = OnOpenGainPanel;
            UIEventListener.Get(m_activationBtn.gameObject).onClick = OnActivationHandle;
            UIEventListener.Get(m_propertyBtn).onClick = OnOpenPropertyHandle;
            UIEventListener.Get(m_TianFuBtn).onClick = OnOpenTianFuHandle;

            // The model behaviour is added at runtime to the "God" node. The level-up effect
            // beneath it starts off and is restarted by PlayEffect.
            _godmodel = PanelTools.FindChild(Root, "God").AddComponent<GodModel>();
            godUpLevelEffect = PanelTools.Find(Root, "God/TY_SJ_Upgrade");
            godUpLevelEffect.SetActive(false);
            m_skillParent = PanelTools.Find(Root, "TianFuPanel/TianFuKaiQi");

            m_unOpenLable = PanelTools.FindChild(Root, "TianFuWeiKaiQi");

            m_lTips = PanelTools.Find<UILabel>(m_propertyPanel, "ShuXing/ZhaoHuanTiaoJian");

            m_effectUpgrade.SetActive(false);

            // upgrade -----
            m_uplevelPanel = PanelTools.FindChild(Root, "ShengJi");

            m_GodLevelMax = PanelTools.Find<UILabel>(m_uplevelPanel, "DengJiShangXian/Label");
            m_expSlider = PanelTools.FindChild<UISlider>(m_uplevelPanel, "JinYan");
            m_level = PanelTools.FindChild<UILabel>(m_uplevelPanel, "Label");
            m_expNum = PanelTools.FindChild<UILabel>(m_expSlider.gameObject, "Shu");

            UIEventListener.Get(PanelTools.FindChild(m_uplevelPanel, "Button")).onClick = OnupLevelHandle;
            UIEventListener.Get(PanelTools.FindChild(m_uplevelPanel, "JiaButton")).onClick = OnOpenUpLevelHandle;



            // Hidden until the panel manager shows it. The tab widgets are set here so the first
            // show opens on the talent tab.
            SetVisible(false);
            m_propertyPanel.SetActive(false);
            m_TianFuPanel.SetActive(true);

            SetTab(m_TianFuBtn, true);
            SetTab(m_propertyBtn, false);
        }

        /// <summary>
        /// Sends the level-up request. upLevelForUpdateView is passed in as the callback that
        /// refreshes the view afterwards.
        /// </summary>
        private void OnupLevelHandle(GameObject go)
        {

            DataManager.getGodData().SendUplevel(upLevelForUpdateView);


        }

        /// <summary>
        /// Centering on the current item again reloads mCardData from the card list, so the new
        /// level and experience reach the talents, the model and the bar.
        /// </summary>
        public void upLevelForUpdateView()
        {
            onCenter(m_items[mCurGodIndex].gameObject);
            updateUplevel();
        }

        /// <summary>
        /// Does nothing while the upgrade panel is hidden. UpdateAll hides it for unowned gods,
        /// whose mCardData is null, so the check also keeps this from reading a missing card.
        /// Example: Exp 30 with 120 needed gives slider 0.25 and text "30/120".
        /// </summary>
        private void updateUplevel()
        {
            if (m_uplevelPanel.gameObject.activeSelf)
            {
                _totalExp = Singleton<Table<LevelAnimalData>>.me.GetById(DataManager.getGodData().mCardData.card.Level).Exp;


                float itemPercent = (float)DataManager.getGodData().mCardData.card.Exp / (float)_totalExp;
                m_expSlider.value = itemPercent;
                m_expNum.text = DataManager.getGodData().mCardData.card.Exp + "/" + _totalExp;

                m_level.text = DataManager.getGodData().mCardData.card.Level.ToString();
            }
        }

        private void OnOpenUpLevelHandle(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GodLevelUpPanel);
        }

        /// <summary>
        /// The first show fetches and sorts the god cards and builds one list item per card. Later
        /// shows reuse those items and only refresh owned state and labels, looping up to the count
        /// stored at build time. Either way the guide check runs after a short delay.
        /// </summary>
        protected override void onShow()
        {


            base.onShow();

            mDepthCount += 1;

            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(m_listPanel.gameObject);

            if (m_items.Count == 0)
            {
                DataManager.getGodData().setGodList();
                // Fixed here on the first show. Later refreshes loop to this count and index
                // m_cardGods and m_items with it.
                m_maxDepth = DataManager.getGodData().m_cardGods.Count;

                //list排序
                DataManager.getGodData().m_cardGods.Sort(Utils.CompareGod);

                for (int i = 0; i < m_maxDepth; i++)
                {
                    CardTableData d = DataManager.getGodData().m_cardGods[i];

                    Debug.Log(d.Id);
                    GameObject ins = PanelTools.AddChild(m_center.gameObject, itemPrefab);

                    mListGos.Add(ins);

                    GodItem item = ins.GetComponent<GodItem>();

                    UIEventListener.Get(ins).onClick = GodItemClickHandle;

                    item.id = i;
                    item.cardData = d;
                    // Items are scaled to 0.8 and laid out 91 units apart going down. For example,
                    // item 2 starts at y = -182, before updateDepth offsets them.
                    ins.transform.localScale = Vector3.one * 0.8f;
                    ins.transform.localPosition = new Vector3(0, -i * 91, 0);
                    m_items.Add(item);

                    // A god counts as owned when the card list returns a card for its id. The same
                    // null test later decides the locked look passed to setLable.
                    if (Singleton<CardList>.me.GetSingleGodCard(d.Id) == null)
                    {
                        item.m_isHave = false;
                    }
                    else
                    {
                        item.m_isHave = true;
                    }

                    // A Feature value of "0" means there is no feature text, so only an empty
                    // coloured span follows the description.
                    item.setLable(d.CardName,
                        d.Desc + "\n[5AFF32]" + (d.Feature.Equals("0") ? string.Empty : d.Feature) + "[-]", d.Id, !item.m_isHave);
                }

                // Stacks the list with the first item in front. It does not select that item, so
                // m_curGodData stays unset until an item is clicked.
                updateDepth(0);
            }
            else
            {
                for (int i = 0; i < m_maxDepth; i++)
                {
                    CardTableData d = DataManager.getGodData().m_cardGods[i];

                    GodItem item = m_items[i];

                    if (Singleton<CardList>.me.GetSingleGodCard(d.Id) == null)
                    {
                        item.m_isHave = false;
                    }
                    else
                    {
                        item.m_isHave = true;
                    }
                    item.setLable(d.CardName,
                        d.Desc + "\n[5AFF32]" + (d.Feature.Equals("0") ? string.Empty : d.Feature) + "[-]", d.Id, !item.m_isHave);

                }
            }

            showGuide();
        }

        /// <summary>
        /// Selects the clicked god and then refreshes the experience bar for the card that onCenter
        /// just loaded.
        /// </summary>
        private void GodItemClickHandle(GameObject go)
        {
            onCenter(go);

            updateUplevel();
        }



        /// <summary>
        /// The 0.1 second delay lets the list and buttons become active before the tip is attached.
        /// </summary>
        private void showGuide()
        {
            Game.Ins.InvokeFun(onDelayFun, 0.1f);
        }

        private void onDelayFun()
        {
            // The tip is shown only when the god-strength system is unlocked and the guide flag
            // for this click has not yet been recorded in the player's guide value.
            if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GodSrtengthOpen, false) && !Utils.getGuideCommonValue(GuideOptionType.ClickUpgrade_OtherFunc_on_godAnimalPanel, Singleton<UserData>.me.player.Guide.ClickFunc))
            {
                if (m_GodStrengthTip == null)
                {
                    // Created once, under the activation button's parent, and reused on later
                    // shows.
                    m_GodStrengthTip = PanelTools.AddChild(m_activationBtn.gameObject.transform.parent.gameObject, mTipItem);
                }

                m_GodStrengthTip.transform.localPosition = new Vector3(-224, 2, 0);

                m_GodStrengthTip.SetActive(true);
                isShowStrengthTip = true;
            }
        }

        /// <summary>
        /// Refreshes each item's red dot. It is on when the god data's pRedGodId contains that
        /// item's card id and off otherwise.
        /// </summary>
        public override void update()
        {
            for (int i = 0; i < m_items.Count; i++)
            {
                var mItem = m_items[i].GetComponent<GodItem>();
                if (DataManager.getGodData().pRedGodId.Contains(mItem.cardData.Id))
                {
                    mItem.m_GodRedPoint.SetActive(true);
                }
                else
                {
                    mItem.m_GodRedPoint.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Reads the talent tree of the selected god. On the first call it binds children TianFu1
        /// to TianFu8 to tree entries 0 to 7 with slot 0 selected. Later calls rebind the same
        /// eight wrappers and pass m_index, so the tree must provide at least eight ids and star
        /// limits.
        /// </summary>
        public void UpdateSkillItem()
        {
            TalentTreeData mData = DataManager.getGodData().getGodTalentTree(m_curGodData.Id);

            if (m_godSkillItems.Count == 0)
            {
                for (int i = 1; i <= 8; i++)
                {
                    m_godSkillItems.Add(new GodTanlentItem(
                        PanelTools.FindChild(m_skillParent, "TianFu" + i),
                        DataManager.getGodData().mCardData,
                        mData.TIdArr[i - 1],
                         mData.TLimitStar[i - 1],
                        i - 1,
                        OnClickHandler, 0));
                }
            }
            else
            {
                for (int i = 0; i < m_godSkillItems.Count; i++)
                {
                    m_godSkillItems[i].update(
                        DataManager.getGodData().mCardData,
                        mData.TIdArr[i],
                        mData.TLimitStar[i],
                         i,
                        OnClickHandler, m_index);
                }
            }
        }



        /// <summary>
        /// Clears the click state on every slot before the talent details are shown.
        /// </summary>
        private void OnClickHandler(int isOpen, int sId, int index)
        {
            m_index = index;
            for (int i = 0; i < m_godSkillItems.Count; i++)
            {
                m_godSkillItems[i].setClickState(false);
            }
            updateSingleSkillInfo(isOpen, sId);
        }

        /// <summary>
        /// isOpen is 0 for a talent not yet activated, -1 for one that cannot be used, and any
        /// other value for an active talent. The level is the last two digits of sId: 120305
        /// becomes "1203.05", giving level 5, capped at 50. The button cost, the current and next
        /// descriptions, and the button and tip visibility all branch on those two values.
        /// </summary>
        private void updateSingleSkillInfo(int isOpen, int sId)
        {
            TalentUpData mData = DataManager.getGodData().getGodTalentData(sId);
            curItemId = mData.Item;
            int itemCount = 0;
            Singleton<UserData>.me.player.Bag.Item.TryGetValue(mData.Item, out itemCount);
            m_godSoulLable.text = itemCount.ToString();
            // Uses the god's card icon name with its first two characters removed.
            m_godIcon.spriteName = Singleton<UiCardData>.me.GetCardIconName(m_curGodData.Id, m_curGodData.Card2DFigure).Substring(2);

            // Formats with the invariant culture so the split on '.' still works where the decimal
            // separator is a comma.
            string[] id = (sId / 100f).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Split('.');
            int level = int.Parse(id[1]);
            m_skillNameLable.text = mData.Name;
            
            if (isOpen != 0)
            {
                // For an active talent the cost shown is the next row's (sId + 1). If that row
                // does not exist, the label keeps its previous text.
                if (DataManager.getGodData().getGodTalentData(sId + 1) != null)
                {
                    m_activationCoinLable.text = DataManager.getGodData().getGodTalentData(sId + 1).Num.ToString();
                }
            }
            else
            {
                m_activationCoinLable.text = mData.Num.ToString();
            }

            //文字描述
            m_skillCurDesc.text = mData.GetNewDesc();

            //技能lv < 50
            if (level < 50)
            {
                if (isOpen == 0)
                {
                    m_skillCurDesc.text = Singleton<StringManager>.me.GetById(StringIndex.Name93);
                    m_skillNextDesc.text = mData.GetNewDesc();
                }
                else
                {
                    m_skillNextDesc.text = DataManager.getGodData().getGodTalentData(sId + 1).GetNewDesc();
                }
            }
            else
            {
                m_skillNextDesc.text = Singleton<StringManager>.me.GetById(StringIndex.Name306);
            }

            // Talents that cannot be used, and talents at the cap, hide the activation button and
            // the guide tip. A talent that cannot be used also shows level 0 with a fixed message.
            if (isOpen == -1 || level == 50)
            {
                if (isOpen == -1)
                {
                    level = 0;
                    m_skillCurDesc.text = Singleton<StringManager>.me.GetById(StringIndex.Name307);
                }

                m_activationBtn.gameObject.SetActive(false);

                if (m_GodStrengthTip != null)
                {
                    m_GodStrengthTip.SetActive(false);
                }
            }
            else
            {
                // A talent not yet activated is shown as 0/50 even though its own row is what is
                // displayed.
                if (isOpen == 0)
                {
                    level = 0;
                }

                m_activationBtn.gameObject.SetActive(true);

                if (isShowStrengthTip)
                {
                    m_GodStrengthTip.SetActive(true);
                }

                m_effectUpgrade.SetActive(false);
            }

            m_skillLevelLable.text = level + "/50";
        }

        /// <summary>
        /// Hides the upgrade effect. The first click while the guide tip is visible hides the tip,
        /// sets the guide flag in the player's guide value and asks the guide manager to save it,
        /// so onDelayFun will not show the tip again.
        /// </summary>
        public void OnActivationHandle(GameObject go)
        {
            m_effectUpgrade.SetActive(false);

            if (m_GodStrengthTip && m_GodStrengthTip.activeSelf)
            {
                m_GodStrengthTip.SetActive(false);
                isShowStrengthTip = false;
                Singleton<UserData>.me.player.Guide.ClickFunc = Utils.setGuideCommonValue(GuideOptionType.ClickUpgrade_OtherFunc_on_godAnimalPanel, Singleton<UserData>.me.player.Guide.ClickFunc);
                Singleton<GuideManager>.me.SendToSeverSave(false);
            }
        }

        /// <summary>
        /// Turning the effect off and then on restarts it even if it is still playing, and the
        /// level-up sound plays with it.
        /// </summary>
        public void PlayEffect()
        {
            godUpLevelEffect.SetActive(false);
            godUpLevelEffect.SetActive(true);
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0006", AudioManager.ChannelName.Sound, false, false);
        }



        #region property

        /// <summary>
        /// Switches to the property tab. Stats are computed only when a god has been selected,
        /// because updateGodProperty reads m_curGodData.
        /// </summary>
        private void OnOpenPropertyHandle(GameObject go)
        {
            m_propertyPanel.SetActive(true);
            m_TianFuPanel.SetActive(false);
            if (m_curGodData != null)
            {
                updateGodProperty();
            }

            propertyState = true;

            SetTab(go, true);
            SetTab(m_TianFuBtn, false);
        }

        /// <summary>
        /// Each tab button must have children named "XuanZhong" and "WeiXuanZhong". Exactly one of
        /// them is shown, depending on b.
        /// </summary>
        void SetTab(GameObject go, bool b)
        {
            PanelTools.Find(go, "XuanZhong").SetActive(b);
            PanelTools.Find(go, "WeiXuanZhong").SetActive(!b);

        }

        private void OnOpenTianFuHandle(GameObject go)
        {
            propertyState = false;
            m_propertyPanel.SetActive(false);
            m_TianFuPanel.SetActive(true);

            SetTab(go, true);
            SetTab(m_propertyBtn, false);
        }

        /// <summary>
        /// Widgets are looked up lazily on the first call. Each stat is base + growth × (level −
        /// 1), truncated to int: CardHp 1000 with HealthGrowth 12.5 at level 5 gives 1050. Passive
        /// talents then add bonuses, and the two skill slots are filled. It reads mCardData, so
        /// onCenter calls it only for owned gods.
        /// </summary>
        private void updateGodProperty()
        {
            if (m_proGodName == null)
            {
                m_proGodName = PanelTools.Find<UILabel>(m_propertyPanel, "ShuXing/MingZi/Name");
            }

            if (m_proGodDesc == null)
            {
                m_proGodDesc = PanelTools.Find<UILabel>(m_propertyPanel, "ShuXing/MingZi/MiaoShu");
            }

            if (m_proGodQuality == null)
            {
                m_proGodQuality = PanelTools.Find<UISprite>(m_propertyPanel, "ShuXing/TouXiang/BianKuang");
            }

            if (m_proGodIcon == null)
            {
                m_proGodIcon = PanelTools.Find<UISprite>(m_propertyPanel, "ShuXing/TouXiang/Icon");
            }

            if (m_proGodHp == null)
            {
                m_proGodHp = PanelTools.Find<UILabel>(m_propertyPanel, "ShuXing/ShuXingXianShi/ShengMing");
            }

            if (m_proGodAttack == null)
            {
                m_proGodAttack = PanelTools.Find<UILabel>(m_propertyPanel, "ShuXing/ShuXingXianShi/GongJi");
            }

            if (m_proGodDef == null)
            {
                m_proGodDef = PanelTools.Find<UILabel>(m_propertyPanel, "ShuXing/ShuXingXianShi/WuLiFangYu");
            }

            if (m_proGodMagicDef == null)
            {
                m_proGodMagicDef = PanelTools.Find<UILabel>(m_propertyPanel, "ShuXing/ShuXingXianShi/MoFaFangYu");
            }

            if (m_proGodSpeed == null)
            {
                m_proGodSpeed = PanelTools.Find<UILabel>(m_propertyPanel, "ShuXing/ShuXingXianShi/SuDu");
            }

            if (m_proGodCrit == null)
            {
                m_proGodCrit = PanelTools.Find<UILabel>(m_propertyPanel, "ShuXing/ShuXingXianShi/BaoJi");
            }

            if (m_proGodBeCrit == null)
            {
                m_proGodBeCrit = PanelTools.Find<UILabel>(m_propertyPanel, "ShuXing/ShuXingXianShi/BaoShangJianMian");
            }

            if (m_proGodBeHit == null)
            {
                m_proGodBeHit = PanelTools.Find<UILabel>(m_propertyPanel, "ShuXing/ShuXingXianShi/MingZhong");
            }

            if (m_proGodDodge == null)
            {
                m_proGodDodge = PanelTools.Find<UILabel>(m_propertyPanel, "ShuXing/ShuXingXianShi/ShanBi");
            }

            if (m_proGodSkill1 == null)
            {
                m_proGodSkill1 = PanelTools.Find(m_propertyPanel, "ShuXing/JiNengXianShi/JiNeng1");
                m_skill1_icon = PanelTools.FindChild<UISprite>(m_proGodSkill1, "Icon");
                m_skill1_name = PanelTools.FindChild<UILabel>(m_proGodSkill1, "Name");
                m_skill1_level = PanelTools.FindChild<UILabel>(m_proGodSkill1, "Level");

                UIEventListener.Get(m_proGodSkill1).onPress = OnPressSkill;
            }

            if (m_proGodSkill2 == null)
            {
                m_proGodSkill2 = PanelTools.Find(m_propertyPanel, "ShuXing/JiNengXianShi/JiNeng2");
                m_skill2_icon = PanelTools.FindChild<UISprite>(m_proGodSkill2, "Icon");
                m_skill2_name = PanelTools.FindChild<UILabel>(m_proGodSkill2, "Name");
                m_skill2_level = PanelTools.FindChild<UILabel>(m_proGodSkill2, "Level");

                UIEventListener.Get(m_proGodSkill2).onPress = OnPressSkill;
            }

            m_proGodName.text = m_curGodData.CardName + " Lv" + DataManager.getGodData().mCardData.card.Level;
            m_proGodDesc.text = m_curGodData.Desc + "\n[5AFF32]" + (m_curGodData.Feature.Equals("0") ? string.Empty : m_curGodData.Feature) + "[-]";

            ParameterDef.SetHeadAtlasAndIcon(m_proGodIcon, Singleton<UiCardData>.me.GetCardIconName(m_curGodData.Id, m_curGodData.Card2DFigure));

            // Indexed by list position, so this relies on m_godAnimalTips having an entry for
            // mCurGodIndex.
            m_lTips.text = m_godAnimalTips[mCurGodIndex];

            int hp, atk, def, magicDef, spd, crit, beCrit, hit, dodge;

            hp = m_curGodData.CardHp + (int)(m_curGodData.HealthGrowth * (DataManager.getGodData().mCardData.card.Level - 1));
            atk = m_curGodData.Ap + (int)(m_curGodData.ApGrowth * (DataManager.getGodData().mCardData.card.Level - 1));
            def = m_curGodData.Dpp + (int)(m_curGodData.DppGrowth * (DataManager.getGodData().mCardData.card.Level - 1));
            magicDef = m_curGodData.Dmp + (int)(m_curGodData.DmpGrowth * (DataManager.getGodData().mCardData.card.Level - 1));
            spd = m_curGodData.Sp;
            crit = m_curGodData.Cp;
            beCrit = m_curGodData.Dcp;
            hit = m_curGodData.Tp + (int)(m_curGodData.TpGrowth * (DataManager.getGodData().mCardData.card.Level - 1));
            dodge = m_curGodData.Dtp + (int)(m_curGodData.DtpGrowth * (DataManager.getGodData().mCardData.card.Level - 1));

            Card card = Singleton<CardList>.me.GetSingleGodCard(m_curGodData.Id);
            if (card != null)
            {
                // Only non-zero talent ids with Target 0 add bonuses. The codes passed to
                // GetTanlentValue are 4 for hp, 1 for attack, 2 for physical and 3 for magic
                // defence, 8 for hit and 9 for dodge.
                for (int i = 0; i < card.card.Talent.Length; i++)
                {
                    if (card.card.Talent[i] != 0)
                    {
                        TalentUpData mData = DataManager.getGodData().getGodTalentData(card.card.Talent[i]);
                        //被动
                        if (mData.Target == 0)
                        {
                            hp += DataManager.getGodData().GetTanlentValue(mData, 4);
                            atk += DataManager.getGodData().GetTanlentValue(mData, 1);
                            def += DataManager.getGodData().GetTanlentValue(mData, 2);
                            magicDef += DataManager.getGodData().GetTanlentValue(mData, 3);
                            hit += DataManager.getGodData().GetTanlentValue(mData, 8);
                            dodge += DataManager.getGodData().GetTanlentValue(mData, 9);
                        }
                    }
                }
            }

            m_proGodHp.text = Singleton<StringManager>.me.GetById(StringIndex.Name308) + hp;
            m_proGodAttack.text = Singleton<StringManager>.me.GetById(StringIndex.Name309) + atk;
            m_proGodDef.text = Singleton<StringManager>.me.GetById(StringIndex.Name310) + def;
            m_proGodMagicDef.text = Singleton<StringManager>.me.GetById(StringIndex.Name311) + magicDef;
            m_proGodSpeed.text = Singleton<StringManager>.me.GetById(StringIndex.Name312) + spd;
            // Crit values are stored in hundredths of a percent: 1250 shows as "12.5%". This
            // ToString uses the current culture, unlike the level parsing in this class.
            m_proGodCrit.text = Singleton<StringManager>.me.GetById(StringIndex.Name313) + (crit / 100f).ToString("0.0") + "%";
            m_proGodBeCrit.text = Singleton<StringManager>.me.GetById(StringIndex.Name314) + (beCrit / 100f).ToString("0.0") + "%";
            m_proGodBeHit.text = Singleton<StringManager>.me.GetById(StringIndex.Name315) + hit;
            m_proGodDodge.text = Singleton<StringManager>.me.GetById(StringIndex.Name316) + dodge;

            if (card != null)
            {
                // Fills only skill indexes 1 and 2. Index 0 is not shown, and an id of 0 leaves
                // that slot's previous contents in place.
                for (int i = 1; i < 3; i++)
                {
                    if (card.card.Skills[i] != 0)
                    {
                        updateGodSkill(card.card.Skills[i], i);
                    }
                }
            }
        }

        /// <summary>
        /// Last skills shown in the two property slots, kept for the press tooltip in OnPressSkill.
        /// </summary>
        SkillTableData m_curSkillData1, m_curSkillData2;

        int level1, level2;
        /// <summary>
        /// The level is the last two digits of the id after dropping everything above 10^9:
        /// 1000020507 becomes 20507, then "205.07", giving level 7. skillType 1 fills the first
        /// slot and any other value fills the second.
        /// </summary>
        private void updateGodSkill(int skillId, int skillType)
        {
            SkillTableData skill = Singleton<Table<SkillTableData>>.me.GetById(skillId);

            string[] id = (skillId % 1000000000 / 100f).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Split('.');
            int level = int.Parse(id[1]);

            if (skillType == 1)
            {
                m_curSkillData1 = skill;
                level1 = level;
                m_skill1_icon.spriteName = skill.Icon;
                m_skill1_name.text = skill.SkillName;
                m_skill1_level.text = "Lv." + level;
            }
            else
            {
                m_curSkillData2 = skill;
                level2 = level;
                m_skill2_icon.spriteName = skill.Icon;
                m_skill2_name.text = skill.SkillName;
                m_skill2_level.text = "Lv." + level;
            }
        }

        /// <summary>
        /// The slot comes from the seventh character of the pressed object's name, so "JiNeng1"
        /// gives 1. On press, the tooltip shows the current description and row Id + 1 as the next
        /// level, or a fixed text if that row is missing. On release, the tooltip is hidden.
        /// </summary>
        private void OnPressSkill(GameObject go, bool b)
        {
            int slot = int.Parse(go.name.Substring(6, 1));

            UiSkillTips tips = PanelManage.me.GetPanel<UiSkillTips>(PanelID.SkillTips);

            if (b)
            {
                string nextDesc = null;

                if (slot == 1)
                {
                    if (Singleton<Table<SkillTableData>>.me.GetById(m_curSkillData1.Id + 1) != null)
                    {
                        nextDesc =
                        Singleton<Table<SkillTableData>>.me.GetById(m_curSkillData1.Id + 1).GetNewDesc();
                    }
                    else
                    {
                        nextDesc = Singleton<StringManager>.me.GetById(StringIndex.Name317);
                    }

                    tips.DisplayToGod(m_curSkillData1.Icon,
                        m_curSkillData1.SkillName,
                        m_curSkillData1.GetNewDesc(),
                        nextDesc,
                        level1, b, go, 1);
                }
                else
                {
                    if (Singleton<Table<SkillTableData>>.me.GetById(m_curSkillData2.Id + 1) != null)
                    {
                        nextDesc = Singleton<Table<SkillTableData>>.me.GetById(m_curSkillData2.Id + 1).GetNewDesc();
                    }
                    else
                    {
                        nextDesc = Singleton<StringManager>.me.GetById(StringIndex.Name317);
                    }


                    tips.DisplayToGod(m_curSkillData2.Icon,
                        m_curSkillData2.SkillName,
                        m_curSkillData2.GetNewDesc(),
                        nextDesc,
                        level2, b, go, 1);
                }
            }
            else
            {
                tips.Hide();
            }


        }

        #endregion

        #region ------------------item center 

        /// <summary>
        /// Makes the given item the selection: it resets the talent slot index, sets m_curGodData,
        /// and loads the owned card into mCardData, which becomes null for unowned gods. It then
        /// restacks the list and rebuilds the views. The property stats refresh only when the
        /// property tab is showing and the god is owned.
        /// </summary>
        void onCenter(GameObject go)
        {
            m_index = 0;
            GodItem mItem = go.GetComponent<GodItem>();
            m_curGodData = go.GetComponent<GodItem>().cardData;

            DataManager.getGodData().mCardData = Singleton<CardList>.me.GetSingleGodCard(m_curGodData.Id);

            //刷新当前选中的名称
            m_godNameLable.text = m_curGodData.CardName;

            updateDepth(mItem.id);

            UpdateAll(mItem);

            if (propertyState && m_propertyPanel.activeSelf && mItem.m_isHave)
            {
                updateGodProperty();
            }
        }

        /// <summary>
        /// Unowned gods hide the tabs, model, upgrade bar and effect, and fill the "not obtained"
        /// view. Owned gods hide that view. If god strengthening is unlocked, they show the upgrade
        /// bar and level-cap hint, restore the tab chosen by propertyState, and refresh talents and
        /// model. If it is locked, they show only the model and the not-yet-open label.
        /// </summary>
        void UpdateAll(GodItem _god)
        {
            //未拥有神兽处理：
            if (!_god.m_isHave)
            {
                m_TianFuPanel.SetActive(false);
                m_TianFuBtn.SetActive(false);
                m_propertyBtn.SetActive(false);

                m_unOpenLable.SetActive(false);

                m_propertyPanel.SetActive(false);
                _godmodel.gameObject.SetActive(false);
                godUpLevelEffect.SetActive(false);

                m_uplevelPanel.SetActive(false);

                if (m_unHaveGodPanel == null)
                {
                    m_unHaveGodPanel = PanelTools.FindChild(Root, "WeiHuoDe");
                }

                // The child lookups and the GetButton handler are repeated on every call. Because
                // onClick is assigned rather than added to, the handler is not stacked.
                m_godImg = PanelTools.FindChild<UITexture>(m_unHaveGodPanel, "WeiHuoDeTuPian");
                m_godImgLabel = PanelTools.FindChild<UILabel>(m_unHaveGodPanel, "ShenShouHuoDeTiShi");
                m_Name = PanelTools.Find<UILabel>(m_unHaveGodPanel, "XinXi/Name");
                m_Name.text = _god.m_nameLabel.text;
                m_des = PanelTools.Find<UILabel>(m_unHaveGodPanel, "XinXi/JieShao");
                m_des.text = _god.des;

                UIEventListener.Get(PanelTools.FindChild(m_unHaveGodPanel, "GetButton")).onClick = onGetGodHandle;

                m_unHaveGodPanel.SetActive(true);

                // The artwork is loaded from Resources at a path ending in the god's card id.
                m_godImg.mainTexture = Resources.Load<Texture2D>("UiTexUseCode/GodAnimal/" + m_curGodData.Id);

                m_godImgLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name318) + "[B2EFD3]" + m_curGodData.CardName + "[-]" + Singleton<StringManager>.me.GetById(StringIndex.Name319);
            }
            //拥有神兽处理：
            else
            {
                if (m_unHaveGodPanel != null && m_unHaveGodPanel.activeSelf)
                {
                    m_unHaveGodPanel.SetActive(false);
                }

                if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GodSrtengthOpen, true))
                {
                    m_uplevelPanel.SetActive(true);

                    // At or past the last team level the cap hint is cleared. Otherwise the loop
                    // finds the first higher team level whose animal level cap differs. Example:
                    // team level 10 with cap 20, where cap first changes at 15, shows 15 and 20.
                    // If no later row differs, 0 is shown.
                    if (Singleton<UserData>.me.player.TeamLevel >= Singleton<Table<LevelData>>.me.datas.Length)
                    {
                        m_GodLevelMax.text = string.Empty;
                    }
                    else
                    {
                        int nextLvl = 0;
                        int curMaxLvl = Singleton<Table<LevelData>>.me.GetById(Singleton<UserData>.me.player.TeamLevel).AnimalLvl_Max;
                        for (int i = Singleton<UserData>.me.player.TeamLevel + 1; i < Singleton<Table<LevelData>>.me.datas.Length; i++)
                        {
                            if (Singleton<Table<LevelData>>.me.GetById(i).AnimalLvl_Max != curMaxLvl)
                            {
                                nextLvl = i;
                                break;
                            }
                        }
                        m_GodLevelMax.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name882), nextLvl, curMaxLvl);
                    }

                    if (!m_propertyPanel.activeSelf && propertyState)
                    {
                        m_propertyPanel.SetActive(true);
                    }
                    if (!m_TianFuPanel.activeSelf && !propertyState)
                    {
                        m_TianFuPanel.SetActive(true);
                    }
                    if (!m_TianFuBtn.activeSelf)
                    {
                        m_TianFuBtn.SetActive(true);

                    }
                    if (!m_propertyBtn.activeSelf)
                    {
                        m_propertyBtn.SetActive(true);

                    }

                    UpdateSkillItem();
                    updateModel();
                }

                //还未开启
                else
                {
                    updateModel();
                    m_unOpenLable.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Reactivates the model object if an unowned selection hid it, then loads the model named
        /// by the god's first ModelName entry.
        /// </summary>
        void updateModel()
        {
            if (!_godmodel.gameObject.activeSelf)
            {
                _godmodel.gameObject.SetActive(true);
            }

            _godmodel.SetGodData(m_curGodData);

            //加载模型、动画效果
            _godmodel.UpdateUi(m_curGodData.CardName,
                Singleton<UiCardData>.me.GetCardModelName(m_curGodData.Id, m_curGodData.ModelName[0]));
        }

        /// <summary>
        /// Instance id checked before opening the god-animal activity. It keeps its previous value,
        /// starting at 0, for any god other than the two mapped in onGetGodHandle.
        /// </summary>
        int InsId = 0;

        /// <summary>
        /// Does nothing while the god instance system is locked. Otherwise it checks the team level
        /// against the mapped instance's NeedLevel, shows a tip with the required level if the
        /// player is too low, and switches to the activity panel when the level is met.
        /// </summary>
        void onGetGodHandle(GameObject go)
        {

            if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GodInstanceOpen, true))
            {
                if (m_curGodData.Id == 100003)
                {
                    InsId = 80201;
                }
                else if (m_curGodData.Id == 100002)
                {
                    InsId = 80301;
                }

                if (Singleton<UserData>.me.player.TeamLevel < Singleton<Table<BattleClient.InstanceData>>.me.GetById(InsId).NeedLevel)
                {
                    PanelManage.me.ShowCommonTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name73), Singleton<Table<BattleClient.InstanceData>>.me.GetById(InsId).NeedLevel), ErrorID.Def);
                    return;
                }

                SetVisible(false);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ActivityGodAnimalPanel);
            }
        }

        /// <summary>
        /// The selected item gets the highest draw depth, and the depth falls by 7 per step away
        /// from it. Example with 3 gods and the second selected: item 1 gets 28, item 0 gets 21 and
        /// item 2 gets 7. Each neighbour is offset by 30 units for each step of distance, and every
        /// item except the selected one is masked.
        /// </summary>
        void updateDepth(int curDepth)
        {
            mCurGodIndex = curDepth;
            for (int i = curDepth; i >= 0; i--)
            {
                GodItem item = m_items[i];
                item.setDepth(m_maxDepth * 7 + i * 7);
                item.setPosition((i - curDepth) * 30);
                if (curDepth == i)
                {
                    item.setMaskVisble(false);
                }
                else
                {
                    item.setMaskVisble(true);
                }
            }


            for (int i = curDepth + 1; i < m_maxDepth; i++)
            {
                GodItem item = m_items[i];

                item.setMaskVisble(true);
                item.setDepth(m_maxDepth * 7 - i * 7);
                item.setPosition((curDepth - i) * 30);
            }
        }

        #endregion

        /// <summary>
        /// Resets the panel to the talent tab, with the property panel closed and the level-up
        /// effect off, so the next show starts the same way. It also hides the guide panel.
        /// </summary>
        protected override void onHide()
        {
            base.onHide();

            godUpLevelEffect.SetActive(false);

            propertyState = false;

            SetTab(m_TianFuBtn, true);
            SetTab(m_propertyBtn, false);

            if (m_propertyPanel.activeSelf)
            {
                m_TianFuPanel.SetActive(true);
            }
            m_propertyPanel.SetActive(false);

            // Assumes the panel manager already holds a guide panel. getPanelById is called with
            // no null check.
            PanelManage.me.getPanelById(PanelID.GuidePanel).SetVisible(false);
        }

        /// <summary>
        /// Adds nothing to the base close handling.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {


            base.OnCloseBtnClick(go);
        }
    }
}
