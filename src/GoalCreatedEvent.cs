/// <summary>
/// Announces a newly created level goal and carries that Goal.
/// </summary>
public sealed class GoalCreatedEvent : GameEvent
{
	public GoalCreatedEvent(Goal goal)
	{
		Goal = goal;
	}

	public Goal Goal { get; private set; }
}
