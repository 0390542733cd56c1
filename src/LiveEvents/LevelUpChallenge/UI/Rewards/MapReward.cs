/*
 * Map reward marker for one level up challenge threshold: Setup instantiates its reward prefab and
 * starts the timer for the Win-type event, and LaunchDetailPopup queues that threshold's detail
 * popup.
 */
using Questing;
using System.Collections.Generic;
using UI.Popup;
using UnityEngine;

namespace LiveEvents.LevelUpChallenge.UI.Rewards
{
    public class MapReward : MonoBehaviour
    {
        [SerializeField]
        private RectTransform rewardContainer;
        [SerializeField]
        private LiveEvents.UI.LiveEventUITimer timer;
        [SerializeField]
        private List<GameObject> rewardPrefabsList;
        private int thresholdIndex;

        public void Setup(int thresholdIndex)
        {
            // Stored before clamping, so the detail popup indexes the event's thresholds with the
            // unclamped value while only the prefab choice below is clamped.
            this.thresholdIndex = thresholdIndex;

            if (thresholdIndex >= rewardPrefabsList.Count)
            {
                thresholdIndex = rewardPrefabsList.Count - 1;
            }
            Instantiate(rewardPrefabsList[thresholdIndex], rewardContainer, false);
            timer.Setup(GlobalState.LiveEventService.GetEventByType(QuestType.Win));
        }

        public void LaunchDetailPopup()
        {
            GlobalState.PopupService.EnqueueIfNotExist(new LevelUpChallengeRewardDetailPopupConfig()
            {
                Type = PopupType.LevelUpChallengeRewardDetail,
                threshold = thresholdIndex,
                rewards = GlobalState.LiveEventService.GetEventByType(QuestType.Win).Thresholds[thresholdIndex].rewards
            });
        }
    }
}
