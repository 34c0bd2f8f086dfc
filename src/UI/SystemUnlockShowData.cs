
/*
 * Decides which game systems the player has unlocked, using SystemUnlockData rows that hold a
 * NeedLevel and a NeedPassId. ShowSystemOpen scans the table for the first unlocked row whose flag
 * is not yet set in Guide.OpenFunc. It sets that flag, shows the unlock panel with the row's Desc,
 * and passes itself to the panel so one more entry can be handled later. CanOpen checks one
 * system. It leaves the condition text in m_openCondition and the tip in unlockText, and can play
 * a sound and show the tip when the system is locked.
 */
namespace UI
{
	public class SystemUnlockShowData:Singleton<SystemUnlockShowData>
	{
		public string m_openCondition;
		public string unlockText;

		public void ShowSystemOpen()
		{
			SystemUnlockData[] arr = Singleton<Table<SystemUnlockData>>.me.datas;
			for(int i = 0; i < arr.Length; i++)
			{
				if(arr[i] != null)
				{
					// A NeedPassId of 0 means level only, and a NeedLevel of 0 means cleared
					// instance only; if both are set, both are needed. For example, a row with
					// NeedLevel 10 and NeedPassId 0 opens at TeamLevel 10. A row with both at 0
					// always passes the first clause.
					if(arr[i].NeedPassId == 0 && Client.Data.UserData.me.player.TeamLevel >= arr[i].NeedLevel
						||	arr[i].NeedLevel == 0 && Client.Data.UserData.me.player.Instance.Instances.ContainsKey(arr[i].NeedPassId)
						||	arr[i].NeedPassId != 0 && arr[i].NeedLevel != 0 && Client.Data.UserData.me.player.TeamLevel >= arr[i].NeedLevel && Client.Data.UserData.me.player.Instance.Instances.ContainsKey(arr[i].NeedPassId))
					{
						// The flag stops a row from being announced again; it is set before the
						// panel opens.
						if(!Utils.getGuideCommonValue(arr[i].Id, Client.Data.UserData.me.player.Guide.OpenFunc))
						{
							Client.Data.UserData.me.player.Guide.OpenFunc = Utils.setGuideCommonValue(arr[i].Id, Client.Data.UserData.me.player.Guide.OpenFunc);
							// A row without Desc still gets its flag set but shows nothing, and
							// the scan goes on to the next row.
							if(arr[i].Desc != null)
							{
								Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel,PanelID.UnlockFunPanel,null,true);
								PanelManage.me.GetPanel<UIUnlockFunPanel>(PanelID.UnlockFunPanel).setlable(arr[i].Desc, ShowSystemOpen);
                                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0018", AudioManager.ChannelName.Sound, false, false);
                                if (PanelManage.me.IsVisiblePanelById(PanelID.MainPanel))
                                {
                                    PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).UpdatePowerLabel();
                                }
								// At most one panel per call; the next unlocked row is handled
								// when the panel calls ShowSystemOpen again.
								return;		
							}
						}
					}
				}
			}
		}

		public bool CanOpen(SystemUnlockType systemUnlockType, bool isShowTip = true)
		{
			bool isCanOpen = false;
			UnlockType type = UnlockType.None;
			SystemUnlockData tableData = Singleton<Table<SystemUnlockData>>.me.GetById((int)systemUnlockType);
			// When both requirements are 0, the level branch below is taken, and TeamLevel >= 0
			// opens it.
			if (tableData.NeedLevel == 0 && tableData.NeedPassId != 0)
			{
				m_openCondition = Singleton<StringManager>.me.GetById(StringIndex.Name711);
				type = UnlockType.Instance;
				if (Client.Data.UserData.me.player.Instance.Instances.ContainsKey(tableData.NeedPassId))
				{
					isCanOpen = true;
				}
			}
			else if (tableData.NeedPassId == 0)
			{
				m_openCondition = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name829), tableData.NeedLevel);
				type = UnlockType.Level;
				if (Client.Data.UserData.me.player.TeamLevel >= tableData.NeedLevel)
				{
					isCanOpen = true;
				}
			}
			else
			{
				// With both requirements set, a missing instance is reported first, even if the
				// level is also too low.
				if (!Client.Data.UserData.me.player.Instance.Instances.ContainsKey(tableData.NeedPassId))
				{
					m_openCondition = Singleton<StringManager>.me.GetById(StringIndex.Name711);
					type = UnlockType.Instance;
				}
				else if (Client.Data.UserData.me.player.TeamLevel < tableData.NeedLevel)
				{
					m_openCondition = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name829), tableData.NeedLevel);
					type = UnlockType.Level;
				}
				else
				{
					isCanOpen = true;
				}
			}
			// The tip is built even when the system is open. It is empty only when type stays
			// None, which happens when both requirements are met.
			unlockText = GetStringTip(systemUnlockType, tableData, type);
			if (!isCanOpen && isShowTip)
			{
                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0003", AudioManager.ChannelName.Sound, false, false);
				GameData.Ins.ShowTips(unlockText,2);
			}
			return isCanOpen;
		}

		

	
		/// <summary>
		/// Both the Instance and LvAndIns cases read NeedPassId as a decimal string and pass
		/// characters 1–2 and 3–4 to ConvertToChinese. For example, 10203 yields "02" and "03".
		/// This needs at least five digits.
		/// </summary>
		private string GetStringTip(SystemUnlockType systemUnlockType, SystemUnlockData _data, UnlockType type)
		{
			string str = string.Empty;
			switch (type)
			{
			case UnlockType.Level:
				str = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name73), _data.NeedLevel);
				break;
		
			case UnlockType.Instance:
				str = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name830), Utils.ConvertToChinese(_data.NeedPassId.ToString().Substring(1, 2)), Utils.ConvertToChinese(_data.NeedPassId.ToString().Substring(3, 2)));

				break;
			case UnlockType.LvAndIns:
				str = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name830), Utils.ConvertToChinese(_data.NeedPassId.ToString().Substring(1, 2)), Utils.ConvertToChinese(_data.NeedPassId.ToString().Substring(3, 2)));
				break;
			default:
				break;
			}
			return str;
		}
	}
}
