/// <summary>
/// The hero book's ways in. UiCardModel.enterType holds one: the vip draw shows its new card with
/// NewCardType (1), and a tap on that model opens the hero book; 0, the default, plays the model.
/// </summary>
public class HeroTuJianMgr
{
    public enum EnterType
    {
        NewCardType = 1,
    }
}
