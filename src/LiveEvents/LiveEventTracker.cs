/*
 * Keeps the set of running live events in step with the configured schedule and drives their
 * popups. After the GS initialized event it loads definitions, listens for app pauses and hooks
 * scene loading. Each load start recomputes ShowPopups, refreshes the user's active events and
 * surfaces newly available scheduled events as LiveEvent objects keyed by EventKey; each load
 * finish records whether the map scene is active. A Win-type event that fits below the level cap
 * becomes the current level up challenge, whose thresholds are claimed when the avatar stops
 * moving. ShowEvents and ShowPopup queue event popups and close finished events.
 */
using LiveEvents.LevelUpChallenge.Events;
using LiveEvents.LevelUpChallenge.UI.Rewards;
using LiveEvents.Model;
using Questing;
using Service;
using System;
using System.Collections.Generic;
using System.Linq;
using UI.Popup;
using UnityEngine;
using UnityEngine.SceneManagement;
using Util;

namespace LiveEvents
{
    /// <summary>
    /// Main controller layer for live events, surfaces Live Event objects for
    /// map usage and adds and removes event handlers
    /// </summary>
    public sealed class LiveEventTracker : LiveEventService, SharedService
    {
        /// <summary>
        /// Event types left out of GetEndOfLevelEvent and ClaimAllRewards; side content is added
        /// back in ClaimAllRewards, but only inside the side content map.
        /// </summary>
        private List<QuestType> endOfLevelExclusions = new List<QuestType>() { QuestType.UnlimitedLives, QuestType.WinStreak, QuestType.SideContent, QuestType.Win };
        /// <summary>
        /// Recomputed after every scene load; OnPause shows events only while this is true.
        /// </summary>
        private bool inMap = false;
        /// <summary>
        /// Null until OnGSInitialized runs; SurfaceEvents looks up each scheduled eventID here.
        /// </summary>
        private Dictionary<string, LiveEventDefinition> definitions;
        /// <summary>
        /// Set by SurfaceEvents for a Win-type event that passes the level cap rule and cleared by
        /// CompleteLevelUpChallenge; if several qualify, the last one surfaced is kept.
        /// </summary>
        private LiveEvent currentLevelUpChallenge;

        public LiveEventTracker()
        {
            // Starts true so the first pause in the map shows events.
            ShowPopups = true;
            Events = new Dictionary<string, LiveEvent>();
            // All remaining setup waits for GS initialization; OnGSInitialized unsubscribes
            // itself, so that setup runs once.
            GlobalState.EventService.Persistent.AddEventHandler<GSInitializedEvent>(OnGSInitialized);
        }

        public bool Enabled
        {
            get
            {
                return GlobalState.Instance.Config.liveEvent.enabled;
            }
        }

        /// <summary>
        /// Keyed by the schedule entry's EventKey; entries are removed by the completion action
        /// built in ShowPopup.
        /// </summary>
        public Dictionary<string, LiveEvent> Events { get; private set; }

        /// <summary>
        /// Cleared after ShowEvents runs, and raised again on scene load start when any event asks
        /// for a popup.
        /// </summary>
        public bool ShowPopups { get; private set; }

        // Gets the current active level up challenge
        public LiveEvent CurrentLevelUpChallenge
        {
            get
            {
                return currentLevelUpChallenge;
            }
        }

        /// <summary>
        /// Each LiveEvent keeps its position in this list as its schedule index, so tracked events
        /// are tied to list order.
        /// </summary>
        public List<ScheduleData> ScheduledEvents
        {
            get
            {
                return GlobalState.Instance.Config.liveEvent.scheduledEvents;
            }
        }

        /// <summary>
        /// Returns any LiveEvent (see available exclusions list) with the highest
        /// Threshhold index and not complete for event end consideration
        /// </summary>
        /// <returns></returns>
        public LiveEvent GetEndOfLevelEvent()
        {
            // Picks the tracked event outside the exclusions that has the highest ThresholdIndex,
            // or null when there is none.
            return Events.Values.Where(e => !endOfLevelExclusions.Contains(e.Definition.type)).OrderByDescending(e => e.ThresholdIndex).FirstOrDefault();
        }

        /// <summary>
        /// Returns a live event from lowest threshold level for any live event with the same type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public LiveEvent GetEventByType(QuestType type)
        {
            // Among events of this type, the one with the lowest ThresholdIndex wins; for example,
            // indexes 2 and 0 give the second. Returns null when no event of the type exists.
            return Events.Values.Where(e => e.Definition.type == type).OrderBy(e => e.ThresholdIndex).FirstOrDefault();
        }

        /// <summary>
        /// Returns the current Win Streak event
        /// </summary>
        /// <returns></returns>
        public LiveEvent GetWinStreak()
        {
            return GetEventByType(QuestType.WinStreak);
        }

        /// <summary>
        /// For Debug usage only
        /// </summary>
        public void ClaimAllRewards()
        {
            var liveEvents = Events.Values.Where(e => !endOfLevelExclusions.Contains(e.Definition.type)).ToList();
            if (SideContent.OpenSideContentMap.InMap())
            {
                // Side content is excluded above, so it is added back by hand in the side content
                // map, when one is tracked.
                var sideContent = GetEventByType(QuestType.SideContent);
                if (sideContent != null)
                {
                    liveEvents.Add(sideContent);
                }
            }
            foreach (var liveEvent in liveEvents)
            {
                // Collecting advances nextToCollect one step, so reached thresholds are claimed in
                // order. With thresholds 0 and 1 both reached, j = 0 moves it to 1, and j = 1 is
                // then still collectable.
                for (int j = 0, k = liveEvent.Thresholds.Count; j < k; j++)
                {
                    if (liveEvent.CanCollectThreshold(j))
                    {
                        ThresholdData threshold = liveEvent.Thresholds[j];
                        liveEvent.CollectThreshold(j);
                        // Each popup goes to the front of the queue, so the last collected
                        // threshold's popup ends up ahead of earlier ones.
                        GlobalState.PopupService.EnqueueInFront(new RewardPopupConfig()
                        {
                            Type = PopupType.Reward,
                            rewardTextKey = liveEvent.Definition.translations.reward,
                            multipleTextReward = liveEvent.Definition.translations.multipleReward,
                            rewards = threshold.rewards,
                            closeActions = new List<System.Action>(),
                            affirmativeActions = new List<System.Action>()
                        }
                        );
                    }
                }
            }
        }

        /// <summary>
        /// A Win-type event shows only if the user's max level is more than 20 below the configured
        /// cap and max level plus the last threshold amount stays under the cap. For example, with
        /// cap 500, level 470 and last amount 20, 470 &lt; 480 and 490 &lt; 500, so it shows; at
        /// level 481 it does not. Other types always pass. The key must already be tracked in
        /// Events.
        /// </summary>
        private bool CanShowLevelChallenge(string key, LiveEventDefinition liveEventDefinition)
        {
            /// Determine if this is a LevelUpChallenge
            if (liveEventDefinition.type == QuestType.Win)
            {
                var shouldShowLevelUpChallenge = false;
                // If you are beyond the range of the bottom part of the mask, then hide this live event
                var potentialLevel = Events[key].Thresholds[Events[key].Thresholds.Count - 1].amount + GlobalState.User.maxLevel;
                if (GlobalState.User.maxLevel < GlobalState.Instance.Config.level.maxLevel - 20 && potentialLevel < GlobalState.Instance.Config.level.maxLevel)
                {
                    shouldShowLevelUpChallenge = true;
                }
                return shouldShowLevelUpChallenge;
            }
            return true;
        }

        public void ShowEvents()
        {
            if (Enabled)
            {
                // Keys are copied because ShowPopup can run completion actions at once, and those
                // remove entries from Events during the loop.
                var keys = Events.Keys.ToArray();
                foreach (var key in keys)
                {
                    var liveEventDefinition = Events[key].Definition;
                    if(!CanShowLevelChallenge(key, liveEventDefinition))
                    {
                        continue;
                    }
                    ShowPopup(key);
                }
                // Reset even when events were skipped; the next scene load start can raise it
                // again.
                ShowPopups = false;
            }
        }

        public bool CanShowEvents()
        {
            return Enabled && Events.Count > 0;
        }



        private void OnGSInitialized()
        {
            var eventService = GlobalState.EventService;
            // Unsubscribed first so this setup runs only once.
            eventService.RemoveEventHandler<GSInitializedEvent>(OnGSInitialized);
            definitions = GlobalState.Instance.Config.liveEventData.ToDictionary();
            eventService.Persistent.AddEventHandler<ApplicationPausedEvent>(OnPause);

            GlobalState.SceneService.OnStartLoading += () =>
            {
                // Once ShowPopups is true the event check is skipped. Otherwise Any stops at the
                // first event whose ShowPopup is true, and that getter can mark the complete popup
                // as shown.
                ShowPopups = ShowPopups || Events.Any(eventPair => eventPair.Value.ShowPopup);
                // Refreshing and surfacing run after the popup check, so events surfaced during
                // this load are not part of it.
                CheckForUpdates();
            };

            //Check scene to see if we can add additional handler for subscribing or unsubscribing events
            GlobalState.SceneService.OnFinishedLoading += () =>
            {
                inMap = SceneManager.GetActiveScene().name == "Scenes/Map";
                if (inMap)
                {
                    // Completion events are handled only after a map scene load, where they force
                    // the event's popup.
                    GlobalState.EventService.AddEventHandler<Events.LiveEventCompleteEvent>(OnLiveEventComplete);
                }
            };
        }

        /// <summary>
        /// Active event data is refreshed before surfacing, since IsEventAvailable reads the user's
        /// active events.
        /// </summary>
        private void CheckForUpdates()
        {
            //Update last active event data and subscribe to ongoing changes
            GlobalState.User.events.InitializeActiveEvents();

            SurfaceEvents();
        }

        private void OnLiveEventComplete(Events.LiveEventCompleteEvent gameEvent)
        {
            ShowPopup(gameEvent.eventKey, true);
        }

        private void ShowPopup(string eventKey)
        {
            ShowPopup(eventKey, false);
        }

        /// <summary>
        /// Nothing happens for an untracked key or while a tutorial is active. Otherwise the popup
        /// goes ahead the first time, when the event's ShowPopup asks for it, or when forced.
        /// </summary>
        private void ShowPopup(string eventKey, bool ForceShow)
        {
            if (this.Events.ContainsKey(eventKey) && !GlobalState.TutorialService.TutorialActive)
            {
                LiveEvent activeEvent = Events[eventKey];
                if (!activeEvent.PopupShowed || activeEvent.ShowPopup || ForceShow)
                {

                    List<Action> completeEvent = null;
                    //If the event is expired, has completed, or lost time, then close the event
                    if (!IsEventAvailable(activeEvent.ScheduleData) || activeEvent.TimeRemaining <= 0 || (activeEvent.Complete && activeEvent.Definition.endOnComplete))
                    {
                        completeEvent = new List<Action>() { () =>
                        {
                            this.Events.Remove(eventKey);
                            activeEvent.CompleteEvent();
                            if(activeEvent.Definition.type == QuestType.Win)
                            {
                                CompleteLevelUpChallenge();
                            }
                        } };
                    }

                    // With a popup, the action runs when the popup is closed or affirmed; without
                    // one it runs straight away, so finished events are still closed.
                    if (CanShowPopup(activeEvent))
                    {
                        activeEvent.PopupShowed = true;
                        EnqueueEventPopup(activeEvent, eventKey, completeEvent);
                    }
                    else if (completeEvent != null)
                    {
                        foreach (var complete in completeEvent)
                        {
                            complete();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The header checked follows the event state: complete first, then out of time, then in
        /// progress. An empty header blocks the popup, and so does the level up challenge cap rule.
        /// </summary>
        private bool CanShowPopup(LiveEvent activeEvent)
        {
            //Determine if the header text exists
            bool canShowPopup = true;
            if (activeEvent.Complete)
            {
                canShowPopup = !String.IsNullOrEmpty(activeEvent.Definition.headers.complete);
            }
            else if (activeEvent.TimeRemaining <= 0)
            {
                canShowPopup = !String.IsNullOrEmpty(activeEvent.Definition.headers.fail);
            }
            else
            {
                canShowPopup = !String.IsNullOrEmpty(activeEvent.Definition.headers.progress);
            }

            if (!CanShowLevelChallenge(activeEvent.ScheduleData.EventKey, activeEvent.Definition))
            {
                canShowPopup = false;
            }

            return canShowPopup;
        }

        private void EnqueueEventPopup(LiveEvent currentEvent, string eventKey, List<Action> completeEvent)
        {
            // If a popup for this key is already queued, nothing is added, including this call's
            // completion actions.
            foreach (PopupConfig popupConfig in GlobalState.PopupService.Queue)
            {
                if (popupConfig is LiveEvents.UI.LiveEventPopupConfig && (popupConfig as LiveEvents.UI.LiveEventPopupConfig).eventKey == eventKey)
                {
                    return;
                }
            }

            // The first time popup is queued once, before the event popup; both carry the same
            // completion list.
            if (currentEvent.IsFirstRun && currentEvent.Definition.firstTimePopup != PopupType.None)
            {
                currentEvent.IsFirstRun = false;
                GlobalState.PopupService.Enqueue(new LiveEvents.UI.LiveEventPopupConfig() { Type = currentEvent.Definition.firstTimePopup, eventKey = eventKey, closeActions = completeEvent, affirmativeActions = completeEvent });
            }

            if (currentEvent.Definition.eventPopupType != PopupType.None)
            {
                GlobalState.PopupService.Enqueue(new LiveEvents.UI.LiveEventPopupConfig() { Type = currentEvent.Definition.eventPopupType, eventKey = eventKey, closeActions = completeEvent, affirmativeActions = completeEvent });
            }
        }

        private void OnPause(ApplicationPausedEvent gameEvent)
        {
            if (inMap)
            {
                // Shows events in the map when popups are pending or when the app is pausing,
                // unless input is blocked.
                if (ShowPopups || gameEvent.paused)
                {
                    if (!GlobalState.Blockade.InputBlocked)
                    {
                        ShowEvents();
                    }
                }
            }
        }

        private void SurfaceEvents()
        {
            if (Enabled)
            {
                // Track each scheduled event that is available and not tracked yet
                for (int i = 0, length = ScheduledEvents.Count; i < length; i++)
                {
                    var eventData = ScheduledEvents[i];
                    if (IsEventAvailable(eventData) && !Events.ContainsKey(eventData.EventKey))
                    {
                        // Every available scheduled eventID needs a definition; the dictionary
                        // indexer throws KeyNotFoundException otherwise.
                        var eventDefinition = definitions[eventData.eventID];
                        // The loop index becomes the schedule index LiveEvent uses to find its
                        // ScheduleData.
                        Events[eventData.EventKey] = new LiveEvent(i, eventDefinition);
                        CheckForLostProgress(eventData.EventKey);

                        //Now that we have the event, check to see if it has a level limit, as that determines when the event finishes
                        if (eventDefinition.type == QuestType.Win)
                        {
                            var shouldShowLevelUpChallenge = false;
                            // If you are beyond the range of the bottom part of the mask, then hide this live event
                            var potentialLevel = Events[eventData.EventKey].Thresholds[Events[eventData.EventKey].Thresholds.Count - 1].amount + GlobalState.User.maxLevel;
                            // Same cap rule as CanShowLevelChallenge, applied when the event is
                            // first tracked.
                            if (GlobalState.User.maxLevel < GlobalState.Instance.Config.level.maxLevel - 20 && potentialLevel < GlobalState.Instance.Config.level.maxLevel)
                            {
                                shouldShowLevelUpChallenge = true;
                            }

                            if (shouldShowLevelUpChallenge)
                            {
                                currentLevelUpChallenge = Events[eventData.EventKey];
                                // Both avatar events attempt a claim, so a reached threshold is
                                // claimed once movement or new-map clearing ends.
                                GlobalState.EventService.Persistent.AddEventHandler<AvatarDoneMovingEvent>(ClaimReward);
                                GlobalState.EventService.Persistent.AddEventHandler<AvatarDoneClearingNewMapEvent>(ClaimReward);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A pending normal level loss takes one point off win streak progress, never going below
        /// zero. The flag is cleared here, when a win streak event is tracked, so it counts once.
        /// The Progress setter ignores the change while the event is complete.
        /// </summary>
        private void CheckForLostProgress(string key)
        {
            //If the config is set to lose the VIP points on lose level, then go ahead and adjust VIP progress here
            if (GlobalState.User.normalLoseLevel && Events[key].Definition.type == QuestType.WinStreak)
            {
                if (Events[key].Progress > 0)
                {
                    Events[key].Progress--;
                }
                GlobalState.User.normalLoseLevel = false;
            }
        }

        /// <summary>
        /// Only the next threshold to collect is checked. The popup config is built before
        /// CollectThreshold, which advances ThresholdIndex, so the popup shows the claimed
        /// threshold and its rewards.
        /// </summary>
        private void ClaimReward()
        {
            if (currentLevelUpChallenge != null && currentLevelUpChallenge.CanCollectThreshold(currentLevelUpChallenge.ThresholdIndex))
            {
                GlobalState.PopupService.EnqueueInFront(new LevelUpChallengeRewardClaimPopupConfig()
                {
                    Type = PopupType.LevelUpChallengeRewardClaim,
                    threshold = currentLevelUpChallenge.ThresholdIndex,
                    rewardTextKey = currentLevelUpChallenge.Definition.translations.reward,
                    rewards = currentLevelUpChallenge.GetCurrentThreshold().rewards
                });
                currentLevelUpChallenge.CollectThreshold(currentLevelUpChallenge.ThresholdIndex);
                GlobalState.EventService.Dispatch(new LevelUpChallengeRewardClaimedEvent());
            }
        }

        private void CompleteLevelUpChallenge()
        {
            // Cleared before the dispatch, so handlers of the completion event already see no
            // current challenge.
            currentLevelUpChallenge = null;
            GlobalState.EventService.Dispatch(new LevelUpChallengeCompleteEvent());
        }

        /// <summary>
        /// An event is available when it is inside its level range and date window and not
        /// completed. Outside that, an event the user already has an active entry for still counts
        /// if that entry has passed its end date, run out of time or completed. This keeps it
        /// listed until ShowPopup closes it.
        /// </summary>
        private bool IsEventAvailable(ScheduleData scheduleData)
        {
            var user = GlobalState.User;
            var hasOngoingEndDate = false;
            var isScheduledForToday = user.IsMaxLevelInRange(scheduleData.minimumLevel, scheduleData.maximumLevel)
                && DateTimeUtil.IsNowInRange(scheduleData.startDate, scheduleData.endDate)
                && !user.events.IsComplete(scheduleData);
            if (!isScheduledForToday)
            {
                if (user.events.activeEvents.ContainsKey(scheduleData.EventKey))
                {
                    var progress = user.events.activeEvents[scheduleData.EventKey];
                    var unixCurrentTime = DateTimeUtil.GetUnixTime();
                    hasOngoingEndDate = unixCurrentTime >= progress.endDate || progress.remainingTime <= 0 || user.events.IsComplete(progress);
                }
            }
            return hasOngoingEndDate || isScheduledForToday;
        }
    }
}
