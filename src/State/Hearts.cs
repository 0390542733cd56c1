namespace State {
  // Lives: one is needed to enter a level. Unlimited lives last until their end time.
  public class Hearts : PersistableStateHandler {
    private const string QUANTITY = "quantity";
    private const string UNLIMITED_UNTIL = "unlimitedUntil";
    private const string GOLDEN_HEART = "goldenHeart";

    // A new player starts with a full set of lives.
    private const long START_QUANTITY = 5L;

    public Hearts() {}

    public long quantity {
      get { return GetValue<long>(QUANTITY, START_QUANTITY); }
      set {
        SetValue<long>(QUANTITY, value, true);
        GlobalState.EventService.Dispatch(new GoldenHeart.HeartsChangedEvent());
      }
    }

    /// <summary>
    /// Unix time in seconds until which lives are unlimited.
    /// </summary>
    public long unlimitedUntil {
      get { return GetValue<long>(UNLIMITED_UNTIL, 0L); }
    }

    public bool UnlimitedLives {
      get { return Util.DateTimeUtil.GetUnixTime() < unlimitedUntil; }
    }

    /// <summary>
    /// Lives are unlimited for the given number of seconds from now.
    /// </summary>
    public void ActivateUnlimitedLives(int seconds) {
      SetValue<long>(UNLIMITED_UNTIL, Util.DateTimeUtil.GetUnixTime() + seconds, true);
      GlobalState.EventService.Dispatch(new GoldenHeart.HeartsChangedEvent());
    }

    /// <summary>
    /// Whether the golden heart booster is engaged.
    /// </summary>
    public bool GoldenHeartIsActive {
      get { return GetValue<bool>(GOLDEN_HEART, false); }
      set {
        SetValue<bool>(GOLDEN_HEART, value, true);
        GlobalState.EventService.Dispatch(new GoldenHeart.GoldenHeartActivateEvent(value));
      }
    }
  }
}
