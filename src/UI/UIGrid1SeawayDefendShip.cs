namespace UI
{
    /// <summary>
    /// The line-up that guards the own ship on the sea route (GridType.EscortShipDefend), built from the ship line-up the server holds; the check screen saves it.
    /// </summary>
    public class UIGrid1SeawayDefendShip : UIGridLineup
    {
        public UIGrid1SeawayDefendShip()
            : base(PanelID.GreatMyBoatDefend, false)
        {
        }

        protected override void LoadLineup()
        {
            LoadLineup(DataMgr.DataManager.getSeawayData().boatdefend);
        }
    }
}
