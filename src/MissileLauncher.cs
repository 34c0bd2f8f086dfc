/*
 * Spawns one homing effect per target when a chosen animation reaches a set time. Start adds an
 * animation event to the clip, the event calls OnAnimationEvent, and that calls Fire once targets
 * has been assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissileLauncher : MonoBehaviour
{
    public float speed;
    public Transform fireAnchor;
    public string targetAnchor;
    public float disappearDelay;
    public GameObject effect;
    public string triggerAnim;
    public float triggerTime;

    [HideInInspector]
    public List<Transform> targets;


    public void Fire()
    {
        Debug.Log("fire");
        foreach (Transform target in targets)
        {
            // Each target gets its own effect instance with a Missile added. It starts at
            // fireAnchor, or at this object when fireAnchor is unset.
            GameObject go = GameObject.Instantiate(effect);
            Missile missile = go.AddComponent<Missile>();
            if (null != missile)
            {
                var myFireAnchor = null != fireAnchor ? fireAnchor : transform;
                go.transform.position = myFireAnchor.position;
                go.transform.rotation = myFireAnchor.rotation;
                go.transform.localScale = Vector3.one;
                missile.speed = speed;
                missile.disappearDelay = disappearDelay;
                missile.SetTarget(target, targetAnchor);
            }
            targets = null;
        }
    }


    // Use this for initialization
    public void Start()
    {
        AnimationEvent evt = new AnimationEvent();
        evt.time = triggerTime;
        evt.functionName = "OnAnimationEvent";
        evt.stringParameter = effect.name;
        // Unity delivers the event to every component on this object that has OnAnimationEvent, so
        // the effect name is passed along for matching.
        this.GetComponent<Animation>()[triggerAnim].clip.AddEvent(evt);
    }

    void OnAnimationEvent(string name)
    {
        if (effect.name.CompareTo(name) == 0 && null != targets)
        {
            Fire();
        }
    }
}
