/*
 * Quest goal driven by BubbleMatchedEvent, adding nothing beyond BaseQuestGoal.
 */
namespace Questing.Goals
{
	public class PersistQuestGoal : BaseQuestGoal<BubbleMatchedEvent>
	{
	}
}
