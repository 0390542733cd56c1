// Stand-in for the gs backend SDK's analytics client, GS.Api.Analytics (until the social area's stubs/gs/Analytics.cs
// joins: then this file goes).
namespace gs
{
	public partial class Api
	{
		private analytics.Analytics m_Analytics;

		public analytics.Analytics Analytics
		{
			get { return m_Analytics ?? (m_Analytics = new analytics.Analytics()); }
		}
	}
}

namespace gs.analytics
{
	public partial class Analytics
	{
	}
}
