/*
 * Keeps a client-side copy of one Island and raises events when parts of it change.
 * CheckIslandData overwrites identity and timing fields unconditionally, hands the island to
 * ChenckInfoData as its info, then compares the remaining fields group by group, copying each
 * differing group and raising its event. The island events pass the stored island after the copy;
 * the info event passes the new info.
 */
using System;
using UnityEngine;
using Net.Data;

namespace Client.Data
{
    /// <summary>
    /// 客户端的岛屿消息处理
    /// </summary>
    public class ClientIslandInfo
    {
        /// <summary>
        /// Last info accepted by ChenckInfoData; it is replaced whole, not field by field.
        /// </summary>
        public IslandInfo info;

        public delegate void OnIslandInfoChangedHandle(IslandInfo islandinfo);
        public event OnIslandInfoChangedHandle OnIslandInfoChanged;

        public Island island;

        public ClientIslandInfo()
        {
            info = new IslandInfo();
            island = new Island();
        }

        public delegate void OnRobBoatTimesChanedHandle(Island newisland);

        /// <summary>
        /// A plain delegate field rather than an event, so outside code can also assign it with =,
        /// dropping other handlers, or invoke it directly.
        /// </summary>
        public OnRobBoatTimesChanedHandle OnRobBoatTimesChanged;


        public delegate void OnRobLogChangedHandle(Island newisland);

        public event OnRobLogChangedHandle OnRobLogChanged;

        public delegate void OnDefengLogChangedHandle(Island newisland);

        public event OnDefengLogChangedHandle OnDefengLogChanged;

        public delegate void OnRobCoinChangedHandle(Island newisland);

        public event OnRobCoinChangedHandle OnRobCoinChanged;

        public delegate void OnRobItemsChangedHandle(Island newisland);

        public event OnRobItemsChangedHandle OnRobItemsChanged;


        public delegate void OnProduceCoinChangedHandle(Island newisland);

        public event OnProduceCoinChangedHandle OnProduceCoinChanged;

        public delegate void OnPvpChangedHandle(Island newisland);

        public event OnPvpChangedHandle OnPvpChanged;

        public delegate void OnFpChangedHandle(Island newisland);

        public event OnFpChangedHandle OnFpChanged;


        public delegate void OnLabourChangedHandle(Island newisland);

        public event OnLabourChangedHandle OnLabourChanged;

        public delegate void OnFilterChangedHandle(Island newisland);

        public event OnFilterChangedHandle OnFilterChanged;

        /// <summary>
        /// Set true by ChenckInfoData whenever it accepts new info; this class never sets it back
        /// to false.
        /// </summary>
        public bool isChanged;



        /// <summary>
        /// Uses != to decide; when it reports a difference, the new info is stored,
        /// OnIslandInfoChanged fires with it, and isChanged is set.
        /// </summary>
        public void ChenckInfoData(IslandInfo newInfo)
        {
            if (info != newInfo)
            {
                  info = newInfo;

                  IslandChanged(newInfo);

                  isChanged = true;
            }
        }

        /// <summary>
        /// ID, PID, Nick, TeamLevel, HeadPort, Type and LeaveTime are copied with no comparison and
        /// no event of their own.
        /// </summary>
        public void CheckIslandData(Island newisland)
        {
            

            island.ID = newisland.ID;
            island.PID = newisland.PID;
            island.Nick = newisland.Nick;
            island.TeamLevel = newisland.TeamLevel;
            island.HeadPort = newisland.HeadPort ;
            island.Type = newisland.Type;
            // The incoming island is passed as the info, so OnIslandInfoChanged can fire from
            // inside this method before any of the field events below.
            ChenckInfoData(newisland);
            island.LeaveTime = newisland.LeaveTime;

            
            if (island.RobLog != newisland.RobLog )
            {
                island.RobLog = newisland.RobLog;
                RobLogChanged();
            }
            if (island.DefendLog != newisland.DefendLog )
            {
                island.DefendLog = newisland.DefendLog;
                DefendLogChanged();
            }
            if (island.RobContent != newisland.RobContent )
            {
                island.RobContent = newisland.RobContent;
                RobItemsChanged();
            }
            // The four coin and diamond values form one group: a difference in any of them copies
            // all four and raises OnProduceCoinChanged once. Example: only GuardDiamond changes,
            // yet all four are copied and one event fires.
            if (island.ProduceCoin != newisland.ProduceCoin || island.GuardCoin != newisland.GuardCoin ||
                island.ProduceDiamond != newisland.ProduceDiamond || island.GuardDiamond != newisland.GuardDiamond)
            {
                island.ProduceCoin = newisland.ProduceCoin;
                island.ProduceDiamond = newisland.ProduceDiamond;
                island.GuardCoin = newisland.GuardCoin;
                island.GuardDiamond = newisland.GuardDiamond;
                ProduceCoinChanged();
            }
            if (island.PVP != newisland.PVP )
            {
                island.PVP = newisland.PVP;
                PvpChanged();
            }
            if (island.FP != newisland.FP )
            {
                island.FP = newisland.FP;
                FpChanged();
            }
            if (island.RobBoatTimes != newisland.RobBoatTimes )
            {
                island.RobBoatTimes = newisland.RobBoatTimes;
                RobTimesChanged();
            }
            // Labour and LabourID are compared and copied together under one OnLabourChanged
            // event.
            if (island.LabourID != newisland.LabourID || island.Labour != newisland.Labour)
            {
               
                island.Labour = newisland.Labour;
                island.LabourID = newisland.LabourID;
                LabourChanged();
            }

            if (island.Filter != newisland.Filter )
            {
                island.Filter = newisland.Filter;
                FileterChanged();
            }

            // TakeTime is kept current without raising any event.
            if (island.TakeTime != newisland.TakeTime )
            {
                island.TakeTime = newisland.TakeTime;
            }
        }



        /// <summary>
        /// Each private raiser checks for subscribers before invoking, since calling an event with
        /// none would throw.
        /// </summary>
        private void FileterChanged()
        {
            if (OnFilterChanged != null )
            {
                OnFilterChanged(island);
            }
        }
        private void LabourChanged()
        {
            if (OnLabourChanged != null )
            {
                OnLabourChanged(island);
            }
        }

        private void RobTimesChanged()
        {
            if (OnRobBoatTimesChanged != null )
            {
                OnRobBoatTimesChanged(island);
            }
        }

        private void FpChanged()
        {
            if (OnFpChanged != null)
            {
                OnFpChanged(island);
            }
        }

        private void PvpChanged()
        {
            if (OnPvpChanged != null )
            {
                OnPvpChanged(island);
            }
        }

        private void ProduceCoinChanged()
        {
            if (OnProduceCoinChanged != null )
            {
                OnProduceCoinChanged(island);
            }
        }


        private void RobItemsChanged()
        {
            if (OnRobItemsChanged != null )
            {
                OnRobItemsChanged(island);
            }
        }

        private void RobLogChanged()
        {
            if (OnRobLogChanged != null )
            {
                OnRobLogChanged(island);
            }
        }

        private void DefendLogChanged()
        {
            if (OnDefengLogChanged != null )
            {
                OnDefengLogChanged(island);
            }
        }


        private void IslandChanged(IslandInfo info)
        {
            if (OnIslandInfoChanged != null)
            {
                OnIslandInfoChanged(info);
            }
        }
    }
}
