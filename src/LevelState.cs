/// <summary>
/// The running numbers of the level being played.
/// </summary>
public class LevelState
{
	public int levelNumber;

	public long score;

	public int initialBubbles;

	public int wsExtraBubbles { get; set; }

	public void AddInitialBubbles(int amount)
	{
		initialBubbles += amount;
	}
}
