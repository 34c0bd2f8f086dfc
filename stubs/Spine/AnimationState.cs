// Stand-in for the Spine runtime's AnimationState: keeps the animation set on each track and runs its
// time; a non-looping animation that has run its duration leaves its track and raises End. Nothing is
// posed or drawn.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public event TrackEntryDelegate End;

        readonly SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data)
        {
            this.data = data;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = data.FindAnimation(animationName);
            if (animation == null)
            {
                animation = new Animation(animationName, 0);
                data.animations.Add(animation);
            }
            while (tracks.Count <= trackIndex)
                tracks.Add(null);
            TrackEntry entry = new TrackEntry();
            entry.TrackIndex = trackIndex;
            entry.Animation = animation;
            entry.Loop = loop;
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>Drops every End handler.</summary>
        public void ResetEnd()
        {
            End = null;
        }

        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null)
                    continue;
                entry.TrackTime += delta;
                if (!entry.Loop && entry.TrackTime >= entry.Animation.duration)
                {
                    tracks[i] = null;
                    if (End != null)
                        End(entry);
                }
            }
        }
    }
}
