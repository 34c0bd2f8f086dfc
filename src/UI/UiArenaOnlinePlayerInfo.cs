using DataMgr;

namespace UI
{
    /// <summary>
    /// The profile of an online arena player: the arena's profile pop-up (same prefab
    /// UiArena/UiArenaTips) showing the player UiArenaOnlineData looked up (mArenaTipsData).
    /// </summary>
    public class UiArenaOnlinePlayerInfo : UIArenaPlayerInfo
    {
        public override PanelID GetPanelID()
        {
            return PanelID.ArenaOnlinePlayerinfo;
        }

        /// <summary>The pop-up reads the arena's tips data, so the online player is handed to it there.</summary>
        protected override void onShow()
        {
            DataManager.getArenaData().mArenaTipsData = DataManager.getArenaOnlineData().mArenaTipsData;
            base.onShow();
        }
    }
}
