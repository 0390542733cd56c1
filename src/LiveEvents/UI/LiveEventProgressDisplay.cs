/*
 * Base display for live event progress. It builds one threshold marker per threshold, lets
 * subclasses place the markers and draw progress, and after a delay marks the collectable
 * thresholds and, unless told not to, queues a reward popup for each. While work is pending it
 * registers as an input and popup-input blockade, using a counter: the blockade is added on the
 * first increment and removed when the count returns to zero. An owner can call Setup with an
 * event. If none has done so by the end of the first frame, Start picks the event itself and takes
 * the auto path, which claims rewards in bulk instead of through popups.
 */
using System.Collections.Generic;
using LiveEvents.Model;
using Localization;
using Service;
using UI.Popup;
using UnityEngine;
using Util;

namespace LiveEvents.UI
{
    public class LiveEventProgressDisplay : MonoBehaviour, Registry.Blockade
    {
        [SerializeField] private GameObject thresholdPrefab;
        [SerializeField] private RectTransform thresholdContainer;
        [SerializeField] private float collectDelay;
        [SerializeField] private string multipleRewardIcon = "trophy";

        protected LiveEvent currentEvent;
        protected List<System.Action> collectActions = new List<System.Action>();
        protected List<GameObject> thresholdObjects = new List<GameObject>();

        private bool setupFinished;
        private bool isAutoSetup;
        private int blockadeCount = 0;

        public Registry.BlockadeType BlockadeType { get { return Registry.BlockadeType.Input | Registry.BlockadeType.PopupInput; } }

        public void Setup()
        {
            // This flag makes Collect claim all rewards through the service instead of showing
            // reward popups.
            isAutoSetup = true;
            LiveEventService service = GlobalState.LiveEventService;
            if (service.CanShowEvents())
            {
                // Inside the side content map the side content event is shown; anywhere else, the
                // end-of-level event.
                if (SideContent.OpenSideContentMap.InMap())
                {
                    Setup(service.GetEventByType(Questing.QuestType.SideContent));
                }
                else
                {
                    Setup(service.GetEndOfLevelEvent());
                }
            }
            else
            {
                // When events can't be shown, the display removes its own object.
                Destroy(gameObject);
            }
        }

        public virtual void Setup(LiveEvent currentEvent)
        {
            this.currentEvent = currentEvent;
            SetupThresholds();
            SetupProgress();
            // Marks setup as done so the end-of-frame check in Start does not run auto setup
            // again.
            setupFinished = true;

            // Delay showing the progress because the window movement. Faster to wait until movement finishes
            FrameUtil.AfterDelay(0.25f, ShowProgress);
        }

        protected virtual void ShowProgress()
        {
            IncrementBlockadeCount();
            Collect();
        }

        protected virtual void RepositionThreshold(GameObject anchor, ThresholdData threshold) { }

        protected virtual void SetupProgress() { }

        private void SetupThresholds()
        {
            for (int i = 0, len = currentEvent.Thresholds.Count; i < len; i++)
            {
                ThresholdData threshold = currentEvent.Thresholds[i];

                GameObject expectsComponentContainer = Instantiate(thresholdPrefab, Vector3.zero, Quaternion.identity, thresholdContainer);
                LiveEventThreshold expectsComponent = expectsComponentContainer.GetComponent<LiveEventThreshold>();
                expectsComponent.SetMultipleRewardIcon(multipleRewardIcon);
                expectsComponent.Setup(threshold, currentEvent.IsThresholdCollected(i));
                thresholdObjects.Add(expectsComponentContainer);
                RepositionThreshold(expectsComponentContainer, threshold);
            }
        }

        protected void Collect(bool hideRewardPopup = false)
        {
            if (isAutoSetup)
            {
                // On the auto path, after collectDelay, the blockade is removed outright whatever
                // the count is, and all rewards are claimed.
                FrameUtil.AfterDelay(collectDelay, () =>
                {
                    GlobalState.Blockade.Remove(this);
                    GlobalState.LiveEventService.ClaimAllRewards();
                });
            }

            for (int i = 0, len = currentEvent.Thresholds.Count; i < len; i++)
            {
                // Only thresholds the event reports as collectable are marked. thresholdObjects
                // shares indexes with Thresholds because SetupThresholds adds one object per
                // threshold in order.
                if (currentEvent.CanCollectThreshold(i))
                {
                    ThresholdData threshold = currentEvent.Thresholds[i];
                    LiveEventThreshold thresholdObject = thresholdObjects[i].GetComponent<LiveEventThreshold>();
                    int tempIndex = i; // C# closure insanity
                    thresholdObject.Collect();

                    if (!hideRewardPopup && !isAutoSetup)
                    {
                        // Each queued popup holds the blockade until its delayed callback runs, so
                        // the count can still be above zero after the final decrement below. The
                        // threshold is only collected when that callback runs.
                        IncrementBlockadeCount();
                        FrameUtil.AfterDelay(collectDelay, () =>
                        {
                            currentEvent.CollectThreshold(tempIndex);
                            GlobalState.PopupService.EnqueueInFront(new RewardPopupConfig()
                            {
                                Type = PopupType.Reward,
                                rewardTextKey = currentEvent.Definition.translations.reward,
                                multipleTextReward = currentEvent.Definition.translations.multipleReward,
                                rewards = threshold.rewards,
                                closeActions = collectActions,
                                affirmativeActions = collectActions
                            });
                            DecrementBlockadeCount();
                        });
                    }
                }
            }

            // Balances the increment the caller made before calling Collect.
            DecrementBlockadeCount();
        }

        protected void IncrementBlockadeCount()
        {
            if (blockadeCount == 0)
            {
                GlobalState.Blockade.Add(this);
            }
            blockadeCount++;
        }

        protected void DecrementBlockadeCount()
        {
            // The count never drops below zero. An extra decrement only calls Remove again.
            blockadeCount = System.Math.Max(0, blockadeCount - 1);

            if (blockadeCount == 0)
            {
                GlobalState.Blockade.Remove(this);
            }
        }

        private void Start()
        {
            // Deferred to the end of the frame so that an owner calling Setup with an event
            // earlier in the frame takes precedence.
            FrameUtil.AtEndOfFrame(() =>
            {
                if (!setupFinished)
                {
                    Setup();
                }
            });
        }
    }
}
