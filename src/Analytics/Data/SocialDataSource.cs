/*
 * Supplies a social event's socialRef under the key social_ref, casting the GameEvent parameter to
 * SocialEvent to reach the field.
 */
namespace Analytics.Data
{
  using Analytics.Events;

  public class SocialDataSource : BaseAnalyticsDataSource
  {
    const string REF = "social_ref";

    public SocialDataSource()
    {
    }

    [DataProvider(REF)]
    private object SocialRef(GameEvent gameEvent)
    {
      return (gameEvent as SocialEvent).socialRef;
    }
  }
}
