using System;

/// <summary>
/// Config record for a gift bag's display data: name, icon and description text.
/// </summary>
[Serializable]
public class BagContentData
{
    /// <summary>
    ///     id
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    ///     name
    /// </summary>
    public string BagName { get; set; }

    /// <summary>
    ///     icon
    /// </summary>
    public string BagIcon { get; set; }

    /// <summary>
    ///     text
    /// </summary>
    public string Desc { get; set; }

}
