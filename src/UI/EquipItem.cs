/*
 * Binds one equipment entry's widgets and fills them from a Client.Data.Equip. InitData must run
 * first: it looks up the child widgets and hooks the click. SetData then stores the equipment and
 * draws its frame, icon, level, refine badge, stars and star progress. A click loads the stored
 * equipment into the strength data and switches to the up-star panel in star mode.
 */
using Net;
using Net.Data;
using UnityEngine;
using DataMgr;
using Client.Data;
namespace UI
{
    class EquipItem
    {
        public UISprite kuang;
        private UISprite icon;
        private UILabel equipLevelLbale;
        private UILabel JingLianLevel;
        private UISprite JinglianKuangSprite;
        private UILabel equipName;
        private UILabel progressLable;
        private UISlider progress;
        private UISprite diSprite;
        /// <summary>
        /// Filled by InitData from the children StarClone0 to StarClone5; both loops rely on this
        /// length of 6.
        /// </summary>
        public  UISprite[] Stars = new UISprite[6];
        private Client.Data.Equip equip;
        public void InitData(GameObject obj)
        {
            for (int i = 0; i < 6; i++)
            {
                Stars[i] = PanelTools.Find<UISprite>(obj,"Kuang/Stars/StarClone"+i);
            }
            kuang = PanelTools.Find<UISprite>(obj, "Kuang");
            icon = PanelTools.Find<UISprite>(obj, "Kuang/Icon");
            equipLevelLbale = PanelTools.Find<UILabel>(obj, "Kuang/EquipLevel");
            JingLianLevel = PanelTools.Find<UILabel>(obj, "Kuang/JingLianDengJ");
            JinglianKuangSprite = PanelTools.Find<UISprite>(obj, "Kuang/JingLianBianKuang");
            equipName = PanelTools.Find<UILabel>(obj, "Name");
            progressLable = PanelTools.Find<UILabel>(obj, "JinDu");
            progress = PanelTools.Find<UISlider>(obj, "JingDuTiao");
            diSprite = PanelTools.Find<UISprite>(obj, "Kuang/Di");
            UIEventListener.Get(obj).onClick = OnItemClick;
        }
        void OnItemClick(GameObject go)
        {
            // Reads the equipment stored by SetData, so SetData must have run before the first
            // click.
            DataManager.getEquipStrengthData().InitData(equip.equip.Id);
            PanelManage.me.GetPanel<UIUpStartEquip>(PanelID.EquipUpStar).mType = UpEquipType.UpStar;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipUpStar, null, true);
            if (PanelManage.me.GetPanel<UIUpStartEquip>(PanelID.EquipUpStar).Root.activeSelf)
            {
            }
        }
        public  void SetData(Client.Data.Equip eq)
        {
            equip = eq;
            // Number of star slots this quality allows; slots at or above this count are hidden.
            int num = DataManager.getEquipStrengthData().getMaxUpStarNum(eq.EquipDatas.Quality);
            for (int i = 0; i < 6; i++)
            {
                Stars[i].gameObject.SetActive(i<num);
                // Each full star is 10 points of Star, so Star 25 lights two slots with Xing03 and
                // leaves the rest as Xing01.
                if (i < eq.equip.Star/10)
                {
                    Stars[i].spriteName = "FuBen/Xing03";
                }
                else
                {
                    Stars[i].spriteName = "FuBen/Xing01";
                }
            }
            kuang.spriteName = CardUtils.getQualityBoxName(eq.item.Quality);
            ParameterDef.SetItemAtlasAndIcon(icon, eq.item.Icon, false);
            equipName.text = eq.EquipDatas.Name;
            equipLevelLbale.text = "+" + eq.equip.Level;
            JingLianLevel.text = eq.equip.RefineLevel.ToString();
            // The refine number and its frame appear only when the refine level is above 0.
            JingLianLevel.gameObject.SetActive(eq.equip.RefineLevel > 0 ? true : false);
            JinglianKuangSprite.gameObject.SetActive(eq.equip.RefineLevel > 0 ? true : false);
            // The denominator comes from the star master data, not from this equipment: its
            // current level plus one, capped at 6. With Star 25 and current level 2 the label
            // reads 2 / 3.
            progressLable.text = eq.equip.Star / 10 + " / " + (DataManager.getEquipStarMasterData().currentLevel == 6 ? DataManager.getEquipStarMasterData().currentLevel : DataManager.getEquipStarMasterData().currentLevel + 1);
            // The float cast keeps the fraction, so in the same case the bar fills to 2.5 / 3,
            // about 0.83, while the label shows whole stars.
            progress.value = (float)eq.equip.Star/10 / (DataManager.getEquipStarMasterData().currentLevel == 6 ? DataManager.getEquipStarMasterData().currentLevel : DataManager.getEquipStarMasterData().currentLevel + 1);
            // Quality is 1-based here: quality 1 maps to index 0 of m_BgQuality.
            diSprite.spriteName = GameData.m_BgQuality[eq.item.Quality-1];
        }
    }
}
