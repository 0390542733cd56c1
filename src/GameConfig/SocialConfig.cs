namespace GameConfig
{
	public class SocialConfig
	{
		/// <summary>
		/// The Facebook user fields read for analytics, as a Graph API field list ("id,name").
		/// </summary>
		public string userAnalyticsData;
	}
}
