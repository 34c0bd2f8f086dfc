// Replacement for HOTween's TweenDelegate (Holoville.HOTween.Core): the callback types of a tween.
namespace Holoville.HOTween.Core
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}
