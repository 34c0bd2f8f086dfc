namespace UI
{
    /// <summary>
    /// The line-up that attacks an island of the sea route (GridType.EscortLandGrid).
    /// </summary>
    public class UIGrid1SeawayAtcIsland : UIGridLineup
    {
        public UIGrid1SeawayAtcIsland()
            : base(PanelID.GridEscortAttackLand, false, PlayerPreName.GridEscortLand, PlayerPreName.GridEscortLand1)
        {
        }
    }
}
