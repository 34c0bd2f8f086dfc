using UnityEngine;

/// <summary>
/// A component of which the program keeps one, but which me never makes: the object that carries
/// it in the scene registers itself when it wakes (and runs Init, which subclasses extend); until
/// then me is null.
/// </summary>
public class SingletonMonoBehaviourNoCreate<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_me;

    public static T me
    {
        get { return s_me; }
    }

    protected virtual void Awake()
    {
        Init();
    }

    protected virtual void Init()
    {
        s_me = this as T;
    }

    protected virtual void OnDestroy()
    {
        if (s_me == this)
        {
            s_me = null;
        }
    }
}
