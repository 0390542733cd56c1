/*
 * Quest goal whose progress comes from BubbleClearedEvent through BaseQuestGoal.
 */
namespace Questing.Goals
{
	public class ClearQuestGoal : BaseQuestGoal<BubbleClearedEvent>
	{
	}
}
