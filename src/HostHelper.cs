/*
 * Builds the battle library's client InitData. It sets file paths under the Unity data folder,
 * data lookups from DataConvert1, logging through Debuger, JSON serialization, and
 * skill-expression file lookup.
 */
using System;
using System.IO;
using BattleInterface;

public class HostHelper
{
    public static InitData DefaultInitData(bool bLogToFile = false, bool islocal = false)
    {
        // Directory.GetParent gives the folder holding dataPath, so logs go to a log folder beside
        // it.
        string logPath = Directory.GetParent(UnityEngine.Application.dataPath).FullName + "/log";
        InitData initData = new InitData();
        initData.hostType = HostType.Client;
        initData.debug = bLogToFile;
        initData.log = bLogToFile;
        initData.tablePath = UnityEngine.Application.dataPath + "/Resources_old/Csv/";
        initData.expPath = UnityEngine.Application.dataPath + "/Resources/Csv/SkillExp/";
        initData.logPath = logPath;
        initData.GetRoleData = DataConvert1.GetRoleData;
        initData.GetSkillData = DataConvert1.GetSkillData;
        initData.GetPassiveSkillData = DataConvert1.GetPassiveSkillData;
        initData.GetGodPassiveSkillData = DataConvert1.GetGodPassiveSkillData;
        initData.GetPursuitSkillData = DataConvert1.GetPursuritSkillData;
        initData.GetBuffData = DataConvert1.GetBuffData;
        initData.GetOccData = DataConvert1.GetOccData;
        initData.GetMonsterGroupData = DataConvert1.GetMonsterGroupData;
        initData.Log = msg => Debuger.Log(msg);
        initData.LogWarning = msg => Debuger.LogWarning(msg);
        initData.LogError = msg => Debuger.LogError(msg);
        initData.Serialize = obj => Net.MsgJson.JsonSerializeObject<object>(obj);
        initData.GetExpString = filename => Singleton<BattleClient.ExpGroupSetMgr>.me.GetFileContent(filename);

        if (bLogToFile)
        {
            // When writing to a file, all three log levels go to the same Logger.Log.
            initData.Log = Singleton<Logger>.me.Log;
            initData.LogWarning = Singleton<Logger>.me.Log;
            initData.LogError = Singleton<Logger>.me.Log;
            string fileName = islocal ? "Client_local" : "Client";
            // The name joins Client or Client_local with a yyyy-MM-dd HH-mm-ss timestamp and .log,
            // with no separator; hyphens replace colons, which Windows file names do not allow.
            fileName += DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss");
            fileName += ".log";
            // The log folder is created before the logger opens a file inside it.
            ParameterDef.CreateDirectory(logPath);
            Singleton<Logger>.me.Open(logPath + "/" + fileName);
        }

        return initData;
    }
}
