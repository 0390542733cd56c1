/*
 * Supplies a social request's requestID under the key request_id, casting the GameEvent parameter
 * to SocialRequestEvent to reach the field.
 */
namespace Analytics.Data
{
  using Analytics.Events;

  public class SocialRequestDataSource : BaseAnalyticsDataSource
  {
    const string KEY = "request_id";

    public SocialRequestDataSource()
    {
    }

    [DataProvider(KEY)]
    private object RequestID(GameEvent gameEvent)
    {
      return (gameEvent as SocialRequestEvent).requestID;
    }
  }
}
