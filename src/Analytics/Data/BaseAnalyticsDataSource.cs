namespace Analytics.Data
{
	/// <summary>
	/// Base of the analytics data sources. Service.AnalyticsService creates one of each and calls
	/// their [DataProvider] methods to fill the payload of every analytics event.
	/// </summary>
	public abstract class BaseAnalyticsDataSource
	{
	}
}
