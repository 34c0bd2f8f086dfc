namespace UI
{
    /// <summary>
    /// The line-up that attacks a mine (GridType.MineAttackGrid).
    /// </summary>
    public class UiGridMineAttack : UIGridLineup
    {
        public UiGridMineAttack()
            : base(PanelID.GridMineAttackGrid, false, PlayerPreName.GridMineAttack, PlayerPreName.GridMineAttack11)
        {
        }
    }
}
