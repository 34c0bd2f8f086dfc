// Stand-in for the Spine runtime's SkeletonData: the animations a skeleton knows (none are loaded from
// skeleton files here; an animation asked for by name is added blank).
namespace Spine
{
    public class SkeletonData
    {
        public ExposedList<Animation> animations = new ExposedList<Animation>();

        public Animation FindAnimation(string animationName)
        {
            for (int i = 0; i < animations.Count; i++)
                if (animations.Items[i].name == animationName)
                    return animations.Items[i];
            return null;
        }
    }
}
