/*
 * Holds the plain data a battle passes around: what the server sends to start a PVE or PVP battle,
 * the result records of a finished battle, and several table rows. The PVP and PVE results can be
 * compared with IsEqual, which checks the totals first, then strips null entries from the card
 * lists in place, then pairs the cards by position through CardResultData.IsEqual. Each comparison
 * writes only the first difference it finds into the caller's ref string. Reset empties a result
 * so the same instance can be filled again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;

namespace BattleClient
{
	/// <summary>
	/// The inputs of a PVE battle: the player's cards, the monster group ids with their monsters'
	/// result data, the queued manual inputs, and a set of plain numbers.
	/// </summary>
	public class PVEServerBattleData
	{
		public List<BattleServerCard> Self;
	    public List<int> MonsterGroup;
		/// <summary>
		/// The element type is BattleInterface.CardResultData, not the CardResultData declared in
		/// this file, so values can't be moved between the two without converting.
		/// </summary>
		public List<BattleInterface.CardResultData> Monsters;
		/// <summary>
		/// Manual inputs are replayed in queue order, so the order of entries must follow the
		/// battle.
		/// </summary>
		public Queue<BattleInterface.ManualInputData> Manuals;  //按顺序记录手动操作
		public int CallAnimalStep;
		public int StartGroup;
		public ulong Seed;
		public int BattleType;
		public int SelfFPBuff;
		public int TargetFPBuff;
		public int DefeatBuff;
	}

	/// <summary>
	/// Each pack maps an id to a count; a null pack is different from an empty one, so readers must
	/// check.
	/// </summary>
	public class BattleDropPacks
	{
		//金币
		public int DropCoin;
		
		//经验丹
		public Dictionary<int,int> DropPack1;
		
		//材料丹
		public Dictionary<int, int> DropPack2;
		
		//初级技能书、初级功法
		public Dictionary<int, int> DropPack3;
		
		//中级技能书、中级功法
		public Dictionary<int, int> DropPack4;
		
		//高级技能书、高级功法
		public Dictionary<int, int> DropPack5;
		
		//精英掉落包
		public Dictionary<int, int> DropPackBoss;
	}

	/// <summary>
	/// The inputs of a PVP battle: both sides are lists of server cards, and unlike the PVE inputs
	/// there are no monster groups or manual input queue.
	/// </summary>
	public class PVPServerBattleData
	{
		public List<BattleServerCard> Self;
		public List<BattleServerCard> Target;
		public ulong Seed;
		public int BattleType;
	}
	
	/// <summary>
	/// One card's end state; Id, Hp and Mp are the only values that IsEqual compares.
	/// </summary>
	public class CardResultData
	{
		public int Id{ get; set; }

		public int Hp { get; set; }

		public int Mp{ get; set; }

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			// No separator follows the labels, so Id 5, Hp 120 and Mp 30 print as "id is
			// 5,hp120,mp30".
			builder.AppendFormat ("id is {0},hp{1},mp{2}", Id, Hp, Mp);
			return builder.ToString ();
		}

		/// <summary>
		/// Both null counts as equal, one null as unequal; strErrorInfo is set whenever any null is
		/// present, and on the first mismatch among Id, Hp and Mp.
		/// </summary>
		public static bool IsEqual(CardResultData dataFirst,CardResultData dataSecond,ref string strErrorInfo)
		{
			// The both-null test must come before the one-null test; in the other order, two nulls
			// would be reported as unequal.
			if(dataFirst == null && dataSecond == null)
			{
				strErrorInfo = "dataFirst == null && dataSecond == null";
				return true;
			}
			if(dataFirst == null || dataSecond == null)
			{
				strErrorInfo = "dataFirst == null || dataSecond == null";
				return false;
			}
			// Only the first mismatch is reported: Id 3 against 3 and Hp 100 against 90 gives
			// "Error.Hp:First(100),Second(90)", and Mp is then never checked.
			if(dataFirst.Id != dataSecond.Id)
			{
				strErrorInfo = "Error.Id:First("+dataFirst.Id + "),Second("+dataSecond.Id+")";
				return false;
			}
			if(dataFirst.Hp != dataSecond.Hp)
			{
				strErrorInfo = "Error.Hp:First("+dataFirst.Hp + "),Second("+dataSecond.Hp+")";
				return false;
			}
			if(dataFirst.Mp != dataSecond.Mp)
			{
				strErrorInfo = "Error.Mp:First("+dataFirst.Mp + "),Second("+dataSecond.Mp+")";
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// The result of a PVP battle. The lists and Statistics are created at declaration, so a new
	/// instance can be used without calling Reset.
	/// </summary>
	public class PVPBattleResultData
	{
		public BattleInterface.ErrorCode ErrorCode;
		public List<CardResultData> Self = new List<CardResultData>();
		public List<CardResultData> Target = new List<CardResultData>();
		public bool WinBattle;
		public int TotalSteps;
		public int Star;
		public int TotalRounds;
		public BattleInterface.BattleStats Statistics = new BattleInterface.BattleStats();
		/// <summary>
		/// Existing lists are cleared rather than replaced, so any other holder of the same list
		/// sees it emptied; Statistics is replaced with a new object instead. ErrorCode is left as
		/// it was.
		/// </summary>
		public void Reset()
		{
			if(Self == null)
			{
				Self = new List<CardResultData>();
			}
			Self.Clear ();
			if(Target == null)
			{
				Target = new List<CardResultData>();
			}
			Target.Clear ();
			Statistics = new BattleInterface.BattleStats ();
			WinBattle = false;
			TotalSteps = 0;
			Star = 0;
			TotalRounds = 0;
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder ();
			// Self and Target must not be null here. Null entries are skipped, so the printout can
			// have fewer lines than the lists have entries.
			for(int i = 0;i < Self.Count;++i)
			{
				if(Self[i] != null)
				{
					builder.AppendLine (Self[i].ToString ());
				}
			}
			builder .Append("----Target----\n");
			for(int i = 0;i < Target.Count;++i)
			{
				if(Target[i] != null)
				{
					builder.AppendLine (Target[i].ToString ());
				}
			}
			builder.AppendFormat ("WinBattle({0}),Star({1}),TotalRounds({2}),TotalSteps({3})",WinBattle,Star,TotalRounds,TotalSteps);
			return builder.ToString ();
		}

		/// <summary>
		/// Compares totals first, then cards in order; the first difference found is written to
		/// strErrorInfo. Both arguments must be non-null.
		/// </summary>
		public static bool IsEqual(PVPBattleResultData dataFirst,PVPBattleResultData dataSecond,ref string strErrorInfo)
		{
			// The totals are checked in the order TotalRounds, WinBattle, Star, TotalSteps. If any
			// of them differs, the method returns before the null removal below, so the card lists
			// are left untouched.
			if(dataFirst.TotalRounds != dataSecond.TotalRounds)
			{
				strErrorInfo = "Error.TotalRounds:First("+dataFirst.TotalRounds + "),Second("+dataSecond.TotalRounds+")";
				return false;
			}
			if(dataFirst.WinBattle != dataSecond.WinBattle)
			{
				strErrorInfo = "Error.WinBattle:First("+dataFirst.WinBattle + "),Second("+dataSecond.WinBattle+")";
				return false;
			}
			if(dataFirst.Star != dataSecond.Star)
			{
				strErrorInfo = "Error.Star:First("+dataFirst.Star + "),Second("+dataSecond.Star+")";
				return false;
			}
			if(dataFirst.TotalSteps != dataSecond.TotalSteps)
			{
				strErrorInfo = "Error.TotalSteps:First("+dataFirst.TotalSteps + "),Second("+dataSecond.TotalSteps+")";
				return false;
			}
			// Null entries are removed from the callers' lists in place, so the compared results
			// lose them for good.
			for(int i = dataFirst.Self.Count - 1;i >= 0;--i)
			{
				if(dataFirst.Self[i] == null)
				{
					dataFirst.Self.RemoveAt (i);
				}
			}
			// Each pass walks from the end so that RemoveAt only shifts entries that have already
			// been visited; walking forward would skip the entry after each removed one.
			for(int i = dataSecond.Self.Count - 1;i >= 0;--i)
			{
				if(dataSecond.Self[i] == null)
				{
					dataSecond.Self.RemoveAt (i);
				}
			}
			for(int i =  dataFirst.Target.Count - 1;i >= 0;--i)
			{
				if(dataFirst.Target[i] == null)
				{
					dataFirst.Target.RemoveAt (i);
				}
			}
			for(int i = dataSecond.Target.Count - 1;i >= 0;--i)
			{
				if(dataSecond.Target[i] == null)
				{
					dataSecond.Target.RemoveAt (i);
				}
			}

			// Once nulls are gone, cards are paired by position, so both sides must list cards in
			// the same order.
			if(dataFirst.Self.Count != dataSecond.Self.Count)
			{
				// Unlike the PVE comparison, the count errors carry no counts, only the name of
				// the list.
				strErrorInfo = "Self.Count!";
				return false;
			}
			if(dataFirst.Target.Count != dataSecond.Target.Count)
			{
				strErrorInfo = "Target.Count!";
				return false;
			}
			for(int i = 0;i < dataFirst.Self.Count;++i)
			{
				// After the cleanup both entries are non-null, so a failure here is always an Id,
				// Hp or Mp mismatch. The index is appended to that text: an Hp mismatch at index 2
				// reads "Error.Hp:First(100),Second(90),Self(2)".
				if(!CardResultData.IsEqual(dataFirst.Self[i],dataSecond.Self[i],ref strErrorInfo))
				{
					strErrorInfo += ",Self(" + i + ")";
					return false;
				}
			}
			for(int i = 0;i < dataFirst.Target.Count;++i)
			{
				if(!CardResultData.IsEqual(dataFirst.Target[i],dataSecond.Target[i],ref strErrorInfo))
				{
					// Unlike the Self case, no comma is added before the Target index, so the
					// position text runs straight on from the card error.
					strErrorInfo += "Target(" + i +")";
					return false;
				}
			}
			return true;
		}
	}

	/// <summary>
	/// The result of a PVE battle. Compared with the PVP result it has a single Roles list, an
	/// ErrorString, and a TotalExecSteps count that is compared along with the other totals.
	/// </summary>
	public class PVEBattleResultData
	{
		public BattleInterface.ErrorCode ErrorCode;
		public string ErrorString;
		public List<CardResultData> Roles;
		public int TotalRounds;
		public int TotalSteps;
		public int TotalExecSteps;
		public BattleInterface.BattleStats Statistics;
		public bool Winlose;
		
		public int Star;
		/// <summary>
		/// Reset runs in the constructor, so Roles and Statistics are never null on a new instance.
		/// </summary>
		public PVEBattleResultData()
		{
			Reset ();
		}
		/// <summary>
		/// Reset sets neither ErrorCode nor ErrorString, so values from an earlier run survive it.
		/// </summary>
		public void Reset()
		{
			if(Roles == null)
			{
				Roles = new List<CardResultData>();
			}
			Roles.Clear ();
			Statistics = new BattleInterface.BattleStats ();
			Winlose = false;
			TotalRounds = 0;
			TotalSteps = 0;
			TotalExecSteps = 0;
			Star = 0;
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			// Roles must not be null; null entries are skipped. The totals line prints Winlose
			// under the label WinBattle.
			for(int i = 0;i < Roles.Count;++i)
			{
				if(Roles[i] != null)
				{
					builder.AppendLine (Roles[i].ToString () );
				}
			}
			builder.AppendFormat ("WinBattle({0}),Star({1}),TotalRounds({2}),TotalSteps({3}),TotalExecSteps({4})",Winlose,Star,TotalRounds,TotalSteps,TotalExecSteps);
			return builder.ToString ();
		}

		/// <summary>
		/// The first argument is taken as the client result and the second as the server one, which
		/// is how the error text labels them.
		/// </summary>
		public static bool IsEqual(PVEBattleResultData dataFirst,PVEBattleResultData dataSecond,ref string strErrorInfo)
		{	
			// The totals are checked in the order TotalRounds, Winlose, Star, TotalSteps,
			// TotalExecSteps, and the first one that differs ends the comparison before the Roles
			// lists are touched.
			if(dataFirst.TotalRounds != dataSecond.TotalRounds)
			{
				strErrorInfo = "Error.TotalRounds:client("+dataFirst.TotalRounds + "),server("+dataSecond.TotalRounds+")";
				return false;
			}
			if(dataFirst.Winlose != dataSecond.Winlose)
			{
				strErrorInfo = "Error.Winlose:client("+dataFirst.Winlose + "),server("+dataSecond.Winlose+")";
				return false;
			}
			if(dataFirst.Star != dataSecond.Star)
			{
				strErrorInfo = "Error.Star:client("+dataFirst.Star + "),server("+dataSecond.Star+")";
				return false;
			}
			if(dataFirst.TotalSteps != dataSecond.TotalSteps)
			{
				strErrorInfo = "Error.TotalSteps:client("+dataFirst.TotalSteps + "),server("+dataSecond.TotalSteps+")";
				return false;
			}
			if(dataFirst.TotalExecSteps != dataSecond.TotalExecSteps)
			{
				strErrorInfo = "Error.TotalExecSteps:client("+dataFirst.TotalExecSteps + "),server("+dataSecond.TotalExecSteps+")";
				return false;
			}
			// These loops remove null entries from both callers' Roles lists in place.
			for(int i = dataFirst.Roles.Count - 1;i >= 0;--i)
			{
				if(dataFirst.Roles[i] == null)
				{
					dataFirst.Roles.RemoveAt (i);
				}
			}
			for(int i = dataSecond.Roles.Count - 1;i >= 0;--i)
			{
				if(dataSecond.Roles[i] == null)
				{
					dataSecond.Roles.RemoveAt (i);
				}
			}
			// This message carries both counts, for example
			// "Error.Roles.Count:client(5),server(4)".
			if(dataFirst.Roles.Count != dataSecond.Roles.Count)
			{
				strErrorInfo = "Error.Roles.Count:client("+dataFirst.Roles.Count + "),server("+dataSecond.Roles.Count+")";
				return false;
			}
			for(int i = 0;i < dataFirst.Roles.Count;++i)
			{
				if(!CardResultData.IsEqual(dataFirst.Roles[i],dataSecond.Roles[i],ref strErrorInfo))
				{
					// The suffix says Self even though the list is Roles, so a mismatch at index 0
					// ends with ",Self(0)".
					strErrorInfo += ",Self(" + i + ")";
					return false;
				}
			}
			return true;
		}
	}

	/// <summary>
	/// One recorded big-skill use: the fight step, the role index and the skill index. The empty
	/// constructor leaves all three at zero until they are set.
	/// </summary>
	public class BigSkillProcess
	{
		public int FightStep;
		public int RoleIndex;
		public int SkillIndex;
		public BigSkillProcess()
		{}
		/// <summary>
		/// Yields "|step,role,skill", e.g. "|12,3,1", so several entries can be joined one after
		/// another.
		/// </summary>
		public string GetStringValue()
		{
			StringBuilder builder = new StringBuilder ();
			builder.AppendFormat ("|{0},{1},{2}",FightStep, RoleIndex, SkillIndex);
			return builder.ToString ();
		}
	}

    /// <summary>
    /// A card as the server describes it: id, type, skill id lists, growth values and fighting
    /// numbers. Nothing here creates the lists or the Talent array, so they stay null unless they
    /// are assigned.
    /// </summary>
    public class BattleServerCard
    {
        public int Id{ get; set; }

        public int Type{ get; set; }

        public List<int> Skills{ get; set; }

        public List<int> PassSkills{ get; set; }

        public List<int> ArtifactSkills{ get; set; }
		public List<int> PursuitSkills{ get; set; }

        public int Quality{ get; set; }

        public int Star{ get; set; }

        public int Level{ get; set; }

        public int MaxHp{ get; set;}

        public int Lp{ get; set; }

        public int Hp{ get; set; }

        public int Ap{ get; set; }

        public int Vp{ get; set; }

        public int Dpp{ get; set; }

        public int Dmp{ get; set; }

        public int Sp{ get; set; }

        public int Cp{ get; set; }

        public int Dcp{ get; set; }

        public int Tp{ get; set; }

        public int Dtp{ get; set; }

        public int Op{ get; set; }

        public int Mp{ get; set; }

        public int[] Talent{ get; set; }
        
        public int Rhp{ get; set; }

        public int Rep{ get; set; }

        public bool Break{ get; set; }
    }

    /// <summary>
    /// A row of the instance table. Step1 to Step3 and SceneId1 to SceneId3 give three step slots
    /// next to StepCount, and the array fields hold lists of ids or amounts.
    /// </summary>
    [System.Serializable]
    public class InstanceData
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Greet { get; set; }

        public int PreId { get; set; }

        public string Dialogue { get; set; }

        public int MapType { get; set; }

        public int ViewType { get; set; }

        public int NextId { get; set; }

        public int NeedLevel { get; set; }

        public int DailyTimes { get; set; }

        public int ConsumeVigour { get; set; }

        public int StepCount { get; set; }

        public int Step1 { get; set; }

        public int Step2 { get; set; }

        public int Step3 { get; set; }

        public string SceneId1 { get; set; }

        public string SceneId2 { get; set; }

        public string SceneId3 { get; set; }

        public int Exp { get; set; }

        public int Coin { get; set; }

        public int Drop1{ get; set; }

        public int Drop2{ get; set; }

        public int Drop3{ get; set; }

        public int Drop4{ get; set; }

        public int Drop5{ get; set; }

        public int Boss1Drop{ get; set; }

        public string Desc { get; set; }

        public string Icon { get; set; }

        public int[] DropIcon { get; set; }

        public int[] FirstDrop { get; set; }

        public int[] FirstDropCount { get; set; }

        public int[] BestHeros { get; set; }

        public int HardFP { get; set; }

        public int NeedFP { get; set; }

        public int EasyFP { get; set; }
    }

    /// <summary>
    /// A row of the monster group table. Formula.GetAllHpByMonstergroups adds up the final hp of
    /// the M1 to M6 monsters.
    /// </summary>
    [System.Serializable]
    public class MonsterGroupData
    {
        public int Boss1 { get; set; }

        public int Boss2{ get; set; }

        public string Desc{ get; set; }

        public int Id{ get; set; }

        public int Level{ get; set; }

        /// <summary>
        /// M1 to M6 are card table ids. GetAllHpByMonstergroups skips a slot holding 0, and an id
        /// with no row in the card table adds nothing to the total.
        /// </summary>
        public int M1{ get; set; }

        public int M2{ get; set; }

        public int M3{ get; set; }

        public int M4{ get; set; }

        public int M5{ get; set; }

        public int M6{ get; set; }

        public int MStatus{ get; set; }

        public int Quality{ get; set; }

        public int Star{ get; set; }

        public float Threshold{ get; set; }

        public int BossShow{ get; set; }
    }

    /// <summary>
    /// A row of the bond table. It holds two bonds, Name1 and Name2, and each bond has three target
    /// slots, each made of an Id, a Type, a Values array and an Open field.
    /// </summary>
    [System.Serializable]
    public class FriendshipData
    {
        //羁绊id
        public int Id { get; set; }

        //羁绊名称
        public string Name1 { get; set; }

        //属性1-符合条件英雄id
        public int Target1_1Id { get; set; }

        //取值范围：1:AP 2:MP 3:DP 4:FP
        public int Target1_1Type { get; set; }

        //1*3
        public int[] Target1_1Values { get; set; }

        //生效列表，后续将填写战报表和技能表编号
        public int Target1_1Open { get; set; }

        //属性1-符合条件英雄id
        public int Target1_2Id { get; set; }

        //取值范围：1:AP 2:MP 3:DP 4:FP
        public int Target1_2Type { get; set; }

        //1*3
        public int[] Target1_2Values { get; set; }

        //生效列表，后续将填写战报表和技能表编号
        public int Target1_2Open { get; set; }

        //属性1-符合条件英雄id
        public int Target1_3Id { get; set; }

        //取值范围：1:AP 2:MP 3:DP 4:FP
        public int Target1_3Type { get; set; }

        //1*3
        public int[] Target1_3Values { get; set; }

        //生效列表，后续将填写战报表和技能表编号
        public int Target1_3Open { get; set; }

        //羁绊名称
        public string Name2 { get; set; }

        //属性1-符合条件英雄id
        public int Target2_1Id { get; set; }

        //取值范围：1:AP 2:MP 3:DP 4:FP
        public int Target2_1Type { get; set; }

        //1*3
        public int[] Target2_1Values { get; set; }

        //生效列表，后续将填写战报表和技能表编号
        public int Target2_1Open { get; set; }

        //属性1-符合条件英雄id
        public int Target2_2Id { get; set; }

        //取值范围：1:AP 2:MP 3:DP 4:FP
        public int Target2_2Type { get; set; }

        //1*3
        public int[] Target2_2Values { get; set; }

        //生效列表，后续将填写战报表和技能表编号
        public int Target2_2Open { get; set; }

        //属性1-符合条件英雄id
        public int Target2_3Id { get; set; }

        //取值范围：1:AP 2:MP 3:DP 4:FP
        public int Target2_3Type { get; set; }

        //1*3
        public int[] Target2_3Values { get; set; }

        //生效列表，后续将填写战报表和技能表编号
        public int Target2_3Open { get; set; }
    }

    /// <summary>
    /// A small table row with an id, a name, a level and two skill ids.
    /// </summary>
    [System.Serializable]
    public class BatterConfigData
    {
        //怪物id
        public int Id { get; set; }

        //怪物名称
        public string Name { get; set; }

        //等级
        public int Level { get; set; }

        //技能id
        public int Skill_1 { get; set; }

        //技能id
        public int Skill_2 { get; set; }
    }
}
