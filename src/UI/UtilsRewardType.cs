/*
 * Declares a two-member reward kind, with Normal at 0 and Reapt at 1.
 */
using UnityEngine;

namespace UI
{
  public enum UtilsRewardType
  {
    Normal,
    Reapt,
  }

}
