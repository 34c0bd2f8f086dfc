namespace UI
{
    /// <summary>
    /// The message boxes of the game (the prompt panels): ShowMessageBoxEvent is the handler a
    /// prompt keeps for its box.
    /// </summary>
    public class MessageBoxMgr
    {
        public delegate void ShowMessageBoxEvent();
    }
}
