namespace GameConfig
{
	/// <summary>
	/// Config.level: the highest level of the game.
	/// </summary>
	public class LevelConfig
	{
		public int maxLevel;
	}
}
