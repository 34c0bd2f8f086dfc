/*
 * Holds the skill selection that the labour skill list passes to the panels opened from it. For a
 * change, it keeps the current skill, the target skill, a confirm callback and a mode flag. For an
 * upgrade, it keeps the skill chosen for upgrading.
 */
using UnityEngine;
using Client.Data;
using System;

namespace Client.Data
{
	public class UiLabourSkillData : Singleton<UiLabourSkillData>
	{
		public SkillLabourData currentSkillData;  //当前激活的技能
		public SkillLabourData targetSkillData;   //目标技能
		public System.Action OnSureChangeHandle;
		public int ChangeOrUpgradek; //0为切换 1为升级
		public SkillLabourData currentUpSkillData;   //升级的技能
		public int freeChangeTimes = 3;   //一天免费切换技能数


		public void UpdateChangeSkillData(SkillLabourData currentSkillData,SkillLabourData targetSkillData,System.Action CallBack,int ChangeOrUpgradek)
		{
			this.currentSkillData = currentSkillData;
			this.targetSkillData = targetSkillData;
			OnSureChangeHandle = CallBack;
			this.ChangeOrUpgradek = ChangeOrUpgradek;
		}

		public void UpdateUpSkillData(SkillLabourData labourskilldata)
		{
			currentUpSkillData = labourskilldata;
		}

		/// <summary>
		/// Remaining daily uses are 3 minus the server's count; with DailySkillDevTimes at 1 this
		/// returns 2.
		/// </summary>
		public int GetDailyUpSkillTime()
		{
			return(3 - UserData.me.player.Labour.DailySkillDevTimes);
		}
	}
}
