/*
 * Passes only if the current bubble touched a wall: a wall touch sets the flag and each new fire
 * clears it.
 */
namespace Questing.Restrictions
{
    using Analytics.Events;
    using Service;

    [QuestRestriction(QuestRestrictionType.WallBounce)]
    public class WallBounceRestriction : BaseRestriction
    {
        private bool hasBounced;

        public WallBounceRestriction()
        {
        }

        public override void Restart()
        {
            var eventService = GlobalState.EventService;
            eventService.AddEventHandler<BubbleWallTouchEvent>(() => { hasBounced = true; });
            // Clearing on fire keeps a bounce from an earlier shot from counting for the next one.
            eventService.AddEventHandler<BubbleFiredEvent>(() => { hasBounced = false; });
        }

        public override bool Pass(GameEvent gameEvent, int target)
        {
            return hasBounced;
        }
    }
}
