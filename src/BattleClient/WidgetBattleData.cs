/*
 * Data holders for a battle's recorded output. BattleSaveData keeps a list of step records, each
 * with step, round, KOF-round and wave counters, a flow switch type and its output entries.
 */
using System.Collections.Generic;

namespace BattleClient
{
    public class OutSaveBase
    {
        public BattleInterface.OutType eOutType;
        public string strContent;
    }
    public class OutStepSaveData
    {
        public int iStep;
        public int iRound;
        public int iKofRound;
        public int iBanch;
        public BattleInterface.BattleFlowSwitchType eFlowSwitchType;
        public List<OutSaveBase> listOutDatas = new List<OutSaveBase>();

    }


    public class BattleSaveData
    {
        public List<OutStepSaveData> listAllStepData = new List<OutStepSaveData>();
        public Dictionary<int, bool> mapRoleGroup;

        /// <summary>
        /// Clears only the step list; mapRoleGroup is left as it is and stays null until assigned.
        /// </summary>
        public void Init()
        {
            listAllStepData.Clear();
        }
    }
}
