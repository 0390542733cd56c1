/*
 * Clear goal that counts only bubbles cleared with the Pop death type.
 */
namespace Questing.Goals
{
	public class PopQuestGoal : TypedClearQuestGoal
	{
		protected override BubbleDeathType DeathType { get { return BubbleDeathType.Pop; } }
	}
}
