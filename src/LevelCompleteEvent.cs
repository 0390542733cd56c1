/// <summary>
/// Sent when a level ends; number is below 0 for a side level.
/// </summary>
public class LevelCompleteEvent : GameEvent
{
	public int number;

	public LevelCompleteEvent(int number, LevelResult result)
	{
		this.number = number;
		Result = result;
	}

	public LevelResult Result { get; private set; }

	public bool Won
	{
		get { return Result == LevelResult.Win; }
	}
}
