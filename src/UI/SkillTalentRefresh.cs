/*
 * Drives the screen where a card's two pursuit skills are rerolled, and optionally one of them is
 * locked, for free daily rolls or for diamonds. onShow resets the lock and redraws the name, both
 * skill slots, the lock marks and the cost. A refresh click sends the card id and the current lock
 * choice to the server. The reply's skill ids replace the card's PursuitSkills, the slots are
 * redrawn, and a flash effect plays. The lock choice is held in the shared field index: 0 means
 * nothing is locked, 1 locks slot one and 2 locks slot two.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Client.Data;
using Common;
using Net;
using Net.Data;
using UnityEngine;

namespace UI
{
    public class SkillTalentRefresh : PanelBase
    {
        private const PanelID id = PanelID.SkillTalentRefreshPanel;

        /// <summary>
        /// Two rows, one per skill slot. The columns are 0 name label, 1 description label, 2 icon
        /// sprite, 3 check mark, 4 lock icon and 5 quality frame. The parent of columns 2 and 5 is
        /// the same icon container, which is hidden when the slot is empty.
        /// </summary>
        private GameObject[,] m_newTalentGos;
        private GameObject mEffect;
        private GameObject mEffectXiLianl;
        private GameObject mEffectXiLian2; 
        private GameObject m_gRefreshBtn;
        private GameObject m_gOpenRuleBtn;
        private UILabel m_lCountLb;
        private GameObject m_gDiamondCost;
        private UILabel m_lDiamondClostLb;

        /// <summary>
        /// Diamond price per roll count, taken from the NeedMoney of refresh cost row 12. Counts
        /// from 3 up to 9 read their own entry, and counts of 10 or more read the last entry, so
        /// the lookup needs at least ten entries.
        /// </summary>
        private int[] m_costDiamonds;
        private GameObject m_ruleGo;
        private UiCardTalentModel m_cardModel;

        private UILabel lbCardName;
        private BoxCollider m_colliderXiLian;

        /// <summary>
        /// The lock choice: 0 means none, 1 locks slot one and 2 locks slot two. Only one slot can
        /// be locked at a time.
        /// </summary>
        private int index = 0;
        private UITexture m_tex;
        private UITexture m_tex1;
        private UITexture m_tex2;
        public override string GetResPath()
        {
            return "UiCard/UiTalentConcise.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.SkillTalentRefreshPanel;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            m_tex = PanelTools.Find<UITexture>(Root, "Bg/Bg1");
            m_tex1 = PanelTools.Find<UITexture>(Root, "Bg/Bg2");
            m_tex2 = PanelTools.Find<UITexture>(Root,"BgPic");
            ResourceManager.me.SetTexture(m_tex, "UiTexUseCode/Card/XiLian01","XiLian01");
            ResourceManager.me.SetTexture(m_tex1, "UiTexUseCode/Card/XiLian02","XiLian02");
            ResourceManager.me.SetTexture(m_tex2, "UiTexUseCode/Mission/BgMission", "BgMission");
            mEffect = PanelTools.Find(Root, "UI_Effect_TianFuXiLian");
            mEffect.SetActive(false);
            m_gDiamondCost = PanelTools.FindChild(Root, "ZuanShiXiLian");
            m_lDiamondClostLb = PanelTools.FindChild<UILabel>(m_gDiamondCost, "ShuZhi");
            m_lCountLb = PanelTools.FindChild<UILabel>(Root, "MianFeiCiShu");
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            m_cardModel = PanelTools.FindChild<UiCardTalentModel>(Root, "UiCardModel");
            lbCardName = PanelTools.FindChild<UILabel>(Root, "Name");

            // The row paths differ only in Skill1 or Skill2 and Button1 or Button2. OnSuoClick
            // tells the two lock buttons apart by the digit in those button names.
            m_newTalentGos = new GameObject[2, 6];

            m_newTalentGos[0, 0] = PanelTools.Find(Root, "DangQianNew/Skill1/Name");
            m_newTalentGos[0, 1] = PanelTools.Find(Root, "DangQianNew/Skill1/MiaoShu");
            m_newTalentGos[0, 2] = PanelTools.Find(Root, "DangQianNew/Skill1/TuBiao/Icon");
            m_newTalentGos[0, 3] = PanelTools.Find(Root, "DangQianNew/Skill1/TuBiao/Button1/DuiGou");
            m_newTalentGos[0, 4] = PanelTools.Find(Root, "DangQianNew/Skill1/TuBiao/Suo");
            m_newTalentGos[0, 5] = PanelTools.Find(Root, "DangQianNew/Skill1/TuBiao/Kuang");            

            m_newTalentGos[1, 0] = PanelTools.Find(Root, "DangQianNew/Skill2/Name");
            m_newTalentGos[1, 1] = PanelTools.Find(Root, "DangQianNew/Skill2/MiaoShu");
            m_newTalentGos[1, 2] = PanelTools.Find(Root, "DangQianNew/Skill2/TuBiao/Icon");
            m_newTalentGos[1, 3] = PanelTools.Find(Root, "DangQianNew/Skill2/TuBiao/Button2/DuiGou");
            m_newTalentGos[1, 4] = PanelTools.Find(Root, "DangQianNew/Skill2/TuBiao/Suo");
            m_newTalentGos[1, 5] = PanelTools.Find(Root, "DangQianNew/Skill2/TuBiao/Kuang");
            mEffectXiLianl = PanelTools.Find(Root, "UI_Effect_TianFuXiLian_BianKuang");
            mEffectXiLian2 = PanelTools.Find(Root, "UI_Effect_TianFuXiLian_BianKuang2");

            UIEventListener.Get(PanelTools.Find(Root, "DangQianNew/Skill1/TuBiao/Button1")).onClick = OnSuoClick;
            UIEventListener.Get(PanelTools.Find(Root, "DangQianNew/Skill2/TuBiao/Button2")).onClick = OnSuoClick;

            m_ruleGo = PanelTools.FindChild(Root, "UiTalentConciseRule"); ;
            m_ruleGo.SetActive(false);
            UIEventListener.Get(PanelTools.FindChild(m_ruleGo, "ButtonClose")).onClick = onCloseRuleHandle;

            m_gRefreshBtn = PanelTools.FindChild(Root, "XiLianButton");
            UIEventListener.Get(m_gRefreshBtn).onClick = onRefreshHandle;
            m_gOpenRuleBtn = PanelTools.FindChild(Root, "GuiZeButton");
            UIEventListener.Get(m_gOpenRuleBtn).onClick = onOpenRuleHandle;
            m_colliderXiLian = m_gRefreshBtn.GetComponent<BoxCollider>();

            // The cost table is read once here, so later changes to it are not seen while this
            // panel lives.
            m_costDiamonds = Singleton<Table<SystemRefreshCostData>>.me.GetById(12).NeedMoney;

            mEffectXiLianl.SetActive(false);
            mEffectXiLian2.SetActive(false);

            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // Clears any lock left from an earlier visit before anything is drawn. UPdateSuoShow
            // and the cost text both read this value.
            index = 0;
       	    Singleton<GameUIManager>.me.SetUIPanelDepth(m_ruleGo);
            m_cardModel.UpdateUi();
            UpdateTalent();
            SetName();
            UPdateSuoShow();
            ResetXiLianButtion();
        }

        /// <summary>
        /// Shows the card name with its advancement suffix and colours the label by quality band.
        /// Quality 0 to 1 gets grey, 2 to 3 green, 4 to 6 blue and 7 to 10 purple. Every other
        /// value, including 11 and above or a negative one, gets the gold colours of the else
        /// branch.
        /// </summary>
        private void SetName()
        {
            lbCardName.text = UiCardData.me.card.data.CardName + UiCardData.me.JinjieNum(false);
            if (UiCardData.me.card.card.Quality >= 0 && UiCardData.me.card.card.Quality < 2)
            {
                lbCardName.gradientTop = new Color(227f/255, 230f/255, 235f/255, 1);
                lbCardName.gradientBottom = new Color(163f/255, 169f/255, 178f/255, 1);
                lbCardName.effectColor = new Color(65f/255,65f/255, 65f/255, 1);
            }
            else if (UiCardData.me.card.card.Quality >=2 && UiCardData.me.card.card.Quality < 4)
            {
                lbCardName.gradientTop = new Color(26f / 255, 224f / 255, 32f / 255, 1);
                lbCardName.gradientBottom = new Color(5f / 255, 165f / 255, 28f / 255, 1);
                lbCardName.effectColor = new Color(4f / 255, 72 / 255f, 11f / 255, 1);
            }
            else if (UiCardData.me.card.card.Quality >=4 && UiCardData.me.card.card.Quality < 7)
            {
                lbCardName.gradientTop = new Color(86f / 255, 188f / 255, 1, 1);
                lbCardName.gradientBottom = new Color(10f / 255, 99f / 255, 198f / 255, 1);
                lbCardName.effectColor = new Color(4f / 255, 40f / 255, 69f / 255, 1);
            }
            else if (UiCardData.me.card.card.Quality >=7 && UiCardData.me.card.card.Quality < 11)
            {
                lbCardName.gradientTop = new Color(247f / 255, 105f / 255, 232f / 255, 1);
                lbCardName.gradientBottom = new Color(183f / 255, 37f / 255, 170f / 255, 1);
                lbCardName.effectColor = new Color(45f / 255, 0, 0, 1);
            }

            else
            {
                lbCardName.gradientTop = new Color(1, 228f / 255, 3f / 255, 1);
                lbCardName.gradientBottom = new Color(1, 134f / 255, 15f / 255, 1);
                lbCardName.effectColor = new Color(77f / 255,47f/ 255, 5f / 255, 1);
            }
        }

        /// <summary>
        /// Fills both slots from the card's PursuitSkills. An id of 0 means the slot is empty, so
        /// its texts are cleared and its icon container is hidden. Skill quality 1, 2 and 3 pick
        /// green, blue and purple text, with the frame of card quality 2, 4 and 7 to match the
        /// bands in SetName. Any other skill quality leaves the colour and frame the slot already
        /// had.
        /// </summary>
        private void UpdateTalent()
        {
            for (int i = 0; i < 2; i += 1)
            {
                if (UiCardData.me.card.card.PursuitSkills[i] != 0)
                {
                    var skillConfig = Table<PursuitSkillData>.me.GetById(UiCardData.me.card.card.PursuitSkills[i]);
                    m_newTalentGos[i, 0].GetComponent<UILabel>().text = skillConfig.SkillName;
                    m_newTalentGos[i, 1].GetComponent<UILabel>().text = skillConfig.Desc;
                    m_newTalentGos[i, 2].transform.parent.gameObject.SetActive(true);
                    ParameterDef.SetSkillAtlasAndIcon(m_newTalentGos[i, 2].GetComponent<UISprite>(), skillConfig.SkillIcon.ToString());
                    if (skillConfig.SkillQuality == 1)
                    {
                        // 绿
                        m_newTalentGos[i, 0].GetComponent<UILabel>().color = new Color(26f / 255, 224f / 255, 32f / 255, 1);
                        m_newTalentGos[i, 5].GetComponent<UISprite>().spriteName = CardUtils.getQualityBoxName(2);
                    }
                    else if (skillConfig.SkillQuality == 2)
                    {
                        // 蓝
                        m_newTalentGos[i, 0].GetComponent<UILabel>().color = new Color(86f / 255, 188f / 255, 1, 1);
                        m_newTalentGos[i, 5].GetComponent<UISprite>().spriteName = CardUtils.getQualityBoxName(4);
                    }
                    else if (skillConfig.SkillQuality == 3)
                    {
                        // 紫
                        m_newTalentGos[i, 0].GetComponent<UILabel>().color = new Color(247f / 255, 105f / 255, 232f / 255, 1);
                        m_newTalentGos[i, 5].GetComponent<UISprite>().spriteName = CardUtils.getQualityBoxName(7);
                    }
                    continue;
                }
                m_newTalentGos[i, 0].GetComponent<UILabel>().text = string.Empty;
                m_newTalentGos[i, 1].GetComponent<UILabel>().text = string.Empty;
                m_newTalentGos[i, 2].transform.parent.gameObject.SetActive(false);
            }
            UpdateRemainTimes();
        }

        /// <summary>
        /// Picks between the free count label and the diamond price. With 3 or more rolls today the
        /// price shows. For example, at 5 rolls with a lock it is m_costDiamonds[5] + 50, and from
        /// 10 rolls on it is the last entry plus the lock surcharge. Below 3 rolls with no lock,
        /// the label shows the remaining free rolls: 1 roll used gives "2/3". With a lock, a flat
        /// 50 diamonds shows instead, because a locked roll is never free.
        /// </summary>
        private void UpdateRemainTimes()
        {
            if (UserData.me.player.DailyTimes.RollPursuitSkillsTimes >= 3)
            {
                
                m_lCountLb.gameObject.SetActive(false);
                m_gDiamondCost.SetActive(true);
                if (UserData.me.player.DailyTimes.RollPursuitSkillsTimes >= 10)
                {
                    m_lDiamondClostLb.text = (m_costDiamonds[m_costDiamonds.Length - 1] + (index == 0 ? 0 : 50)).ToString();
                }
                else
                {
                    m_lDiamondClostLb.text = (m_costDiamonds[UserData.me.player.DailyTimes.RollPursuitSkillsTimes] + (index == 0 ? 0 : 50)).ToString();
                }

            }
            else
            {
                m_lCountLb.gameObject.SetActive(index == 0 ? true : false);
                m_gDiamondCost.SetActive(index == 0 ? false : true);

                if (index == 0)
                {
                    m_lCountLb.text = StringManager.me.GetById(StringIndex.Name802)+( 3 - UserData.me.player.DailyTimes.RollPursuitSkillsTimes) + "/3";
                }
                else
                {
                    m_lDiamondClostLb.text = "50";
                }
            }
        }

        /// <summary>
        /// The button collider is turned off at once so repeated clicks cannot send overlapping
        /// requests. It comes back through a delayed call to ResetXiLianButtion, whether or not a
        /// request was sent.
        /// </summary>
        private void onRefreshHandle(GameObject go)
        {
            m_colliderXiLian.enabled = false; 
            int _count = 0;
            // Counts the slots that hold a quality 3 (purple) skill. When both slots are purple,
            // no request is sent and only a warning is logged.
            for (int i = 0; i < 2; i += 1)
            {
                if (UiCardData.me.card.card.PursuitSkills[i] != 0)
                {
                    var skillConfig = Table<PursuitSkillData>.me.GetById(UiCardData.me.card.card.PursuitSkills[i]);
                    if (skillConfig.SkillQuality == 3)
                    {
                        _count++;
                    }
                }
            }
            if (_count == 2)
            {
                Debuger.LogWarning("onRefreshHandle:_count("+_count+")");
            }
            else
            {
                // The server gets the card id and the lock choice (0, 1 or 2) as "lock".
                // OnRoolChaseHandle handles the reply.
                HttpMgr.me.SendMsg("card/rollpursuit", OnRoolChaseHandle, false,
                       UrlParam.GenParams("id", UiCardData.me.card.card.Id),
                       UrlParam.GenParams("lock", index));
            }
            //调用 ResetXiLianButtion();间隔1秒在设置此处
            Game.Ins.InvokeFun(ResetXiLianButtion, 1);
        }

        /// <summary>
        /// Toggles the lock on the clicked slot. Clicking the slot that is already locked unlocks
        /// it. If the other slot is locked, a tip shows and nothing changes, so at most one slot is
        /// locked at a time.
        /// </summary>
        private void OnSuoClick(GameObject go)
        {

            if (go.name.Contains("1"))
            {    
                if(index == 1)
                {
                    index = 0;
                }
                else if(index == 0)
                {
                    index = 1;
                }
                else
                {
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name900), 2);
                    return;
                }
            }

            if (go.name.Contains("2"))
			{   
                if (index == 2)
                {
                    index = 0;
                }
                else if (index == 0)
                {
                    index = 2;
                }
                else
                {
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name900), 2);
                    return;
                }
            }
            UPdateSuoShow();                       
        }
        /// <summary>
        /// Hides both check marks and both lock icons, then shows the pair for the locked slot:
        /// index 1 maps to row 0 and index 2 to row 1. It then redraws the cost, because a lock
        /// changes the price.
        /// </summary>
        private void UPdateSuoShow()
        {
            m_newTalentGos[0, 3].SetActive(false);
            m_newTalentGos[0, 4].SetActive(false);
            m_newTalentGos[1, 3].SetActive(false);
            m_newTalentGos[1, 4].SetActive(false);
            if (index != 0)
            {
                m_newTalentGos[index - 1, 3].SetActive(true);
                m_newTalentGos[index - 1, 4].SetActive(true);
            }
            UpdateRemainTimes();
        }

        /// <summary>
        /// Only ACK_PURSUIT_SKILLS messages are used, and their Values replace the card's skill ids
        /// outright. After that, the slots are redrawn and the effect plays, even when no such
        /// message came back.
        /// </summary>
        private void OnRoolChaseHandle(List<MsgData> allData)
        {
            for (int i = 0; i < allData.Count; i += 1)
            {
                int id = allData[i].MsgId;
                if (id == Convert.ToInt32(MsgId.ACK_PURSUIT_SKILLS))
                {
                    var data = MsgJson.JsonDeserializeObject<TalentRefresh>(allData[i].Data);
                    UiCardData.me.card.card.PursuitSkills = data.Values;
                }
            }
            UpdateTalent();

            PlayEffect();
        }

        private void PlayEffect()
        {
            mEffect.SetActive(true);

            // A slot's border flash plays only when its lock icon is hidden, so a locked slot
            // shows no flash. Slot two also needs its icon container visible, so an empty second
            // slot is skipped.
            if (m_newTalentGos[0, 4].gameObject.activeSelf == false)
            {
                mEffectXiLianl.SetActive(true);
            }
            if (m_newTalentGos[1, 4].gameObject.activeSelf == false &&
                m_newTalentGos[1, 5].transform.parent.gameObject.activeSelf)
            {
                mEffectXiLian2.SetActive(true);
            }

            // The coroutine runs on Game.Ins, not on this panel. After one second it hides the
            // main effect and both border effects together.
            Game.Ins.StartCoroutine(closeEffect());
        }

        private IEnumerator closeEffect()
        {
            yield return new WaitForSeconds(1f);
            
            mEffect.SetActive(false);
            mEffectXiLianl.SetActive(false);
            mEffectXiLian2.SetActive(false);
        }

        /// <summary>
        /// Switches the card view back to the skill tab before the base close runs.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            UiCardData.me.SetTab(UiCardData.Tab.SkillArea);
            base.OnCloseBtnClick(go);
        }

        private void onCloseRuleHandle(GameObject go)
        {
            m_ruleGo.SetActive(false);
        }

        private void onOpenRuleHandle(GameObject go)
        {
            m_ruleGo.SetActive(true);
        }
        private void ResetXiLianButtion()
        {
            m_colliderXiLian.enabled = true;
        }
    }
}
