/*
 * A reward marker that shows its state through an animator and shows the bare threshold amount as
 * its text.
 */
using UnityEngine;

namespace LiveEvents.UI
{
    public sealed class LiveEventCheckBox : LiveEventReward
    {
        private const string COLLECTED = "Collected";
        private const string INITIALIZED = "Initialized";

        [SerializeField] private Animator animator;

        public override void Setup(Model.ThresholdData threshold, bool complete)
        {
            // If the threshold is already complete, base Setup calls this class's Collect, so the
            // collected flag is set before the initialize trigger fires.
            base.Setup(threshold, complete);
            animator.SetTrigger(INITIALIZED);
        }

        public override void Collect()
        {
            animator.SetBool(COLLECTED, true);
        }

        protected override void SetupText(Model.ThresholdData threshold)
        {
            rewardText.text = threshold.amount.ToString();
        }
    }
}
