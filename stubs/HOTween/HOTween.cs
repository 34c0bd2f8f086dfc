// Replacement for HOTween (Holoville.HOTween.HOTween): starts and kills tweens; a hidden object's
// Update moves every running tween on by the frame's time.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
    public class HOTween : MonoBehaviour
    {
        static readonly List<Tweener> s_tweens = new List<Tweener>();
        static HOTween s_driver;

        public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
        {
            if (s_driver == null)
            {
                GameObject go = new GameObject("HOTween");
                Object.DontDestroyOnLoad(go);
                s_driver = go.AddComponent<HOTween>();
            }
            Tweener tweener = new Tweener(p_target, p_duration, p_parms);
            s_tweens.Add(tweener);
            return tweener;
        }

        /// <summary>Stops every tween of the target; returns how many there were.</summary>
        public static int Kill(object p_target)
        {
            return s_tweens.RemoveAll(tw => tw.target == p_target);
        }

        void Update()
        {
            foreach (Tweener tweener in s_tweens.ToArray())
            {
                if (!s_tweens.Contains(tweener))
                    continue;
                Object unityTarget = tweener.target as Object;
                if ((tweener.target is Object && unityTarget == null) || tweener.Step(Time.deltaTime))
                    s_tweens.Remove(tweener);
            }
        }
    }
}
