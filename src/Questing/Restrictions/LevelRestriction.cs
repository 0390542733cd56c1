/*
 * Passes only while the level number recorded at the last restart equals the quest's target level.
 */
namespace Questing.Restrictions
{
    using Analytics.Events;
    using Service;

    [QuestRestriction(QuestRestrictionType.Level)]
    public class LevelRestriction : BaseRestriction
    {
        private int currentLevel;

        public LevelRestriction()
        {
        }

        public override bool ForceComplete
        {
            get { return true; }
        }

        public override void Restart()
        {
            // Snapshot taken at restart; a later level change is not seen until Restart runs
            // again.
            currentLevel = GlobalState.SceneService.LevelNumber;
        }

        public override bool Pass(GameEvent gameEvent, int target)
        {
            return currentLevel == target;
        }
    }
}
