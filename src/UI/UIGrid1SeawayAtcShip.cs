namespace UI
{
    /// <summary>
    /// The line-up that attacks a ship of the sea route (GridType.EscortShipGrid).
    /// </summary>
    public class UIGrid1SeawayAtcShip : UIGridLineup
    {
        public UIGrid1SeawayAtcShip()
            : base(PanelID.GridEscortAttackShip, false, PlayerPreName.GridEscortShip, PlayerPreName.GridEscortShip1)
        {
        }
    }
}
