/*
 * Supplies the timeSpan of a loading-times event as the analytics value under the key "timespan".
 */
namespace Analytics.Data
{
  using System;
  
  using Analytics.Events;

  public sealed class LoadingTimesDataSource : BaseAnalyticsDataSource
  {
    public LoadingTimesDataSource()
    {}

    [DataProvider("timespan")]
    private object TimeSpan (LoadingTimesTrackingEvent gameEvent)
    {
      return gameEvent.timeSpan;
    }
  }
}
