/*
 * Shows live event progress as an image fill, where reaching the full target fills the bar to
 * maxBarFill. Setup measures the bar width and places threshold markers along it. When progress is
 * shown, the bar either animates from the previous progress to the current one, with particles
 * following the fill edge, or jumps straight to the current value when there is no previous value.
 * After that it collects the thresholds that were reached. SetupProgress is also the collect
 * action, so the progress bubble is refreshed whenever a reward popup is closed or confirmed.
 */
using System.Collections;
using System.Collections.Generic;
using LiveEvents.Model;
using Service;
using UnityEngine;
using UnityEngine.UI;
using Util;

namespace LiveEvents.UI
{
    public class LiveEventProgressBar : LiveEventProgressDisplay
    {
        [SerializeField] public Image progressBar;
        [SerializeField] private LiveEventProgressBubble progressBubble;
        [SerializeField] private ParticleSystem fillParticles;
        [SerializeField] private float fillTime = 1f;
        [SerializeField] private float maxBarFill = 1f;
        [SerializeField] private bool hideRewardPopup;

        private float width;

        public override void Setup(LiveEvent currentEvent)
        {
            // Need to add this first before base.Setup() because if the event is aleady completed, base will claim all rewards, and we don't
            // want to see the progress.
            collectActions = new List<System.Action>() { SetupProgress };

            // The width must be read before base.Setup, because the base places thresholds through
            // RepositionThreshold, which uses it.
            width = (progressBar.transform as RectTransform).sizeDelta.x;

            base.Setup(currentEvent);
        }

        protected override void SetupProgress()
        {
            int currentThreshold = currentEvent.ThresholdIndex;
            if (progressBubble != null)
            {
                // The offset is the share of the target reached, times maxBarFill. For example,
                // progress 50 of target 200 with maxBarFill 1 gives 0.25. ThresholdIndex must be a
                // valid index into Thresholds.
                float offset = (float)currentEvent.Progress / (float)currentEvent.Target * maxBarFill;
                progressBubble.Setup(currentEvent.Progress, currentEvent.Thresholds[currentThreshold].amount, offset);
            }
        }

        // Display how far the user has completed towards the full progress target.
        protected override void ShowProgress()
        {
            // A previous progress of -1 skips the animation and sets the fill directly.
            if (currentEvent.PreviousProgress != -1)
            {
                progressBar.fillAmount = currentEvent.PreviousProgress / (float)currentEvent.Target * maxBarFill;
                StartCoroutine(BarFillRoutine(currentEvent.PreviousProgress, currentEvent.Progress, currentEvent.Target));
            }
            else
            {
                progressBar.fillAmount = currentEvent.Progress / (float)currentEvent.Target * maxBarFill;
                fillParticles.gameObject.SetActive(false);
                // Raises the count that Collect lowers at its end, so the blockade is held until
                // collection finishes.
                IncrementBlockadeCount();
                Collect(hideRewardPopup);
            }
        }

        protected override void RepositionThreshold(GameObject anchor, ThresholdData threshold)
        {
            RectTransform expectsComponentContainer = (RectTransform)anchor.transform;
            // Clamps the marker so its right edge stays inside the bar. With a width of 400 and a
            // marker 40 wide, x is at most 200 − 20 = 180.
            float posX = Mathf.Min(GetProgressX(threshold.amount), (width / 2f) - (expectsComponentContainer.rect.width / 2f));
            expectsComponentContainer.anchoredPosition = new Vector2(posX, 8);
        }

        private float GetProgressX(int progress)
        {
            // Maps progress to an x measured from the bar's centre. With width 400, target 200,
            // maxBarFill 1 and progress 50, this gives 2 × 50 − 200 = −100.
            return (width / currentEvent.Target) * progress * maxBarFill - (width / 2.0f);
        }

        private IEnumerator BarFillRoutine(int previous, int current, int target)
        {
            BlockadeService blockade = GlobalState.Blockade;
            // The animation waits until any popup input blockade has cleared before it starts.
            while (blockade.PopupInputBlocked)
            {
                yield return null;
            }

            IncrementBlockadeCount();

            float time = 0;
            float maxFillAmount = (float)current / (float)target * maxBarFill;

            // Particles are shown only when the fill grows. Otherwise they keep their earlier
            // state, but still slide with the fill below.
            if (maxFillAmount > progressBar.fillAmount)
            {
                fillParticles.transform.localPosition = new Vector2(GetProgressX(previous), fillParticles.transform.localPosition.y);
                fillParticles.gameObject.SetActive(true);
                fillParticles.Play();
            }

            Vector2 fillEndPosition = new Vector2(GetProgressX(current), 0);

            float initialFill = progressBar.fillAmount;
            Vector3 initialParticlePosition = fillParticles.transform.localPosition;

            // On the last step elapsed can pass 1. Mathf.Lerp clamps it, and the fill is set to
            // the exact value after the loop.
            while (time <= fillTime)
            {
                time += Time.deltaTime;
                float elapsed = time / fillTime;

                progressBar.fillAmount = Mathf.Lerp(initialFill, maxFillAmount, elapsed);

                Vector3 newPosition = fillParticles.transform.localPosition;
                newPosition.x = Mathf.Lerp(initialParticlePosition.x, fillEndPosition.x, elapsed);
                fillParticles.transform.localPosition = newPosition;
                yield return null;
            }

            progressBar.fillAmount = (float)current / (float)target * maxBarFill;
            Collect(hideRewardPopup);
        }
    }
}
