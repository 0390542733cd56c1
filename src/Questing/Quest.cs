namespace Questing {
  /// <summary>
  /// A quest the player has running; StartDate is its unix start time.
  /// </summary>
  public class Quest {
    public long StartDate;
  }
}
