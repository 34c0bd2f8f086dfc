using System;
using System.Collections;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Flies a revealed reward item to its slot (a local position) beside the spin and pop tweens
    /// (EffectRotateTween, EffectScaleTween), then hands the item to Onback and removes itself.
    /// </summary>
    public class EffectMoveTween : MonoBehaviour
    {
        /// <summary>Called with the item once it has reached its slot.</summary>
        public Action<GameObject> Onback;

        /// <summary>Starts the flight to targetPos (local), in 0.3 seconds.</summary>
        public void Init(Vector3 targetPos)
        {
            Hashtable param = new Hashtable();
            param.Add("time", 0.3f);
            param.Add("position", targetPos);
            param.Add("islocal", true);
            param.Add("oncomplete", new Action<object>(AnimationEnd));
            param.Add("oncompleteparams", "end");
            param.Add("oncompletetarget", gameObject);
            iTween.MoveTo(gameObject, param);
        }

        private void AnimationEnd(object o)
        {
            if (Onback != null)
            {
                Onback(gameObject);
            }
            DestroySelf();
        }

        public void DestroySelf()
        {
            Destroy(this);
        }
    }
}
