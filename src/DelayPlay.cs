/*
 * Hides an object and its children on Start or on Switch, then shows them again after delayTime
 * seconds. DelayPlay also restarts a named Animator state at that moment.
 */
using UnityEngine;

public class Delay : MonoBehaviour
{
    public float delayTime = 1;      //延迟多少时间播放 

    void Start()
    {
        gameObject.SetActiveRecursively(false);
        Invoke("DelayFunc", delayTime);
    }

    public void Switch()
    {
        gameObject.SetActiveRecursively(false);
        Invoke("DelayFunc", delayTime);
    }

    protected virtual void DelayFunc()
    {
        gameObject.SetActiveRecursively(true);
    }
}

public class DelayPlay : Delay
{
    public string animname = string.Empty;

    protected override void DelayFunc()
    {
        base.DelayFunc();
        // The state plays on layer 0 from normalized time 0, so it starts from its beginning.
        GetComponent<Animator>().Play(animname, 0, 0);
    }
}
