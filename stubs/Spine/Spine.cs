// Stand-in for the Spine runtime (Spine, Spine.Unity): skeleton components that keep the animation set on each track
// and the skeleton's flip; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public Animation(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> m_Tracks = new Dictionary<int, TrackEntry>();

        /// <summary>
        /// Any name gives an entry and loop is dropped; the Spine runtime throws when the skeleton
        /// data has no such animation.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { Animation = new Animation(animationName) };
            m_Tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex) => m_Tracks.TryGetValue(trackIndex, out var entry) ? entry : null;
    }

    public class Skeleton
    {
        public bool FlipY { get; set; }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic
    {
        public bool freeze;
        public Spine.AnimationState AnimationState { get; } = new Spine.AnimationState();
    }

    public class SkeletonAnimator : MonoBehaviour
    {
        public Spine.Skeleton Skeleton { get; } = new Spine.Skeleton();
    }
}
