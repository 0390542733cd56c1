namespace LevelEditor.Menu
{
    /// <summary>
    /// Base of the context menu's widgets: they reach the bubbles' views through the manipulator.
    /// </summary>
    public abstract class MenuWidgetBase
    {
        public LevelManipulator Manipulator { get; set; }
    }
}
