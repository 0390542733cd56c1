/*
 * Supplies the score key. Task progress events go through the base GetTaskData into the per-kind
 * overrides, while round end events read the score from the current level state. Of the task
 * kinds, live events and PVP give a value; quest and collection tasks give null.
 */
using Analytics.Events;
using System;

namespace Analytics.Data
{
    public class ScoreContextualDataSource : BaseTaskContextualDataSource
    {
        private const string SCORE = "score";

        public ScoreContextualDataSource()
            : base()
        {
        }

        [DataProvider(SCORE)]
        protected override object GetData(GameEvent gameEvent)
        {
            return GetDataForEventType(gameEvent);
        }

        [ContextualDataRelay(SCORE, typeof(TaskProgressEvent))]
        protected override object GetTaskData(BaseTaskEvent gameEvent)
        {
            return base.GetTaskData(gameEvent);
        }

        [ContextualDataRelay(SCORE, typeof(RoundEndEvent))]
        private object Score(RoundEndEvent gameEvent)
        {
            return Level.levelState.score;
        }

        protected override object GetLiveEventData(BaseTaskEvent gameEvent)
        {
            // Only side content and win streak live events report their progress as score; every
            // other live event type yields 0, not the null given for quests.
            LiveEvents.LiveEvent liveEvent = GetLiveEvent(gameEvent.TaskID);
            int score = 0;
            if (liveEvent.Definition.type == Questing.QuestType.SideContent || liveEvent.Definition.type == Questing.QuestType.WinStreak)
            {
                score = liveEvent.Progress;
            }

            return score;
        }

        protected override object GetQuestData(BaseTaskEvent gameEvent)
        {
            return null;
        }

        protected override object GetCollectionSetData(BaseTaskEvent gameEvent)
        {
            return null;
        }

        protected override object GetCollectionItemData(BaseTaskEvent gameEvent)
        {
            return null;
        }

        protected override object GetPVPData(BaseTaskEvent gameEvent)
        {
            // PVP score is the user's progress in PVP.
            return GlobalState.PVPService.User.Progress;
        }
    }
}
