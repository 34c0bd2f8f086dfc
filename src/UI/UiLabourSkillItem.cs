/*
 * Builds and redraws a single skill row in the labour skill list. The constructor clones the row
 * prefab under the grid at the given position, takes its LabourSkillItem component and draws it.
 * The owning panel changes itemStatus or mSkillData and then calls UpdateSkillItemShow to redraw
 * the row. Clicking the upgrade button runs a series of level checks before the panel's callback
 * is invoked.
 */
using UnityEngine;
using System;
using Client;
using Client.Data;

namespace UI
{
	class UiLabourSkillItem
	{
        public GameObject item;
		public SkillLabourData mSkillData;

        private Action<SkillLabourData> OnShengJiHandle;
        private Action<SkillLabourData> OnChangeHandle;

        private LabourSkillItem sItem;
        public LabourSkillItemStatus itemStatus;
        /// <summary>
        /// Skill level cap, used for both the Max marker and the upgrade check.
        /// </summary>
        private int maxLabourLevel;
        private int profession;

		public UiLabourSkillItem(GameObject Grid,GameObject ItemPrefab, SkillLabourData skillData, Vector3 localPosition, int profession, Action<SkillLabourData> OnChangeClickCallBack,Action<SkillLabourData> OnShengJiClickCallBack, LabourSkillItemStatus status, int MaxLabourlLevel)
		{
            this.maxLabourLevel = MaxLabourlLevel;
		    this.itemStatus = status;
            OnShengJiHandle = OnShengJiClickCallBack;
            OnChangeHandle = OnChangeClickCallBack;

            this.item = NGUITools.AddChild(Grid, ItemPrefab);
			this.item.transform.localPosition = localPosition;

            this.sItem = item.GetComponent<LabourSkillItem>();

            this.mSkillData = skillData;

            this.profession = profession;
            UpdateSkillItemShow();
		}

        /// <summary>
        /// Redraws every widget from mSkillData and itemStatus, so it has to be called again after
        /// either one changes.
        /// </summary>
        public void UpdateSkillItemShow()
        {
            sItem.skillName.text = this.mSkillData.Name;
			ParameterDef.SetSkillAtlasAndIcon(this.sItem.icon,this.mSkillData.Icon.ToString());
			this.sItem.dengJi.text = Singleton<StringManager>.me.GetById(StringIndex.Name0) + this.mSkillData.Level;
            this.sItem.miaoShu.text = this.mSkillData.Desc;

            // The next level is taken to be the row with the next id; for example, row 105 shows
            // row 106's Desc, and a missing row shows "Max".
            SkillLabourData data = Table<SkillLabourData>.me.GetById(mSkillData.Id +1);
            if (data != null)
            {
                this.sItem.nextLevel.text = Singleton<StringManager>.me.GetById(StringIndex.Name1361) + data.Desc;
            }
            else {
                this.sItem.nextLevel.text = Singleton<StringManager>.me.GetById(StringIndex.Name1361) + "Max";
            }
            this.sItem.changeButton.SetActive(false);

			switch(itemStatus)
            {
                case LabourSkillItemStatus.currentSkill:  //当前显示的技能
                    this.sItem.status.gameObject.SetActive(true);
                    this.sItem.status.text = Singleton<StringManager>.me.GetById(StringIndex.Name51);
                    this.sItem.shengJiButton.SetActive(true);
                    break;
                case LabourSkillItemStatus.Activated:    //激活
                    this.sItem.status.gameObject.SetActive(true);
                    this.sItem.status.text = string.Empty;
                    this.sItem.shengJiButton.SetActive(true);
                    break;
                // For a locked skill, the description becomes the formatted LabourLevel
                // requirement and the level label is cleared.
                case LabourSkillItemStatus.NotActivated:    //未激活
                    this.sItem.status.gameObject.SetActive(true);
                    this.sItem.miaoShu.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name989), mSkillData.LabourLevel);
                    this.sItem.status.text = string.Empty;
                    this.sItem.dengJi.text = string.Empty;
                    this.sItem.shengJiButton.SetActive(false);
                    break;
			}
            // Assigning onClick replaces the earlier handler, so repeated redraws don't stack
            // click handlers.
            UIEventListener.Get(this.sItem.shengJiButton).onClick = OnShengJiButtonClick;


		    if (itemStatus == LabourSkillItemStatus.NotActivated)
		    {
                sItem.objMax.SetActive(false);
                this.sItem.sliderValue.gameObject.SetActive(false);
            }
		    else
		    {
                // At or above the cap, the row shows the Max marker in place of the progress bar.
                if (mSkillData.Level >= maxLabourLevel)
                {
                    sItem.objMax.SetActive(true);
                    this.sItem.sliderValue.gameObject.SetActive(false);
                }
                else
                {
                    sItem.objMax.SetActive(false);
                    this.sItem.sliderValue.gameObject.SetActive(true);
                    int nValue = 0;
                    // When the type has no entry, TryGetValue leaves nValue at 0; for example, 30
                    // experience against a row Exp of 120 gives 0.25 and "30/120".
                    UserData.me.player.Labour.SkillsExp.TryGetValue(mSkillData.Type, out nValue);
                    int exp = Table<SkillLabourData>.me.GetById(mSkillData.Id).Exp;
                    this.sItem.sliderValue.value = nValue / (float)exp;
                    this.sItem.labelValue.text = nValue + "/" + exp;
                }
            }
		}

		private void OnChangeClick(GameObject go)
		{
		    if (itemStatus == LabourSkillItemStatus.currentSkill)
		    {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name55), 2);
            }
            else if (itemStatus == LabourSkillItemStatus.NotActivated)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name56), 2);
            }
            else
            {
                OnChangeHandle(mSkillData);
            }
		}

        /// <summary>
        /// Checks run in order and the first one that fails shows its tip; for example, a skill at
        /// level 3 with labour Level 3 gets the Name59 tip, and the callback fires only when every
        /// check passes.
        /// </summary>
        private void OnShengJiButtonClick(GameObject go)
        {
            if (itemStatus == LabourSkillItemStatus.NotActivated)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name56), 2);
            }else if (mSkillData.LabourLevel > UserData.me.player.Labour.Level)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name58), 2);
            }
            else if (mSkillData.Level >= UserData.me.player.Labour.Level)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name59), 2);
            }
            else if (mSkillData.Level >= maxLabourLevel)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name955), 2);
            }
            else
            {
                OnShengJiHandle(mSkillData);
            }
        }
    }
}
