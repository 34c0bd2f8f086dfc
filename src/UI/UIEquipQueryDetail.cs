/*
 * Detail popup for a single equipment template. A caller sets mEquip and then calls UpdataUI.
 * UpdataUI fills the icon, quality frame, background, gradient-coloured name, required level, type
 * text and description from mEquip and its ItemData row. It then shows stats through
 * UpdataProperty, which wraps the template in a throwaway equip fixed at level 1 and star 0 so the
 * values shown are base values. Initimp binds the widgets by path and starts the panel hidden, and
 * the close button only hides it again.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Net.Data;
using Client.Data;
using DataMgr;
namespace UI
{
    public class UIEquipQueryDetail : PanelBase
    {
        GameObject closeBtn;
        //属性
        UILabel[] ShuXing = new UILabel[6];
        UISprite EquipIcon;
        UISprite EquipKuang;
        //名字
        UILabel EquipName;
        //穿戴等级
        UILabel EquipNeedLevel;
        //类型
        UILabel EquipType;
        //描述
        UILabel EquipDes;
        UISprite Di;
        public EquipmentData mEquip;

        private const PanelID id = PanelID.EquipQueryDetail;

        public override string GetResPath()
        {
            return "UiEquipQueryDetail.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            Di = PanelTools.Find<UISprite>(Root, "XinXi/Icon/Di");
            closeBtn = PanelTools.Find(Root, "CloseButton");
            UIEventListener.Get(closeBtn).onClick = OnCloseClick;
            EquipIcon = PanelTools.Find<UISprite>(Root, "XinXi/Icon/Tu");
            EquipKuang = PanelTools.Find<UISprite>(Root, "XinXi/Icon/Kuang");
            EquipName = PanelTools.Find<UILabel>(Root, "XinXi/Name");
            EquipNeedLevel = PanelTools.Find<UILabel>(Root, "XinXi/ChuanDaiDengJi");
            EquipType = PanelTools.Find<UILabel>(Root, "XinXi/LeiXing");
            EquipDes = PanelTools.Find<UILabel>(Root, "XinXi/MiaoShu");
            for (int i = 0; i < 6; i++)
            {
                ShuXing[i] = PanelTools.Find<UILabel>(Root,"XinXi/ShuXing/ShuXing" + (i + 1));
            }

            SetVisible(false);
        }
        public void UpdataUI()
        {
            // The ItemData row is looked up by the template id itself, with no times-ten step as
            // in the breakdown lookups.
            ItemData item=Table<ItemData>.me.GetById(mEquip.Id);
            ParameterDef.SetItemAtlasAndIcon(EquipIcon, item.Icon);

            EquipKuang.spriteName = CardUtils.getQualityBoxName(mEquip.Quality);
            EquipName.text=mEquip.Name;
            // The colour array is read at indices 0, 1 and 2 for the gradient top, gradient bottom
            // and outline effect, so it needs at least three entries.
            Color[] itemNameColor = UiCardData.me.GetColorsByQuality(item.Quality);		//取name颜色
            EquipName.gradientTop = itemNameColor[0];
            EquipName.gradientBottom = itemNameColor[1];
            EquipName.effectColor = itemNameColor[2];
            // The text is a localized prefix followed directly by the numeric level.
            EquipNeedLevel.text = StringManager.me.GetById(StringIndex.Name247) + item.NeedLevel;
            EquipType.text = DataManager.getEquipStrengthData().GetEquipType(mEquip.Type);
            EquipDes.text = item.Desc;
            // Quality is one-based while the background table is zero-based, so quality 3 uses
            // m_BgQuality[2]; quality must be at least 1.
            Di.spriteName = GameData.m_BgQuality[mEquip.Quality-1];
            UpdataProperty();
        }
        /// <summary>
        /// 更新属性
        /// </summary>
        void UpdataProperty()
        {
            // Level 1 and star 0 force the base-stat view, whatever upgrades a real copy of this
            // equipment might have.
            Client.Data.Equip data = new Client.Data.Equip();
            data.equip = new Net.Data.Equip();
            data.EquipDatas = mEquip;
            data.equip.Level = 1;
            data.equip.Star = 0;
            DataManager.getEquipStrengthData().UpdataPropertyShow(ShuXing[0], ShuXing[2], ShuXing[3], ShuXing[4], data,false);
        }


        private void OnCloseClick(GameObject go)
        {
            SetVisible(false);
        }


        /// <summary>
        /// Maps 0 to the literal "NULL", 1 through 13 to the consecutive localized strings Name109
        /// through Name121, and any other value to an empty string.
        /// </summary>
        public string GetDesc(int type)//秘技属性的处理
        {
            string ntype = string.Empty;
            switch (type)
            {
                case 0:
                    ntype = "NULL";
                    break;
                case 1:
                    ntype = StringManager.me.GetById(StringIndex.Name109);
                    break;
                case 2:
                    ntype = StringManager.me.GetById(StringIndex.Name110);
                    break;
                case 3:
                    ntype = StringManager.me.GetById(StringIndex.Name111);
                    break;
                case 4:
                    ntype = StringManager.me.GetById(StringIndex.Name112);
                    break;
                case 5:
                    ntype = StringManager.me.GetById(StringIndex.Name113);
                    break;
                case 6:
                    ntype = StringManager.me.GetById(StringIndex.Name114);
                    break;
                case 7:
                    ntype = StringManager.me.GetById(StringIndex.Name115);
                    break;
                case 8:
                    ntype = StringManager.me.GetById(StringIndex.Name116);
                    break;
                case 9:
                    ntype = StringManager.me.GetById(StringIndex.Name117);
                    break;
                case 10:
                    ntype = StringManager.me.GetById(StringIndex.Name118);
                    break;
                case 11:
                    ntype = StringManager.me.GetById(StringIndex.Name119);
                    break;
                case 12:
                    ntype = StringManager.me.GetById(StringIndex.Name120);
                    break;
                case 13:
                    ntype = StringManager.me.GetById(StringIndex.Name121);
                    break;


            }
            return ntype;
        }
    }

}
