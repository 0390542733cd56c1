/*
 * Shows a banner advertising the next level up challenge reward that lies in a map world beyond
 * the user's current one. Start hides the view in the side content map. Otherwise it finds the
 * first uncollected threshold whose level falls in a later world, instantiates the matching reward
 * prefab, and activates the view while the challenge schedule is running. A completion handler
 * hides the view when this challenge's event completes, and OnDestroy unregisters it.
 */
using System.Collections.Generic;
using UI.Map;
using UnityEngine;
using Util;

namespace LiveEvents.LevelUpChallenge.UI.Rewards
{
    public class LockedRewardsBanner : MonoBehaviour
    {
        [SerializeField]
        private GameObject view;
        [SerializeField]
        private RectTransform rewardContainer;
        [SerializeField]
        private List<GameObject> rewardPrefabsList;

        private LiveEvent levelUpChallenge;

        private void Start()
        {
            if (SideContent.OpenSideContentMap.InMap())
            {
                view.SetActive(false);
                return;
            }

            // Setup this level up challenge banner
            levelUpChallenge = GlobalState.LiveEventService.CurrentLevelUpChallenge;
            var currentWorldIndex = MapUtil.WorldForLevel((int)GlobalState.User.maxLevel);
            var displayBanner = false;
            if (levelUpChallenge != null)
            {

                // Level the challenge ends at, which is the last threshold amount plus the start
                // level; for example, last amount 30 started at level 120 gives 150.
                var targetLevel = levelUpChallenge.Thresholds[levelUpChallenge.Thresholds.Count - 1].amount + levelUpChallenge.StartedAtLevel;
                // Near the level cap the hide is deferred three frames, so it lands after any
                // activation further down in this same Start.
                if (levelUpChallenge.StartedAtLevel >= GlobalState.Instance.Config.level.maxLevel - 20 || targetLevel >= GlobalState.Instance.Config.level.maxLevel)
                {
                    FrameUtil.AfterFrames(3, () =>
                    {
                        view.SetActive(false);
                    });
                }
                // Starts at the next threshold to collect; ThresholdIndex is already clamped to
                // the last threshold.
                for (int i = levelUpChallenge.ThresholdIndex, length = levelUpChallenge.Thresholds.Count; i < length; i++)
                {
                    var threshold = levelUpChallenge.Thresholds[i];
                    var thresholdLevel = threshold.amount + (int)levelUpChallenge.StartedAtLevel;
                    // A threshold's level is the start level plus its amount, so amount 15 from
                    // level 40 is checked as level 55 against the world of the user's max level.
                    if (MapUtil.WorldForLevel(thresholdLevel) > currentWorldIndex)
                    {
                        // When there are more thresholds than prefabs, the last prefab is reused;
                        // for example, index 4 with three prefabs uses index 2. The break follows,
                        // so changing i does not disturb the loop.
                        if (i >= rewardPrefabsList.Count)
                        {
                            i = rewardPrefabsList.Count - 1;
                        }
                        Instantiate(rewardPrefabsList[i], rewardContainer, false);
                        displayBanner = true;
                        break;
                    }
                }

                // Outside the schedule window the banner is not activated, even if a prefab was
                // already added.
                if (!DateTimeUtil.IsNowInRange(levelUpChallenge.ScheduleData.startDate, levelUpChallenge.ScheduleData.endDate))
                {
                    displayBanner = false;
                }

                if (displayBanner)
                {
                    view.SetActive(true);
                }
                GlobalState.EventService.AddEventHandler<LiveEvents.Events.LiveEventCompleteEvent>(OnLiveEventComplete);
            }
        }

        private void OnLiveEventComplete(LiveEvents.Events.LiveEventCompleteEvent gameEvent)
        {
            if (levelUpChallenge != null && levelUpChallenge.ScheduleData.EventKey == gameEvent.eventKey)
            {
                GlobalState.EventService.RemoveEventHandler<LiveEvents.Events.LiveEventCompleteEvent>(OnLiveEventComplete);
                view.SetActive(false);
            }
        }

        private void OnDestroy()
        {
            GlobalState.EventService.RemoveEventHandler<LiveEvents.Events.LiveEventCompleteEvent>(OnLiveEventComplete);
        }
    }
}
