/*
 * Lets a quest step count only when a round ends with a score above the current level's stored
 * score, captured at restart.
 */
namespace Questing.Restrictions
{
    using Analytics.Events;

    [QuestRestriction(QuestRestrictionType.Score)]
    public class HighScoreRestriction : BaseRestriction
    {
        protected long currentScore;

        public HighScoreRestriction()
        {
        }

        public override void Restart()
        {
            var currentLevel = GlobalState.SceneService.LevelNumber;
            currentScore = GlobalState.User.levels[currentLevel].score;
        }

        public override bool Pass(GameEvent gameEvent, int target)
        {
            // Expects a RoundEndEvent; the target argument is ignored.
            return currentScore < ((RoundEndEvent)gameEvent).Score;
        }
    }
}
