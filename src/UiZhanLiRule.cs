/*
 * Rule view on UiCommon whose UpdateUi override does nothing.
 */
using UI;
using Client;

public class UiZhanLiRule : UiCommon
{ 
    public override void UpdateUi()
    {
    }
}
