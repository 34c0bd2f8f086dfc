/*
 * Plain network data. ShotData names a role index, a skill index and a manual flag. BattleAllData
 * collects step data and a role-group map that Init clears in place. CS_BattleCheckData carries a
 * battle type, a call-animal step and manual inputs queued in the order they happened.
 */
using System.Collections.Generic;
using BattleInterface;

namespace BattleClient
{
	public class ShotData{
		public int roleidx;
		public int skillidx;
		public bool isManual;
    }
	public class BattleAllData
	{
		public List<BattleInterface.OutStepData> m_listAllStepData = new List<BattleInterface.OutStepData>();	//自己与服务器生成的阵容
		public Dictionary<int,bool> m_mapRoleGroup = new Dictionary<int, bool>();

		public void Init()
		{
			m_listAllStepData.Clear();
			m_mapRoleGroup.Clear();
		}
		
	}

	//Server
	public class CS_BattleCheckData
	{
		public BattleInterface.BattleType BattleType;
		public int callAnimalStep;
		public Queue<BattleInterface.ManualInputData> Manuals;//按顺序记录手动操作
	}
}
