/*
 * Splits a VolumeChangedEvent into two analytics values, its id under config_id and its value
 * under config_val, and each value is read by its own provider method.
 */
namespace Analytics.Data
{
  using Analytics.Events;

  public class VolumeDataSource : BaseAnalyticsDataSource
  {
    const string CONFIG_ID = "config_id";
    const string CONFIG_VAL = "config_val";

    public VolumeDataSource()
    {}

    [DataProvider(CONFIG_ID)]
    private object ConfigID(VolumeChangedEvent gameEvent)
    {
      return gameEvent.id;
    }

    [DataProvider(CONFIG_VAL)]
    private object Volume(VolumeChangedEvent gameEvent)
    {
      return gameEvent.value;
    }
  }
}
