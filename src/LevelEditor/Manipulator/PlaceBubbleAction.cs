namespace LevelEditor.Manipulator {
  /// <summary>
  /// Puts a copy of the manipulator's brush at the position, replacing the bubble there.
  /// </summary>
  public class PlaceBubbleAction : ManipulatorAction {
    public void Perform(LevelManipulator manipulator, GridPosition position) {
      manipulator.PlaceBubble(manipulator.Brush.CloneAt(position.X, position.Y));
    }
  }
}
