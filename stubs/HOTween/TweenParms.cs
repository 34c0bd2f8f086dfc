// Replacement for HOTween's TweenParms (Holoville.HOTween): what a tween changes (properties and their
// plug-ins), its easing and its callbacks, set by chained calls.
using System.Collections.Generic;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;

namespace Holoville.HOTween
{
    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, ABSTweenPlugin>> props = new List<KeyValuePair<string, ABSTweenPlugin>>();
        internal EaseType easeType = EaseType.EaseOutQuad;
        internal TweenDelegate.TweenCallback onStepComplete;

        public TweenParms Prop(string propName, ABSTweenPlugin plugin)
        {
            props.Add(new KeyValuePair<string, ABSTweenPlugin>(propName, plugin));
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            this.easeType = easeType;
            return this;
        }

        public TweenParms OnStepComplete(TweenDelegate.TweenCallback function)
        {
            onStepComplete = function;
            return this;
        }
    }
}
