/*
 * Builds the display data and cost figures for one piece of equipment on the equipment
 * strengthening and star-up screens. InitData loads the equipment from the equipment list and
 * copies its table and server values into public fields, then derives the star cap, the star-level
 * table row and the star bonus values from them. The coin helpers add up per-level cost rows from
 * the coin table up to the player's team level. Two master-level properties keep the lowest
 * equipment level or star tier across a card's four slots, and open the success panel when that
 * tier rises for the card already on show.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Client.Data
{
    public class UiEquipStrengthData
    {
        /// <summary>
        /// Strengthening master tier last computed by getMasterGrowthLevel. It is written directly
        /// when the shown card changes, and through MasterGrowthLv otherwise, so that only a rise
        /// on the same card opens the success panel.
        /// </summary>
        private int masterGrowthLv = 10000;
        /// <summary>
        /// 显示的武将id
        /// </summary>
        private int showcardid;
        /// <summary>
        /// Id of the card last passed to getMasterGrowthLevelUpstar; it plays the same role for the
        /// star-up tier that showcardid plays for the strengthening tier.
        /// </summary>
        private int showcardidUpstar;

        /// <summary>
        /// Set by InitData. UpStarValue and GetZDCoin read it, so InitData must run before either
        /// of them.
        /// </summary>
        public Equip m_CurrentEquip;
        /// <summary>
        /// 装备名
        /// </summary>
        public string EquipName;
        /// <summary>
        /// 装备等级
        /// </summary>
        public int EquipLevel;
        /// <summary>
        /// 装备需求等级
        /// </summary>
        public int EquipNeedLevel;
        /// <summary>
        /// 装备品质
        /// </summary>
        public int EquipQuality;
        /// <summary>
        /// 装备当前存在位置
        /// </summary>
        public int EquipCurrentPos;
        /// <summary>
        /// 装备位置（武器，头盔，盔甲，鞋子）
        /// </summary>
        public int EquipPos;
        /// <summary>
        /// 装备所在武将Id
        /// </summary>
        public int EquipCardId;
        /// <summary>
        /// 装备Id
        /// </summary>
        public int EquipId;
        /// <summary>
        /// 装备图片
        /// </summary>
        public string IconName;
        /// <summary>
        /// 装备描述
        /// </summary>
        public string EquipDes;
        /// <summary>
        /// 附加属性
        /// </summary>
        public List<EquipShuXing> AddAttrs = new List<EquipShuXing>();

        /// <summary>
        /// 当前的星数
        /// </summary>
        public int Star;
        /// <summary>
        /// 当前的星级
        /// </summary>
        public int StarNum;
        /// <summary>
        /// 套装
        /// </summary>
        public int suitId;
        public Dictionary<int, Equip[]> suites = new Dictionary<int, Equip[]>();
        /// <summary>
        /// 卡牌的id
        /// </summary>
        public int cardid;
        /// <summary>
        /// 可锻炼的装备
        /// </summary>
        public List<Equip> Equips = new List<Equip>();
        /// <summary>
        /// 锻炼选择的模式
        /// </summary>
        public ArrayList EnhanceDatas;

        /// <summary>
        /// 升星等级数据id
        /// </summary>
        public int upStarLevelId;

        /// <summary>
        /// 升星等级数据
        /// </summary>
        public EquipStarLevelData upStarLevelData; 

        /// <summary>
        /// 附加属性1
        /// </summary>
        public int UpstarValue1;

        /// <summary>
        /// 附加属性2
        /// </summary>
        public int UpstarValue2;
        /// <summary>
        /// 精炼等级
        /// </summary>
        public int jingLianLv;

        /// <summary>
        /// 最大升星次数
        /// </summary>
        public int maxUpStarNum;


        /// <summary>
        /// Resolves the equipment by its id and fills every display field from three sources: the
        /// equipment entry, its equipment table row (EquipDatas) and the matching item table row
        /// for the icon and description. The steps after the field copies depend on fields set
        /// earlier, so the order matters.
        /// </summary>
        public void InitData(long id)
        {
            m_CurrentEquip = Singleton<EquipList>.me.GetSingleEquip(id);
            Item itemData = new Item();
            itemData.item = Singleton<Table<ItemData>>.me.GetById(m_CurrentEquip.item.Id);
            EquipmentData data = m_CurrentEquip.EquipDatas;
            // Copies the equipment table quality onto the equipment's item, so later readers of
            // item.Quality see the same value as EquipQuality.
            m_CurrentEquip.item.Quality = data.Quality;
            suitId = data.SuiteId;
            EquipName = data.Name;
            EquipLevel = m_CurrentEquip.equip.Level;
            EquipQuality = data.Quality;
            EquipDes = itemData.item.Desc;
            EquipCurrentPos = data.Type;
            EquipCardId = m_CurrentEquip.equip.CardId;
            EquipId = m_CurrentEquip.equip.Id;
            IconName = itemData.item.Icon;
            Star = m_CurrentEquip.equip.Star;
            // Whole stars come from integer division, so Star 23 gives StarNum 2 and Star 9 gives
            // 0.
            StarNum = Star / 10;
            jingLianLv = m_CurrentEquip.equip.RefineLevel;
            cardid = m_CurrentEquip.equip.CardId;
            // GetUpStarLevel needs EquipQuality and Star, and UpStarValue needs Star and StarNum.
            // All of these are assigned above, so these calls must stay last.
            maxUpStarNum = getMaxUpStarNum(EquipQuality);
            GetUpStarLevel();
            UpStarValue();

        }
        /// <summary>
        /// Maps quality bands to the maximum number of star-ups: 0–1 gives 0, 2–3 gives 2, 4–6
        /// gives 3, 7–10 gives 4. These are the same bands NameColor uses for its colours. For
        /// example, quality 5 gives 3.
        /// </summary>
        public int getMaxUpStarNum(int quality)
        {
            if (quality >= 0 && quality < 2)
            {
                return 0;
            }
            else if (quality >= 2 && quality < 4)
            {
                return 2;
            }
            else if (quality >= 4 && quality < 7)
            {
                return 3;
            }
            else if (quality >= 7 && quality < 11)
            {
                return 4;
            }
            else
            {
                // Any quality of 11 or more, and any negative quality, ends up here.
                return 6;
            }

        }
        /// <summary>
        /// 获取当前的升星等级 品质加星级
        /// </summary>
        private void GetUpStarLevel()
        {
            // The row id puts the quality in the hundreds and the raw star count below it. For
            // example, quality 7 with Star 23 gives 723.
            upStarLevelId = EquipQuality * 100 + Star;

            upStarLevelData = Singleton<Table<EquipStarLevelData>>.me.GetById(upStarLevelId);
        }
        /// <summary>
        /// Returns the localized slot name for types 1 to 4. Any other type returns an empty
        /// string.
        /// </summary>
        public string GetEquipType(int _type)
        {
            string Name = string.Empty;
            switch (_type)
            {
                case 1:
                    Name = Singleton<StringManager>.me.GetById(StringIndex.Name256);
                    break;
                case 2:
                    Name = Singleton<StringManager>.me.GetById(StringIndex.Name259);
                    break;
                case 3:
                    Name = Singleton<StringManager>.me.GetById(StringIndex.Name260);
                    break;
                case 4:
                    Name = Singleton<StringManager>.me.GetById(StringIndex.Name261);
                    break;
            }
            return Name;
        }
        /// <summary>
        /// 升星附加属性1和2
        /// </summary>
        public void UpStarValue()
        {
            // Starts from the per-star growth of each star attribute.
            UpstarValue1 = m_CurrentEquip.EquipDatas.StarAttr1Growth;
            UpstarValue2 = m_CurrentEquip.EquipDatas.StarAttr2Growth;
            // The extra bonus is added only when Star is a nonzero multiple of ten. For example,
            // Star 20 gives StarNum 2, which reads index 1 of each AddadAttr array. The arrays
            // therefore need at least StarNum entries.
            if (Star % 10 == 0 && Star != 0)
            {
                UpstarValue1 += m_CurrentEquip.EquipDatas.AddadAttr1Value[StarNum - 1];
                UpstarValue2 += m_CurrentEquip.EquipDatas.AddadAttr2Value[StarNum - 1];
            }
        }
        /// <summary>
        /// 获取属性描述
        /// </summary>
        /// <param name="eNUM_EQUIPATT"></param>
        /// <returns></returns>
        public string GetDesc(ENUM_EQUIPATT eNUM_EQUIPATT)
        {
            string Name = string.Empty;
            switch (eNUM_EQUIPATT)
            {
                case ENUM_EQUIPATT.None:
                    Name = "NULL";
                    break;
                case ENUM_EQUIPATT.Ap:
                    Name = Singleton<StringManager>.me.GetById(StringIndex.Name109);
                    break;
                case ENUM_EQUIPATT.Dpp:
                    Name = Singleton<StringManager>.me.GetById(StringIndex.Name110);
                    break;
                case ENUM_EQUIPATT.Dmp:
                    Name = Singleton<StringManager>.me.GetById(StringIndex.Name111);
                    break;
                case ENUM_EQUIPATT.Hp:
                    Name = Singleton<StringManager>.me.GetById(StringIndex.Name112);
                    break;
                case ENUM_EQUIPATT.Sp:
                    Name = Singleton<StringManager>.me.GetById(StringIndex.Name113);
                    break;
                case ENUM_EQUIPATT.Cp:
                    Name = Singleton<StringManager>.me.GetById(StringIndex.Name114);
                    break;
                case ENUM_EQUIPATT.Dcp:
                    Name = Singleton<StringManager>.me.GetById(StringIndex.Name115);
                    break;
                case ENUM_EQUIPATT.Tp:
                    Name = Singleton<StringManager>.me.GetById(StringIndex.Name116);
                    break;
                case ENUM_EQUIPATT.Dtp:                  
                    Name = Singleton<StringManager>.me.GetById(StringIndex.Name117);
                    break;
                case ENUM_EQUIPATT.OriMp:                  
                    Name = Singleton<StringManager>.me.GetById(StringIndex.Name118);
                    break;
                case ENUM_EQUIPATT.HpRe:                  
                    Name = Singleton<StringManager>.me.GetById(StringIndex.Name119);
                    break;
                case ENUM_EQUIPATT.MpRe:                  
                    Name = Singleton<StringManager>.me.GetById(StringIndex.Name120);
                    break;
                case ENUM_EQUIPATT.HpTake:                  
                    Name = Singleton<StringManager>.me.GetById(StringIndex.Name121);
                    break;
            }
            return Name;
        }

        /// <summary>
        /// 显示装备属性
        /// </summary>
        /// <param name="proType"></param>
        /// <param name="value"></param>
        /// <param name="b"></param>
        /// <param name="isbaifenbi"></param>
        /// <param name="shuxingType"></param>
        /// <param name="valueLab"></param>
        public string ShowPropertyToChinese(int proType, int value,bool b = false, bool isbaifenbi = false, UILabel shuxingType = null, UILabel valueLab = null, bool boolen = false)
        {

            string value1 = string.Empty;
            string value2 = string.Empty;
            // Percent values are stored in hundredths of a percent, so 1250 becomes "12.50%". Cp
            // and Dcp are left empty here because they are always formatted below.
            if (isbaifenbi)
            {
                if (proType != (int)ENUM_EQUIPATT.Cp && proType != (int)ENUM_EQUIPATT.Dcp)
                {
                    value2 = ((value) / 100f).ToString("0.00") + "%";
                }
            }
            else
            {
                value2 = value.ToString();
            }
            if (boolen == false) 
            { 
               value1 += "[FADCA0FF]";
            }        
            
            value1 += GetDesc((ENUM_EQUIPATT)proType);
            if (shuxingType != null)
            {
                shuxingType.color = Color.white;
                // Appends rather than replaces, so repeated calls with the same label add more
                // entries to its text.
                shuxingType.text += value1 + "[FADCA0FF] +";
            }
            // Cp and Dcp are always shown as percentages, even when isbaifenbi is false, and this
            // overwrites the plain number set above.
            if (proType == (int)ENUM_EQUIPATT.Cp || proType == (int)ENUM_EQUIPATT.Dcp)
            {
                value2 = ((value) / 100f).ToString("0.00") + "%";
            }
            if (boolen == false)
            {
                value1 += "[FADCA0FF]";
            }
           
            // With the defaults, Ap and a value of 120 give the tag, the Ap name, the tag again,
            // then " +120".
            value1 = value1 + " +" + value2;
            if (valueLab != null)
            {
                // Sets the value label's own colour before writing its text.
                valueLab.color = Color.white;
                if (boolen == false)
                {
                    value2 = "[FADCA0FF]" + value2;
                }
                valueLab.text = value2;
            }
            return value1;
        }

        /// <summary>
        /// Works like ShowPropertyToChinese, but the name is tagged with a white colour and the
        /// value with a different colour tag.
        /// </summary>
        public string ShowPropertyToChinese1(int proType, int value, bool b = false, bool isbaifenbi = false, UILabel shuxingType = null, UILabel valueLab = null, bool boolen = false)
        {
            string value1 = string.Empty;
            string value2 = string.Empty;
            if (isbaifenbi)
            {
                if (proType != (int)ENUM_EQUIPATT.Cp && proType != (int)ENUM_EQUIPATT.Dcp)
                {
                    value2 = ((value) / 100f).ToString("0.00") + "%";
                }
            }
            else
            {
                value2 = value.ToString();
            }
            if (boolen == false)
            {
                value1 += "[FFFFFFFF]";
            }

            value1 += GetDesc((ENUM_EQUIPATT)proType);
            if (shuxingType != null)
            {
                shuxingType.color = Color.white;
                shuxingType.text += value1 + "[F06400FF] +";
            }
            if (proType == (int)ENUM_EQUIPATT.Cp || proType == (int)ENUM_EQUIPATT.Dcp)
            {
                value2 = ((value) / 100f).ToString("0.00") + "%";
            }
            if (boolen == false)
            {
                value1 += "[F06400FF]";
            }

            value1 = value1 + " +" + value2;
            if (valueLab != null)
            {
                valueLab.color = Color.white;
                if (boolen == false)
                {
                    value2 = "[F06400FF]" + value2;
                }
                valueLab.text = value2;
            }
            return value1;
        }
        /// <summary>
        /// Maps the required levels 15, 35, 60 and 80 to the strings "1" to "4". Any other level
        /// returns an empty string.
        /// </summary>
        public string mString(int needLevel) 
        {
            string mi = string.Empty;
            switch (needLevel) 
            {
                case 15:mi = "1";
                    break;
                case 35:mi = "2";
                    break;
                case 60:mi = "3";
                    break;
                case 80:mi = "4";
                    break;
            }
            return mi;
        }
        /// <summary>
        /// 颜色码对应颜色值
        /// </summary>
        /// <param name="equipQuality"></param>
        /// <returns></returns>
        public Color NameColor(int equipQuality)
        {
            Color color = new Color();
            switch (equipQuality)
            {
                case 1:
                    color = Color.white;
                    break;
                case 2:  //绿色装备
                    color = new Color(36 / 255f, 174 / 255f, 66 / 255f, 1f);
                    break;
                case 3:
                    color = new Color(36 / 255f, 174 / 255f, 66 / 255f, 1f);
                    break;
                case 4: //蓝色装备
                    color = new Color(28 / 255f, 85 / 255f, 221 / 255f, 1f);
                    break;
                case 5:
                    color = new Color(28 / 255f, 85 / 255f, 221 / 255f, 1f);
                    break;
                case 6:
                    color = new Color(28 / 255f, 85 / 255f, 221 / 255f, 1f);
                    break;
                case 7:  //紫色装备
                    color = new Color(183 / 255f, 37 / 255f, 170 / 255f, 1f);
                    break;
                case 8:
                    color = new Color(183 / 255f, 37 / 255f, 170 / 255f, 1f);
                    break;
                case 9:
                    color = new Color(183 / 255f, 37 / 255f, 170 / 255f, 1f);
                    break;
                case 10:
                    color = new Color(183 / 255f, 37 / 255f, 170 / 255f, 1f);
                    break;
                default://金色装备
                    color = new Color(234 / 255f, 173 / 255f, 12 / 255f, 1f);
                    break;
            }
            return color;
        }

        /// <summary>
        /// 获取强化需要消耗的银元
        /// </summary>
        /// <param name="_equip"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public int GetStrengthCoin(Equip _equip, int level)
        {
            EquipmentData equipment = _equip.EquipDatas;
            // The quality is the ten-thousands digit, the slot type is the thousands digit, and
            // level plus one fills the rest. For example, quality 4, type 2 and level 9 give
            // 42010. A level of 999 or more would run into the type digit.
            int equipCoinId = equipment.Quality * 10000 + equipment.Type * 1000 + level + 1;
            EquipCoinData item = Singleton<Table<EquipCoinData>>.me.GetById(equipCoinId);
            int value = 0;
            if (item != null)
            {
                value = item.NeedCoin;
            }
            return value;
        }

        /// <summary>
        /// Adds up the coin rows for every level from level+1 up to and including the team level.
        /// Rows that are missing add nothing. If the team level is not above level, the result is
        /// 0. For example, level 5 with team level 8 reads the rows for 6, 7 and 8.
        /// </summary>
        public int GetOneKeyRenCoin(Equip mEquip,int level)
        {
            int coinvalue = 0;
            for (int i = 0; i < Singleton<UserData>.me.player.TeamLevel - level; i++)
            {
                int equipCoinId = mEquip.EquipDatas.Quality * 10000 + mEquip.EquipDatas.Type * 1000 + level + i + 1;
                EquipCoinData coin = Singleton<Table<EquipCoinData>>.me.GetById(equipCoinId);
                if (coin != null)
                {
                    coinvalue += Singleton<Table<EquipCoinData>>.me.GetById(equipCoinId).NeedCoin;
                }
            }
            return coinvalue;
        }
        /// <summary>
        /// Same total as GetOneKeyRenCoin, but it starts from the equipment's own current level and
        /// goes through GetStrengthCoin.
        /// </summary>
        public int GetZiDongStrCoin(Equip _equip)
        {
            int coinValue = 0;
            for (int i = 0; i < Singleton<UserData>.me.player.TeamLevel - _equip.equip.Level; i++)
            {
                coinValue += GetStrengthCoin(_equip, _equip.equip.Level + i);
            }
            return coinValue;
        }
        /// <summary>
        /// Same as GetZiDongStrCoin, but for the equipment loaded by InitData, starting from the
        /// given level.
        /// </summary>
        public int GetZDCoin(int level)
        {
            int coinValue = 0;
            for (int i = 0; i < Singleton<UserData>.me.player.TeamLevel - level; i++)
            {
                coinValue += GetStrengthCoin(m_CurrentEquip, level + i);
            }
            return coinValue;
        }
        /// <summary>
        /// Multiplies a slot-type factor by a quality factor. Type 1 gives 1, type 2 gives 0.9, and
        /// any other type gives 0.8. Qualities 2 to 5 have their own factors, and any other quality
        /// gives 1. For example, type 2 with quality 3 gives about 0.54. The float constants are
        /// widened to double, so the result is not exact.
        /// </summary>
        private double XiShu(int equipType, int equipQuality)
        {
            double xishu = 1;
            #region 装备类型
            if (equipType == 1)
            {
                xishu *= 1;
            }
            else if (equipType == 2)
            {
                xishu *= 0.9f;
            }
            else
            {
                xishu *= 0.8f;
            }
            #endregion
            #region 装备品质
            if (equipQuality == 2)
            {
                xishu *= 0.4f;
            }
            else if (equipQuality == 3)
            {
                xishu *= 0.6f;
            }
            else if (equipQuality == 4)
            {
                xishu *= 1.04f;
            }
            else if (equipQuality == 5)
            {
                xishu *= 1.6f;
            }
            else
            {
                xishu *= 1;
            }
            #endregion
            return xishu;
        }

        /// <summary>
        /// Returns "name： +value". For base types 6 and 7, the value is read in ten-thousandths and
        /// shown as a one-decimal percentage using the current culture, so 1250 shows as 12.5 with
        /// the percent sign.
        /// </summary>
        public string ConvertAttTypeToChinese(int baseType, int value)
        {
            string valueStr;
            if (baseType == 6 || baseType == 7)
            {
                valueStr = string.Format("{0:P1}", (value / 10000f));
            }
            else
            {
                valueStr = value.ToString();
            }
            return GetDesc((ENUM_EQUIPATT)baseType) + "： +" + valueStr;
        }

        /// <summary>
        /// 装备属性
        /// </summary>
        /// <param name="strengthPro"></param>
        /// <param name="arrPro1"></param>
        /// <param name="arrPro2"></param>
        /// <param name="lblRefinePro"></param>
        /// <param name="m_Equip"></param>
        public void UpdataPropertyShow(UILabel strengthPro, UILabel arrPro1, UILabel arrPro2, UILabel lblRefinePro, Equip m_Equip,bool boolen = false)
        {
            // When boolen is false, the labels are reset to white, because the colour then comes
            // from tags inside the text.
            if (boolen == false)
            {
                strengthPro.color = Color.white;
                arrPro1.color = Color.white;
                arrPro2.color = Color.white;
            }
            int starNum = m_Equip.equip.Star / 10;
            // The base value grows once per level above 1. For example, base 100 with growth 12 at
            // level 5 gives 148.
            strengthPro.text = ShowPropertyToChinese(m_Equip.EquipDatas.BaseAttrProperty,
                m_Equip.EquipDatas.BaseAttrValue + (m_Equip.equip.Level - 1) * m_Equip.EquipDatas.BaseAttrGrowth, false, false, null, null, boolen);
            string pro1Str = string.Empty;
            if (starNum == 0)
            {
                pro1Str = ShowPropertyToChinese(m_Equip.EquipDatas.StarAttr1, (m_Equip.EquipDatas.StarAttr1Growth * m_Equip.equip.Star), false, false, null, null, boolen);
            }
            else
            {
                int addValue = 0;
                // Adds the bonuses of the first starNum entries on top of growth times raw Star.
                // For example, Star 23 gives growth*23 + a[0] + a[1]. The loop stops at the array
                // length, so a starNum larger than the array simply adds every entry.
                for (int i = 0; i < m_Equip.EquipDatas.AddadAttr1Value.Length; i++)
                {
                    if (i < starNum)
                    {
                        addValue += m_Equip.EquipDatas.AddadAttr1Value[i];
                    }
                }
                pro1Str = ShowPropertyToChinese(m_Equip.EquipDatas.StarAttr1, (m_Equip.EquipDatas.StarAttr1Growth * m_Equip.equip.Star) + addValue, false, false, null, null, boolen);
            }
            arrPro1.text = pro1Str;
            string pro2Str = string.Empty;
            if (starNum == 0)
            {
                pro2Str = ShowPropertyToChinese(m_Equip.EquipDatas.StarAttr2, (m_Equip.EquipDatas.StarAttr2Growth * m_Equip.equip.Star), false, false, null, null, boolen);
            }
            else
            {
                int addValue = 0;
                for (int i = 0; i < m_Equip.EquipDatas.AddadAttr2Value.Length; i++)
                {
                    if (i < starNum)
                    {
                        addValue += m_Equip.EquipDatas.AddadAttr2Value[i];
                    }
                }
                pro2Str = ShowPropertyToChinese(m_Equip.EquipDatas.StarAttr2, (m_Equip.EquipDatas.StarAttr2Growth * m_Equip.equip.Star) + addValue, false, false, null, null, boolen);
            }
            arrPro2.text = pro2Str;
            if (lblRefinePro == null)
                return;
            // Refine level 0 gives a value of 0. Otherwise the value is read at index
            // RefineLevel-1, and the attribute type is always taken from the first RefinementAttr
            // entry.
            int value = m_Equip.equip.RefineLevel == 0 ? 0 : m_Equip.EquipDatas.RefinementAttrValue[m_Equip.equip.RefineLevel - 1];
            lblRefinePro.text = ShowPropertyToChinese(m_Equip.EquipDatas.RefinementAttr[0], value, false, false, null, null, boolen);
        }


        /// <summary>
        /// 装备培养系数
        /// </summary>
        public int MasterGrowthLv
        {
            // Does nothing when the value has not changed. A rise opens the success panel, showing
            // the old tier and the new one, and plays a sound. A fall only stores the new value.
            set
            {
                    if (masterGrowthLv != value)
                    {
                        if (value > masterGrowthLv)
                        {
                            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.UIUpSuccess, null, true);
                            UI.PanelManage.me.GetPanel<UI.UIUpSuccessPanel>(UI.PanelID.UIUpSuccess).SetShow(UI.UpType.Master, DataMgr.DataManager.getUiCardAdvancedData().m_showCard,
                                Singleton<StringManager>.me.GetById(StringIndex.Name1341), masterGrowthLv, MasterGrowthType.EquipStrength, value, null);
                            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0009", AudioManager.ChannelName.Sound, false, false);
                        }
                        masterGrowthLv = value;
                    }
            }
            get { return masterGrowthLv; }
        }


        /// <summary>
        /// 通过装备ID获取武将
        /// </summary>
        /// <returns></returns>
        public Card getCard()
        {
            // An EquipCardId of 0 means the equipment is not worn by any card, so there is no card
            // to look up.
            if (EquipCardId == 0)
            {
                return null;
            }
            return Singleton<CardList>.me.GetSingleCard(EquipCardId);
        }

        /// <summary>
        /// 1.从武将身上取出四个装备
        /// 2.计算装备等级属性和（评分）
        /// 3.计算装备培养系数
        /// </summary>
        /// <returns></returns>
        public void InitMasterGrowthData(Card _card, MasterGrowthData.SingleMasterGrowthData _masterData)
        {
            // Fills the shared master-growth display entry for the card's strengthening master. It
            // uses a fixed master-growth table row and one item entry per equipment slot.
            _masterData.cardid = _card.data.Id;
            _masterData.equipMasterData = Singleton<Table<EquipMasterGrowthData>>.me.GetById(101);
            // An existing array is reused with its current length. Each index i reads Equips[i],
            // so the array must not be longer than the card's equipment array.
            if (_masterData.itemDatas == null)
                _masterData.itemDatas = new ItemShowData[4];


            // This also updates masterGrowthLv, and it can open the success panel when the same
            // card is shown again at a higher tier.
            _masterData.level = getMasterGrowthLevel(_card);

            for (int i = 0, imax = _masterData.itemDatas.Length; i < imax; i++)
            {
                if (_masterData.itemDatas[i] == null)
                    _masterData.itemDatas[i] = new ItemShowData();

                // Each slot is first marked active. It is then turned off and reset below if it is
                // empty.
                _masterData.itemDatas[i].setState(true);

                long id = _card.card.Equips[i];
                _masterData.itemDatas[i].equipid = id;
                // An id of 0 marks an empty slot.
                if (id == 0)
                {
                    _masterData.itemDatas[i].setState(false);
                    _masterData.itemDatas[i].reset();
                    continue;
                }

                Net.Data.Equip equip = Singleton<UserData>.me.player.Bag.Equip[id];

                ItemData itemData = Singleton<Table<ItemData>>.me.GetById(equip.EquipId);

                _masterData.itemDatas[i].sprIconName = itemData.Icon;
                _masterData.itemDatas[i].quality = itemData.Quality;
                _masterData.itemDatas[i].Name = itemData.Name;
                _masterData.itemDatas[i].stars = equip.Star / 10;
                _masterData.itemDatas[i].level = equip.Level;

                _masterData.itemDatas[i].nowProgress = equip.Level;
                _masterData.itemDatas[i].jinglianLevel = equip.RefineLevel;

                // The target is the next master tier expressed in equipment levels, capped at 100.
                // For example, tier 3 gives 40.
                int next = (_masterData.level + 1) * 10;
                _masterData.itemDatas[i].nextProgress = next > 100 ? 100 : next;

            }
        }

        /// <summary>
        /// Returns the lowest equipment level across the card's slots, divided by ten. Any empty
        /// slot makes the result 0. For example, levels 25, 31, 40 and 28 give 2.
        /// </summary>
        public int getMasterGrowthLevel(Card _card)
        {
            int min = 0;
            long[] equipsId = _card.card.Equips;
            for (int i = 0, imax = equipsId.Length; i < imax; i++)
            {
                if (equipsId[i] == 0)
                {
                    min = 0;
                    break;
                }
                Net.Data.Equip equip = Singleton<UserData>.me.player.Bag.Equip[equipsId[i]];
                // The min == 0 test lets the first equipment set the starting minimum.
                if (min == 0 || min > equip.Level)
                {
                    min = equip.Level;
                }
            }
            min /= 10;
            // The setter, which can open the success panel, is used only when the same card was
            // also the last one processed. Switching to another card stores the tier silently.
            if (showcardid != 0 && showcardid == _card.data.Id)
            {
                MasterGrowthLv = min;
            }
            else
            {
                masterGrowthLv = min;
            }
            showcardid = _card.data.Id;
            return min;
        }


        /// <summary>
        /// Star-up master tier, handled in the same way as masterGrowthLv. It is stored silently
        /// when the card changes and set through MasterGrowthLvUpstar otherwise.
        /// </summary>
        private int masterGrowthLvUpstar = 10000;

        /// <summary>
        /// 装备培养系数
        /// </summary>
        public int MasterGrowthLvUpstar
        {
            // Same rule as MasterGrowthLv: unchanged values are ignored, and a rise opens the
            // success panel with the star-up title and plays a sound.
            set
            {
                if (masterGrowthLvUpstar != value)
                {
                    if (value > masterGrowthLvUpstar)
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.UIUpSuccess, null, true);
                        UI.PanelManage.me.GetPanel<UI.UIUpSuccessPanel>(UI.PanelID.UIUpSuccess).SetShow(UI.UpType.Master, DataMgr.DataManager.getUiCardAdvancedData().m_showCard,
                            Singleton<StringManager>.me.GetById(StringIndex.Name1342), masterGrowthLvUpstar, MasterGrowthType.EquipUpStar, value, null);
                        SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0009", AudioManager.ChannelName.Sound, false, false);
                    }
                    masterGrowthLvUpstar = value;
                }
            }
            get { return masterGrowthLvUpstar; }
        }
        /// <summary>
        /// 1.从武将身上取出四个装备
        /// 2.计算装备等级属性和（评分）
        /// 3.计算装备培养系数
        /// </summary>
        /// <returns></returns>
        public void InitMasterGrowthDataUpstar(Card _card, MasterGrowthData.SingleMasterGrowthData _masterData)
        {
            // Star-up version of InitMasterGrowthData. It uses a different fixed master-growth
            // table row and measures progress in whole stars instead of levels.
            _masterData.cardid = _card.data.Id;
            _masterData.equipMasterData = Singleton<Table<EquipMasterGrowthData>>.me.GetById(201);
            if (_masterData.itemDatas == null)
                _masterData.itemDatas = new ItemShowData[4];


            _masterData.level = getMasterGrowthLevelUpstar(_card);

            for (int i = 0, imax = _masterData.itemDatas.Length; i < imax; i++)
            {
                if (_masterData.itemDatas[i] == null)
                    _masterData.itemDatas[i] = new ItemShowData();

                _masterData.itemDatas[i].setState(true);

                long id = _card.card.Equips[i];
                _masterData.itemDatas[i].equipid = id;
                if (id == 0)
                {
                    _masterData.itemDatas[i].setState(false);
                    _masterData.itemDatas[i].reset();
                    continue;
                }

                Net.Data.Equip equip = Singleton<UserData>.me.player.Bag.Equip[id];

                ItemData itemData = Singleton<Table<ItemData>>.me.GetById(equip.EquipId);

                _masterData.itemDatas[i].sprIconName = itemData.Icon;
                _masterData.itemDatas[i].quality = itemData.Quality;
                _masterData.itemDatas[i].Name = itemData.Name;
                _masterData.itemDatas[i].stars = equip.Star / 10;
                _masterData.itemDatas[i].level = equip.Level;

                // Progress here is counted in whole stars, for example Star 23 counts as 2.
                _masterData.itemDatas[i].nowProgress = equip.Star / 10;
                _masterData.itemDatas[i].jinglianLevel = equip.RefineLevel;

                // The next tier is capped at 6.
                int next = _masterData.level + 1;
                _masterData.itemDatas[i].nextProgress = next > 6 ? 6 : next;

            }
        }

        /// <summary>
        /// Returns the lowest raw star count across the slots, divided by ten. Any empty slot makes
        /// the result 0. For example, stars 23, 41, 30 and 35 give 2.
        /// </summary>
        public int getMasterGrowthLevelUpstar(Card _card)
        {
            // Starting at -1 lets an equipment with 0 stars still set the minimum. If the card has
            // no slots, -1 / 10 truncates to 0.
            int min = -1;
            long[] equipsId = _card.card.Equips;
            for (int i = 0, imax = equipsId.Length; i < imax; i++)
            {
                if (equipsId[i] == 0)
                {
                    min = 0;
                    break;
                }
                Net.Data.Equip equip = Singleton<UserData>.me.player.Bag.Equip[equipsId[i]];
                if (min < 0 || min > equip.Star)
                {
                    min = equip.Star;
                }
            }
            min /= 10;
            // The setter is used only for the card processed last time, so that only a rise on
            // that same card opens the success panel.
            if (showcardidUpstar != 0 && showcardidUpstar == _card.data.Id)
            {
                MasterGrowthLvUpstar = min;
            }
            else
            {
                masterGrowthLvUpstar = min;
            }
            showcardidUpstar = _card.data.Id;
            return min;
        }
    }
}
