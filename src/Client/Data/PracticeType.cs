//英雄练功状态
using UnityEngine;

namespace Client.Data
{
    /// <summary>
    /// Implicit values: NotPracticing 0, practicing 1, HavePracticing 2; default is NotPracticing.
    /// </summary>
    public enum PracticeType
    {
        NotPracticing,
        practicing,
        HavePracticing,
    }
}
