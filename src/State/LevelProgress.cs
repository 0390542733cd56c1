/*
 * One level's counters, read from and written to that level's own dictionary inside the user
 * state's levels container. Every setter persists, so a changed value reaches the callback the
 * handler was built with, and the user state gets saved.
 */
namespace State {
  // The user's record of one level.
  public class LevelProgress : StateHandler {
    private const string ATTEMPTS = "attempts";
    private const string SCORE = "score";
    private const string STARS = "stars";
    private const string TIMES_LOST = "timesLost";
    private const string PGB_TIMES_PER_LEVEL = "pgb_timesPerLevel";

    /// <summary>
    /// The parameterless constructor lets BuildStateHandlerWithKeyAndCallback create the handler
    /// with new T().
    /// </summary>
    public LevelProgress() {}

    public int attempts {
      get { return GetValue<int>(ATTEMPTS, 0); }
      set { SetValue<int>(ATTEMPTS, value, true); }
    }

    public long score {
      get { return GetValue<long>(SCORE, 0L); }
      set { SetValue<long>(SCORE, value, true); }
    }

    public long stars {
      get { return GetValue<long>(STARS, 0L); }
      set { SetValue<long>(STARS, value, true); }
    }

    public int timesLost {
      get { return GetValue<int>(TIMES_LOST, 0); }
      set { SetValue<int>(TIMES_LOST, value, true); }
    }

    public int pgb_timesPerLevel {
      get { return GetValue<int>(PGB_TIMES_PER_LEVEL, 0); }
      set { SetValue<int>(PGB_TIMES_PER_LEVEL, value, true); }
    }
  }
}
