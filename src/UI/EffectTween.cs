using System.Collections;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Floats a text effect (UIEffectCommon.ShowEffectCrusadeDead) up by 100 units over 1.5
    /// seconds with iTween, then passes its object to Onback.
    /// </summary>
    class EffectTween : MonoBehaviour
    {
        public EffectDelayTween.DelegateBack Onback;

        void Start()
        {
            Hashtable table = new Hashtable();
            table.Add("position", transform.localPosition + new Vector3(0, 100, 0));
            table.Add("islocal", true);
            table.Add("time", 1.5f);
            table.Add("oncomplete", "AnimationEnd");
            table.Add("oncompleteparams", "end");
            table.Add("oncompletetarget", gameObject);
            iTween.MoveTo(gameObject, table);
        }

        /// <summary>
        /// iTween finds this method by the "oncomplete" name.
        /// </summary>
        void AnimationEnd(string str)
        {
            if (Onback != null)
                Onback(gameObject);
        }
    }
}
