namespace FTUE {
  /// <summary>
  /// How the player's level is compared with a tutorial's level.
  /// </summary>
  public enum ComparerType {
    Equals,
    GreaterOrEquals
  }
}
