namespace LevelEditor {
  /// <summary>
  /// Asks to leave the level being play-tested for the scene it was started from.
  /// </summary>
  public class TransitionToReturnSceneEvent : GameEvent {
  }
}
