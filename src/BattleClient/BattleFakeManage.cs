/*
 * Records battle step outputs in memory, saves them as JSON to a file under Assets/Resources/Csv,
 * and can later load a step list from that folder to replay. Saving converts each OutStepData into
 * a save form where every output becomes its OutType tag plus that output's own JSON text, and
 * stores it next to the role group read from the BattleClient singleton. Loading reverses both
 * steps and writes the role group back into the same singleton. Steps are handed out first-in,
 * first-out by GetNextStepData. Saving writes FakeBattleData_new.csv, while loading reads the
 * resource named FakeBattleData.
 */
namespace BattleClient  
{  
    using System;  
    using System.Collections.Generic;  
    using BattleInterface;  
    using UnityEngine;  
    using System.Text;
    using Net;

	/// <summary>
	/// BattleFakeManage 伪数据
	/// </summary>
    public class BattleFakeManage
    {
		/// <summary>
		/// Steps kept in the order they were added or loaded, used as a queue. Index 0 is the next
		/// step handed out. Only Init clears this list; adding and loading both append to it.
		/// </summary>
		public List<OutStepData> m_listAllStepData = new List<OutStepData>();

		public BattleFakeManage()
        {
			Init();
        }

		/// <summary>
		/// Empties the step list. Call it before loading if earlier steps should be dropped,
		/// because LoadFakeBattleData appends to the list rather than replacing it.
		/// </summary>
		public void Init()
        {
			m_listAllStepData.Clear();
		}

		/// <summary>
		/// Stores the reference as given, so changes made to the step object after this call still
		/// show up when it is saved or handed out.
		/// </summary>
		public void AddOutStepData(OutStepData outStepData)
        {
			m_listAllStepData.Add(outStepData);
        }

		/// <summary>
		/// 保存战斗数据
		/// </summary>
		public void SaveBattleData()
        {
			// In the editor, Application.dataPath is the project's Assets folder, so the file
			// lands inside a Resources folder, where Resources.Load can find it.
			string strCsvPath = Application.dataPath + @"/Resources/Csv/";
			string strFilePath = strCsvPath + "FakeBattleData_new.csv";
			
			Debuger.Log("SaveBattleData:" + strFilePath);
			BattleSaveData battleAlldata = new BattleSaveData();
			// The role group is read when saving, not when each step was recorded.
			battleAlldata.mapRoleGroup = Singleton<BattleClient>.me.GetRoleGroup();
			
			for (int i = 0; i < m_listAllStepData.Count; ++i)
			{
				OutStepData outStepData = m_listAllStepData[i];
				OutStepSaveData dataSave = ChangeStepDataToSaveData(outStepData);
				battleAlldata.listAllStepData.Add(dataSave);
			}
			
			StringBuilder stringBuilder = new StringBuilder();
			// The whole BattleSaveData becomes one JSON string, so the .csv file actually holds
			// JSON. WriteAllText replaces any existing file at that path.
			string strBattle = MsgJson.JsonSerializeObject(battleAlldata);
			stringBuilder.Append(strBattle);
			System.IO.File.WriteAllText(strFilePath, stringBuilder.ToString());

		}

		public void LoadFakeBattleData()
        {
			// Resources paths are relative to a Resources folder and omit the extension, so this
			// finds Csv/FakeBattleData (for example FakeBattleData.csv) but not the _new file
			// written by SaveBattleData.
			string strFilePath = "Csv/FakeBattleData";

            Debug.Log("LoadFakeBattleData:" + strFilePath);

            TextAsset text = Resources.Load<TextAsset>(strFilePath);
            // When the asset is missing, only an error is logged, and both the step list and the
            // role group are left unchanged.
            if (text == null)
            {
                Debuger.LogError("Error LoadFakeBattleData:" + strFilePath);
                return;
            }
            string strText = text.text;
            Debuger.Log(strText);

			BattleSaveData battleAlldata = new BattleSaveData();
			// The empty object created on the line above is replaced by the deserialized result.
			battleAlldata = MsgJson.JsonDeserializeObject<BattleSaveData>(strText);

			// Reads both counts directly, so the deserialized object and its two collections must
			// be non-null.
			Debuger.Log("m_BattleAllData:m_listAllStepData(" + battleAlldata.listAllStepData.Count + "),m_BattleAllData(" + battleAlldata.mapRoleGroup.Count + ")");
			ShowBattleSaveData(battleAlldata);

			// Loaded steps go after any steps already in the list. For example, 2 recorded steps
			// plus 5 loaded steps give 7 steps, and the recorded ones are returned first.
			for (int i = 0; i < battleAlldata.listAllStepData.Count; ++i)
			{
				OutStepSaveData eachStepData = battleAlldata.listAllStepData[i];
				OutStepData outData = ChangeSaveDataToStepData(eachStepData);
				m_listAllStepData.Add(outData);
			}

			// The role group is applied only after every step has been converted.
			Singleton<BattleClient>.me.SetRoleGroup(battleAlldata.mapRoleGroup);

		}

		/// <summary>
		/// Copies step, round, kofround, banch and flowSwitchType, then converts each output in
		/// queue order but skips OutAddRole. For example, a queue of [OutAddRole, OutFireSkill,
		/// OutRoleDeath] saves only two entries, so saved data never contains OutAddRole even
		/// though the load switch can decode it.
		/// </summary>
		private OutStepSaveData ChangeStepDataToSaveData(OutStepData curStepData)
        {
			OutStepSaveData outStepSaveData = new OutStepSaveData();
			outStepSaveData.iStep = curStepData.step;
			outStepSaveData.iRound = curStepData.round;
			outStepSaveData.iKofRound = curStepData.kofround;
			outStepSaveData.iBanch = curStepData.banch;
			outStepSaveData.eFlowSwitchType = curStepData.flowSwitchType;
			for (int i = 0; i < curStepData.outqueue.Count; ++i)
			{
				OutBase outBase = curStepData.outqueue[i];
				if (outBase.outType == OutType.OutAddRole)
				{
					continue;
				}
				
				OutSaveBase outSaveBase = ChangeOutBaseToOutSaveBase(outBase);
				outStepSaveData.listOutDatas.Add(outSaveBase);
			}

			return outStepSaveData;
		}

		/// <summary>
		/// Each case casts the output to the class that matches its tag before serializing it. The
		/// tag is stored next to the text so the loader knows which class to rebuild.
		/// </summary>
		private OutSaveBase ChangeOutBaseToOutSaveBase(OutBase baseOut)
        {
			
			string strContent = string.Empty;
			switch (baseOut.outType)
			{
				case OutType.OutFireSkill:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutFireSkill);
					break;
				case OutType.OutReleaseSkill:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutReleaseSkill);
					break;
				case OutType.OutRolePropertityChanged:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutRolePropertityChanged);
					break;
				case OutType.OutBuffChanged:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutBuffChanged);
					break;
				case OutType.OutRoleDeath:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutRoleDeath);
					break;
				case OutType.OutBattleResult:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutBattleResult);
					break;
				case OutType.OutRoleEnterBattle:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutRoleEnterBattle);
					break;
				case OutType.OutRoleLeaveBattle:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutRoleLeaveBattle);
					break;
				case OutType.OutAnimalEnter:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutAnimalEnter);
					break;
				case OutType.OutAnimalLeave:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutAnimalLeave);
					break;
				case OutType.OutAddRole:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutAddRole);
					break;
				case OutType.OutRemoveRole:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutRemoveRole);
					break;
				case OutType.OutAddSkill:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutAddSkill);
					break;
				case OutType.OutRemoveSkill:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutRemoveSkill);
					break;
				case OutType.OutChangeSkill:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutChangeSkill);
					break;
				case OutType.OutRoleSwitchScript:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutRoleSwitchScript);
					break;
				case OutType.OutBuffTrigger:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutBuffTrigger);
					break;
				case OutType.OutCombo:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutCombo);
					break;
				case OutType.OutShowDanger:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutShowDanger);
					break;
				case OutType.OutSacrifice:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutSacrifice);
					break;
				case OutType.OutSpeciallBoss:
					strContent = MsgJson.JsonSerializeObject(baseOut as OutSpeciallBoss);
					break;
				// For a tag with no case, strContent stays empty and the returned entry still
				// carries the tag.
				default:
					Debug.LogError("Error ChangeOutBaseToString:outType(" + baseOut.outType + ")");
					break;   
			}
			return new OutSaveBase () { eOutType = baseOut.outType, strContent = strContent };

		}

		/// <summary>
		/// Builds a new outqueue list and decodes each saved output in its stored order, so the
		/// rebuilt queue keeps the saved order.
		/// </summary>
		private OutStepData ChangeSaveDataToStepData(OutStepSaveData dataSave)
        {
			OutStepData outStepData = new OutStepData();
			outStepData.step = dataSave.iStep;
			outStepData.round = dataSave.iRound;
			outStepData.kofround = dataSave.iKofRound;
			outStepData.banch = dataSave.iBanch;
			outStepData.flowSwitchType = dataSave.eFlowSwitchType;
			outStepData.outqueue = new List<OutBase>();
			for (int i = 0; i < dataSave.listOutDatas.Count; ++i)
			{
				OutSaveBase saveOut = dataSave.listOutDatas[i];
				OutBase outBase = ChangeOutSaveToOutBaseBase(saveOut);
				outStepData.outqueue.Add(outBase);
			}
			return outStepData;
		}

		/// <summary>
		/// Mirror of ChangeOutBaseToOutSaveBase: the stored tag selects the class to deserialize
		/// strContent into, and the result is returned as OutBase.
		/// </summary>
		private OutBase ChangeOutSaveToOutBaseBase(OutSaveBase baseSave)
        {
			string strContent = baseSave.strContent;
			OutBase outBase = null;
			switch (baseSave.eOutType)
			{
				case OutType.OutFireSkill:
					OutFireSkill outFireSkill = MsgJson.JsonDeserializeObject<OutFireSkill>(strContent);
					outBase = outFireSkill;
					break;
				case OutType.OutReleaseSkill:
					OutReleaseSkill outReleaseSkill = MsgJson.JsonDeserializeObject<OutReleaseSkill>(strContent);
					outBase = outReleaseSkill;
					break;
				case OutType.OutRolePropertityChanged:
					OutRolePropertityChanged outRolePropertityChanged = MsgJson.JsonDeserializeObject<OutRolePropertityChanged>(strContent);
					outBase = outRolePropertityChanged;
					break;
				case OutType.OutBuffChanged:
					OutBuffChanged outBuffChanged = MsgJson.JsonDeserializeObject<OutBuffChanged>(strContent);
					outBase = outBuffChanged;
					break;
				case OutType.OutRoleDeath:
					OutRoleDeath outRoleDeath = MsgJson.JsonDeserializeObject<OutRoleDeath>(strContent);
					outBase = outRoleDeath;
					break;
				case OutType.OutBattleResult:
					OutBattleResult outBattleResult = MsgJson.JsonDeserializeObject<OutBattleResult>(strContent);
					outBase = outBattleResult;
					break;
				case OutType.OutRoleEnterBattle:
					OutRoleEnterBattle outRoleEnterBattle = MsgJson.JsonDeserializeObject<OutRoleEnterBattle>(strContent);
					outBase = outRoleEnterBattle;
					break;
				case OutType.OutRoleLeaveBattle:
					OutRoleLeaveBattle outRoleLeaveBattle = MsgJson.JsonDeserializeObject<OutRoleLeaveBattle>(strContent);
					outBase = outRoleLeaveBattle;
					break;
				case OutType.OutAnimalEnter:
					OutAnimalEnter outAnimalEnter = MsgJson.JsonDeserializeObject<OutAnimalEnter>(strContent);
					outBase = outAnimalEnter;
					break;
				case OutType.OutAnimalLeave:
					OutAnimalLeave outAnimalLeave = MsgJson.JsonDeserializeObject<OutAnimalLeave>(strContent);
					outBase = outAnimalLeave;
					break;
				case OutType.OutAddRole:
					OutAddRole outAddRole = MsgJson.JsonDeserializeObject<OutAddRole>(strContent);
					outBase = outAddRole;
					break;
				case OutType.OutRemoveRole:
					OutRemoveRole outRemoveRole = MsgJson.JsonDeserializeObject<OutRemoveRole>(strContent);
					outBase = outRemoveRole;
					break;
				case OutType.OutAddSkill:
					OutAddSkill outAddSkill = MsgJson.JsonDeserializeObject<OutAddSkill>(strContent);
					outBase = outAddSkill;
					break;
				case OutType.OutRemoveSkill:
					OutRemoveSkill outRemoveSkill = MsgJson.JsonDeserializeObject<OutRemoveSkill>(strContent);
					outBase = outRemoveSkill;
					break;
				case OutType.OutChangeSkill:
					OutChangeSkill outChangeSkill = MsgJson.JsonDeserializeObject<OutChangeSkill>(strContent);
					outBase = outChangeSkill;
					break;
				case OutType.OutRoleSwitchScript:
					OutRoleSwitchScript outRoleSwitchScript = MsgJson.JsonDeserializeObject<OutRoleSwitchScript>(strContent);
					outBase = outRoleSwitchScript;
					break;
				case OutType.OutBuffTrigger:
					OutBuffTrigger outBuffTrigger = MsgJson.JsonDeserializeObject<OutBuffTrigger>(strContent);
					outBase = outBuffTrigger;
					break;
				case OutType.OutCombo:
					OutCombo outCombo = MsgJson.JsonDeserializeObject<OutCombo>(strContent);
					outBase = outCombo;
					break;
				case OutType.OutShowDanger:
					OutShowDanger outShowDanger = MsgJson.JsonDeserializeObject<OutShowDanger>(strContent);
					outBase = outShowDanger;
					break;
				case OutType.OutSacrifice:
					OutSacrifice outSacrifice = MsgJson.JsonDeserializeObject<OutSacrifice>(strContent);
					outBase = outSacrifice;
					break;
				case OutType.OutSpeciallBoss:
					OutSpeciallBoss outSpeciallBoss = MsgJson.JsonDeserializeObject<OutSpeciallBoss>(strContent);
					outBase = outSpeciallBoss;
					break;
				// For a tag with no case, outBase stays null, and the caller adds that null to the
				// step's outqueue.
				default:
					Debug.LogError("Error ChangeOutBaseToString:outType(" + baseSave.eOutType + ")");
					break;   
			}
			return outBase;
		}

		/// <summary>
		/// Logs only a header line. The nested loops visit every saved output of every step without
		/// reading its content.
		/// </summary>
		private void ShowBattleSaveData(BattleSaveData dataBattleSave)
        {
			Debuger.Log("ShowBattleSaveData:");
			for (int i = 0; i < dataBattleSave.listAllStepData.Count; ++i)
			{
				OutStepSaveData curStepSaveData = dataBattleSave.listAllStepData[i];
				List<OutSaveBase> listSAveBase = curStepSaveData.listOutDatas;
				for (int j = 0; j < listSAveBase.Count; ++j)
                {
				}
			}
		}

		/// <summary>
		/// Takes the step at index 0 and removes it, or returns null when no steps remain. The
		/// logged count is the count before removal. For example, with 3 steps the first call
		/// returns the oldest one and leaves 2, and the fourth call returns null.
		/// </summary>
		public OutStepData GetNextStepData()
        {
			
			Debuger.LogWarning("GetNextStepData:" + m_listAllStepData.Count);
			OutStepData outStepData = null;
			if (m_listAllStepData.Count > 0)
			{
				outStepData = m_listAllStepData[0];
				// Remove deletes the first element equal to the argument. Because that argument
				// was just read from index 0, the front entry is the one removed.
				m_listAllStepData.Remove(outStepData);
			}

			return outStepData;
		}

		public void ShowOutStepData(OutStepData dataStep)
        {
			// Reuses the save conversion, so the logged JSON has the same shape as the saved file
			// and also leaves out OutAddRole outputs.
			OutStepSaveData dataStepSave = ChangeStepDataToSaveData(dataStep);
			string strStepSave = MsgJson.JsonSerializeObject(dataStepSave);
			Debuger.Log("ShowOutStepData:" + strStepSave);
		}

	}

	/// <summary>
	/// Serializable lets Unity store and show these public fields when a component holds an
	/// instance. ShowAll starts as true, the other flags start as false, and the numbers start at
	/// zero.
	/// </summary>
	[Serializable]
	public class DebugInfo
    {
		public bool ShowAll = true;
		public Color FontColor;
		public int FontSize;
		public bool Skip20Round;
        public bool DebugUi;
        public bool DebugFloatEffect;
        public bool Hp;
        public bool Mp;
        public bool Ap;
        public bool Sp;
        public bool Dpp;
        public bool Dmp;
        public bool Tp;
        public bool Dtp;
        public bool Cp;
        public bool Dcp;
        public bool MaxHp;
		public bool MaxMp;
        public bool Buffs;
        public bool ForceSkill;
        /// <summary>
        /// An int, unlike the boolean toggles around it. Nothing in the code shown reads it.
        /// </summary>
        public int ShowRoleIndex;
        public bool BuffIcon;
		public bool BuffID;
		public bool BuffStatusType;
		/// <summary>
		/// Float offsets, both zero unless set from outside.
		/// </summary>
		public float OffsetX;
		public float OffsetY;
    } 
}
