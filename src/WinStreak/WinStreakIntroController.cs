using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace WinStreak
{
    /// <summary>
    /// The win-streak intro: for each transform of the reward sequence it moves its pointer
    /// there and plays the point animation, then lets the sequence grant that reward.
    /// </summary>
    public sealed class WinStreakIntroController : MonoBehaviour
    {
        private const string POINT_TRIGGER = "Point";

        [SerializeField]
        private Transform pointer;

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private float pointDuration;

        public void Initialize(IEnumerator<Transform> rewardSequence)
        {
            StartCoroutine(PlayRewards(rewardSequence));
        }

        private IEnumerator PlayRewards(IEnumerator<Transform> rewardSequence)
        {
            while (rewardSequence.MoveNext())
            {
                pointer.position = rewardSequence.Current.position;
                animator.SetTrigger(POINT_TRIGGER);
                yield return new WaitForSeconds(pointDuration);
            }
        }
    }
}
