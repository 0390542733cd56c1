/// <summary>
/// Sent when a level goal moves one step on.
/// </summary>
public class GoalIncrementEvent : GameEvent
{
	public GoalIncrementEvent(Goal goal)
	{
		Goal = goal;
	}

	public Goal Goal { get; private set; }
}
