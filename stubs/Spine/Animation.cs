// Stand-in for the Spine runtime's Animation: a named animation of a skeleton. The stand-in has no
// timelines, so an animation plays nothing and lasts its duration.
namespace Spine
{
    public class Animation
    {
        public string name;
        public float duration;

        public Animation(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
        }
    }
}
