// Replacement for HOTween's ABSTweenPlugin (Holoville.HOTween.Plugins.Core): how a tweened property's
// value is worked out from the eased progress (0 to 1).
namespace Holoville.HOTween.Plugins.Core
{
    public abstract class ABSTweenPlugin
    {
        public abstract object Evaluate(float progress);
    }
}
