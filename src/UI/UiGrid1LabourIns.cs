namespace UI
{
    /// <summary>
    /// The line-up of the guild instance (GridType.LabourIns), restored from the last one the battle start stored.
    /// </summary>
    public class UiGrid1LabourIns : UIGridLineup
    {
        public UiGrid1LabourIns()
            : base(PanelID.GridLabourInstance, false, PlayerPreName.GridLabourInstance, PlayerPreName.GridLabourInstance1)
        {
        }
    }
}
