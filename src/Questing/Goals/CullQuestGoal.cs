/*
 * Clear goal that counts only bubbles cleared with the Cull death type.
 */
namespace Questing.Goals
{
	public class CullQuestGoal : TypedClearQuestGoal
	{
		protected override BubbleDeathType DeathType { get { return BubbleDeathType.Cull; } }
	}
}
