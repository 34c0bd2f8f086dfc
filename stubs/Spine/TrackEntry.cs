// Stand-in for the Spine runtime's TrackEntry: an animation set on a track of an AnimationState and how
// far it has run.
namespace Spine
{
    public class TrackEntry
    {
        public int TrackIndex;
        public Animation Animation;
        public bool Loop;
        public float TrackTime;
    }
}
