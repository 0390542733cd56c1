/*
 * Matches bubble model events by their model's bubble type against the configured types.
 */
namespace Questing.Restrictions {
  [QuestRestriction(QuestRestrictionType.BubbleType)]
  public class BubbleTypeRestriction : BaseTypedRestriction<BubbleType> {
    protected override BubbleType GetTypeFromEvent(GameEvent gameEvent) { return ((BubbleModelEvent)gameEvent).Model.type; }
  }
}
