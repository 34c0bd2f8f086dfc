/*
 * Shows the enemy team for the current crusade stage: the stage counter, the enemy's portrait,
 * frame, level, name, guild and combat power, and one head item for each of up to six enemy cards
 * with health, energy, talent and stars. Each show destroys the head items built last time and
 * rebuilds them from the crusade data's enemy record and its per-card HP map. Clicking the
 * portrait opens a comparison tips panel with the same enemy record. The next-step button hides
 * every panel, marks the scene and grid type as crusade, and opens the crusade grid panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SLG;
using Net;
using Common;
using EnumType;


namespace UI
{
    public class UICrusadeList : PanelBase //UI征伐 -组队选择敌人
    {
        private const PanelID id = PanelID.CrusadeListPanel;

        /// <summary>
        /// Head items spawned by UpdateHead; onShow destroys them before the next rebuild.
        /// </summary>
        private List<GameObject> mGoArr;
        private GameObject mItemPrefab;
        private UILabel mPlayerLv;
        private UILabel mPlayerName;
        private UILabel mLabourName;
        private UILabel mLabourPreName;
        private UISprite mPlayerHead;
        private UISprite mPlayerFrameHead;
        private UILabel mZhanDouLi;
        /// <summary>
        /// Scratch list refilled for each card with that card's six star objects before they go to
        /// CardStarView.
        /// </summary>
        private List< GameObject > m_starLst;
        private GameObject btnHeadInfo;
        public UICrusadeList() { }

        public override string GetResPath()
        {
            return "UICrusadeGrid.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.CrusadeListPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // The item prefab is taken from the second loaded prefab, so the list must hold at
            // least two entries.
            mItemPrefab = prefabs[1];
            mGoArr = new List<GameObject>();
            m_starLst = new List<GameObject>();
            mPlayerLv = PanelTools.Find<UILabel>(Root, "ZhanDuiXinXi/DengJi/DengJi");
            mPlayerName = PanelTools.Find<UILabel>(Root, "ZhanDuiXinXi/MingCheng");
            mLabourName = PanelTools.Find<UILabel>(Root, "ZhanDuiXinXi/GongHui");
            mLabourPreName = PanelTools.Find<UILabel>(Root, "ZhanDuiXinXi/LaiZiGongHui");
            mPlayerHead = PanelTools.Find<UISprite>(Root, "ZhanDuiXinXi/TouXiangXinXi/TouXiang");
            mPlayerFrameHead = PanelTools.Find<UISprite>(Root, "ZhanDuiXinXi/TouXiangXinXi/TouXiangKuang");
            btnHeadInfo = PanelTools.Find(Root, "ZhanDuiXinXi/TouXiangXinXi");
            // The whole portrait group is the click target, not just the head sprite.
            UIEventListener.Get(btnHeadInfo).onClick = OnCheckInfo;
            mZhanDouLi = PanelTools.Find<UILabel>(Root, "ZhanDuiXinXi/ZhanDouLi");
            UIEventListener.Get(PanelTools.FindChild(Root, "XiaYiBu")).onClick = OnnNextClick;
            if (mLabourPreName != null)
            {
            }
            SetVisible(false);
        }
        private void OnCheckInfo(GameObject go)
        {
            // The tips panel gets the same enemy record that UpdateHead draws from, so both panels
            // show the same opponent.
            Net.Data.PvpData _data = DataMgr.DataManager.getCrusadeData().mExpdEnemyCards;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ZhanLiBiPinTips, null, true);
            PanelManage.me.GetPanel<UiZhanLiTips>(PanelID.ZhanLiBiPinTips).UpdateRankGridList(_data);
        }
        private void OnnNextClick(GameObject go)
        {
            // Every panel is hidden before the grid panel opens, so none of the crusade pages stay
            // on top of it.
            PanelManage.me.HideAll();

            GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_Crusade;
            DataMgr.DataManager.getGridData().m_gridType = Client.Data.GridType.CrusadeGrid;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridCrusadePanel, null, true);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);

        }
        protected override void onShow()
        {
            base.onShow();
            // Without this cleanup each show would add another six heads on top of the old ones,
            // because UpdateHead only adds.
            PanelTools.DestroyGameObject(mGoArr);
            mGoArr.Clear();
            // Stage counter out of ten; mId 0 shows "1/10" and mId 9 shows "10/10".
            PanelTools.Find<UILabel>(Root, "GuanKaJinDu/GuanKa").text = (DataMgr.DataManager.getCrusadeData().mId + 1).ToString() + "/10";
            UpdateHead();
        }


        private void UpdateHead()
        {
            Net.Data.PvpData _data = DataMgr.DataManager.getCrusadeData().mExpdEnemyCards;

            // Only the pair Head 1000 with Sex 0 uses the fixed sprite; any other pair, including
            // Head 1000 with another Sex, goes through the portrait lookup.
            if ( _data.Head == 1000 && _data.Sex == 0)
            {
                mPlayerHead.spriteName =  "C0000_nv";
            }
            else
                ParameterDef.SetHeadAtlasAndIcon(mPlayerHead, Client.Data.UserData.me.GetHeadPort(_data.Head));

            mPlayerFrameHead.spriteName = Client.Data.UserData.me.GetFrameHead(_data.Frame);
            mPlayerLv.text = _data.TeamLevel.ToString();
            mPlayerName.text = _data.Nick;
            mZhanDouLi.text = Client.Data.UserData.getPowerStr(_data.TotalFP);
            // An empty or null guild name shows a localized placeholder instead of a blank label.
            if (string.IsNullOrEmpty(_data.Labour))
            {
                mLabourName.text = StringManager.me.GetById(StringIndex.Name126);
            }
            else
            {
                mLabourName.text =_data.Labour ;
            }
            // Exactly six slots are read, so Cards must have at least six entries; empty slots and
            // cards with no table row produce no head item and leave that position blank.
            for (int i = 0; i < 6; i++)
            {
                if (_data.Cards[i] != null)
                {
                    CardTableData _lCfgData = Table<CardTableData>.me.GetById(_data.Cards[i].Id);
                    if (_lCfgData == null) continue;
                    GameObject _headObj = PanelTools.AddChild(Root, mItemPrefab);
                    mGoArr.Add(_headObj);
                    _headObj.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
                    // Each head is placed on the matching "Touxiang1".."Touxiang6" anchor, raised
                    // by 8 units and drawn at half scale.
                    _headObj.transform.localPosition = new Vector3(PanelTools.FindChild(Root, "Touxiang" + (i+1)).transform.localPosition.x,PanelTools.FindChild(Root, "Touxiang" + (i + 1)).transform.localPosition.y+8, 1);
                    //处理职业
                    setProIcon(_lCfgData, _data.Cards[i].Quality, PanelTools.FindChild<UISprite>(_headObj, "ProIcon"));
                    ParameterDef.SetHeadAtlasAndIcon(PanelTools.FindChild(_headObj, "ItemHead").GetComponent<UISprite>(), Utils.GetCard2DFigurelName(_data.Cards[i].Id, _data.Cards[i].Foster, false));
                    PanelTools.FindChild(_headObj, "Sprite").GetComponent<UISprite>().spriteName = CardUtils.getQualityBoxName(_data.Cards[i].Quality);
                    PanelTools.Find(_headObj, "Level/lvLbl").GetComponent<UILabel>().text = _data.Cards[i].Level.ToString();
                    PanelTools.Find(_headObj, "tipsIcon/MaskHead").SetActive(false);

                    UISprite _talent = PanelTools.Find<UISprite>(_headObj, "ZiZhi/Num0");
                    // The talent badge starts hidden and is turned on only when the showcase
                    // lookup finds a card whose data Type is 1.
                    if (_talent != null)
                    {
                        _talent.gameObject.SetActive(false);
                        Client.Data.Card itemCard = DataMgr.DataManager.getHeroTuJianData().GetShowCard(_lCfgData.Id);
                        if (itemCard != null && itemCard.data.Type == 1)
                        {
                            Utils.TalentShow(itemCard, _talent);
                            _talent.gameObject.SetActive(true);
                        }
                    }

                    var _dicMapExpdCardHp = DataMgr.DataManager.getCrusadeData().mExpdEnemyCardsHP;
                    // A card with no HP entry logs an error, and its bars and defeat marker keep
                    // the prefab's defaults.
                    if (!_dicMapExpdCardHp.ContainsKey(_lCfgData.Id))
                    {
                        Debug.LogError("Error UICrusadeList.UpdateHead:_cardData.Id(" + _lCfgData.Id + "),mapExpdEnemyCardsHP(" + _dicMapExpdCardHp.Count + ")");
                    }
                    else
                    {
                        // Float division, so a card at 300 of 1200 HP gives 0.25 on the bar rather
                        // than 0 from integer division.
                        var _tFloatCardHpRatio = (float)_dicMapExpdCardHp[_lCfgData.Id].Hp / _dicMapExpdCardHp[_lCfgData.Id].MaxHp;
                        PanelTools.FindChild(_headObj, "Hp").GetComponent<UISlider>().value = _tFloatCardHpRatio;
                        // Energy is scaled against a fixed 1000, so Mp 500 fills half the bar.
                        var _tFloatCardMpRatio = (float)_dicMapExpdCardHp[_lCfgData.Id].Mp / 1000;
                        PanelTools.FindChild(_headObj, "Mp").GetComponent<UISlider>().value = _tFloatCardMpRatio;
                        GameObject _go = PanelTools.FindChild(_headObj, "ZhenWang");

                        // The defeat marker appears only when the ratio is exactly zero; any
                        // remaining HP hides it.
                        if (_tFloatCardHpRatio == 0.0f)
                        {
                            if (_go != null)
                            {
                                _go.SetActive(true);
                            }
                        }
                        else
                        {
                            if (_go != null)
                            {
                                _go.SetActive(false);
                            }
                        }
                    }
                    // The list is cleared first so it holds only this card's Star0..Star5 and not
                    // those of earlier cards.
                    m_starLst.Clear();
                    for (int j = 0; j < 6; j++)
                    {
                        m_starLst.Add(PanelTools.Find(_headObj, "Stars/Star" + j));
                    }
                    CardUtils.CardStarView(m_starLst, _data.Cards[i].Star, PanelTools.FindChild(_headObj, "Stars"), new Vector3(-45, -45, 0), 0, 20);

                }

            }
        }
        private void setProIcon(CardTableData datas,int quality, UISprite iconsp)
        {
            // Quality -1 hides the icon and returns before the null check, so it hides the icon
            // even when the table data is null.
            if (quality == -1)
            {
                iconsp.gameObject.SetActive(false);
                return;
                
            }
            // Null data returns without touching the icon, leaving it as the prefab had it.
            if (datas == null)
            {
                return;
                
            }
            // Non-null data with a quality other than -1 turns the icon on.
            iconsp.gameObject.SetActive(true);
            int num = 0;
            if (quality >= 1 && quality < 2) //白
            {
                num = -1;
            }
            else if (quality >= 2 && quality < 4) //绿
            {
                num = 0;
            }
            else if (quality >= 4 && quality < 7) //蓝
            {
                num = 1;
            }
            else if (quality >= 7 && quality < 11) //紫
            {
                num = 2;
            }
            else if (quality >= 11) //橙
            {
                num = 11;
            }
            // The sprite name comes only from the card's profession.
            iconsp.spriteName =  CardUtils.GetProfIconName(datas.CardProf);
        }
    }
}
