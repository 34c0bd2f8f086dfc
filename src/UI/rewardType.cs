using UnityEngine;
using UnityEngine.UI;

using Newtonsoft.Json;


namespace UI
{
  /// <summary>
  /// Reward kinds with explicit values 0 to 4, so each member keeps its number even if the
  /// declarations are reordered.
  /// </summary>
  public enum rewardType
  {
    gold = 0,
    exp = 1,
    diamond = 2,
    wupin = 3,
    tili= 4,
    /// <summary>
    /// The names UiRewardReceive shows its icons by: Gold and Exp are gold and exp, the others take
    /// the next numbers.
    /// </summary>
    Gold = gold,
    Exp = exp,
    zhongyuan = 5,
    Hecheng = 6,
    Zhaomu = 7,
  }


}
