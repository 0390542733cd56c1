namespace GameConfig
{
	/// <summary>
	/// Switches between versions of a screen under test.
	/// </summary>
	public class AbTestConfig
	{
		/// <summary>
		/// The PVP leaderboard shows each rank's final reward in its rows (and no rewards button).
		/// </summary>
		public bool pvpBindRewards;
	}
}
