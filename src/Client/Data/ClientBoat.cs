/*
 * Keeps a client-side copy of one Boat and turns each incoming server Boat into per-field change
 * events. CheckBoat compares most fields of the incoming boat with the stored one, copies each
 * differing field into the stored boat and raises that field's event with the incoming boat. A
 * changed PID or a missing stored boat forces every later compared field's event to fire.
 * Listeners such as ShipItem subscribe only to the events they need, and ShowInfo is raised last.
 * ClearBoat only raises OnClearBoat and leaves the stored data to its listeners.
 */
using System;
using UnityEngine;
using Net.Data;



namespace Client.Data
{
	public class ClientBoat
	{
		/// <summary>
		/// Stored copy that CheckBoat updates; it starts as an empty Boat and can be set to null by
		/// a listener (ShipItem does so on clear), which makes the next CheckBoat adopt the
		/// incoming boat whole.
		/// </summary>
		public Boat boat;

        /// <summary>
        /// Replaces the stored boat without raising any event, so listeners learn of the new data
        /// only on the next CheckBoat.
        /// </summary>
        public void Init(Boat newboat)
        {
            boat = newboat; 
        }
		 public ClientBoat()
		{
            boat = new Boat();
		}

         #region  修改委托    
        /// <summary>
        /// Set by CheckBoat when the stored boat was null or the PID changed; while true, every
        /// later field test passes and each event fires even for equal values.
        /// </summary>
        bool isChangedAll = false;
        public delegate void OnPidChangedHandle(Boat boat);
        public event OnPidChangedHandle OnPidChanged;
        public delegate void OnHeadIconChangedHandle(Boat boat);//头像变化委托
        public event OnHeadIconChangedHandle OnHeadIconChanged;
        /// <summary>
        /// Each Changed raiser checks for subscribers first, since invoking an event with none
        /// would throw; all of them pass the incoming boat, not the stored copy.
        /// </summary>
        private void ChangedPid(Boat newboat)
        {
            if (OnPidChanged != null )
            {
                OnPidChanged(newboat);
            }
        }

        public delegate void OnNickChangedHandle(Boat boat);
        public event OnNickChangedHandle OnNickChanged;
        private void ChangedNick(Boat newboat)
        {
            if (OnNickChanged != null)
            {
                OnNickChanged(newboat);
            }
        }

        public delegate void OnTeamLevelChangedHandle(Boat boat);
        public event OnTeamLevelChangedHandle OnTeamLevelChanged;
        private void ChangedTeamLevel(Boat newboat)
        {
            if (OnTeamLevelChanged != null)
            {
                OnTeamLevelChanged(newboat);
            }
        }

        public delegate void OnRollTimesChangedHandle(Boat boat);
        public event OnRollTimesChangedHandle OnRollTimesChanged;
        private void ChangedRollTimes(Boat newboat)
        {
            if (OnRollTimesChanged != null)
            {
                OnRollTimesChanged(newboat);
            }
        }
        public delegate void OnSailTimeChangedHandle(Boat boat);
        public event OnSailTimeChangedHandle OnSailTimeChanged;
        private void ChangedSailTime(Boat newboat)
        {
            if (OnSailTimeChanged != null)
            {
                OnSailTimeChanged(newboat);
            }
        }

        public delegate void OnQualityChangedHandle(Boat boat);
        public event OnQualityChangedHandle OnQualityChanged;
        private void ChangedQuality(Boat newboat)
        {
            if (OnQualityChanged !=null )
            {
                OnQualityChanged(newboat);
            }
        }

        public delegate void OnSeawayChangedHandle(Boat boat);
        public event OnSeawayChangedHandle OnSeawayChanged;
        private void ChangedSeaway(Boat newboat)
        {
            if (OnSeawayChanged != null)
            {
                OnSeawayChanged(newboat);
            }
        }

        public delegate void OnStateChangedHandle(Boat boat);
        public event OnStateChangedHandle OnStateChanged;
        private void ChangedState(Boat newboat)
        {
            if (OnStateChanged != null)
            {
                OnStateChanged(newboat);
            }
        }

        public delegate void OnContentChangedHandle(Boat boat);
        public event OnContentChangedHandle OnContentChanged;
        private void ChangedContent(Boat newboat)
        {
            if (OnContentChanged != null)
            {
                OnContentChanged(newboat);
            }
        }

        public delegate void OnLogChangedHandle(Boat boat);
        public event OnLogChangedHandle OnLogChanged;
        private void ChangedLog(Boat newboat)
        {
            if (OnLogChanged != null)
            {
                OnLogChanged(newboat);
            }
        }

        public delegate void OnRobTimesChangedHandle(Boat boat);
        public event OnRobTimesChangedHandle OnRobTimesChanged;
        private void ChangedRobTimes(Boat newboat)
        {
            if (OnRobTimesChanged != null)
            {
                OnRobTimesChanged(newboat);
            }
        }


        private void ChangedHeadIcon(Boat newboat)
        {
            if (OnHeadIconChanged != null)
            {
                OnHeadIconChanged(newboat);
            }
        }

        public delegate void OnPvpChangedHandle(Boat boat);
        public event OnPvpChangedHandle OnPvpChanged;
        private void ChangedPvp(Boat newboat)
        {
            if (OnPvpChanged != null)
            {
                OnPvpChanged(newboat);
            }
        }

        public delegate void OnClearBoatHandle();
        public event OnClearBoatHandle OnClearBoat;
        /// <summary>
        /// Raises OnClearBoat only; the stored boat is left as it is unless a listener clears it.
        /// </summary>
        public void ClearBoat()
        {
            if (OnClearBoat != null)
            {
                OnClearBoat();
            }
        }

        public delegate void OnLabourChangedHandle(Boat boat);
        public event OnLabourChangedHandle OnLabourChanged;
        private void ChangedLabour(Boat newboat)
        {
            if (OnLabourChanged != null)
            {
                OnLabourChanged(newboat);
            }
        }

        public delegate void OnBuffChangedHandle(Boat boat);
        public event OnBuffChangedHandle OnBuffChanged;

        private void ChangedBuff(Boat newboat)
        {
            if (OnBuffChanged != null)
            {
                OnBuffChanged(newboat);
            }
        }

        public delegate void OnLeftChangedHandle(Boat boat);
        public event OnLeftChangedHandle OnLeftChanged;


        /// <summary>
        /// Order matters: PID is tested first so that a new PID sets isChangedAll before the other
        /// fields, and Quality and Seaway fire before SailTime, which ShipItem needs because its
        /// sail-time handler uses the model and path those two events create.
        /// </summary>
        public void CheckBoat(Boat newBoat)
        {
            isChangedAll = false;
            if (boat == null)
            {
                // The stored boat now refers to newBoat itself, so the copies below change
                // nothing, but isChangedAll makes every event fire once.
                boat = newBoat;
                isChangedAll = true;
            }
            // Example: stored PID 5, incoming PID 7, same nick and level; the PID differs,
            // isChangedAll turns true, and OnNickChanged, OnTeamLevelChanged and the rest still
            // fire for the new boat.
            if (boat.PID != newBoat.PID || isChangedAll)
            {
                boat.PID = newBoat.PID;
                isChangedAll = true;
                ChangedPid(newBoat);
            }
            if (boat.HeadPort != newBoat.HeadPort || isChangedAll)
            {
                boat.HeadPort = newBoat.HeadPort;
                ChangedHeadIcon(newBoat);
            }
            if (boat.Nick != newBoat.Nick || isChangedAll)
            {
                boat.Nick = newBoat.Nick;
                ChangedNick(newBoat);
            }
            if (boat.TeamLevel != newBoat.TeamLevel || isChangedAll)
            {
                boat.TeamLevel = newBoat.TeamLevel;
                ChangedTeamLevel(newBoat);
            }
            if (boat.Quality != newBoat.Quality || isChangedAll)
            {
                boat.Quality = newBoat.Quality;
                ChangedQuality(newBoat);
            }
            if (boat.RollTimes != newBoat.RollTimes || isChangedAll)
            {
                boat.RollTimes = newBoat.RollTimes;
                ChangedRollTimes(newBoat);
            }
            if (boat.Seaway != newBoat.Seaway || isChangedAll)
            {
                boat.Seaway = newBoat.Seaway;
                ChangedSeaway(newBoat);
            }

            // A null stored Buff always counts as changed, which also keeps Equals from being
            // called on null.
            if (boat.Buff == null || boat.Buff.Equals(newBoat.Buff) == false || isChangedAll)
            {
                boat.Buff = newBoat.Buff;
                ChangedBuff(newBoat);
            }
            // GuardPID, SailTime and Left are copied on every call without a comparison, and
            // OnSailTimeChanged fires on every call, so its listeners redo their work each time.
            boat.GuardPID = newBoat.GuardPID;
            boat.SailTime = newBoat.SailTime;
            ChangedSailTime(newBoat);
            boat.Left = newBoat.Left;
            if (boat.State != newBoat.State || isChangedAll)
            {
                boat.State = newBoat.State;
                ChangedState(newBoat);
            }

            // A null stored Content counts as changed and skips isChanged; otherwise only the
            // first four entries are compared.
            if (boat.Content == null || isChanged(boat.Content, newBoat.Content) || isChangedAll)
            {
                boat.Content = newBoat.Content;
                ChangedContent(newBoat);
            }
            if (boat.Log != newBoat.Log || isChangedAll)
            {
                boat.Log = newBoat.Log;
                ChangedLog(newBoat);
            }
            if (boat.RobTimes != newBoat.RobTimes || isChangedAll)
            {
                boat.RobTimes = newBoat.RobTimes;
                ChangedRobTimes(newBoat);
            }

            if (boat.PVP != newBoat.PVP || isChangedAll)
            {
                boat.PVP = newBoat.PVP;
                ChangedPvp(newBoat);
            }
            if (boat.Labour != newBoat.Labour || isChangedAll)
            {
                boat.Labour = newBoat.Labour;
                ChangedLabour(newBoat);
            }

            // Raised last, after every field has been copied, so listeners see the whole update.
            if (ShowInfo != null )
            {
                ShowInfo(newBoat);
            }
        }

        public delegate void ShowInfoHandle(Boat boat);
        public event ShowInfoHandle ShowInfo;

        /// <summary>
        /// Returns true at the first of indexes 0 to 3 where the arrays differ; both arrays must
        /// hold at least four entries or indexing throws. Example: {1,2,3,4} against {1,2,9,4}
        /// returns true at index 2.
        /// </summary>
        bool isChanged(int[] content, int[] _content)
        {
            for (int i = 0; i < 4; i++)
            {
                if (content[i] != _content[i])
                {
                    return true;
                }
            }
            return false;
        }
         #endregion
    }
}
