/*
 * Fills the level_cd key: GetData hands the event to GetDataForEventType, and two relay-tagged
 * methods supply values, the user's max level for any GameEvent and the elapsed time for item load
 * start and end events.
 */
using Analytics.Events;

namespace Analytics.Data
{
    public sealed class LevelCDContextualDataSource : ContextualDataSource
    {
        private const string KEY = "level_cd";

        public LevelCDContextualDataSource()
            : base()
        {

        }

        [DataProvider(KEY)]
        protected override object GetData(GameEvent gameEvent)
        {
            return GetDataForEventType(gameEvent);
        }

        [ContextualDataRelay(KEY, typeof(GameEvent))]
        private object MaxLevel(GameEvent gameEvent)
        {
            return GlobalState.User.maxLevel;
        }

        [ContextualDataRelay(KEY, typeof(ItemLoadStartEvent), typeof(ItemLoadEndEvent))]
        private object ItemLoadTime(ItemLoadEvent gameEvent)
        {
            return gameEvent.time;
        }
    }
}
