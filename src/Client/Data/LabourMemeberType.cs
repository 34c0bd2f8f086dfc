//军团成员等级
using UnityEngine;

namespace Client.Data
{
    /// <summary>
    /// Three member ranks with implicit values: Normal 0, Manager 1, Boss 2.
    /// </summary>
    public enum LabourMemeberType
    {
        Normal,
        Manager,
        Boss
    }
}
