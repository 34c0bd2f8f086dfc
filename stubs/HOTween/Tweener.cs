// Replacement for HOTween's Tweener (Holoville.HOTween): one running tween; each frame it sets the
// target's properties (by name, through reflection) to the eased value and, at the end, calls its
// step-complete callback.
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public class Tweener
    {
        internal readonly object target;
        readonly float duration;
        readonly TweenParms parms;
        float elapsed;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
        }

        /// <summary>Moves the tween on; true once it has finished.</summary>
        internal bool Step(float delta)
        {
            elapsed += delta;
            float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
            float eased = Ease(parms.easeType, t);
            foreach (var prop in parms.props)
            {
                object value = prop.Value.Evaluate(eased);
                PropertyInfo property = target.GetType().GetProperty(prop.Key);
                if (property != null)
                    property.SetValue(target, value, null);
                else
                {
                    FieldInfo field = target.GetType().GetField(prop.Key);
                    if (field != null)
                        field.SetValue(target, value);
                }
            }
            if (t < 1f)
                return false;
            if (parms.onStepComplete != null)
                parms.onStepComplete();
            return true;
        }

        static float Ease(EaseType easeType, float t)
        {
            switch (easeType)
            {
                case EaseType.EaseInOutQuart:
                    if (t < 0.5f)
                        return 8f * t * t * t * t;
                    t = 1f - t;
                    return 1f - 8f * t * t * t * t;
                default:
                    return t * (2f - t);
            }
        }
    }
}
