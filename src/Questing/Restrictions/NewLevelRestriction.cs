/*
 * Reuses the inherited restart snapshot and passes, whatever the event or target, only when the
 * level's stored score was zero.
 */
namespace Questing.Restrictions
{
    using Analytics.Events;

    [QuestRestriction(QuestRestrictionType.New)]
    public class NewLevelRestriction : HighScoreRestriction
    {
        public NewLevelRestriction()
        {
        }

        public override bool Pass(GameEvent gameEvent, int target)
        {
            return currentScore == 0;
        }
    }
}
