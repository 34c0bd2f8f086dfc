using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Extensions
{
    #region Transform
    public static void ResetLocal(this Transform t)
    {
        t.localScale = Vector3.one;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
    }

    public static void ResetRotation(this Transform t)
    {
        t.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Find child with the given tag name.
    /// </summary>
    /// <param name="t">from this Transform</param>
    /// <param name="tag">tag name</param>
    /// <returns>Transform with the specified name</returns>
    public static Transform FindWithTagAndName(this Transform t, string tag, string name)
    {
        // The start transform itself is checked first and can be the result.
        if (t.tag == tag && t.name == name)
            return t;

        // This is a breadth-first search, so a shallower match wins over a deeper one, and among
        // siblings the lower index wins. It returns null when nothing matches.
        Queue<Transform> transformQueue = new Queue<Transform>();
        transformQueue.Enqueue(t);

        while (transformQueue.Count != 0)
        {
            Transform node = transformQueue.Dequeue();

            int transformChildCount = node.childCount;
            for (int i = 0; i < transformChildCount; i++)
            {
                Transform child = node.GetChild(i);
                // A child is tested before it is queued, so its own children are searched only
                // after all of its siblings.
                if (child.tag == tag && child.name == name)
                    return child;
                transformQueue.Enqueue(child);
            }
        }

        return null;
    }

    /// <summary>
    /// Find child with the given tag name.
    /// </summary>
    /// <param name="t">from this Transform</param>
    /// <param name="tag">tag name</param>
    /// <returns>Transform with the specified name</returns>
    public static Transform FindChildWithTag(this Transform t, string tag)
    {
        if (t.tag == tag)
            return t;

        Queue<Transform> transformQueue = new Queue<Transform>();
        transformQueue.Enqueue(t);

        while (transformQueue.Count != 0)
        {
            Transform node = transformQueue.Dequeue();

            int transformChildCount = node.childCount;
            for (int i = 0; i < transformChildCount; i++)
            {
                Transform child = node.GetChild(i);
                if (child.tag == tag)
                    return child;
                transformQueue.Enqueue(child);
            }
        }

        return null;
    }

    /// <summary>
    /// Find child with the given name. Compared to Transform.FindChild,
    /// this is more powerful as it will find all children recursively
    /// </summary>
    public static Transform FindChildWithName(this Transform t, string name)
    {
        // string.Compare is case-sensitive and uses the current culture.
        if (string.Compare(t.name, name) == 0)
            return t;

        Queue<Transform> transformQueue = new Queue<Transform>();
        transformQueue.Enqueue(t);

        while (transformQueue.Count != 0)
        {
            Transform node = transformQueue.Dequeue();

            int transformChildCount = node.childCount;
            for (int i = 0; i < transformChildCount; i++)
            {
                Transform child = node.GetChild(i);
                if (string.Compare(child.name, name) == 0)
                    return child;
                transformQueue.Enqueue(child);
            }
        }

        return null;
    }
    #endregion

    #region MonoBehaviour
    /// <summary>
    /// This returns the existing component if there is one and adds one otherwise, so repeated
    /// calls do not stack duplicates.
    /// </summary>
    public static T TryGetComponent<T>(this Transform t) where T : Component
    {
        T child = t.GetComponent<T>();
        if (child == null)
            child = t.gameObject.AddComponent<T>();
        return child;
    }
    #endregion
}
