/*
 * Each time this object is enabled, it calls Switch on every Delay on itself or its active
 * children.
 */
using UnityEngine;

public class Swicth : MonoBehaviour
{
    void OnEnable()
    {
        Delay[] open = transform.GetComponentsInChildren<Delay>();
        if (open != null)
        {
            for (int i = 0; i < open.Length; i++)
            {
                open[i].Switch();
            }
        }
    }
}
