/// <summary>
/// An object following a rect was moved onto the UI canvas.
/// </summary>
public sealed class MovedToCanvasEvent : GameEvent
{
	public UI.Util.RectFollow.Usage usage;
}
