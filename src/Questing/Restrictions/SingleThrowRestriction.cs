/*
 * Counts Pass calls since the last fired bubble and passes once the count reaches the target;
 * firing resets the count.
 */
namespace Questing.Restrictions
{
    using Analytics.Events;
    using Service;

    [QuestRestriction(QuestRestrictionType.SingleThrow)]
    public class SingleThrowRestriction : BaseRestriction
    {
        private int count;

        public SingleThrowRestriction()
        {
        }

        public override bool ForceComplete
        {
            get { return true; }
        }

        public override void Restart()
        {
            count = 0;

            GlobalState.EventService.AddEventHandler<BubbleFiredEvent>(() => { count = 0; });
        }

        public override bool Pass(GameEvent gameEvent, int target)
        {
            ++count;
            // With target 3, the third call without an intervening fire passes.
            return count >= target;
        }
    }
}
