/*
 * Plays the assigned clip by name whenever the Animation component is idle, so the clip keeps
 * looping.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class PlayAnimaton : MonoBehaviour
{
    public AnimationClip clip;

    void Update()
    {
        if (!GetComponent<Animation>().isPlaying)
        {
            GetComponent<Animation>().Play(clip.name);

        }
    }
}
