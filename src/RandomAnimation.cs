/*
 * Plays a randomly chosen animation state when the object is clicked, and falls back to idle
 * whenever nothing is playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomAnimation : MonoBehaviour
{
    void OnMouseUpAsButton()
    {
        var list = new List<string>();

        foreach (AnimationState a in GetComponent<Animation>())
            list.Add(a.name);
        // The integer overload excludes the upper bound.
        var index = Random.Range(0, list.Count);
        GetComponent<Animation>().Play(list[index]);
    }

    void Update()
    {
        if (!GetComponent<Animation>().isPlaying)
        {
            GetComponent<Animation>().Play("idle");
        }
    }
}
