using System;
using System.Collections.Generic;
using System.Linq;
using Analytics.Events;
using LiveEvents.LevelUpChallenge.Events;
using LiveEvents.Model;
using Questing;
using Questing.Goals;
using UnityEngine;
using Util;

namespace LiveEvents
{
    /// <summary>
    /// Defines progression of this Live event within the current event from the scheduler
    /// </summary>
    public sealed class LiveEvent
    {
        /// <summary>
        /// Zero means not yet computed; Target fills it lazily from the largest threshold amount.
        /// </summary>
        private int target = 0;
        private QuestGoal goal;
        private bool hasProgressed;
        private int scheduleIndex;
        private bool popupShowed;
        private long userMaxLevel;

        public bool PopupShowed
        {
            get { return popupShowed; }
            set { popupShowed = value; }
        }
        /// <summary>
        /// This is set in the LevelUpChallenge:FinishUserStateChange event which should only happen once
        /// </summary>
        public long StartedAtLevel { get { return State.startedAtLevel; } }

        /// <summary>
        /// Target user data information for how to display this event
        /// </summary>
        public LiveEventDefinition Definition { get; private set; }

        /// <summary>
        /// Scheduling information for this run of an event showing start date and end date as well as threshold amounts
        /// </summary>
        public ScheduleData ScheduleData
        {
            get
            {
                // Reads the schedule list by position each time, so it depends on that list
                // keeping its order for the event's lifetime.
                return GlobalState.LiveEventService.ScheduledEvents[scheduleIndex];
            }
        }

        /// <summary>
        /// Event task ID for analytics
        /// </summary>
        public string TaskID
        {
            get
            {
                return ScheduleData.EventKey;
            }
        }

        public List<ThresholdData> Thresholds { get { return ScheduleData.thresholds; } }

        /// <summary>
        /// Clamped to the last threshold, so after everything is collected (nextToCollect == Count)
        /// it still indexes a valid entry.
        /// </summary>
        public int ThresholdIndex { get { return Math.Min((int)State.nextToCollect, Thresholds.Count - 1); } }

        /// <summary>
        /// For when the event started - helpful for when an event is revived
        /// </summary>
        public long StartDate { get { return State.startedAt; } }

        /// <summary>
        /// This will just return whatever remaining time was last updated to the scheduler, updated through EventMonitorUI
        /// to use real time, see UpdateTimeRemaining function for more
        /// </summary>
        public long TimeRemaining
        {
            get
            {
                return GlobalState.User.events.IsComplete(ScheduleData) ? 0 : State.remainingTime;
            }
        }

        public int PreviousProgress { get; private set; }

        /// <summary>
        /// Events whose definition sets canComplete to false never count as complete, whatever
        /// their progress.
        /// </summary>
        public bool Complete { get { return Definition.canComplete && Progress >= Target; } }

        public int Target
        {
            get
            {
                if (target <= 0)
                {
                    target = ScheduleData.thresholds.Max(threshold => threshold.amount);
                }

                return target;
            }
        }

        public int Progress
        {
            get { return (int)State.progress; }
            set
            {
                // Progress freezes once complete, and is capped at Target, e.g. Target 10 and
                // value 12 stores 10.
                if (!Complete)
                {
                    hasProgressed |= value > Progress;
                    State.progress = Math.Min(value, Target);
                }
            }
        }

        public bool HasProgressed
        {
            // Reading this consumes the flag: a second read returns false until progress rises
            // again.
            get
            {
                bool hasProgressed = this.hasProgressed;
                this.hasProgressed = false;
                return hasProgressed;
            }
        }

        public bool ShowPopup
        {
            get
            {
                // Goes true on completion with endOnComplete or on timeout; a first completion
                // also forces it once through completePopupShown.
                bool showPopup = Complete && Definition.endOnComplete || TimeRemaining <= 0;
                if (Complete && !State.Completed && !State.completePopupShown)
                {
                    showPopup = true;
                    State.completePopupShown = true;
                }
                return showPopup;
            }
        }

        public bool IsFirstRun
        {
            get { return State.firstRun; }
            set { State.firstRun = value; }
        }

        /// <summary>
        /// Progress is kept in user data keyed by event key and ID, so it outlives this object and
        /// is shared by any LiveEvent on the same key.
        /// </summary>
        private LiveEvents.State.LiveEventProgress State { get { return GlobalState.User.events.GetProgress(ScheduleData.EventKey, ScheduleData.eventID); } }

        public LiveEvent(int scheduleIndex, LiveEventDefinition definition)
        {
            this.Definition = definition;
            this.scheduleIndex = scheduleIndex;
            // A zero endDate marks fresh user state, so the schedule's end date and the global
            // flag are copied in only once.
            if (State.endDate == 0)
            {
                State.endDate = ScheduleData.endDate;
                State.global = Definition.global;
            }
            goal = QuestGoalFactory.CreateQuestGoal(Definition.type);
            goal.Initialize(Definition.restrictions, Target);
            ResetPreviousProgress();

            // A completed event never subscribes, so restored finished events stop taking
            // progress.
            if (!Complete)
            {
                var eventService = GlobalState.EventService;
                eventService.Persistent.AddEventHandler<PreLevelLoadedEvent>(OnLevelLoaded);
                eventService.Persistent.AddEventHandler<RoundEndEvent>(OnRoundEnd);
                eventService.Persistent.AddEventHandler<FinishUserStateChangeEvent>(OnUserStateChange);
                eventService.Persistent.AddEventHandler<LevelUpEvent>(OnLevelUp);
            }

            if (!string.IsNullOrEmpty(definition.eventPrefab))
            {
                // Optional driver prefab; each LiveEventInitializer on it is handed this event
                // once the asset loads asynchronously.
                GlobalState.AssetService.LoadAssetAsync<GameObject>("LiveEvents/Drivers/" + definition.eventPrefab, (GameObject prefab) =>
                {
                    GameObject eventInitObject = GameObject.Instantiate(prefab);
                    var liveEventInitializers = eventInitObject.GetComponents<LiveEventInitializer>();
                    foreach (var init in liveEventInitializers)
                    {
                        init.Initialize(this);
                    }
                });
            }

            // The start level is captured only the first time; later builds keep the stored value.
            if (State.startedAtLevel == 0)
            {
                State.startedAtLevel = GlobalState.User.maxLevel;
            }
            userMaxLevel = GlobalState.User.maxLevel;
        }

        public void CompleteEvent()
        {
            // Handlers go first, so no round end after this point can add progress.
            RemoveHandlers();
            State.Completed = true;
            GlobalState.User.events.CompleteEvent(ScheduleData.EventKey, ScheduleData.eventID);
        }

        /// <summary>
        /// See if the progress is great than the threshold amount
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool IsThresholdComplete(int index)
        {
            return Progress >= Thresholds[index].amount;
        }

        /// <summary>
        /// See if you are past the index of this threhold
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool IsThresholdCollected(int index)
        {
            return State.nextToCollect > index;
        }

        /// <summary>
        /// Determine if the the threshold progression is complete and
        /// that the threshold is not collected
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool CanCollectThreshold(int index)
        {
            return Thresholds.Count > index && !IsThresholdCollected(index) && IsThresholdComplete(index);
        }

        /// <summary>
        /// Proceed to the next threshold level to collect and send any rewards accordingly
        /// </summary>
        /// <param name="index"></param>
        public void CollectThreshold(int index)
        {
            // The counter moves first and the rewards come from the given index, so index should
            // equal the current nextToCollect.
            IncrementThreshold();
            ThresholdData threshold = Thresholds[index];

            //We don't want to grant the in level rewards since the Wins will already give those!
            if (Definition.type != QuestType.WinStreak)
            {
                foreach (var thresholdReward in threshold.rewards)
                {
                    GlobalState.RewardService.Create(thresholdReward.reward).Apply(thresholdReward.amount);
                    GlobalState.EventService.Dispatch(new BonusReceivedEvent(string.Format("event_{0}", thresholdReward.reward), thresholdReward.amount));
                }
            }

            if (!Complete)
            {
                GlobalState.EventService.Dispatch(new TaskStartedEvent(TaskID, TaskType.LiveEvent));
            }
        }

        /// <summary>
        /// Update the current threshold level and determine if we need to send
        /// an event for new starting analytics
        /// </summary>
        public void SetThresholdToCurrentProgress()
        {
            long oldThreshold = State.nextToCollect;
            // At full progress every threshold is treated as collectable, so nextToCollect moves
            // past the last index.
            if (Progress == Target)
            {
                State.nextToCollect = Thresholds.Count;
            }
            else
            {
                // Otherwise the first threshold still above progress is next; if none is above,
                // nextToCollect keeps its old value.
                for (int i = 0; i < Thresholds.Count; i++)
                {
                    if (Progress < Thresholds[i].amount)
                    {
                        State.nextToCollect = i;
                        break;
                    }
                }
            }
            if (State.nextToCollect != oldThreshold && !Complete)
            {
                GlobalState.EventService.Dispatch(new TaskStartedEvent(TaskID, TaskType.LiveEvent));
            }
        }

        /// <summary>
        /// Acquire the current threshold data
        /// </summary>
        /// <returns></returns>
        public ThresholdData GetCurrentThreshold()
        {
            return Thresholds[ThresholdIndex];
        }

        /// <summary>
        /// Makes using the progressIncreasedEffect possible. If not called, progress will not be marked as increased after last collection
        /// </summary>
        public void ResetPreviousProgress()
        {
            // -1 means no baseline, so no increase effect is shown until UpdateProgress records
            // one.
            PreviousProgress = -1;
        }

        /// <summary>
        /// Adds handles for when the timer begins to run
        /// </summary>
        public void SendViewedAnalytics()
        {
            // Only the first view sets the start time and sends the start analytics.
            if (State.startedAt == 0)
            {
                State.startedAt = DateTimeUtil.GetUnixTime();
                GlobalState.EventService.Dispatch(new TaskStartedEvent(TaskID, TaskType.LiveEvent));
            }
        }

        /// <summary>
        /// Remove all event handlers except for Analytics
        /// </summary>
        public void RemoveHandlers()
        {
            // Level-up and user state handlers stay attached, because the start level offset still
            // depends on them.
            var eventService = GlobalState.EventService;
            eventService.RemoveEventHandler<PreLevelLoadedEvent>(OnLevelLoaded);
            eventService.RemoveEventHandler<RoundEndEvent>(OnRoundEnd);
        }

        private void IncrementThreshold()
        {
            if (State.nextToCollect < Thresholds.Count)
            {
                State.nextToCollect++;
            }
        }

        private void DecrementTheshold()
        {
            if (State.nextToCollect > 0)
            {
                State.nextToCollect--;
            }
        }

        private void OnLevelLoaded()
        {
            // Handler is one-shot; OnRoundEnd registers it again for the next level.
            GlobalState.EventService.RemoveEventHandler<PreLevelLoadedEvent>(OnLevelLoaded);
            if (Complete)
            {
                RemoveHandlers();
            }
            else
            {
                goal.Restart();
            }
            ResetPreviousProgress();
        }

        private void OnRoundEnd(RoundEndEvent gameEvent)
        {
            GlobalState.EventService.Persistent.AddEventHandler<PreLevelLoadedEvent>(OnLevelLoaded);
            if (gameEvent.Result == LevelResult.Lose || gameEvent.Result == LevelResult.Quit)
            {
                UpdateLoseProgress();
            }
            else if (gameEvent.Result == LevelResult.Win)
            {
                UpdateProgress();
            }
        }

        private void UpdateLoseProgress()
        {
            if (Definition.progressOnLose)
            {
                UpdateProgress();
            }
        }

        private void UpdateProgress()
        {
            // Win-type progress is left alone while side content is open, since side content wins
            // count it elsewhere.
            if (Definition.type == QuestType.Win && SideContent.OpenSideContentMap.InMap())
            {
                // we don't want to update progress on normal level Wins, its already updated on side content wins
                return;
            }
            // The baseline is recorded before adding, so the UI can animate from the old value.
            PreviousProgress = Progress;
            Progress += goal.Progress;
            if (goal.Progress > 0)
            {
                GlobalState.EventService.Dispatch(new TaskProgressEvent(TaskID, TaskType.LiveEvent));
            }
        }

        private void OnLevelUp(LevelUpEvent gameEvent)
        {
            userMaxLevel = GlobalState.User.maxLevel;
        }

        private void OnUserStateChange(FinishUserStateChangeEvent gameEvent)
        {
            // Only the challenge's own handler shifts it; every event registers this handler.
            if (GlobalState.LiveEventService.CurrentLevelUpChallenge != this)
            {
                return;
            }

            // A jump of more than one level means the user state was replaced (not a normal
            // level-up), so the challenge start level is shifted.
            if (Math.Abs((GlobalState.User.maxLevel - userMaxLevel)) > 1)
            {
                GlobalState.LiveEventService.CurrentLevelUpChallenge.OffsetEventStartLevelAfterUserUpdate(userMaxLevel, GlobalState.User.maxLevel);
            }
        }

        public void OffsetEventStartLevelAfterUserUpdate(long oldMaxLevel, long newMaxLevel)
        {
            GlobalState.EventService.RemoveEventHandler<FinishUserStateChangeEvent>(OnUserStateChange);
            GlobalState.EventService.RemoveEventHandler<LevelUpEvent>(OnLevelUp);
            // The offset into the challenge is kept, e.g. started 40, old max 45, new max 60 gives
            // a start of 55.
            State.startedAtLevel = newMaxLevel - (oldMaxLevel - State.startedAtLevel);
        }

        public void DebugOffsetEventStartLevelAfterUserUpdate()
        {
            if (GlobalState.LiveEventService.CurrentLevelUpChallenge == null)
            {
                return;
            }
            GlobalState.LiveEventService.CurrentLevelUpChallenge.OffsetEventStartLevelAfterUserUpdate(userMaxLevel, GlobalState.User.maxLevel);
        }
    }
}
