namespace UI
{
    /// <summary>
    /// The line-up that guards the own mine (GridType.MineDefenceGrid), built from the defence the server holds; the check screen saves it.
    /// </summary>
    public class UiGridMineDefend : UIGridLineup
    {
        public UiGridMineDefend()
            : base(PanelID.GridMineDefendGrid, false)
        {
        }

        protected override void LoadLineup()
        {
            LoadLineup(DataMgr.DataManager.getMineData().GetDefendGrid());
        }
    }
}
