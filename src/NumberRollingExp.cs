using UnityEngine;
using UI;

/// <summary>
/// On a card head of the win screen: counts the head's EXP label up to the experience the card
/// gained in the battle.
/// </summary>
public class NumberRollingExp : MonoBehaviour
{
    public void ItweenValueTo(GameObject cardHead, int addExp)
    {
        GameObject expObj = PanelTools.FindChild(cardHead, "EXP");
        if (expObj == null)
        {
            return;
        }
        NumberRolling rolling = expObj.GetComponent<NumberRolling>();
        if (rolling == null)
        {
            rolling = expObj.AddComponent<NumberRolling>();
        }
        rolling.ItweenValueTo(expObj, addExp, 0, 1.5f);
    }
}
