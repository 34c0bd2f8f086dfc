namespace UI
{
    /// <summary>
    /// The line-up of the hero training stages (GridType.HeroTrain).
    /// </summary>
    public class UiGridHeroTrain : UIGridLineup
    {
        public UiGridHeroTrain()
            : base(PanelID.GridHeroTrain, true, PlayerPreName.GridHeroTrainInstance, PlayerPreName.GridHeroTrainInstance1)
        {
        }
    }
}
