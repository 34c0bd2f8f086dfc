/*
 * Drives the loading screen: a progress slider with a percentage label, a tip chosen at random
 * from the entries whose team level range contains the player's level, and a background texture.
 * Initimp caches the widgets and the tips table and builds a list of card ids. onShow resets
 * progress to 0 and picks a tip, and callers then push progress through ShowLoading. onHide
 * preloads the texture that ShowTexRand applies on the next display. SkillLoadingItem fills one
 * skill slot's icon and name from a card's skill fields, chosen by slot position.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace UI
{
    public class Uiloading : PanelBase
    {
        const PanelID id = PanelID.LoadingPanel;
        float mFadeTime;

        private UISlider m_sliderLoading;
        private UITexture m_banshTexture;
        private UiLoadingTipsData[] tipsDataList;
        private UILabel uiLoadingTips;
        public UISprite talentSprite;
        private Client.Data.Card card;
        private UILabel loadValueLable;
        private Texture m_texLoadingNext;

        private List<int> IdArray = new List<int>();
        private GameObject[] skillGameObjects = new GameObject[4];
        List<string> desSringList = new List<string>();

        public override string GetResPath()
        {
            return "UILogin.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.LoadingPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            Debuger.Log("Uiloading.Initimp:" + Time.time);
            // Cached once here; GetStringList filters this array on every show.
            tipsDataList = Table<UiLoadingTipsData>.me.datas;

            GetCardIdList();

            m_sliderLoading = PanelTools.FindChild(Root, "Loading").GetComponent<UISlider>();
            uiLoadingTips = PanelTools.Find(Root, "Loading/LoadingTips").GetComponent<UILabel>();
            m_banshTexture = PanelTools.Find<UITexture>(Root, "Texture");
            talentSprite = PanelTools.Find<UISprite>(Root, "XinXi/ZiZhi/Num0");
            loadValueLable = PanelTools.Find<UILabel>(Root, "Loading/ShuZi");
            // The four skill slots JiNeng/Skill1 through Skill4 are stored at indexes 0 to 3.
            for (int i = 0; i < 4; i++)
            {
                skillGameObjects[i] = PanelTools.Find(Root, "JiNeng/Skill" + (i + 1));
            }


            m_texLoadingNext = null;

            SetVisible(false);
        }

        protected override void onShow()
        {
            Debuger.Log("Uiloading.onShow:" + Time.time);
            // Before Initimp has run the widgets are not cached, so the reset is skipped.
            if (isInit)
            {
                m_sliderLoading.value = 0;
                loadValueLable.text = "0%";
                //Up层级深度
                mDepthCount = 0;
                Singleton<Common.GameUIManager>.me.SetTopPanelDepth(Root, 100);
                GetStringList();
                if (desSringList.Count > 0)
                {
                    // Random.Range with ints excludes its upper bound, so the index stays within 0
                    // to Count-1. When no tip matches, the label keeps its previous text.
                    uiLoadingTips.text = desSringList[UnityEngine.Random.Range(0, desSringList.Count)];
                }
            }
        }



        protected override void onHide()
        {
            base.onHide();
            Debuger.Log("Uiloading.onHide:" + Time.time);
            // The texture is loaded while hiding so that ShowTexRand can reuse it instead of
            // loading it at display time.
            m_texLoadingNext = GetLoadRandTexture();
        }

        private void GetCardIdList()
        {
            IdArray.Clear();
            // Scans card ids 1001 to 1054. In the English release the twelve listed ids are
            // skipped. Any other id is kept only when its table row exists and its first Talent
            // value is above 2; for example, Talent[0] of 3 is kept and 2 is not.
            for (int i = 0; i < 54; i++)
            {
                int id = 1001 + i;
                if (Game.Ins.eReleaseVersion == EReleaseVersion.ENGLISH)
                {
                    List<int> idList = new List<int>() { 1001, 1002, 1003, 1024, 1031, 1032,
                    1034, 1035, 1040, 1045, 1049, 1050 };
                    if (idList.Contains(id))
                    {
                        continue;
                    }
                }

                CardTableData data = Table<CardTableData>.me.GetById(id);
                if (data != null && data.Talent[0] > 2)
                {
                    IdArray.Add(data.Id);
                }
            }

        }
        public List<string> GetStringList()
        {
            desSringList.Clear();

            // With no player or no tips table, the list is returned empty.
            if (Singleton<Client.Data.UserData>.me.player != null && tipsDataList != null)
            {
                int teamLevel = Singleton<Client.Data.UserData>.me.player.TeamLevel;
                for (int i = 0; i < tipsDataList.Length; i++)
                {
                    // Both bounds are inclusive: a tip with TeamLevel {10, 20} is picked up at
                    // team levels 10 through 20.
                    if (teamLevel >= tipsDataList[i].TeamLevel[0] && teamLevel <= tipsDataList[i].TeamLevel[1])
                    {
                        desSringList.Add(tipsDataList[i].Desc);
                    }
                }
            }
            return desSringList;
        }

        // 显示特定贴图
        public void ShowTexRand() {
            // Does nothing before Initimp has run. Otherwise it prefers the texture preloaded in
            // onHide and loads one only when none is held.
            if (!isInit) return;

            Texture texRand = null;
            if (m_texLoadingNext != null) {
                texRand = m_texLoadingNext;
            }
            else {
                texRand = GetLoadRandTexture();
            }

            m_banshTexture.mainTexture = texRand;
        }

        //取得专门的Loading界面贴图
        private Texture GetLoadRandTexture() {
            // Always loads the same Resources path. Resources.Load returns null when nothing is
            // found there, which leaves the texture slot empty.
            Texture tex2d = Resources.Load<Texture2D>("UiTexUseCode/Login/loading");

            return tex2d;
        }

        public void Show()
        {
            SetVisible(true);
        }

        public void ShowLoading(float fProgress)
        {
            m_sliderLoading.value = fProgress;
            // The slider takes a value from 0 to 1. The label rounds it to two decimals and scales
            // it by 100, so 0.5 shows as "50%".
            loadValueLable.text = Math.Round(fProgress, 2) * 100 + "%";
        }
    }

    /// <summary>
    /// One skill slot: the icon sprite and name label found under the given GameObject, the card
    /// whose skills it shows, and its slot position.
    /// </summary>
    public class SkillLoadingItem
    {
        public UISprite spIcon;
        public UILabel lbName;
        public int pos;
        public GameObject m_root;
        public Client.Data.Skill skill;
        public SkillTableData skillTable;
        private Client.Data.Card _card;

        public SkillLoadingItem(Client.Data.Card card, GameObject go, int pos)
        {
            m_root = go;
            this.pos = pos;
            this._card = card;
            spIcon = PanelTools.Find<UISprite>(go, "Icon");
            lbName = PanelTools.Find<UILabel>(go, "SkillName");
        }


        public void UpdateUi()
        {
            SkillTableData sData = null;
            // Positions 1 and 2 show the card's SmallSkill and BigSkill from SkillTableData, and
            // positions 3 and 4 show PassSkill1 and PassSkill2 from PassiveSkillTableData.
            // Position 0 and any other value leave the slot unchanged.
            switch (pos)
            {
                case 0:
                    break;
                case 1:
                    sData = Table<SkillTableData>.me.GetById(_card.data.SmallSkill);
                    lbName.text = sData.SkillName;
                    ParameterDef.SetSkillAtlasAndIcon(spIcon, sData.Icon + ""); ;

                    break;
                case 2:
                    sData = Table<SkillTableData>.me.GetById(_card.data.BigSkill);
                    lbName.text = sData.SkillName;
                    ParameterDef.SetSkillAtlasAndIcon(spIcon, sData.Icon + ""); ;

                    break;
                case 3:
                    PassiveSkillTableData passiveSkillData = Table<PassiveSkillTableData>.me.GetById(_card.data.PassSkill1);
                    lbName.text = passiveSkillData.SkillName;
                    ParameterDef.SetSkillAtlasAndIcon(spIcon, passiveSkillData.Icon + ""); ;
                    break;
                case 4:
                    passiveSkillData = Table<PassiveSkillTableData>.me.GetById(_card.data.PassSkill2);
                    lbName.text = passiveSkillData.SkillName;
                    ParameterDef.SetSkillAtlasAndIcon(spIcon, passiveSkillData.Icon + ""); ;
                    break;
                default:
                    break;
            }
        }
    }
}
