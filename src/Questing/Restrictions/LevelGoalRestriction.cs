/*
 * Gives the typed base class the goal type of each event, which must be a GoalIncrementEvent for
 * the cast to succeed.
 */
namespace Questing.Restrictions
{
    using Analytics.Events;

    [QuestRestriction(QuestRestrictionType.Objective)]
    public class LevelGoalRestriction : BaseTypedRestriction<Goal.GoalType>
    {
        public LevelGoalRestriction()
        {
        }

        protected override Goal.GoalType GetTypeFromEvent(GameEvent gameEvent)
        {
            return ((GoalIncrementEvent)gameEvent).Goal.Type;
        }
    }
}
