/*
 * Quest goal whose progress comes from BubbleMatchedEvent through BaseQuestGoal.
 */
namespace Questing.Goals
{
	public class MatchQuestGoal : BaseQuestGoal<BubbleMatchedEvent>
	{
	}
}
