namespace UI
{
    /// <summary>
    /// The line-up of the training stages (GridType.TrainGrid): each of the two trainings keeps its own last line-up, as the battle start stores it.
    /// </summary>
    public class UIGrid1Train : UIGridLineup
    {
        public UIGrid1Train()
            : base(PanelID.GridTrainPanel, true)
        {
        }

        protected override void LoadLineup()
        {
            bool first = DataMgr.DataManager.getActivityData().mFirstIndex == 1;
            LoadLineup(first ? PlayerPreName.GridTrainLast1 : PlayerPreName.GridTrainLast2, first ? PlayerPreName.GridTrainLast11 : PlayerPreName.GridTrainLast21);
        }
    }
}
