namespace LevelEditor.Manipulator {
  /// <summary>
  /// One change the manipulator makes at a grid position.
  /// </summary>
  public interface ManipulatorAction {
    void Perform(LevelManipulator manipulator, GridPosition position);
  }
}
