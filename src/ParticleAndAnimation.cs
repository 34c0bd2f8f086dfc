/*
 * Restarts or stops every particle system, legacy Animation and Animator under this object,
 * including inactive ones. Start runs PlayOnce when playOnAwake is set, and the context menu items
 * let each method be run from the editor.
 */
using UnityEngine;

/// <summary>
/// 当面板显示时，重新播放该面板下所有粒子特效和动画(如果有的话)
/// </summary>
public class ParticleAndAnimation : MonoBehaviour
{

    public bool playOnAwake = true;

    void Start()
    {
        if (playOnAwake)
        {
            PlayOnce();
        }
    }

    [ContextMenu("Play Loop")]
    public void PlayLoop()
    {
        ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < particleSystems.Length; ++i)
        {
            // Looping is forced on before playing, so each system keeps emitting until Stop.
            particleSystems[i].loop = true;
            particleSystems[i].Play();
        }

        Animation[] animations = GetComponentsInChildren<Animation>(true);
        for (int i = 0; i < animations.Length; ++i)
        {
            Animation animation = animations[i];

            animation.wrapMode = WrapMode.Loop;
            animation.Play();
        }
    }

    [ContextMenu("Play Once")]
    public void PlayOnce()
    {
        // The true argument includes inactive children, so hidden DisableByTime components are
        // reset too.
        var dtts = GetComponentsInChildren<DisableByTime>(true);
        for (var i = 0; i < dtts.Length; i++)
        {
            dtts[i].Reset();
        }

        ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < particleSystems.Length; ++i)
        {
            particleSystems[i].loop = false;
            particleSystems[i].Play();
        }

        Animation[] animations = GetComponentsInChildren<Animation>(true);
        for (int i = 0; i < animations.Length; ++i)
        {
            Animation animation = animations[i];

            DelayPlayAnimation dpa = animation.GetComponent<DelayPlayAnimation>();
            if (dpa != null)
            {
                // Toggling enabled runs the component's OnDisable and then OnEnable, leaving this
                // animation to DelayPlayAnimation instead of playing it here.
                dpa.enabled = false;
                dpa.enabled = true;
            }
            else
            {

                // Without a delay component, the clip plays a single pass.
                animation.wrapMode = WrapMode.Once;
                animation.Play();
            }
        }

        var animators = GetComponentsInChildren<Animator>(true);
        for (int i = 0; i < animators.Length; ++i)
        {
            var ani = animators[i];
            if (ani != null) {
                // Deactivating and reactivating the object makes the Animator start again from its
                // default state.
                ani.gameObject.SetActive(false);
                ani.gameObject.SetActive(true);
            }
        }
    }

    [ContextMenu("Stop")]
    public void Stop()
    {
        var dtts = GetComponentsInChildren<DisableByTime>(true);
        for (var i = 0; i < dtts.Length; i++)
        {
            dtts[i].Reset();
        }

        ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < particleSystems.Length; ++i)
        {
            // Passing true also stops the child particle systems of each system.
            particleSystems[i].Stop(true);
        }

        Animation[] animations = GetComponentsInChildren<Animation>(true);
        for (int i = 0; i < animations.Length; ++i)
        {
            Animation animation = animations[i];
            DelayPlayAnimation dpa = animation.GetComponent<DelayPlayAnimation>();
            if (dpa != null)
            {
                // As in PlayOnce, delayed animations are handed to DelayPlayAnimation rather than
                // stopped directly.
                dpa.enabled = false;
                dpa.enabled = true;
            }
            else
            {
                animation.Stop();
            }
        }

        var animators = GetComponentsInChildren<Animator>(true);
        for (int i = 0; i < animators.Length; ++i)
        {
            var ani = animators[i];
            // Animator objects are left inactive; PlayOnce reactivates them.
            ani.gameObject.SetActive(false);
        }
    }
}
