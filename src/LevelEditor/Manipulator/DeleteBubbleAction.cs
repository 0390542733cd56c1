namespace LevelEditor.Manipulator {
  /// <summary>
  /// Removes the bubble at the position, if there is one.
  /// </summary>
  public class DeleteBubbleAction : ManipulatorAction {
    public void Perform(LevelManipulator manipulator, GridPosition position) {
      manipulator.RemoveBubble(position);
    }
  }
}
