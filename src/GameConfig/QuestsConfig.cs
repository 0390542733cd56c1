namespace GameConfig
{
	/// <summary>
	/// Config.quests: whether quests are on, and the hours left under which the quest timers
	/// show that time is running out.
	/// </summary>
	public class QuestsConfig
	{
		public bool enabled;
		public float lowHoursThreshold;
	}
}
