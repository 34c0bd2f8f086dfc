/*
 * Calls the one callback stored by RegisterFun when Unity destroys this component; a later
 * registration replaces the earlier one.
 */
using UnityEngine;

public class effectDestroy : MonoBehaviour
{
    public delegate void DestroyHandler();

    private DestroyHandler destroyBack;

    public effectDestroy() { }

    public void RegisterFun(DestroyHandler destroyBack)
    {
        this.destroyBack = destroyBack;
    }

    private void OnDestroy()
    {
        if (destroyBack != null)
        {
            destroyBack();
        }
    }
}
