/*
 * Lets the player pick which equipment goes into one slot of the current card, or take it off that
 * slot. A side list shows candidate equipment through an OptimizeScroll, and ItemSet binds each
 * row. Clicking a row loads its details through UpdateUi and sets m_CurrentType, which decides the
 * action button's text and what onClickHandle does. Wearing or removing posts "equip/on" for the
 * card in UiCardData and the slot in EquipStrengthData.EquipPos. If the chosen equipment is
 * already worn by a card, a prompt comes first, and the request goes out only when PormoptCloseMsg
 * fires. The server reply refreshes the card data and the card panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Client.Data;
using Client;
using Net;
using DataMgr;
using SLG;
using Common;

namespace UI
{
    public class UiEquipChange : PanelBase
    {
        const PanelID id = PanelID.EquipChangePanel;
        UISprite pEquipTuBiao;
        UILabel pEquipName;
        UILabel pEquipLevel;
        UILabel pEquipChuanDaiLevel;
        UILabel pEquipTuBiaoLevel;
        UILabel pEquipJieShao;
        UILabel pZhuangBeiKaPai;

        UILabel[] pEquipAddAttr = new UILabel[4];
        OptimizeScroll myScroll;


        UILabel pBtnLabel;

        /// <summary>
        /// Its value when the panel is shown picks the button text and the detail content in
        /// onShow. Row clicks then overwrite it: 0 when the slot is empty, 1 when the clicked
        /// equipment is the one already in the slot, and 2 when the slot holds something else.
        /// </summary>
        public int m_CurrentType = 0;                                                            //当前选中装备是属于身上还是背包中的（0-背包 1-身上 2-身上已匹配到装备）
        public int m_CurretnEquipType = 0;                                           //当前打开是装备绝或者装备项链的那个方法
        /// <summary>
        /// Candidate list that the scroll rows index into; ItemSet reads pChangeEquips[arg2], so
        /// its order is the on-screen row order.
        /// </summary>
        private List<Equip> pChangeEquips = new List<Equip>();
        /// <summary>
        /// The equipment the detail pane shows and the wear action targets; while it is null, the
        /// wear branch of onClickHandle does nothing.
        /// </summary>
        Equip m_CurrentEquip;
        GameObject m_EquipItem;

        GameObject pGrid;
        public UIScrollView ScrollView;

        /// <summary>
        /// The row whose selection tag is on, kept so the next click can switch that tag off before
        /// lighting the new row.
        /// </summary>
        GameObject PrevClickEquipObj;

        public UiEquipChange()
        {
        }

        public override string GetResPath()
        {
            return "UiEquipChange.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.EquipChangePanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // Row template that UpdateRightEquipItem passes to myScroll.SetData.
            m_EquipItem = prefabs[1];
            pEquipTuBiao = PanelTools.Find<UISprite>(Root, "TuBiao/TuBiao");
            pEquipName = PanelTools.FindChild<UILabel>(Root, "MingCheng");
            pEquipLevel = PanelTools.FindChild<UILabel>(Root, "DengJi");
            pEquipChuanDaiLevel = PanelTools.FindChild<UILabel>(Root, "chuandaiDengji");
            pEquipTuBiaoLevel = PanelTools.Find<UILabel>(Root, "TuBiao/DengJi");
            pEquipJieShao = PanelTools.FindChild<UILabel>(Root, "JieShao");
            pZhuangBeiKaPai = PanelTools.FindChild<UILabel>(Root, "ZhuangBeiKaPai");

            myScroll = PanelTools.Find<OptimizeScroll>(Root, "ScrollViewBody/ScrollView/Grid");

            for (int i = 0; i < 4; i++)
            {
                // With i running 0 to 3 this resolves ShuXing2 through ShuXing5, e.g. i = 0 gives
                // "ShuXing1/ShuXing2".
                pEquipAddAttr[i] = PanelTools.Find<UILabel>(Root, "ShuXing1/ShuXing" + (i + 2));
            }
            pBtnLabel = PanelTools.Find<UILabel>(Root, "GengHuanButton/Label");

            UIEventListener.Get(PanelTools.FindChild(Root, "GengHuanButton")).onClick = onClickHandle;
            pGrid = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            ScrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView").GetComponent<UIScrollView>();

            UIEventListener.Get(PanelTools.FindChild(Root, "CloseButton")).onClick = onBack;
            SetVisible(false);
        }

        void onBack(GameObject go)
        {
            // The card panel's selection is reset before hiding, so closing this panel does not
            // leave a slot highlighted there.
            PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).ResetSelectObj();
            SetVisible(false);
        }

        /// <summary>
        /// Types 0 and 2 both mean "wear the selected equipment"; type 1 means "take off what is in
        /// the slot".
        /// </summary>
        void onClickHandle(GameObject go)
        {
            switch (m_CurrentType)
            {
                case 0:
                case 2:
                    //穿戴
                    if (m_CurrentEquip == null)
                    {
                        break;
                    }
                    // Level gate: if the item needs level 30 and the card is level 25, a tip
                    // formatted with 30 is shown and no request is sent.
                    if (m_CurrentEquip.item.NeedLevel > UiCardData.me.card.card.Level)
                    {
                        string CardNeedLevel = string.Format(StringManager.me.GetById(StringIndex.Name248), m_CurrentEquip.item.NeedLevel);
                        PanelManage.me.ShowCommonTips(CardNeedLevel, ErrorID.Def);
                    }
                    else
                    {
                        // A nonzero CardId means some card already wears this piece, so the player
                        // must confirm first.
                        if (m_CurrentEquip.equip.CardId != 0)
                        {
                            PanelManage.me.ShowCommonTips_2(StringManager.me.GetById(StringIndex.Name249), ErrorID.Def);
                            //提示框
                            PanelManage.me.getPanelById(PanelID.PromptPanel2).
                            Root.GetComponent<UIPanel>().depth += 5;
                            // The request is sent later from OnOkHandle, when the prompt reports
                            // that it closed.
                            ObserverEvent.AddEventListener(eEventType.PormoptCloseMsg, OnOkHandle);
                        }
                        else
                        {
                            //直接更换
                            SetVisible(false);
                            SenMsgEquipOn(m_CurrentEquip.equip.Id);
                        }
                    }
                    break;
                case 1:
                    //卸下
                    SetVisible(false);
                    // An equipment id of 0 asks the server to leave the slot empty.
                    SenMsgEquipOn(0);
                    break;
                default:
                    break;
            }
        }

        void OnOkHandle(ObserverEventArgs args)
        {
            // The listener is removed first so that later prompt closings do not send the request
            // again. The id is read from m_CurrentEquip as it stands when the prompt closes.
            ObserverEvent.RemoveEvent(eEventType.PormoptCloseMsg);
            SetVisible(false);
            SenMsgEquipOn(m_CurrentEquip.equip.Id);
        }

        /// <summary>
        /// Sends the card id, the slot position from EquipStrengthData and the equipment id (0 to
        /// unequip); the reply goes to OnEquiOnBack.
        /// </summary>
        void SenMsgEquipOn(long equipid)
        {
            HttpMgr.me.SendMsg("equip/on", OnEquiOnBack, false, new UrlParam[]{
                UrlParam.GenParams ("cardid",UiCardData.me.card.card.Id),
                UrlParam.GenParams("addr",DataManager.getEquipStrengthData().EquipPos),
                UrlParam.GenParams ("equipid",equipid)
                });
        }

        private void OnEquiOnBack(List<Net.MsgData> data)
        {
            GuideManager.me.SendEquipGuide();
            GlobalEventSet.FireEvent(eEventType.EquipRefresh, null);
            // Card data is refreshed before the card panel redraws, so the panel reads the new
            // equipment.
            UiCardData.me.UpdateCard();
            PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).UpdateUi();
        }

        protected override void onShow()
        {
            base.onShow ();
            // Bumps the depth counter before the scroll view's panel gets its depth.
            mDepthCount++;
            GameUIManager.me.SetUIPanelDepth (ScrollView.gameObject);
            UpdateBtnType(m_CurrentType);
            UpdateRightEquipItem();
            switch (m_CurrentType)
            {
                case 0:
                    //向身上装备换衣服
                    m_CurrentEquip = null;
                    break;
                case 1:
                    //已有装备 点击动作为脱掉
                    UpdateUi((Equip)DataManager.getEquipStrengthData().m_CurrentEquip);
                    break;
                case 2:
                    //向身上装备换衣服
                    UpdateUi((Equip)DataManager.getEquipStrengthData().m_CurrentEquip);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps types 0, 1 and 2 to their button strings; any other value leaves the label text
        /// unchanged.
        /// </summary>
        void UpdateBtnType(int BtnType)
        {
            switch (BtnType)
            {
                case 0:
                    pBtnLabel.text = StringManager.me.GetById(StringIndex.Name250);
                    break;
                case 1:
                    pBtnLabel.text = StringManager.me.GetById(StringIndex.Name251);
                    break;
                case 2:
                    pBtnLabel.text = StringManager.me.GetById(StringIndex.Name252);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fills the detail pane from both halves of an Equip: item holds the static data (icon,
        /// name, description, required level), and equip holds the instance (enhance level, owner
        /// card).
        /// </summary>
        public void UpdateUi(Equip clickEquip = null)
        {
            m_CurrentEquip = clickEquip;
            ParameterDef.SetItemAtlasAndIcon(pEquipTuBiao, clickEquip.item.Icon);  //--装备图标
            pEquipName.text = clickEquip.item.Name;        //--装备名字
            pEquipJieShao.text = clickEquip.item.Desc;    //--装备介绍

            pEquipLevel.text = StringManager.me.GetById(StringIndex.Name253) + clickEquip.equip.Level; //--装备强化
            pEquipChuanDaiLevel.text = StringManager.me.GetById(StringIndex.Name254) + clickEquip.item.NeedLevel;    //--武器等级
            pEquipTuBiaoLevel.text = "+" + clickEquip.equip.Level;

            // When a card wears the piece, the owner line shows that card's name looked up by
            // CardId in CardTableData; otherwise the line is blank.
            if (m_CurrentEquip.equip.CardId != 0)
            {
                pZhuangBeiKaPai.text = StringManager.me.GetById(StringIndex.Name255) + Table<CardTableData>.me.GetById(m_CurrentEquip.equip.CardId).CardName;
            }
            else
            {
                pZhuangBeiKaPai.text = string.Empty;
            }
        }

        /// <summary>
        /// Maps attribute codes 1 to 13 onto string ids Name109 to Name121 in order, e.g. 5 gives
        /// Name113; any other code returns an empty string.
        /// </summary>
        string ConvertAttTypeToChinese(byte baseType)
        {
            string attName = String.Empty;
            switch (baseType)
            {
                case 1:
                    attName = StringManager.me.GetById(StringIndex.Name109);
                    break;
                case 2:
                    attName = StringManager.me.GetById(StringIndex.Name110);
                    break;
                case 3:
                    attName = StringManager.me.GetById(StringIndex.Name111);
                    break;
                case 4:
                    attName = StringManager.me.GetById(StringIndex.Name112);
                    break;
                case 5:
                    attName = StringManager.me.GetById(StringIndex.Name113);
                    break;
                case 6:
                    attName = StringManager.me.GetById(StringIndex.Name114);
                    break;
                case 7:
                    attName = StringManager.me.GetById(StringIndex.Name115);
                    break;
                case 8:
                    attName = StringManager.me.GetById(StringIndex.Name116);
                    break;
                case 9:
                    attName = StringManager.me.GetById(StringIndex.Name117);
                    break;
                case 10:
                    attName = StringManager.me.GetById(StringIndex.Name118);
                    break;
                case 11:
                    attName = StringManager.me.GetById(StringIndex.Name119);
                    break;
                case 12:
                    attName = StringManager.me.GetById(StringIndex.Name120);
                    break;
                case 13:
                    attName = StringManager.me.GetById(StringIndex.Name121);
                    break;
                default:
                    break;
            }
            return attName;
        }

        /// <summary>
        /// Rebinds the scroll to pChangeEquips after sorting it with Utils.CompareTheEquipChange,
        /// with ItemSet as the per-row callback.
        /// </summary>
        void UpdateRightEquipItem()
        {
            pChangeEquips.Clear();

            pChangeEquips.Sort(Utils.CompareTheEquipChange);
            myScroll.SetData(ItemSet, pChangeEquips, m_EquipItem);

            // Forces the grid to lay out again and the view back to its start, so a shorter or
            // longer list does not keep the old scroll offset.
            pGrid.GetComponent<UIGrid>().repositionNow = true;
            ScrollView.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Per-row binding: arg1 is the row object and arg2 its index in pChangeEquips.
        /// </summary>
        void ItemSet(GameObject arg1, int arg2, object arg3)
        {
            uiEquipBagItem pBagItem = arg1.GetComponent<uiEquipBagItem>();
            // On type 0 the first row starts out selected; on type 1 the row worn by the current
            // card does. Every call sets the tag explicitly, so a row object that is bound again
            // does not keep an old tag.
            if (m_CurrentType == 0 && arg2 == 0)
            {
                // 选中当前
                PrevClickEquipObj = arg1;
                PrevClickEquipObj.GetComponent<uiEquipBagItem>().SetSelectTagStateInChange(true);
             
            }
            else if (m_CurrentType == 1 && pChangeEquips[arg2].equip.CardId == UiCardData.me.card.card.Id)
            {
                // 选中当前
                PrevClickEquipObj = arg1;
                PrevClickEquipObj.GetComponent<uiEquipBagItem>().SetSelectTagStateInChange(true);
            }
            else
            {
                pBagItem.SetSelectTagStateInChange(false);
            }

            pBagItem.UpdateEquipBagItemUi(pChangeEquips[arg2]);

            // Rows the card's level allows get the "can equip" look, plus a marker when any card
            // wears them, and open onClickEquipItem. Other rows are greyed and open
            // onClickCantEquipItem, which still shows details.
            if (pChangeEquips[arg2].item.NeedLevel <= UiCardData.me.card.card.Level)
            {
                if (pChangeEquips[arg2].equip.CardId != 0)
                {
                    pBagItem.SetHadEquip(true);
                }
                else
                {
                    pBagItem.SetHadEquip(false);
                }
                pBagItem.SetIsCanEquip(true);
                //装备
                UIEventListener.Get(arg1).onClick = onClickEquipItem;
            }
            else
            {

                pBagItem.SetIsCanEquip(false);
                //装备
                UIEventListener.Get(arg1).onClick = onClickCantEquipItem;
            }
        }

        /// <summary>
        /// Shows a too-high-level item's details but never sets type 1. If the player then presses
        /// the button, the level check in onClickHandle shows the tip.
        /// </summary>
        void onClickCantEquipItem(GameObject go)
        {
            UpdateUi(go.GetComponent<uiEquipBagItem>().equipItem);
            // EquipPos is 1-based here: position 3 reads equips[2].
            if (UiCardData.me.mainPanel.equips[DataManager.getEquipStrengthData().EquipPos - 1] == null)
            {
                m_CurrentType = 0;
            }
            else
            {
                m_CurrentType = 2;
            }
            // The old highlight is cleared only when a different row, compared by GameObject name,
            // is clicked.
            if (null != PrevClickEquipObj && PrevClickEquipObj.name != go.name)
            {
                PrevClickEquipObj.GetComponent<uiEquipBagItem>().SetSelectTagStateInChange(false);
            }
            //end 选择操作效果  

            PrevClickEquipObj = go;
            go.GetComponent<uiEquipBagItem>().SetSelectTagStateInChange(true);
            UpdateBtnType(m_CurrentType);
        }

        /// <summary>
        /// Picks the action from the slot's contents: empty gives 0 (wear), the same equipment id
        /// gives 1 (take off), and another piece gives 2 (replace).
        /// </summary>
        void onClickEquipItem(GameObject go)
        {
            UpdateUi(go.GetComponent<uiEquipBagItem>().equipItem);
            if (UiCardData.me.mainPanel.equips[DataManager.getEquipStrengthData().EquipPos - 1] == null)
            {
                m_CurrentType = 0;
            }
            else if (UiCardData.me.mainPanel.equips[DataManager.getEquipStrengthData().EquipPos - 1].equip.Id == m_CurrentEquip.equip.Id)
            {
                m_CurrentType = 1;
            }
            else
            {
                m_CurrentType = 2;
            }
            if (null != PrevClickEquipObj && PrevClickEquipObj.name != go.name)
            {
                PrevClickEquipObj.GetComponent<uiEquipBagItem>().SetSelectTagStateInChange(false);
            }
            //end 选择操作效果  

            PrevClickEquipObj = go;
            go.GetComponent<uiEquipBagItem>().SetSelectTagStateInChange(true);
            UpdateBtnType(m_CurrentType);
        }

    }

}
