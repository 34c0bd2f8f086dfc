/*
 * Component whose DisableThis deactivates its own GameObject.
 */
using UnityEngine;

public class DisabeObject : MonoBehaviour
{
    public DisabeObject()
    {

    }

    public void DisableThis()
    {
        gameObject.SetActive(false);
    }
}
