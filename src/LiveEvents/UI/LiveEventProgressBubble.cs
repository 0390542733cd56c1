/*
 * Places a progress bubble along a track and shows "current/threshold" text in it. The x position
 * is interpolated between two marker transforms by the overall progress fraction. On the left half
 * of the track, the bubble and text are mirrored and the inner container is shifted the other way
 * by half the bubble width, adjusted by bubbleTailOffset.
 */
using Localization;
using UnityEngine;
using Util;

namespace LiveEvents.UI
{
    public sealed class LiveEventProgressBubble : MonoBehaviour
    {
        [SerializeField] private Transform offsetContainer;
        [SerializeField] private RectTransform bubbleContainer;
        [SerializeField] private RectTransform textContainer;
        [SerializeField] private LocalizedText progressText;

        [SerializeField] private float bubbleTailOffset;

        [SerializeField] private Transform progressStartPosition;
        [SerializeField] private Transform progressEndPosition;

        private static Vector3 reverseScale = new Vector3(-1f, 1f, 1f);

        public void Setup(int currentProgress, int threshold, float overallProgress)
        {
            progressText.text = GetFormattedProgress(currentProgress, threshold);

            Vector3 targetLocalPos = new Vector3(Mathf.Lerp(progressStartPosition.localPosition.x, progressEndPosition.localPosition.x, overallProgress), 0f, 0f);
            // Same spot means the bubble is already placed.
            if (targetLocalPos == transform.localPosition)
            {
                return;
            }
            transform.localPosition = targetLocalPos;

            // Forces a layout pass so the bubble's width reflects the new text before it is
            // measured.
            Canvas.ForceUpdateCanvases();
            float offset = bubbleContainer.rect.width / 2;
            // Example with a bubble width of 100 and a tail offset of 10: on the left, the offset
            // is −50 + 10 = −40 and the container moves to x 40; on the right, it is 50 − 10 = 40
            // and the container moves to −40.
            if (transform.localPosition.x < 0)
            {
                bubbleContainer.localScale = reverseScale;
                textContainer.localScale = reverseScale;
                offset = -offset + bubbleTailOffset;
            }
            else
            {
                bubbleContainer.localScale = Vector3.one;
                textContainer.localScale = Vector3.one;
                offset -= bubbleTailOffset;
            }
            // The offset is set, not added to the last one, so each move shifts from the bubble's
            // own spot.
            offsetContainer.localPosition = new Vector3(-offset, offsetContainer.localPosition.y, offsetContainer.localPosition.z);
        }

        /// <summary>
        /// Thresholds above one million go through NumberUtil.FormatNumber. Lower thresholds and
        /// the current progress use grouped digits, so 1500 shows as 1,500 in an English culture.
        /// </summary>
        private string GetFormattedProgress(int currentProgress, int threshold) =>
            string.Format("{0}/{1}", currentProgress.ToString("N0"), threshold > 1000000 ? NumberUtil.FormatNumber(threshold) : threshold.ToString("N0"));
    }
}
