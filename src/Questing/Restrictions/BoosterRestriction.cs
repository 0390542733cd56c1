/*
 * Passes booster activation events whose booster type is configured. Casting any other event type
 * throws.
 */
using Analytics.Events;
using Model.Boosters;

namespace Questing.Restrictions {
  [QuestRestriction(QuestRestrictionType.Booster)]
  public class BoosterRestriction : BaseTypedRestriction<BoosterType> {
    protected override BoosterType GetTypeFromEvent(GameEvent gameEvent) { return ((BoosterActivatedEvent)gameEvent).type; }
  }
}
