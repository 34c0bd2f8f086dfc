using Client.Data;

namespace UI
{
    /// <summary>
    /// The defence line-up of the online arena (GridType.ArenaOnlineGridDefend), built from the defence the server holds; the check screen saves it.
    /// </summary>
    public class UiArenaOnlineGridDefend : UIGridLineup
    {
        public UiArenaOnlineGridDefend()
            : base(PanelID.ArenaOnlineGridDefend, false)
        {
        }

        protected override void LoadLineup()
        {
            Net.Data.CrossArena arena = Singleton<UserData>.me.player.CrossArena;
            LoadLineup(arena == null ? null : arena.DefenseEmbattle);
        }
    }
}
