namespace GameConfig
{
	/// <summary>
	/// Config.liveEvent.sideContentEventConfig: the level assets of the side map, in order.
	/// </summary>
	public class SideContentEventConfig
	{
		public string[] levels;
	}
}
