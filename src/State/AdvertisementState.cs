namespace State {
  // When the player last finished a rewarded ad.
  public class AdvertisementState : PersistableStateHandler {
    private const string LAST_PRE_LEVEL_AD = "lastPreLevelAd";

    public AdvertisementState() {}

    /// <summary>
    /// Unix time in seconds.
    /// </summary>
    public long lastPreLevelAd {
      get { return GetValue<long>(LAST_PRE_LEVEL_AD, 0L); }
      set { SetValue<long>(LAST_PRE_LEVEL_AD, value, true); }
    }
  }
}
