/// <summary>
/// One of a level's goals.
/// </summary>
public class Goal
{
	public enum GoalType
	{
		BossMode
	}

	public Goal(GoalType type)
	{
		Type = type;
	}

	public GoalType Type { get; private set; }
}
