/*
 * When the NGUI toggle firing the current event is on, stores its parent's name as the current
 * state.
 */
using UnityEngine;

public class PracticToggle : MonoBehaviour
{
    public string mCurrentState = string.Empty;
    public void IsActive()
    {
        if (UIToggle.current.value)
        {
            mCurrentState = UIToggle.current.transform.parent.name;
        }
    }
}
