/*
 * Fills one row of an item-source list and shows either its go-to control or its not-open marker.
 * UpdateOtherUi handles a non-instance source and always marks it available. UpdateInsUi reads the
 * instance row, picks the labels and icon by its MapType and asks CheckIsOpen through
 * DataManager.getGainData() whether it is reachable. Both methods end in OnQianWangKaiQi.
 */
using System;
using UnityEngine;
using Client;
using Net;
using BattleClient;
using Net.Data;
using Client.Data;
using DataMgr;

namespace UI
{
    public class UIGainItem : UiCommon
    {
        //图标
        public UISprite GuanKaTuBiao;
        //章节
        public UILabel ZhangJie;
        //关卡名称
        public UILabel GuanKaMingCheng;
        //精英
        public UILabel JingYing;
        //进度
        public UILabel JinDu;
        //去往开启
        public GameObject QianWang;
        //未开启
        public GameObject WeiKaiQi;
        private UISprite talentLable;
        /// <summary>
        /// Indexed by the third digit of the instance id minus one, so id 60215 picks entry 1; that
        /// digit must be 1 to 3.
        /// </summary>
        private string[] m_trialIcon = new string[] { "SiWangMuDi", "RongHuoZhiXin", "ZhiNanZhiLu" };
        private string[] m_GodAniIcon = new string[] { "ShenYuanLaoLongJiuWei", "ShenYuanLaoLongDaXu", "ShenYuanLaoLongShenLong" };
        /// <summary>
        /// Same digit indexing as above; only digits 1 and 2 are valid here.
        /// </summary>
        private string[] m_practiceIcon = new string[] { "XiuXingZhiDiCoin", "XiuXingZhiDiExp" };
        /// <summary>
        /// 初始化显示
        /// </summary>
        public void InitShow()
        {
        }

        /// <summary>
        /// 是否开启
        /// </summary>
        public bool isKaiQi;



        /// <summary>
        /// The shop description goes into the stage-name label and MingCheng into the chapter
        /// label; the elite tag is hidden and the row is always marked open.
        /// </summary>
        public void UpdateOtherUi(string MingCheng, string iconName, string shopDesc = "") {
            JingYing.gameObject.SetActive(false);
            isKaiQi = true;
            GuanKaMingCheng.text = shopDesc;
            ZhangJie.text = MingCheng;  
            GuanKaTuBiao.spriteName = iconName;
            OnQianWangKaiQi(isKaiQi);
        }

        public void UpdateInsUi(int InstanceId)
        {
            InstanceData data = Singleton<Table<InstanceData>>.me.GetById(InstanceId);
            Debuger.Log(InstanceId + "/" + data.Name + "/" + data.MapType + "/" + Singleton<UserData>.me.player.Instance.Instances.ContainsKey(InstanceId));
            // Starts closed, so MapType 4, 5 and unknown types show the not-open marker.
            isKaiQi = false;
            JingYing.gameObject.SetActive(false);
            switch (Singleton<Table<InstanceData>>.me.GetById(InstanceId).MapType)
            {
                case 1:
                    // The chapter number comes from the second and third digits of the id, so
                    // 10203 passes "02" to ConvertToChinese; the id needs at least three digits.
                    ZhangJie.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name130), Utils.ConvertToChinese(InstanceId.ToString().Substring(1, 2)));
                    JingYing.text = Singleton<StringManager>.me.GetById(StringIndex.Name131);
                    JingYing.gameObject.SetActive(true);
                    GuanKaMingCheng.text = data.Name;
                    ParameterDef.SetHeadAtlasAndIcon(GuanKaTuBiao, data.Icon);
                    isKaiQi = DataManager.getGainData().CheckIsOpen(InstanceId, GainType.InstanceNormal);
                    break;
                case 2:
                    ZhangJie.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name130), Utils.ConvertToChinese(InstanceId.ToString().Substring(1, 2)));
                    JingYing.text = Singleton<StringManager>.me.GetById(StringIndex.Name132);
                    JingYing.gameObject.SetActive(true);
                    JingYing.color = Utils.getRedColor();
                    // The bracketed colour code makes the appended suffix red up to the closing
                    // [-] tag.
                    GuanKaMingCheng.text = data.Name + " [ff0000]" + Singleton<StringManager>.me.GetById(StringIndex.Name1400) + "[-]";
                    ParameterDef.SetHeadAtlasAndIcon(GuanKaTuBiao, data.Icon);
                    isKaiQi = DataManager.getGainData().CheckIsOpen(InstanceId, GainType.InstanceHard);
                    break;
                case 3:
                    // Writes to the shared GainData so others can tell that a labour instance was
                    // listed.
                    DataManager.getGainData().isHaveLabourIns = true;
                    ZhangJie.text = Singleton<StringManager>.me.GetById(StringIndex.Name926);
                    GuanKaMingCheng.text =data.Name;
                    isKaiQi = DataManager.getGainData().CheckIsOpen(InstanceId, GainType.InstanceLabour);
                    break;
                case 4:
                    GuanKaTuBiao.spriteName = "JingJiChang";
                    break;
                case 5:
                    GuanKaTuBiao.spriteName = "ShengBei";
                    break;
                case 6:
                    ZhangJie.text =Singleton<StringManager>.me.GetById(StringIndex.Name133);
                    GuanKaMingCheng.text = data.Name;
                    GuanKaTuBiao.spriteName = m_trialIcon[Convert.ToInt32(data.Id.ToString().Substring(2, 1)) - 1];
                    // Passes NeedLevel rather than the id, and Trial counts an equal team level as
                    // open.
                    isKaiQi = DataManager.getGainData().CheckIsOpen(data.NeedLevel, GainType.Trial);
                    break;
                case 7:
                    ZhangJie.text = Singleton<StringManager>.me.GetById(StringIndex.Name134);
                    GuanKaMingCheng.text = data.Name;
                    GuanKaTuBiao.spriteName = m_practiceIcon[Convert.ToInt32(data.Id.ToString().Substring(2, 1)) - 1];
                    // Trian needs the team level strictly above NeedLevel.
                    isKaiQi = DataManager.getGainData().CheckIsOpen(data.NeedLevel, GainType.Trian);
                    break;
                case 8:
                    ZhangJie.text =Singleton<StringManager>.me.GetById(StringIndex.Name135);
                    GuanKaMingCheng.text = data.Name;
                    GuanKaTuBiao.spriteName = m_GodAniIcon[Convert.ToInt32(data.Id.ToString().Substring(2, 1)) - 1];
                    // The god-beast check ignores the id, so every instance of this type shares
                    // one open state.
                    isKaiQi = DataManager.getGainData().CheckIsOpen(0, GainType.GodAnimal);
                    break;
                case 12:
                    ZhangJie.text = Singleton<StringManager>.me.GetById(StringIndex.Name1035);
                    GuanKaMingCheng.text = string.Empty;
                    GuanKaTuBiao.spriteName = "WorldBoss";
                    isKaiQi = DataManager.getGainData().CheckIsOpen(0, GainType.WorldBoss);
                    break;
                case 13:
                    ZhangJie.text = Singleton<StringManager>.me.GetById(StringIndex.Name1036);
                    GuanKaTuBiao.spriteName = "JingJiChang";
                    // CheckIsOpen has no condition for ThousandTower and returns false, so this
                    // row always shows the not-open marker.
                    isKaiQi = DataManager.getGainData().CheckIsOpen(0, GainType.ThousandTower);
                    GuanKaMingCheng.text = string.Empty;
                    break;
                default:
                    break;
            }
           
            OnQianWangKaiQi(isKaiQi);
        }

        /// <summary>
        /// Keeps exactly one of the two objects active: the go-to control when open, the not-open
        /// marker otherwise.
        /// </summary>
        private void OnQianWangKaiQi(bool isRt)
        {
            if (isRt)
            {
                QianWang.SetActive(true);
                WeiKaiQi.SetActive(false);
            }
            else
            {
                QianWang.SetActive(false);
                WeiKaiQi.SetActive(true);
            }
        }


    }
}
