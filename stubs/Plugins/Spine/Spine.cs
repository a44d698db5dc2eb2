// Stand-in for the Spine runtime: a skeleton animation holds the name of the animation it plays
// and raises End when that animation has run its length (Length seconds: there are no skeleton
// files here to give the real one).
using UnityEngine;

namespace Spine
{
    public class Event { }

    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
        public const float Length = 0.5f;

        public event StartEndDelegate End;
        public event EventDelegate Event;
        public string Current { get; private set; }
        internal float endsAt;
        internal bool looping;
        internal int track;

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Current = animationName;
            track = trackIndex;
            looping = loop;
            endsAt = Time.time + Length;
        }

        internal void Tick()
        {
            if (Current == null || Time.time < endsAt) return;
            if (looping) { endsAt += Length; return; }
            Current = null;
            if (End != null) End(this, track);
        }
    }
}

public class SkeletonAnimation : MonoBehaviour
{
    public Spine.AnimationState state = new Spine.AnimationState();
    void Update() { state.Tick(); }
}
