namespace Host
{
	/// <summary>
	/// The in-process PVP server reads the player's score, as the backend reads it from the
	/// player's saved progress: the max level.
	/// </summary>
	public static class PVPBackend
	{
		public static void Register()
		{
			gs.PVPServer.PlayerScore = () => GlobalState.User.maxLevel;
		}
	}
}
