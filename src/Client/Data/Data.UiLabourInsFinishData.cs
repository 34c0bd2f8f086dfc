/*
 * Gathers the result of a finished labour-instance battle from the server's message list, then
 * opens the finish panel. OnFinishLabourIns first resets the stored values and the shared damage
 * ranking lists. It then fills in coin, the boss HP fraction, the player's total damage and this
 * battle's damage, each from the message id that carries it. CollectDamageStats splits per-role
 * damage into self and target lists and sorts both from highest to lowest.
 */
#pragma warning disable 1591 
namespace Client.Data {
public class UiLabourInsFinishData
{
	public int curCoin;
	public float bossHpPersent;
	public int allDamage;
	public int onceDamage;
	public UiLabourInsFinishData()
	{
	}
	public void Init()
	{
	}
	public void OnFinishLabourIns(System.Collections.Generic.List<Net.MsgData> listData)
	{
		// Resetting first keeps a previous battle's values from lingering when a message type is
		// absent.
		Reset();
		int coinId = System.Convert.ToInt32(Net.MsgId.ACK_COIN);
		int instanceId = System.Convert.ToInt32(Net.MsgId.ACK_LABOUR_INSTANCE);
		int chapterId = System.Convert.ToInt32(Net.MsgId.ACK_LABOUR_INSTANCE_CHAPTER);
		int finishId = System.Convert.ToInt32(Net.MsgId.ACK_LABOUR_INSTANCE_FINISH);
		foreach (Net.MsgData msg in listData)
		{
			int msgId = msg.MsgId;
			if (msgId == coinId)
			{
				Net.Data.Coin coin = Net.MsgJson.JsonDeserializeObject<Net.Data.Coin>(msg.Data);
				curCoin = coin.Changed;
			}
			else if (msgId == instanceId)
			{
				Net.Data.LabourInstanceMsg instanceMsg = Net.MsgJson.JsonDeserializeObject<Net.Data.LabourInstanceMsg>(msg.Data);
				var labourData = DataMgr.DataManager.getLabourData();
				// Bosses are keyed as mOpenId * 100 + mBossId, so open id 3 and boss 2 give key
				// 302. The float cast avoids integer division: 5000 of 20000 HP gives 0.25.
				int bossKey = labourData.mOpenId * 100 + labourData.mBossId;
				int bossHp = (int)instanceMsg.LabourInstance.BossesHp[bossKey];
				int bossTotalHp = (int)labourData.bossToalHp[bossKey];
				bossHpPersent = (float)bossHp / bossTotalHp;
			}
			else if (msgId == chapterId)
			{
				Net.Data.LabourInsChapterMsg chapterMsg = Net.MsgJson.JsonDeserializeObject<Net.Data.LabourInsChapterMsg>(msg.Data);
				allDamage = (int)chapterMsg.ChapterInfo.InstanceData.DamageTopData[Singleton<UserData>.me.player.User.Pid];
			}
			else if (msgId == finishId)
			{
				Net.Data.PVEBattleClientFinishMsg finishMsg = Net.MsgJson.JsonDeserializeObject<Net.Data.PVEBattleClientFinishMsg>(msg.Data);
				CollectDamageStats(finishMsg);
			}
		}
		ShowFinishPanel();
	}
	private void CollectDamageStats(Net.Data.PVEBattleClientFinishMsg finishMsg)
	{
		BattleInterface.BattleStats stats = finishMsg.Result.Statistics;
		var damageRanking = DataMgr.DataManager.getDamagePaiHangData();
		foreach (var hpStat in stats.StatsHpList)
		{
			if (hpStat == null)
			{
				continue;
			}
			int damage = (int)hpStat.DamageHp;
			StatItemData item = new StatItemData(hpStat.RoleIndex, finishMsg.Result.Roles[hpStat.RoleIndex].Id, damage);
			// Role indexes below 7 count as the player's side and add to onceDamage; higher
			// indexes go to the target list.
			if (hpStat.RoleIndex < 7)
			{
				onceDamage += damage;
				damageRanking.selfDamageStats.Add(item);
			}
			else
			{
				damageRanking.targetDamageStats.Add(item);
			}
		}
		damageRanking.selfDamageStats.Sort(SortByDamage);
		damageRanking.targetDamageStats.Sort(SortByDamage);
	}
	private void ShowFinishPanel()
	{
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.LabourInsBattleFinishPanel, null, true);
	}
	private void Reset()
	{
		curCoin = 0;
		bossHpPersent = 0f;
		allDamage = 0;
		onceDamage = 0;
		DataMgr.DataManager.getDamagePaiHangData().selfDamageStats.Clear();
		DataMgr.DataManager.getDamagePaiHangData().targetDamageStats.Clear();
	}
	/// <summary>
	/// Compares y to x, so List.Sort orders damage from highest to lowest.
	/// </summary>
	public static int SortByDamage(StatItemData x, StatItemData y)
	{
		return y.damage.CompareTo(x.damage);
	}
}
}
