namespace Client.Data
{
    /// <summary>
    /// Equipment quality values (EquipmentData.Quality) the smelting picks by: 2 green, 4 blue.
    /// </summary>
    public enum EquipQuality
    {
        Green = 2,
        Blue = 4,
    }
}
