namespace FTUE {
  /// <summary>
  /// When a tutorial shows: as its level starts, or on the map.
  /// </summary>
  public enum TutorialTrigger {
    LevelStart,
    Map
  }
}
