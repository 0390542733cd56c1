/*
 * Quest goal whose progress comes from GoalIncrementEvent through BaseQuestGoal.
 */
namespace Questing.Goals
{
	public class GetQuestGoal : BaseQuestGoal<GoalIncrementEvent>
	{
	}
}
