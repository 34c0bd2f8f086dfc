namespace Client.Data
{
    /// <summary>
    /// The trial/training activity the player picked: mFirstIndex is the activity (1-based) and
    /// mSecondIndex the stage inside it; the battle start reads both back.
    /// </summary>
    public class UiActivityData
    {
        public int mFirstIndex;
        public int mSecondIndex;

        public void Init()
        {
            DataInit();
        }

        /// <summary>
        /// Called each time the data is handed out; the picked activity and stage stay as set.
        /// </summary>
        public void DataInit()
        {
        }
    }
}
