namespace Client.Data
{
    /// <summary>
    /// Keys of the player's extra (bought) times, Ext.ExtTimes, that UserData.GetRelationExtTimes
    /// reads: 6 the trial tower (勇者之塔), 8 the god beasts (精元神兽), as their screens read them.
    /// </summary>
    public static class ExternalTimesType
    {
        public const int VIP = 1;
        public const int VIP_BUY_YONGZHEZHITA = 6;
        public const int VIP_BUY_JINGYUANSHENSHOU = 8;
    }
}
