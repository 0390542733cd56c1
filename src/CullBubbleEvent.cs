/// <summary>
/// Asks for a bubble to be culled from the board.
/// </summary>
public sealed class CullBubbleEvent : GameEvent
{
	public Bubble Model { get; private set; }

	public static void Dispatch(Bubble model)
	{
		GlobalState.EventService.Dispatch(new CullBubbleEvent { Model = model });
	}
}
