/*
 * Drives the god screen: a scrolling list of god entries built from the card table, three bottom
 * tabs (level, star, skill) that swap which sub-panel is shown, an attribute column and a 3D
 * model. Tab and entry clicks write the selection into DataManager.getGodData() and then re-read
 * it to refresh the view, so that shared god data decides which god and tab are shown. A god the
 * player lacks hides the tabs and attributes and shows the unobtained panel instead. While shown,
 * the panel registers UpdateSingleRed as the god data's red-point callback, and it clears that
 * callback on hide.
 */
using Client.Data;
using Common;
using DataMgr;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UI
{
    public class UiNewGodPanel : PanelBase
    {
        /// <summary>
        /// Attribute labels in the left column; updateGodProperty writes each one as a localized
        /// prefix followed by the value.
        /// </summary>
        private UILabel mGodHp,         //生命值
                        mGodAtt,        //攻击力
                        mGodDpp,        //物理防御
                        mGodDmp,        //魔法防御值
                        mGodSpeed,      //攻击速度
                        mGodTp,         //暴击值
                        mGodDtp,        //暴击减免
                        mGodMingZhong,  //命中值
                        mGodShanBi;    //闪避
        private UISprite m_godQualitysp;
        private UILabel mGodDecs;
        private const PanelID id = PanelID.GodPanel;
        private GodTag showTag = GodTag.UpLevel;
        //UI
        public UiGodUpLevelAndStarPanel mUpStarLevelPanel;
        public UiGodSkillPanel mGodSkillPanel;
        /// <summary>
        /// Shown instead of the upgrade sub-panels when the selected god is not owned.
        /// </summary>
        private UiWeiHuoDePanel mGodWeiHuoDePanel;
        // model
        private UIGodModel mGodModel;
        //UI
        private UiCommon mNowShowCommon;
        //var
        List<MyGodItem> _items = new List<MyGodItem>();
        /// <summary>
        /// Index 0 is the level tab, 1 the star tab and 2 the skill tab, as set in Initimp;
        /// UpdateTagItemState loops over exactly these three.
        /// </summary>
        GodUpTypeItem[] tagItems = new GodUpTypeItem[3];
        /// <summary>
        /// The bottom tab row and the left attribute column, hidden together whenever the chosen
        /// god is not owned.
        /// </summary>
        GameObject tagBtns, proObj;
        //神星 技能 进阶 标记
        GameObject upStarTagRed;
        GameObject upLevelTagRed;
        GameObject upSkillTagRed;
        //预制体
        GameObject tabParentObj;
        GameObject tabObj;

        /// <summary>
        /// Six star bonuses in the order Hp, Ap, Dpp, Dmp, Tp, Dtp, rebuilt by GetStarPro on each
        /// call.
        /// </summary>
        int[] starPros = null;
        private UITexture m_tex;

        public override PanelID GetPanelID()
        {
            return PanelID.GodPanel;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        /// <summary>
        /// Caches every child the panel touches, wires the three tab buttons to OnTagClick and
        /// gives each one a GodUpTypeItem bound to its tag, then builds the god list. It expects
        /// prefabs[1] to be the skill entry prefab and prefabs[3] the list entry prefab, and it
        /// leaves the panel hidden.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            //背景
            m_tex = PanelTools.Find<UITexture>(Root, "Bg/BgPic");
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/GodAnimal/DiTu01", "DiTu01");

            mGodWeiHuoDePanel = PanelTools.Find<UiWeiHuoDePanel>(Root, "WeiHuoDe");
            mUpStarLevelPanel = PanelTools.Find<UiGodUpLevelAndStarPanel>(Root, "UpLevelAndStar");
            mGodSkillPanel = PanelTools.Find<UiGodSkillPanel>(Root, "JiNeng");
            mGodModel = PanelTools.Find<UIGodModel>(Root, "UpLevelAndStar/God/UiCardModel");
            
            mGodHp = PanelTools.Find<UILabel>(Root, "UiAnchorLeft/ShuXing/ShuXingXianShi/ShengMing");
            mGodAtt = PanelTools.Find<UILabel>(Root, "UiAnchorLeft/ShuXing/ShuXingXianShi/GongJi");
            mGodDpp = PanelTools.Find<UILabel>(Root, "UiAnchorLeft/ShuXing/ShuXingXianShi/WuLiFangYu");
            mGodDmp = PanelTools.Find<UILabel>(Root, "UiAnchorLeft/ShuXing/ShuXingXianShi/MoFaFangYu");
            mGodSpeed = PanelTools.Find<UILabel>(Root, "UiAnchorLeft/ShuXing/ShuXingXianShi/SuDu");
            mGodTp = PanelTools.Find<UILabel>(Root, "UiAnchorLeft/ShuXing/ShuXingXianShi/BaoJi");
            mGodDtp = PanelTools.Find<UILabel>(Root, "UiAnchorLeft/ShuXing/ShuXingXianShi/BaoShangJianMian");
            mGodMingZhong = PanelTools.Find<UILabel>(Root, "UiAnchorLeft/ShuXing/ShuXingXianShi/MingZhong");
            mGodShanBi = PanelTools.Find<UILabel>(Root, "UiAnchorLeft/ShuXing/ShuXingXianShi/ShanBi");
            mGodDecs = PanelTools.Find<UILabel>(Root, "UiAnchorLeft/ShuXing/MingZi/MiaoShu");
            m_godQualitysp = PanelTools.Find<UISprite>(Root, "ZiZhi/Num0");

            //标签按钮
            tagBtns = PanelTools.Find(Root, "BottomButtin");
            proObj = PanelTools.Find(Root, "UiAnchorLeft");

            // Handed to the skill panel as the prefab for its entries.
            mGodSkillPanel.skillItem = prefabs[1];
            //红点
            upLevelTagRed = PanelTools.Find(Root, "BottomButtin/ShengJiButton/RedPoint");
            upStarTagRed = PanelTools.Find(Root, "BottomButtin/ShengXingButton/RedPoint");
            upSkillTagRed = PanelTools.Find(Root, "BottomButtin/JiNengButton/RedPoint");
            UIEventListener.Get(PanelTools.Find(Root, "BottomButtin/ShengJiButton")).onClick = OnTagClick;
            UIEventListener.Get(PanelTools.Find(Root, "BottomButtin/ShengXingButton")).onClick = OnTagClick;
            UIEventListener.Get(PanelTools.Find(Root, "BottomButtin/JiNengButton")).onClick = OnTagClick;

            // Bound in the same order as the fixed indices noted on tagItems.
            tagItems[0] = PanelTools.Find(Root, "BottomButtin/ShengJiButton").AddComponent<GodUpTypeItem>();
            tagItems[0].Init(GodTag.UpLevel);

            tagItems[1] = PanelTools.Find(Root, "BottomButtin/ShengXingButton").AddComponent<GodUpTypeItem>();
            tagItems[1].Init(GodTag.UpStar);

            tagItems[2] = PanelTools.Find(Root, "BottomButtin/JiNengButton").AddComponent<GodUpTypeItem>();
            tagItems[2].Init(GodTag.UpSkill);

            tabObj = prefabs[3];
            tabParentObj = PanelTools.Find(Root, "AnchorTopLeft/ScrollView/ScrollView");
            // The list is built once here rather than on each show.
            AddGodTabItem();

            //返回按钮
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            // Starts hidden; onShow fills in the content when the panel is opened.
            SetVisible(false);

        }

        /// <summary>
        /// Returns the skill tab button so a guide can point at it; the lookup runs on every call
        /// rather than using a cached object.
        /// </summary>
        public GameObject getUpSkillGuideBtn()
        {
            return PanelTools.Find(Root, "BottomButtin/JiNengButton");
        }

        /// <summary>
        /// Returns the star tab button for the star-up guide, looked up afresh on each call.
        /// </summary>
        public GameObject getUpStarGuideBtn()
        {
            return PanelTools.Find(Root, "BottomButtin/ShengXingButton");
        }

        /// <summary>
        /// Adds one list entry for each card whose Id lies strictly between 100000 and 200000, in
        /// table order, each 100 units below the previous one: the third match (n = 2) sits at y =
        /// 39.9 - 200 = -160.1. Each entry is initialised with the card id and its first Talent
        /// value, so matching rows need at least one talent; clicks go to OnChooseGodClick.
        /// </summary>
        private void AddGodTabItem() 
        {
            var cardDatas = Singleton<Table<CardTableData>>.me.datas;
            int n = 0;
            for (int i = 0; i < cardDatas.Length; i++)
            {
                if (cardDatas[i].Id > 100000 && cardDatas[i].Id < 200000)
                {
                    GameObject obj = PanelTools.AddChild(tabParentObj, tabObj);
                    obj.transform.localPosition = new Vector3(-11.44f, 39.9f - 100 * n, 0);
                    MyGodItem item = obj.AddComponent<MyGodItem>();
                    item.Init(cardDatas[i].Id,cardDatas[i].Talent[0]);
                    UIEventListener.Get(obj).onClick = OnChooseGodClick;
                    _items.Add(item);
                    n += 1;
                }
            }
        }

        /// <summary>
        /// Passes the callback to the level/star sub-panel as its UpdateExp action.
        /// </summary>
        public void SetActionDo(System.Action actionDo)
        {
            mUpStarLevelPanel.UpdateExp = actionDo;
        }

        /// <summary>
        /// Re-renders whichever sub-panel is current, and does nothing before one has been shown.
        /// </summary>
        public void UpdateCommon()
        {
            if (mNowShowCommon != null)
                mNowShowCommon.UpdateUi();
        }

        /// <summary>
        /// Switches the model only when the resolved model name differs from the one already shown;
        /// a null card does nothing. For a new model, the allowed animation states are reset, the
        /// model is switched, and then the animations are refreshed.
        /// </summary>
        public void SetGodData(CardTableData _godata)
        {
            if (_godata == null)
                return;

            if (mGodModel.IsShow(Singleton<UiCardData>.me.GetCardModelName(_godata.Id, _godata.ModelName[0])))
            {
                return;
            }
            else
            {
                // The state table is replaced before the switch, not after it, so SwitchModel and
                // UpdateAnimas see only idle02 with value 0.
                mGodModel.m_canShowState = new Dictionary<string, int>();
                mGodModel.m_canShowState.Add("idle02", 0);
                UpdateUi(Singleton<UiCardData>.me.GetCardModelName(_godata.Id, _godata.ModelName[0]));
                mGodModel.UpdateAnimas();
            }
        }
        public void UpdateUi(string ModelName)
        {
            mGodModel.SwitchModel(ModelName);
        }

        /// <summary>
        /// Resets the tab row and attribute column to visible and hides the level-up effect, then
        /// branches on ownership. An owned god gets its red points, tab and attributes. Otherwise
        /// the tabs and attributes are hidden and the unobtained panel shows showGodId. Every list
        /// entry is refreshed in both cases.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();
            Singleton<GameUIManager>.me.SetUIPanelDepth(tabParentObj);
            tagBtns.SetActive(true);
            proObj.SetActive(true);
            mUpStarLevelPanel.EffectUpLevel.SetActive(false);

            if (DataManager.getGodData().IsHaveGod())
            {
                UpdateTagRedPoint();
                ShowGodTag();
                updateGodProperty();
            }
            else
            {
                tagBtns.SetActive(false);
                proObj.SetActive(false);
                UpdateShow(mGodWeiHuoDePanel);
                mGodWeiHuoDePanel.UpdateGodTex(DataManager.getGodData().showGodId);
            }

            for (int i = 0; i < _items.Count; i++)
            {
                _items[i].UpdateIcon();
                _items[i].UpdateRedPoint();
                _items[i].UpdateState();
            }
            // Hooked here and cleared in onHide, so god data can push red-point updates to this
            // panel while it is open.
            DataManager.getGodData().UpdateGodRedPoint = UpdateSingleRed;

            // When the gain data's panel type is GodAnimal, the gain panel is opened straight
            // away.
            if (DataManager.getGainData().m_panelType == PanelFromType.GodAnimal) 
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null, true);
            }

            UpdateXiuLian();
            // Guides are checked after a 0.1 second delay rather than at once.
            Game.Ins.InvokeFun(CheckGuide, 0.1f);
        }

        /// <summary>
        /// The skill-up guide is checked before the star-up guide, and each is processed on its
        /// own, so both run if both conditions hold.
        /// </summary>
        private void CheckGuide()
        {
            GuideBase _guideSkillUp = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.GodUpSkill);
            if (_guideSkillUp.IsFitCondition())
            {
                _guideSkillUp.ProcessGuide();
            }

            GuideBase _guideStarUp = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.GodUpStar);
            if (_guideStarUp.IsFitCondition())
            {
                _guideStarUp.ProcessGuide();
            }
        }

        public void UpdateXiuLian() 
        {
            for (int i = 0; i < _items.Count; i++)
            {
                _items[i].UpdateXiuLian();
            }
        }

        /// <summary>
        /// Resets the level/star sub-panel's cooldown and id and drops the red-point callback set
        /// in onShow. It then asks Unity to unload assets that are no longer referenced.
        /// </summary>
        protected override void onHide()
        {
            base.onHide();
            mUpStarLevelPanel.ResTimeCD();
            mUpStarLevelPanel.resetId();
            DataManager.getGodData().UpdateGodRedPoint = null;
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// A null argument just re-shows the current sub-panel. Otherwise the previous sub-panel is
        /// hidden and the new one is recorded and shown; passing the current one again hides and
        /// then re-shows it.
        /// </summary>
        private void UpdateShow(UiCommon common)
        {
            if (common == null)
            {
                mNowShowCommon.Show();
                return;
            }
            if (mNowShowCommon != null)
            {
                mNowShowCommon.Hide();
            }
            mNowShowCommon = common;
            common.Show();
        }

        /// <summary>
        /// Matches the clicked button to a tag by name substring and stores the tag through SetTag.
        /// A true result from SetTag ends the handler with no refresh. A false result, or a name
        /// that matches none of the three, falls through to ShowGodTag.
        /// </summary>
        private void OnTagClick(GameObject go)
        {
            if (go.name.Contains("ShengXingButton"))
            {
                bool res = DataManager.getGodData().SetTag(GodTag.UpStar);
                if (res)
                {
                    return;
                }
            }
            else if (go.name.Contains("ShengJiButton"))
            {
                bool res = DataManager.getGodData().SetTag(GodTag.UpLevel);

                if (res) 
                { 
                    return; 
                }
                
            }
            else if (go.name.Contains("JiNengButton"))
            {
                bool res = DataManager.getGodData().SetTag(GodTag.UpSkill);
                
                if (res) 
                {
                     return; 
                }
            }

            ShowGodTag();
        }

        private void UpdateTagItemState() 
        {
            for (int i = 0; i < 3; i++) 
            {
                tagItems[i].UpdateState();
            }
        }

        /// <summary>
        /// Sets all three tab red points for the selected god; with no selected card data, it
        /// leaves them as they were.
        /// </summary>
        public void UpdateTagRedPoint()
        {
            if (DataManager.getGodData().mCardData == null) return;
            upLevelTagRed.SetActive(DataManager.getGodData().CheckUpLevelRedPoint(DataManager.getGodData().mCardData.data.Id));
            upSkillTagRed.SetActive(DataManager.getGodData().CheckSkillRedPoint(DataManager.getGodData().mCardData.data.Id));
            upStarTagRed.SetActive(DataManager.getGodData().CheckUpStarRedPoint(DataManager.getGodData().mCardData.data.Id));
        }

        /// <summary>
        /// Of the level and star dots, only the one for the active tag is refreshed, while the
        /// skill dot and every list entry's dot are refreshed each time.
        /// </summary>
        public void UpdateSingleRed()
        {
            switch (DataManager.getGodData().showTag)
            {
                case GodTag.UpLevel:
                    upLevelTagRed.SetActive(DataManager.getGodData().CheckUpLevelRedPoint(DataManager.getGodData().mCardData.data.Id));
                    break;
                case GodTag.UpStar:
                    upStarTagRed.SetActive(DataManager.getGodData().CheckUpStarRedPoint(DataManager.getGodData().mCardData.data.Id));
                    break;
            }

            upSkillTagRed.SetActive(DataManager.getGodData().CheckSkillRedPoint(DataManager.getGodData().mCardData.data.Id));
            for (int i = 0; i < _items.Count; i++)
            {
                _items[i].UpdateRedPoint();
            }
        }
        /// <summary>
        /// The level and star tabs share the level/star sub-panel and also reload the model for the
        /// selected card; the skill tab shows the skill sub-panel without touching the model. Tab
        /// highlights are refreshed last, once the sub-panel has been chosen.
        /// </summary>
        public void ShowGodTag()
        {
            mUpStarLevelPanel.EffectUpLevel.SetActive(false);
            switch (DataManager.getGodData().showTag)
            {
                case GodTag.UpLevel:
                case GodTag.UpStar:
                    UpdateShow(mUpStarLevelPanel);
                    SetGodData(DataManager.getGodData().mCardData.data);
                    break;
                case GodTag.UpSkill:
                    UpdateShow(mGodSkillPanel);
                    break;
            }
            UpdateTagItemState();
        }

        /// <summary>
        /// Selects the clicked entry's card id in god data first, because IsHaveGod and the
        /// refreshes below read that selection. Unowned gods get their quality sprite from the card
        /// id rather than through updateQuality. Every entry's selected state is refreshed at the
        /// end.
        /// </summary>
        private void OnChooseGodClick(GameObject go)
        {
            var script = go.GetComponent<MyGodItem>();
            DataManager.getGodData().SetMCardData(script.cardid);
            //属性刷新
            if (DataManager.getGodData().IsHaveGod())
            {
                tagBtns.SetActive(true);
                proObj.SetActive(true);
                ShowGodTag();
                updateGodProperty();
                UpdateTagRedPoint();
            }
            else
            {
                m_godQualitysp.spriteName = Utils.GetgodTalentIcon(script.cardid);
                m_godQualitysp.MakePixelPerfect();
                //未激活
                tagBtns.SetActive(false);
                proObj.SetActive(false);
                UpdateShow(mGodWeiHuoDePanel);
                mGodWeiHuoDePanel.UpdateGodTex(script.cardid);
            }

            for (int i = 0; i < _items.Count; i++)
            {
                _items[i].UpdateState();
            }
        }

        /// <summary>
        /// Allocates a fresh, zeroed array on each call, so each += step simply stores the table
        /// value. The star row key is id * 100 + star: id 100002 at star 3 reads row 10000203.
        /// </summary>
        private void GetStarPro(int id,int star)
        {
            starPros = new int[6];
            var starProData = Singleton<Table<AnimationUpStarData>>.me.GetById(id * 100 + star);
            starPros[0] += starProData.Hp;
            starPros[1] += starProData.Ap;
            starPros[2] += starProData.Dpp;
            starPros[3] += starProData.Dmp;
            starPros[4] += starProData.Tp;
            starPros[5] += starProData.Dtp;
	    }

        /// <summary>
        /// Draws the quality sprite from the selected card data.
        /// </summary>
        private void updateQuality() 
        {
            Utils.TalentShow(DataManager.getGodData().mCardData, m_godQualitysp);
        }

        /// <summary>
        /// Looks up the owned card for showGodId and returns early if there is none. Otherwise each
        /// label is a localized prefix from StringManager followed by one of the card's Final
        /// values. Crit and crit reduction show one decimal place and a percent sign, so 12.345
        /// prints as 12.3%.
        /// </summary>
        public void updateGodProperty()
        {
            updateQuality();
            var cardTableData = Singleton<CardList>.me.GetSingleGodCard(DataManager.getGodData().showGodId);
            if (cardTableData == null)
                return;

            GetStarPro(cardTableData.data.Id, cardTableData.card.Star);
            // The level row key is id * 1000 + level: id 100002 at level 15 gives 100002015. The
            // level comes from mCardData, not from the card found above.
            var godId = cardTableData.data.Id * 1000 + DataManager.getGodData().mCardData.card.Level;
            var speed = cardTableData.data.Sp;
            var MingZhong = cardTableData.data.Cp;
            var ShanBi = cardTableData.data.Dcp;
            var tp = cardTableData.data.Tp + Singleton<Table<GodAnimalData>>.me.GetById(godId).Tp + starPros[4];
            var dtp = cardTableData.data.Dtp + Singleton<Table<GodAnimalData>>.me.GetById(godId).Dtp + starPros[5];

            mGodHp.text = Singleton<StringManager>.me.GetById(StringIndex.Name308) + cardTableData.data.FinalHp;
            mGodAtt.text = Singleton<StringManager>.me.GetById(StringIndex.Name309) + cardTableData.data.FinalAttack;
            mGodDpp.text = Singleton<StringManager>.me.GetById(StringIndex.Name310) + cardTableData.data.FinalPhysicalDefense;
            mGodDmp.text = Singleton<StringManager>.me.GetById(StringIndex.Name311) + cardTableData.data.FinalMagicDefense;
            mGodSpeed.text = Singleton<StringManager>.me.GetById(StringIndex.Name312) + cardTableData.data.FinalSpeed;
            mGodTp.text = Singleton<StringManager>.me.GetById(StringIndex.Name313) + cardTableData.data.FinalCrit.ToString("0.0") + "%";
            mGodDtp.text = Singleton<StringManager>.me.GetById(StringIndex.Name314) + cardTableData.data.FinalCriteDefense.ToString("0.0") + "%";
            mGodMingZhong.text = Singleton<StringManager>.me.GetById(StringIndex.Name315) + cardTableData.data.FinalTp;
            mGodShanBi.text = Singleton<StringManager>.me.GetById(StringIndex.Name316) + cardTableData.data.FinalDtp;
            mGodDecs.text = cardTableData.data.Desc;
        }
    }
}
