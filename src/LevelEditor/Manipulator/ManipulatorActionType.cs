namespace LevelEditor.Manipulator {
  /// <summary>
  /// What the default tool does at the cells it is clicked or dragged over.
  /// </summary>
  public enum ManipulatorActionType {
    Place,
    Delete,
    Edit
  }
}
