/*
 * Moves its GameObject from one transform's position to another's over a set time after a delay,
 * started through the static Begin method.
 */
using UnityEngine;

namespace BattleClient
{
    public class LerpTransform : MonoBehaviour
    {
        public Transform from = null;
        public Transform to = null;
        public float delay = 0;
        public float duation = 0;
        public float startTime;
        public float endTime;
        public bool autoDestroy;

        public static LerpTransform Begin(GameObject go, Transform from, Transform to, float duation, float delay = 0f,
                                     bool autoDestroy = true)
        {
            // Only one LerpTransform runs per object: any existing one is destroyed before the new
            // one is added.
            LerpTransform comp = go.GetComponent<LerpTransform>();
            if (comp != null)
            {
                Destroy(comp);
                comp = null;
            }

            comp = go.AddComponent<LerpTransform>();
            comp.from = from;
            comp.to = to;
            comp.delay = delay;
            comp.duation = duation;
            comp.autoDestroy = autoDestroy;
            return comp;
        }

        void Start()
        {
            startTime = Time.time + delay;
            endTime = startTime + duation;
        }

        void Update()
        {
            // This is checked before the lerp, so with duation 0 the object snaps straight to 'to'
            // and the division below never sees zero.
            if (Time.time > endTime)
            {
                if (to != null)
                {
                    transform.position = new Vector3(to.position.x, to.position.y, to.position.z);
                }
                // Without autoDestroy the component stays and keeps snapping to 'to' every frame,
                // following it if it moves.
                if (autoDestroy)
                {
                    Destroy(this);
                }
                return;
            }

            if (Time.time > startTime)
            {
                // Both endpoints are read every frame, so moving transforms are tracked; e.g.
                // start 2, end 4 and time 3 give 0.5.
                float lerpValue = (Time.time - startTime) / (endTime - startTime);
                Vector3 pos = Vector3.Lerp(from.position, to.position, lerpValue);
                transform.position = pos;
            }
        }
    }
}
