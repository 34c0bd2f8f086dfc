namespace UI
{
    /// <summary>
    /// The line-up that guards the own island of the sea route (GridType.EscortLandDefend), built from the island line-up the server holds; the check screen saves it.
    /// </summary>
    public class UIGrid1SeawayDefend : UIGridLineup
    {
        public UIGrid1SeawayDefend()
            : base(PanelID.GreatZhenRongGrid, false)
        {
        }

        protected override void LoadLineup()
        {
            LoadLineup(DataMgr.DataManager.getSeawayData().islandEmbattle);
        }
    }
}
