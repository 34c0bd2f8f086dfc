/*
 * A tip panel for a piece of equipment. Initimp resolves the widgets under Root once and hides the
 * panel. The caller then sets mEquip and calls UpdataUI. That method fills the icon, quality
 * frame, name, level, required level, type, description, refine badge, background, stars and
 * property lines from the equipment data and the item table. The property text is produced by the
 * equipment strength data.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Client;


namespace UI
{
    /// <summary>
    /// 装备图标点击tips
    /// </summary>
    public class UiEquipTips : PanelBase
    {
        #region 控件
        private UISprite EquipIcon;

        private UISprite EquipKuang;

        private UILabel EquipName;

        private UILabel EquipNeedLevel;

        private UILabel EquipType;

        private UILabel EquipDes;

        private UILabel levelLab;

        private UISprite Di;

        private UILabel refineLV;

        private GameObject refineKuang;

        /// <summary>
        /// These three arrays are fixed at six entries, matching the 0 to 5 loops in Initimp and
        /// UpdataUI.
        /// </summary>
        private UILabel[] ShuXing = new UILabel[6];
        private GameObject[] Stars = new GameObject[6];
        private UISprite[] sprStars = new UISprite[6];


        #endregion

        #region 基础数据

        private const PanelID id = PanelID.EquipTips;

        #endregion

        public Equip mEquip;
        private UILabel lblRefine;

        /// <summary>
        /// 本面板对应预制体名称
        /// </summary>
        /// <returns></returns>
        public override string GetResPath()
        {
            return "UiEquipTips.prefab";
        }

        /// <summary>
        /// 本面板ID
        /// </summary>
        /// <returns></returns>
        public override PanelID GetPanelID()
        {
            return PanelID.EquipTips;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            EquipIcon = PanelTools.Find<UISprite>(Root, "XinXi/Icon/Tu");
            EquipKuang = PanelTools.Find<UISprite>(Root, "XinXi/Icon/Kuang");
            EquipName = PanelTools.Find<UILabel>(Root, "XinXi/Name");
            EquipNeedLevel = PanelTools.Find<UILabel>(Root, "XinXi/ChuanDaiDengJi");
            EquipType = PanelTools.Find<UILabel>(Root, "XinXi/LeiXing");
            EquipDes = PanelTools.Find<UILabel>(Root, "XinXi/MiaoShu");
            levelLab = PanelTools.Find<UILabel>(Root, "XinXi/Icon/Label");
            Di = PanelTools.Find<UISprite>(Root, "XinXi/Icon/Di");
            //ShuXing
            for (int a = 0; a < 6; a++)
            {
                // Property labels are named from 1 (ShuXing1 to ShuXing6), while star clones are
                // named from 0 (StarClone0 to StarClone5).
                ShuXing[a] = PanelTools.Find<UILabel>(Root, "XinXi/ShuXing/ShuXing" + (a + 1));
                Stars[a] = PanelTools.Find(Root, "Stars/StarClone" + a);
                sprStars[a] = Stars[a].GetComponent<UISprite>();
            }
            refineLV = PanelTools.Find<UILabel>(Root, "XinXi/Icon/JingLianDengJ");
            refineKuang = PanelTools.Find(Root, "XinXi/Icon/JingLianBianKuang");
            // The panel starts hidden until it is filled and shown.
            SetVisible(false);
        }

        public void UpdataUI()
        {
            // mEquip must be set before this call, because every field below reads from it.
            EquipmentData _equipData = mEquip.EquipDatas;
            ItemData _itemData = Singleton<Table<ItemData>>.me.GetById(mEquip.item.Id);
            ParameterDef.SetItemAtlasAndIcon(EquipIcon, _itemData.Icon, false); //设置装备的icon
            EquipKuang.spriteName = CardUtils.getQualityBoxName(_equipData.Quality); //设置装备图标的框
            EquipName.text = _equipData.Name;
            levelLab.text = "+" + mEquip.equip.Level;
            EquipName.color = DataMgr.DataManager.getEquipStrengthData().NameColor(_equipData.Quality);
            // The format is the prefix string, then the equipment level, a slash and the team
            // level. For example, level 12 with team level 30 ends in "12/30".
            EquipNeedLevel.text =
                (Singleton<StringManager>.me.GetById(StringIndex.Name246) + mEquip.equip.Level + "/" +
                 Singleton<UserData>.me.player.TeamLevel);
            EquipType.text = (DataMgr.DataManager.getEquipStrengthData().GetEquipType(_equipData.Type));
            EquipDes.text = _itemData.Desc;
            // The refine widgets are optional. When the label is absent, the badge and frame are
            // left untouched.
            if (refineLV != null)
            {
                // Refine level 0 shows no number and hides the refine frame.
                refineLV.text = mEquip.equip.RefineLevel == 0 ? string.Empty : mEquip.equip.RefineLevel.ToString();
                refineKuang.SetActive(mEquip.equip.RefineLevel != 0);
            }

            // Integer division by 10 gives the number of lit stars. For example, Star 25 gives 2.
            int num = mEquip.equip.Star/10;
            //设置box
            if (_equipData.Quality == 1)
            {
                // Qualities 1 to 9 get a leading zero. For example, quality 3 gives ItemBG03.
                Di.spriteName = "itemquality/ItemBG01";
            }
            else
            {
                Di.spriteName = "itemquality/ItemBG0" + _equipData.Quality;
            }
            // Two-digit qualities need no leading zero, so quality 10 gives ItemBG10 and overrides
            // the name set above.
            if (_equipData.Quality >= 10)
            {
                Di.spriteName = "itemquality/ItemBG" + _equipData.Quality;
            }
            // 设置star显示
            int maxStars = DataManager.getEquipStrengthData().getMaxUpStarNum(_equipData.Quality);
            // For example, with maxStars 5 and num 2, slots 0 and 1 are lit (Xing03), slots 2 to 4
            // are unlit (Xing01), and slot 5 is hidden.
            for (int i = 0; i < 6; i++)
            {
                Stars[i].SetActive(i < maxStars);
                if (i < num)
                {
                    sprStars[i].spriteName = "FuBen/Xing03";
                }
                else
                {
                    sprStars[i].spriteName = "FuBen/Xing01";
                }
            }
            UpdataPropertyShow();
        }

        private void UpdataPropertyShow()
        {
            // The labels are passed in the order 0, 2, 3, 1, and slots 4 and 5 are not passed at
            // all.
            DataManager.getEquipStrengthData()
                       .UpdataPropertyShow(ShuXing[0], ShuXing[2], ShuXing[3], ShuXing[1], mEquip, true);
        }
    }
}
