/*
 * Coroutine that moves a bubble along the line from an impact point through the bubble, like a
 * shockwave. The peak offset comes from the configured distance, scaled by a curve over how far
 * the bubble sits from the origin. Each frame the bubble is placed at its start position plus an
 * eased offset. When the duration ends, it is put back at its start.
 */
using System.Collections;
using UnityEngine;
using Util;

namespace Effects
{
    public static class ImpactShockwaveEffect
    {
        public static IEnumerator Play(GameObject bubble, Vector3 origin)
        {
            var bubbleSize = SingletonBehaviour<GlobalState>.Instance.Config.bubbles.size;
            var config = SingletonBehaviour<GlobalState>.Instance.Config.impactEffect;
            var ease = config.easing;
            var delta = (bubble.transform.position - origin);
            var magnitude = delta.magnitude;
            var direction = delta / magnitude;
            var startPosition = bubble.transform.position;
            var distance = config.distance;
            // Normalises the gap so that one bubble size away gives 0 and config.radius away gives
            // 1. For example, with size 1, radius 5 and magnitude 3, the curve is sampled at
            // (3-1)/(5-1) = 0.5.
            distance *= config.distanceScaling.Evaluate((magnitude - bubbleSize) / (config.radius - bubbleSize));

            float runTime = 0.0f;
            while (runTime <= config.duration)
            {
                // The easing curve is sampled in seconds of run time, not in normalised time.
                bubble.transform.position = startPosition + direction * (distance * ease.Evaluate(runTime));
                yield return null;
                runTime += UnityEngine.Time.deltaTime;
            }

            // Restores the exact start position, whatever value the easing curve ends on.
            bubble.transform.position = startPosition;
        }
    }
}
