using UnityEngine;
using Spine.Unity;
using Util;

namespace PowerUps {
    /// <summary>
    /// Assigns flip to skelanim on alternating columns by position, useful for all bubbles
    /// </summary>
    public sealed class FlipAlternateBubbles : MonoBehaviour {
        public void OnEnable() {
            // Waits a frame so the bubble's position is set before its column is read.
            Util.FrameUtil.OnNextFrame(UpdateFlip);
        }

        void UpdateFlip() {
            float size = GlobalState.Instance.Config.bubbles.size;
            float x = transform.position.x + 1000;
            // Offset keeps x positive so the cast rounds consistently; e.g. size 1, x 1002.4 gives
            // column 1002, even.
            int flip = (int)(x / size + .5f) & 1;
            // Even columns (flip 0) give -1, so FlipY is true; odd columns stay unflipped.
            GetComponent<SkeletonAnimator>().Skeleton.FlipY = (flip << 1) - 1 < 0;
        }
    }
}
