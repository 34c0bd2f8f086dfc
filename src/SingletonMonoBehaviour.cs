using UnityEngine;

/// <summary>
/// A component of which the program keeps one: me returns the one in the scene, and when there is
/// none yet, makes a GameObject named after T that carries it and survives scene loads.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_me;

    public static T me
    {
        get
        {
            if (s_me == null)
            {
                s_me = Object.FindObjectOfType<T>();
                if (s_me == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(obj);
                    s_me = obj.AddComponent<T>();
                }
            }
            return s_me;
        }
    }
}
