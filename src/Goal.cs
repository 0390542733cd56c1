/// <summary>
/// A level's goal: what kind, and how many are still to get.
/// </summary>
public class Goal
{
	public enum GoalType
	{
		Clear,
		Rescue,
		Collect,
		BossMode
	}

	public Goal(GoalType type, int remaining)
	{
		Type = type;
		Remaining = remaining;
	}

	public GoalType Type { get; private set; }

	public int Remaining { get; set; }

	public override string ToString()
	{
		return Remaining.ToString();
	}
}
