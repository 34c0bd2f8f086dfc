/// <summary>
/// What UIHeroGain.m_GainTypeNum asks the gain panel for: 0 the ways to get a hero (by its
/// fragment, m_GainHeroid), 1 the ways to get an item (m_GainItemId).
/// </summary>
public enum Item_Gain_Type
{
    Ship = 0,
    Item = 1,
}
