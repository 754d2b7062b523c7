// Stand-in for the Spine runtime's animated skeleton: it keeps the current animation's name, loop flag and track, and draws nothing.
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        public string Animation { get; internal set; }
        public bool Loop { get; internal set; }
    }

    public class AnimationState
    {
        internal TrackEntry m_Current = new TrackEntry();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            m_Current = new TrackEntry { Animation = animationName, Loop = loop };
            return m_Current;
        }

    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public readonly Spine.AnimationState state = new Spine.AnimationState();

        /// <summary>Setting a name starts that animation, looping, as the component does.</summary>
        public string AnimationName
        {
            get { return state.m_Current.Animation; }
            set { state.SetAnimation(0, value, true); }
        }
    }
}
